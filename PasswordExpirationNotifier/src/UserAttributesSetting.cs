/*
 * Stores the chosen attribute columns as one comma-joined string in a settings XML file beside the
 * executable. GetSelectedColumns reads the string and splits it. When the file or its
 * selectedAttributes element is missing, DefaultFile writes the default list and reads it back
 * through the same method. SaveSelectedColumns overwrites the whole file with the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using ElreVan.Utilities;

namespace PasswordExpirationNotifier
{
    public class UserAttributesSetting
    {
        /// <summary>
        /// Name of the check-box column that ReportDataProcesser puts first in the report grid.
        /// </summary>
        public const string SelectColTitle = "select";
        /// <summary>
        /// Resolved once on first access and reused for every later read and write.
        /// </summary>
        private static string settingsXMLPath;
        public static String SettingsXMLPath
        {
            get
            {
                Tracer.LogEntrace();
                if (settingsXMLPath == null)
                    settingsXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"resource\PE_Settings.xml");
                Tracer.LogExit(settingsXMLPath);
                return settingsXMLPath;
            }
        }
        /// <summary>
        /// Reads back through GetSelectedColumns instead of returning the defaults directly; this
        /// cannot loop, because the file now holds the element.
        /// </summary>
        private static string[] DefaultFile()
        {
            Tracer.LogEntrace();
            string[] result=null;
            XElement rootEle = new XElement("settings");
            rootEle.Add(new XElement("selectedAttributes", String.Join(",", AttributesHandler.Defaultattributes().ToArray())));
            rootEle.Save(SettingsXMLPath);
            result = GetSelectedColumns();
            Tracer.LogExit(result);
            return result;
        }
        public static void SaveSelectedColumns(List<string> userAttri)
        {
            Tracer.LogEntrace();
            XElement rootEle = new XElement("settings");
            // The whole file is replaced; for example, cn and mail are stored as cn,mail.
            rootEle.Add(new XElement("selectedAttributes", String.Join(",", userAttri.ToArray())));
            rootEle.Save(SettingsXMLPath);
            Tracer.LogExit();
        }
        public static string[] GetSelectedColumns()
        {
            Tracer.LogEntrace();
            string[] result = new string[] { };
            if (File.Exists(SettingsXMLPath))
            {
                XElement rootEle = XElement.Load(SettingsXMLPath);
                if (rootEle != null)
                {
                    XElement selectedAttributes = rootEle.Element("selectedAttributes");
                    if (selectedAttributes != null)
                    {
                        string selAttVal = selectedAttributes.Value;
                        // An element that is present but empty gives an empty array, not the
                        // defaults.
                        if (!string.IsNullOrEmpty(selAttVal))
                            result = selAttVal.Split(',');
                    }
                    else
                        result = DefaultFile();
                }
                else
                    result = DefaultFile();
            }
            else
                result=DefaultFile();
            Tracer.LogExit(result);
            return result;
        }
    }
}
