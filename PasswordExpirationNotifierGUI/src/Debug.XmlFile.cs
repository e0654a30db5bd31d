/*
 * Decides debug mode from a Debug.xml file beside the executable, reading the file again on each
 * check.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace PasswordExpirationNotifierGUI
{
    public partial class Debug
    {
        #region Debug.xml path - DebugFilePath
        private static string debugFilePath = null;
        public static string DebugFilePath
        {
            #region get
            get
            {
                // The path is built once from the executing assembly's folder and reused on later
                // reads.
                if (debugFilePath == null)
                    debugFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Debug.xml");

                return debugFilePath;
            } 
            #endregion
        } 
        #endregion

        #region Verify the Debug mode by Debug.xml
        public static bool IsDebugByFile()
        {
            bool debug = false;
            try
            {
                XElement xe = XElement.Load(DebugFilePath);

                // Only the exact, case-sensitive text true, taken from all text inside the root
                // element, turns debug on. A missing file shows its message and yields false;
                // other load errors, such as malformed XML, are not caught here.
                if (xe.Value.ToString().Equals("true"))
                    debug = true;
            }
            catch(FileNotFoundException fe)
            {
                MessageBox.Show(fe.Message);
            }

            return debug;
        } 
        #endregion
    }
}
