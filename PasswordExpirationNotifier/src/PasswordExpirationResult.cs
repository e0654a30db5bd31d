/*
 * Wraps a list of per-account expiration details and filters accounts three ways: by expiry within
 * a number of days, by expiry on a given day, or by expiry inside a date range. An optional
 * maximum password age given at construction overrides each account's own age in every filter, and
 * each filter copies it onto the detail through GivenMaxPasswordAge. The exact-day and range
 * filters work on a list the caller passes in and remove every match from it, so applying them in
 * turn to one list hands each account to at most one of them. Errors inside a filter are logged,
 * and the matches found so far are returned.
 */
using System;
using System.Collections.Generic;
using ElreVan.Utilities;
using System.Runtime.CompilerServices;

namespace PasswordExpirationNotifier
{
    public class PasswordExpirationResult
    {
        private List<PwdNAccExpDetail> pwdNAccExpDetails;
        /// <summary>
        /// Null when the one-argument constructor is used, and then each detail's own age decides
        /// its expiry.
        /// </summary>
        private int? maximumPasswordAge;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PasswordExpirationResult(List<PwdNAccExpDetail> details)
        {
            // details must not be null, because its Count is read before the list is stored, and
            // the list is kept by reference.
            Tracer.LogEntrace(new object[] { details.Count });
            this.pwdNAccExpDetails = details;
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PasswordExpirationResult(List<PwdNAccExpDetail> details, int maximumPasswordAge)
        {
            Tracer.LogEntrace(new object[] { details.Count ,maximumPasswordAge});
            this.pwdNAccExpDetails = details;
            this.maximumPasswordAge = maximumPasswordAge;
            Tracer.LogExit();
        }
        /// <summary>
        /// Returns the stored accounts whose remaining time is positive and at most days, plus
        /// every account whose password has already expired, whatever days is. Accounts with no
        /// computable expiry are skipped. Example with days = 14: 14.0 days left is kept, 14.5 days
        /// is dropped, and -3 days is kept as expired.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PwdNAccExpDetail> PasswordExpirationBefore(int days)
        {
            Tracer.LogEntrace(new object[] { days });
            List<PwdNAccExpDetail> resList = new List<PwdNAccExpDetail>();
            try
            {
                TimeSpan? timeSpan ;
                foreach (PwdNAccExpDetail detail in this.pwdNAccExpDetails)
                {
                    timeSpan = null;
                    detail.GivenMaxPasswordAge = this.maximumPasswordAge;
                    if (this.maximumPasswordAge.HasValue)
                        timeSpan = detail.TimeSpanToPasswordExpire(this.maximumPasswordAge.Value);
                    else
                        timeSpan = detail.TimeSpanToPasswordExpire();
                    if (timeSpan.HasValue)
                    {
                        // Positivity is tested in minutes, so any time above zero counts as not
                        // yet expired, and the day bound is inclusive.
                        if (0 < timeSpan.Value.TotalMinutes && timeSpan.Value.TotalDays <= days)
                        {
                            resList.Add(detail);
                            continue;
                        }
                        else if (0 >= timeSpan.Value.TotalMinutes)// password has expired
                        {
                            resList.Add(detail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit(resList.Count);
            return resList;
        }

        /// <summary>
        /// Picks accounts whose remaining time is exactly days, or whose whole-day part equals days
        /// - 1. Example with days = 7: 6.3 days gives Days 6 and matches, 7.0 matches by equality,
        /// and 7.2 gives Days 7 and does not. An empty list returns an empty result at once, and a
        /// null list throws on Count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PwdNAccExpDetail> PasswordExpirationExactly(int days, List<PwdNAccExpDetail> notificationUsers_List)
        {
            Tracer.LogEntrace(new object[] { days });
            List<PwdNAccExpDetail> resList = new List<PwdNAccExpDetail>();
            if (!notificationUsers_List.Count.Equals(0))
            {
                try
                {
                    List<PwdNAccExpDetail> tempList = new List<PwdNAccExpDetail>();
                    // Iterating a copy lets matches be removed from the caller's list without
                    // breaking the enumeration.
                    tempList.AddRange(notificationUsers_List);
                    foreach (PwdNAccExpDetail detail in tempList)
                    {
                        TimeSpan? timeSpan = null;
                        detail.GivenMaxPasswordAge = this.maximumPasswordAge;
                        if (this.maximumPasswordAge.HasValue)
                            timeSpan = detail.TimeSpanToPasswordExpire(this.maximumPasswordAge.Value);
                        else
                            timeSpan = detail.TimeSpanToPasswordExpire();
                        if (timeSpan.HasValue)
                        {
                            if (timeSpan.Value.TotalDays == days || timeSpan.Value.Days == days - 1)
                            {
                                resList.Add(detail);
                                notificationUsers_List.Remove(detail);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                }
            }
            Tracer.LogExit(resList.Count);
            return resList;
        }

        /// <summary>
        /// Matches accounts whose expiry date, PasswordLastSet plus the maximum age in days, lies
        /// between fromdate and todate with both ends included, and removes each match from
        /// notificationUsers_List. Example: a password set 40 days before fromdate with an age of
        /// 42 expires 2 days after fromdate, and it matches if todate is at least that late.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PwdNAccExpDetail> PasswordExpirationInterval(DateTime fromdate, DateTime todate, List<PwdNAccExpDetail> notificationUsers_List)
        {
            Tracer.LogEntrace(new object[] { fromdate.ToString(), todate.ToString(), notificationUsers_List.Count.ToString() });
            List<PwdNAccExpDetail> resList = new List<PwdNAccExpDetail>();
            if (!notificationUsers_List.Count.Equals(0))
            {
                try
                {
                    List<PwdNAccExpDetail> tempList = new List<PwdNAccExpDetail>();
                    tempList.AddRange(notificationUsers_List);
                    foreach (PwdNAccExpDetail detail in tempList)
                    {
                        int? maxPwdAge = null;
                        detail.GivenMaxPasswordAge = this.maximumPasswordAge;
                        // The constructor's age wins over the account's own MaxPasswordAge, and
                        // when neither has a value, or the password has no set date, the account
                        // is skipped.
                        if (this.maximumPasswordAge.HasValue)
                            maxPwdAge = this.maximumPasswordAge.Value;
                        else
                            maxPwdAge = detail.MaxPasswordAge;

                        if (maxPwdAge.HasValue && detail.PasswordLastSet.HasValue)
                            if (detail.PasswordLastSet.Value.AddDays(maxPwdAge.Value) >= fromdate)
                                if (detail.PasswordLastSet.Value.AddDays(maxPwdAge.Value) <= todate)
                                {
                                    resList.Add(detail);
                                    notificationUsers_List.Remove(detail);
                                }
                                else
                                { }
                            else
                            { continue; }
                        else
                        { continue; }
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                }
            }
            Tracer.LogExit(resList.Count);
            return resList;
        }
    }
}
