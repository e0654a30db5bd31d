/*
 * The notifier's entry point, run by the daily scheduled task with the settings file as its
 * argument: runs every enabled rule, writes each rule's outcome back to that file and mails the
 * summary to the administrators.
 */
using System;
using ElreVan.Utilities;

namespace PasswordExpirationNotifier
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : PrivoFenSettings.XMLPath;
            PrivoFenSettings settings = PrivoFenSettings.Load(path);
            AdvancedSettings advancedSettings = settings.advanceSettings ?? AdvancedSettings.DefaultSettings;
            // Without mail settings, looks for an Exchange server to relay through and saves it.
            SMTPServerSetting.LoadMailServer();
            NotificationExecuter executer = new NotificationExecuter();
            bool anyRun = false;

            foreach (NotificationDetail nd in settings.notificationDetail_List)
            {
                if (!nd.Enabled)
                    continue;
                try
                {
                    executer.ExecutePolicy(nd, advancedSettings);
                    nd.Status = executer.Status == string.Empty ? "Success" : executer.Status;
                    anyRun = true;
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    nd.Status = ex.Message;
                }
                nd.LastRunTime = DateTime.Now.ToString();
                Console.WriteLine("{0}: {1}", nd.Description, nd.Status);
            }
            settings.Save(path);

            if (anyRun && advancedSettings.IsSendSummary && advancedSettings.EmailList != null)
                executer.SendSummary(advancedSettings.EmailList, advancedSettings.IgnoreEmptyRecordSummaryReport,
                    advancedSettings.IsEditSummaryFooterText ? advancedSettings.SummaryFooterText : null);
            return 0;
        }
    }
}
