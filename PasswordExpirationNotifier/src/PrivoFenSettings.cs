/*
 * The settings root shared by the configuration tool and the notifier: every notification rule
 * and the advanced settings, kept as XML beside the executable (the file the scheduled task hands
 * to the notifier). Written and read with XmlSerializer through its public fields, like
 * SummaryViewer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace PasswordExpirationNotifier
{
    public class PrivoFenSettings
    {
        public List<NotificationDetail> notificationDetail_List = new List<NotificationDetail>();

        public AdvancedSettings advanceSettings;

        [XmlIgnore]
        public static string XMLPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "JiPENSettings.xml"); }
        }

        public static PrivoFenSettings Load()
        {
            return Load(XMLPath);
        }

        /// <summary>
        /// With no file yet, returns settings with no rule.
        /// </summary>
        public static PrivoFenSettings Load(string path)
        {
            if (!File.Exists(path))
                return new PrivoFenSettings();
            using (StreamReader streamReader = new StreamReader(path))
                return (PrivoFenSettings)new XmlSerializer(typeof(PrivoFenSettings)).Deserialize(streamReader);
        }

        public void Save(string path)
        {
            using (StreamWriter streamWriter = new StreamWriter(path))
                new XmlSerializer(GetType()).Serialize(streamWriter, this);
        }

        public NotificationDetail GetThisNotificationDetail(string id)
        {
            return notificationDetail_List.FirstOrDefault(nd => nd.ID == id);
        }
    }
}
