/*
 * Wraps one directory user record and works out, from its attributes, the password and account
 * expiry dates, the time left until each, and the user's and manager's name and mail details.
 * AccountExpirationResults then filters lists of these wrappers by time left or by a date range.
 * Every value is read again from the wrapped result on each property access, so nothing is cached
 * and time spans shift with the clock. Password expiry is the last-set time plus a maximum age,
 * taken from GivenMaxPasswordAge, the user's resultant password policy, or the domain. The
 * exact-day and interval filters remove what they select from the caller's list, so calls that
 * share one list hand each user out at most once.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

using ElreVan.DirectoryServices;
using ElreVan.Utilities;
using JiJiSystem = ElreVan.ElreVanSystem;

namespace PasswordExpirationNotifier
{
    /// <summary>
    /// Per-user view over a directory search result or directory entry. The raw object also goes to
    /// the base class, and the attribute readers here pass it to DirectoryEntryUtility.
    /// </summary>
    public class PwdNAccExpDetail : TopWrapper
    {
        /// <summary>
        /// When set, MaxPasswordAge returns this number of days without asking any policy, so one
        /// value can be applied to every user.
        /// </summary>
        public int? GivenMaxPasswordAge = null;

        /// <summary>
        /// Holds the object given to the constructor. MaxPasswordAge only handles an exact
        /// DirectoryEntry or SearchResult here; with any other type its entry stays null and
        /// RefreshCache throws NullReferenceException.
        /// </summary>
        public object SearchResult { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="searchResult"></param>
        public PwdNAccExpDetail(object searchResult)
            : base(searchResult)
        {
            Tracer.LogEntrace();

            SearchResult = searchResult;

            Tracer.LogExit();
        }

        public int? MaxPasswordAge
        {
            get
            {
                Tracer.LogEntrace();
                if (GivenMaxPasswordAge.HasValue)
                {
                    Tracer.LogExit(GivenMaxPasswordAge.Value);
                    return GivenMaxPasswordAge;
                }

                // Ask the password policy for the max password age

                // If this is a 'DirectoryEntry' then the policy is on that directory entry
                DirectoryEntry en_Directory = null;
                // The type checks use exact type equality, so a subclass of either type takes
                // neither branch.
                if (SearchResult.GetType().Equals(typeof(DirectoryEntry)))
                    en_Directory = SearchResult as DirectoryEntry;
                else if (SearchResult.GetType().Equals(typeof(SearchResult)))
                {
                    SearchResult tmp_SearchResult = SearchResult as SearchResult;
                    en_Directory = tmp_SearchResult.GetDirectoryEntry();
                }

                // msDS-ResultantPSO is a constructed attribute that the directory does not return
                // by default, so it is loaded into the property cache explicitly before it is
                // read.
                en_Directory.RefreshCache(new string[] { "msDS-ResultantPSO" });
                string policyName = DirectoryEntryUtility.GetString(en_Directory, "msDS-ResultantPSO");
                // An entry bound here for a search result is released; an entry given to the
                // constructor stays open for its owner.
                if (!ReferenceEquals(en_Directory, SearchResult))
                    en_Directory.Dispose();
                // No resultant policy name means no fine-grained policy applies to the user, so
                // the domain-wide maximum for the user's DN is used instead.
                int? age = string.IsNullOrEmpty(policyName)
                    ? JiJiSystem.DirectoryServices.MaxPasswordAge.ForDomain(DistinguishedName)
                    : JiJiSystem.DirectoryServices.MaxPasswordAge.ForThePolicy(policyName);
                Tracer.LogExit(age);
                return age;
            }
        }

        public string AccountCreated
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;
                try
                {
                    retVal = DirectoryEntryUtility.GetString(SearchResult, "whenCreated");
                }

                catch
                {
                    // Thrown if the value isn't there
                }

                Tracer.LogExit(retVal);
                return retVal;
            }
        }

        public string PasswordExpiryDateTime
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;
                try
                {
                    // A missing userAccountControl makes .Value throw InvalidOperationException;
                    // the catch then returns the empty string.
                    int? userAccountControl = DirectoryEntryUtility.GetInteger(SearchResult, "userAccountControl");

                    // When this bit is set, the text reports a password that never expires and no
                    // date is computed. For example, a value of 66048 contains 65536 and takes
                    // this branch, while 512 does not.
                    if ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD == ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD & userAccountControl.Value))
                        retVal = "Password has been marked as never expires";
                    else
                    {
                        // A null last-set time is reported as already expired. A null maximum age
                        // leaves the result empty.
                        DateTime? pwdLSet = PasswordLastSet;
                        if (pwdLSet != null)
                        {
                            int? maxPwdAge = MaxPasswordAge;
                            if (maxPwdAge != null)
                                retVal = pwdLSet.Value.AddDays(maxPwdAge.Value).ToString();
                        }
                        else
                            retVal = "Password has already expired";
                    }

                    Tracer.LogExit(retVal);
                    return retVal;
                }
                catch (Exception exception)
                {
                    Tracer.LogExit(exception.Message);
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Same logic as PasswordExpiryDateTime, but it returns only the short date, without the
        /// time.
        /// </summary>
        public string PasswordExpiryDate
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;
                try
                {
                    int? userAccountControl = DirectoryEntryUtility.GetInteger(SearchResult, "userAccountControl");

                    if ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD == ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD & userAccountControl.Value))
                        retVal = "Password has been marked as never expires";
                    else
                    {
                        DateTime? pwdLSet = PasswordLastSet;
                        if (pwdLSet != null)
                        {
                            int? maxPwdAge = MaxPasswordAge;
                            if (maxPwdAge != null)
                                retVal = pwdLSet.Value.AddDays(maxPwdAge.Value).ToShortDateString();
                        }
                        else
                            retVal = "Password has already expired";
                    }

                    Tracer.LogExit(retVal);
                    return retVal;
                }
                catch (Exception exception)
                {
                    Tracer.LogExit(exception.Message);
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Password Last Set
        /// </summary>
        public DateTime? PasswordLastSet
        {
            get
            {
                // The interval value is converted to a DateTime and then to local time, so the
                // expiry properties built on it show local dates.
                return DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(SearchResult, "pwdLastSet", false));
            }
        }

        /// <summary>
        /// Manager common name
        /// </summary>
        public string Manager
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;

                string managerString = DirectoryEntryUtility.GetString(SearchResult, "manager");
                if (!string.IsNullOrEmpty(managerString))
                {
                    // There is no try here: a manager entry without cn makes Value null and
                    // ToString throws, and a bind failure also reaches the caller.
                    using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + managerString))
                        retVal = entry.Properties["cn"].Value.ToString();
                }

                Tracer.LogExit(retVal);
                return retVal;
            }
        }

        /// <summary>
        /// Manager FirstName
        /// </summary>
        public string ManagerFirstName
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;

                string managerString = DirectoryEntryUtility.GetString(SearchResult, "manager");
                if (!string.IsNullOrEmpty(managerString))
                {
                    // As in Manager, a missing givenName throws instead of returning empty.
                    using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + managerString))
                        retVal = entry.Properties["givenName"].Value.ToString();
                }

                Tracer.LogExit(retVal);
                return retVal;
            }
        }

        /// <summary>
        /// Manager LastName
        /// </summary>
        public string ManagerLastName
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;

                string managerString = DirectoryEntryUtility.GetString(SearchResult, "manager");
                if (!string.IsNullOrEmpty(managerString))
                {
                    // As in Manager, a missing sn throws instead of returning empty.
                    using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + managerString))
                        retVal = entry.Properties["sn"].Value.ToString();
                }

                Tracer.LogExit(retVal);
                return retVal;
            }
        }

        public string ManagerMailID
        {
            get
            {
                Tracer.LogEntrace();
                string retVal = String.Empty;
                // Unlike the other manager properties, any failure here, including a user with no
                // manager, is logged and gives the empty string.
                try
                {
                    string userDN = DirectoryEntryUtility.GetString(SearchResult, "manager");

                    using (DirectoryEntry entry = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(userDN)))
                        retVal = DirectoryEntryUtility.GetString(entry, "mail");
                }
                catch (Exception exception)
                {
                    Tracer.LogException(exception);
                }

                Tracer.LogExit(retVal);
                return retVal;
            }
        }

        /// <summary>
        /// User FirstName
        /// </summary>
        public string FirstName
        {
            get
            {
                return DirectoryEntryUtility.GetString(SearchResult, "givenName");
            }
        }

        /// <summary>
        /// User LastName
        /// </summary>
        public string LastName
        {
            get
            {
                return DirectoryEntryUtility.GetString(SearchResult, "sn");
            }
        }

        /// <summary>
        /// User EmailID
        /// </summary>
        public string EmailID
        {
            get
            {
                return DirectoryEntryUtility.GetString(SearchResult, "mail");
            }
        }

        public string Language
        {
            get
            {
                return DirectoryEntryUtility.GetString(SearchResult, "preferredLanguage");
            }
        }

        public string AccountExpiryDateTime
        {
            get
            {
                Tracer.LogEntrace();
                // The final true argument is passed only for accountExpires; a null result here
                // means the account has no expiry date.
                DateTime? tmp_DateTime = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(SearchResult, "accountExpires", true));
                if (tmp_DateTime != null)
                {
                    Tracer.LogExit(tmp_DateTime.Value.ToString());
                    return tmp_DateTime.Value.ToString();
                }

                Tracer.LogExit();
                // The returned text starts with a space.
                return " does not expire";
            }
        }

        public string AccountExpiryDate
        {
            get
            {
                Tracer.LogEntrace();
                DateTime? tmp_DateTime = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(SearchResult, "accountExpires", true));
                if (tmp_DateTime != null)
                {
                    Tracer.LogExit(tmp_DateTime.Value.ToString());
                    // Logs the full date and time but returns only the short date.
                    // AccountExpirationIntervel parses this string back.
                    return tmp_DateTime.Value.ToShortDateString();
                }

                Tracer.LogExit();
                return " does not expire";
            }
        }

        public string SAMAccountName
        {
            get
            {
                return DirectoryEntryUtility.GetString(SearchResult, "sAMAccountName");
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when MaxPasswordAge is null, because .Value is read
        /// without a check.
        /// </summary>
        public TimeSpan? TimeSpanToPasswordExpire()
        {
            return TimeSpanToPasswordExpire(MaxPasswordAge.Value);
        }

        /// <summary>
        /// Returns time left until the password expires, negative once it has passed. Example: last
        /// set 80 days ago with a maximum of 90 gives about 10 days. When PasswordLastSet is null
        /// the result is a zero span, never null.
        /// </summary>
        public TimeSpan? TimeSpanToPasswordExpire(int maxPasswordAge)
        {
            Tracer.LogEntrace(maxPasswordAge);
            DateTime? pwdLSet = PasswordLastSet;
            TimeSpan timeSpan = new TimeSpan();

            if (pwdLSet != null)
            {
                // Both instants are converted to UTC before subtracting, so a daylight-saving
                // change between them does not shift the span by an hour.
                DateTime tmp_DateTime = pwdLSet.Value.AddDays(maxPasswordAge).ToUniversalTime();
                timeSpan = tmp_DateTime.Subtract(DateTime.Now.ToUniversalTime());
            }

            Tracer.LogExit(timeSpan);
            return timeSpan;
        }

        /// <summary>
        /// Null when the account never expires. Otherwise it is the UTC difference from now,
        /// negative once expired. Each read fetches the attribute again and uses the current clock.
        /// </summary>
        public TimeSpan? TimeSpanToAccountExpire
        {
            get
            {
                Tracer.LogEntrace();
                TimeSpan? timeSpan = null;

                DateTime? tmp_accountExpireDate = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(SearchResult, "accountExpires", true));
                if (tmp_accountExpireDate != null)
                {
                    DateTime accountExpireDate = tmp_accountExpireDate.Value;
                    timeSpan = accountExpireDate.ToUniversalTime().Subtract(DateTime.Now.ToUniversalTime());
                }

                Tracer.LogExit(timeSpan);
                return timeSpan;
            }
        }

    } // end of class PwdNAccExpDetail

    /// <summary>
    /// Selects users to notify from a fixed list, or from a list the caller passes and which the
    /// filters shrink.
    /// </summary>
    class AccountExpirationResults
    {
        /// <summary>
        /// Used only by AccountExpirationBefore; the other two filters work on the list they are
        /// given.
        /// </summary>
        List<PwdNAccExpDetail> details;

        public AccountExpirationResults(List<PwdNAccExpDetail> details)
        {
            Tracer.LogEntrace();
            this.details = details;
            Tracer.LogExit();
        }

        /// <summary>
        /// Selects accounts expiring within the given number of days plus every account that has
        /// already expired; accounts with no expiry are skipped. Example with days = 10: 3.5 days
        /// left is selected, 2 days ago is selected, 12 days left is not.
        /// </summary>
        public List<PwdNAccExpDetail> AccountExpirationBefore(int days)
        {
            Tracer.LogEntrace(days);
            List<PwdNAccExpDetail> results = new List<PwdNAccExpDetail>();
            try
            {
                // The time span is recomputed on each of up to four reads per user, so the values
                // compared come from slightly different instants.
                foreach (PwdNAccExpDetail detail in details)
                    if (detail.TimeSpanToAccountExpire != null)
                        if (0 < detail.TimeSpanToAccountExpire.Value.TotalMinutes)
                        {
                            if (detail.TimeSpanToAccountExpire.Value.TotalDays <= days)
                                results.Add(detail);
                        }
                        else if (0 >= detail.TimeSpanToAccountExpire.Value.TotalMinutes)
                            results.Add(detail);
            }

            catch (Exception exception)
            {
                Tracer.LogException(exception);
            }

            Tracer.LogExit(results.Count);
            return results;
        }

        /// <summary>
        /// Selects accounts whose remaining span is exactly the given days, or whose whole-day part
        /// is days - 1. With days = 7, spans from 6 days 0 hours up to just under 7 days match, and
        /// so does exactly 7.0. An empty list returns an empty result at once.
        /// </summary>
        public List<PwdNAccExpDetail> AccountExpirationExactly(int days, List<PwdNAccExpDetail> notificationUsers_List)
        {
            Tracer.LogEntrace(days);
            List<PwdNAccExpDetail> results = new List<PwdNAccExpDetail>();

            if (!notificationUsers_List.Count.Equals(0))
            {
                List<PwdNAccExpDetail> tmp_List = new List<PwdNAccExpDetail>();

                // Loops over a copy so that removing matches from the caller's list does not break
                // the enumeration.
                tmp_List.AddRange(notificationUsers_List);

                try
                {
                    foreach (PwdNAccExpDetail detail in tmp_List)
                        if (detail.TimeSpanToAccountExpire != null)
                        {
                            // TotalDays is a double, so the equality test matches only an exact
                            // whole number of days; in practice the Days test does the selecting.
                            if (detail.TimeSpanToAccountExpire.Value.TotalDays == days || detail.TimeSpanToAccountExpire.Value.Days == days - 1)
                            {
                                results.Add(detail);
                                // Removing the match means a later call given the same list will
                                // not select this user again.
                                notificationUsers_List.Remove(detail);
                            }
                            else
                                continue;
                        }
                }

                catch (Exception exception)
                {
                    Tracer.LogException(exception);
                }
            }

            Tracer.LogExit(results.Count);
            return results;
        }

        /// <summary>
        /// Selects accounts whose expiry date falls between the two dates inclusive, comparing the
        /// date parsed back from AccountExpiryDate. Matches are removed from the caller's list, as
        /// in AccountExpirationExactly.
        /// </summary>
        public List<PwdNAccExpDetail> AccountExpirationIntervel(DateTime fromdate, DateTime todate, List<PwdNAccExpDetail> notificationUsers_List)
        {
            Tracer.LogEntrace(fromdate.ToString(), todate.ToString(), notificationUsers_List.Count.ToString());
            List<PwdNAccExpDetail> results = new List<PwdNAccExpDetail>();

            if (!notificationUsers_List.Count.Equals(0))
            {
                List<PwdNAccExpDetail> tmp_List = new List<PwdNAccExpDetail>();
                DateTime accountExpiryDate;

                tmp_List.AddRange(notificationUsers_List);
                try
                {
                    foreach (PwdNAccExpDetail detail in tmp_List)
                    {
                        // The short date has no time, so it compares as midnight. A todate of 30
                        // June at 00:00 still includes 30 June. When parsing fails, as for " does
                        // not expire", accountExpiryDate becomes DateTime.MinValue and is selected
                        // only if fromdate is MinValue.
                        DateTime.TryParse(detail.AccountExpiryDate, out accountExpiryDate);
                        if (accountExpiryDate >= fromdate && accountExpiryDate <= todate)
                        {
                            results.Add(detail);
                            notificationUsers_List.Remove(detail);
                        }

                    }
                }

                catch (Exception exception)
                {
                    Tracer.LogException(exception);
                }
            }

            Tracer.LogExit(results.Count);
            return results;
        }  // end of method AccountExpirationIntervel

        } // end of class AccountExpirationResults
}
