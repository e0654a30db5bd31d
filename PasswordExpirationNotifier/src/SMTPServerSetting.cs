/*
 * Keeps one mail-server configuration in an XML file beside the running assembly and sends mail
 * through it. Load reads the file and decrypts the password, and Save encrypts it and rewrites the
 * file; both use the cached XMLPath. When no file exists, LoadMailServer asks the directory for
 * Exchange servers through GetExchangeServer. It then probes each IPv4 address on port 25 and
 * stores the first one that answers through SaveExchangeServerSettings. SendMailViaExchangeServer
 * loads that file, attaches files, and turns local image paths in the HTML body into inline
 * resources with SetImagesInMail and GetContentTypeByExtension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using System.Net.Mail;
using System.DirectoryServices;
using System.Net.Mime;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.AccountManagement;
using System.Reflection;
using ElreVan.Utilities;


namespace PasswordExpirationNotifier
{
    public class SMTPServerSetting
    {
        /// <summary>
        /// Backing fields for the public properties. XmlSerializer writes those properties, so the
        /// XML element names follow the property names, isHighPriority included.
        /// </summary>
        private string userName;
        private string password;
        private string serverName;
        private int port;
        private bool useSSL;
        private int timeOut;
        private bool highpriority;
        private bool isopenrelay;

        [XmlIgnore]
        private static string mailServerXMLName = "MailServerInfo.xml";
        [XmlIgnore]
        private static string mailServerXMLPath = null;
        /// <summary>
        /// A new instance starts with Port 21 and TimeOut 100. Every other setting keeps its type
        /// default (null strings, false flags) until it is set or loaded.
        /// </summary>
        public SMTPServerSetting()
        {
            this.Port = 21;
            this.TimeOut = 100;
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        public bool UseSSL
        {
            get { return useSSL; }
            set { useSSL = value; }
        }
        public int TimeOut
        {
            get { return timeOut; }
            set { timeOut = value; }
        }
        public bool isHighPriority
        {
            get { return highpriority; }
            set { highpriority = value; }
        }
        public bool IsOpenRelay
        {
            get { return isopenrelay; }
            set { isopenrelay = value; }
        }
       
        /// <summary>
        /// Builds a fresh instance on each read, so a caller can change it without affecting later
        /// reads. Its values are the same as the constructor's.
        /// </summary>
        [XmlIgnore]
        public static SMTPServerSetting Defaultsetting
        {
            get
            {
                SMTPServerSetting settings = new SMTPServerSetting();
                settings.Port = 21;
                settings.TimeOut = 100;
                return settings;
            }
        }

        public static string XMLPath
        {
            get
            {
                Tracer.LogEntrace();
                // Built once from the directory of the executing assembly and cached in the static
                // field, so every later read returns the same path string.
                if(mailServerXMLPath == null)
                    mailServerXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), mailServerXMLName);

                Tracer.LogExit(mailServerXMLPath);
                return mailServerXMLPath;
            }
        }

        /// <summary>
        /// Load the settings from file xml file
        /// </summary>
        public static SMTPServerSetting Load()
        {
            SMTPServerSetting settings = null;
            // When no file exists the result is a new instance with constructor defaults, so Load
            // never returns null. A file that exists but does not parse makes Deserialize throw.
            if (File.Exists(XMLPath))
            {
                StreamReader sr = new StreamReader(XMLPath);
                XmlSerializer xs = new XmlSerializer(typeof(SMTPServerSetting));
                settings = (SMTPServerSetting)xs.Deserialize(sr);
                sr.Close();
                EncryptDecrypt ed = new EncryptDecrypt();
                // The file holds the password encrypted with the shared key, so it is turned back
                // into plain text here; Save does the reverse.
                settings.Password = ed.Decrypt(settings.Password, EncryptDecrypt.EncryptDecryptKey);
            }
            else
            {
                settings = new SMTPServerSetting();
            }
            return settings;
        }

        /// <summary>
        /// Save the settings to a xml file
        /// </summary>
        public void Save()
        {
            if (File.Exists(XMLPath))
            {
                File.Delete(XMLPath);
            }
            EncryptDecrypt ed = new EncryptDecrypt();
            // Encrypts in place, so after Save this instance's Password holds the encrypted text;
            // Load is how the plain value comes back.
            Password = ed.Encrypt(Password, EncryptDecrypt.EncryptDecryptKey);
            StreamWriter sw = new StreamWriter(XMLPath);
            XmlSerializer xs = new XmlSerializer(this.GetType());
            xs.Serialize(sw, this);
            sw.Close();
        }

        /// <summary>
        /// Writes the current state to the given path as it stands, with no encryption step, so
        /// Password is stored in whatever form this instance holds it.
        /// </summary>
        public void Upgrade(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            StreamWriter sw = new StreamWriter(filePath);
            XmlSerializer xs = new XmlSerializer(this.GetType());
            xs.Serialize(sw, this);
            sw.Close();
        }

        /// <summary>
        /// Returns true when the address is present and matches the pattern; otherwise it asks the
        /// user, and a Yes answer also returns true. The result therefore means go on rather than
        /// valid.
        /// </summary>
        public static bool IsValidMailID(string mailAddress)
        {
            Tracer.LogEntrace(mailAddress);
            bool ret = true;
            Regex reEMail = new Regex(@"^([\w-]+\.)*?[\w-]+@[\w-]+\.([\w-]+\.)*?[\w]+$");

            if ((mailAddress == null || mailAddress.Equals(string.Empty)) || !reEMail.IsMatch(mailAddress))
            {
               DialogResult result = MessageBox.Show("You have not mentioned the mail id or the mail id is not valid, Instead of entering the mail id manually you can load maill server configuration by clicking on load mail server configuration button in settings.\x0aDo you want to continue process ?", "Warining", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
               if (result == DialogResult.Yes) ret = true; else ret = false;

            }
            Tracer.LogExit(ret);
            return ret;
        }

        public static bool LoadMailServer()
        {
            Tracer.LogEntrace();

            bool succeeded = false;
            // An existing settings file counts as success without touching the network, so the
            // directory is searched only when no file has been written yet.
            if (File.Exists(XMLPath))
            {
                Tracer.Log("Mail server information is already loaded, Hence returning true");
                return true;
            }
            try
            {
                List<string> ips = GetExchangeServer();
                Tracer.Log("Count of Exchange servers found from the AD are:{0}", ips.Count.ToString());
                if (ips.Count > 0)
                {
                    // The first address whose port 25 accepts a TCP connection is saved and ends
                    // the search. A refused or timed-out connect is logged and the next address is
                    // tried; the probe socket is closed either way.
                    foreach (string ip in ips)
                    {
                        IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(ip), 25);
                        using (Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        {
                            try
                            {
                                sock.Connect(ipEnd);
                            }
                            catch (SocketException ex)
                            {
                                Tracer.LogException(ex);
                                continue;
                            }
                        }
                        SaveExchangeServerSettings(ip);
                        Tracer.Log("Connection succeeded for IP Address and Port is:{0}", ipEnd);
                        return true;

                    }

                }
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }

            Tracer.LogExit(succeeded);
            return succeeded;
        }
        /// <summary>
        /// Collects IPv4 addresses of msExchExchangeServer objects whose serial number begins with
        /// 15. The search runs under the Services node of the configuration naming context, which
        /// is read from the RootDSE of the first domain controller of the current domain.
        /// </summary>
        public static List<string> GetExchangeServer()
        {
            Tracer.LogEntrace();
            List<string> exchServers = new List<string>();
            try
            {
                System.DirectoryServices.ActiveDirectory.ActiveDirectorySite site = ActiveDirectorySite.GetComputerSite();
                // A site without a location attribute is common; Value then gives null and the
                // search goes on.
                Convert.ToString(site.GetDirectoryEntry().Properties["location"].Value);
                // Get the forest root DSE  
                string domainController = Domain.GetCurrentDomain().DomainControllers[0].Name;
                DirectoryEntry rootDSE = new DirectoryEntry("LDAP://" + domainController + "/RootDSE");
                // For Active Directory forests, get the configuration naming context  
                string configurationNamingContext = rootDSE.Properties["configurationNamingContext"].Value.ToString();
                // Bind to the Services node  
                DirectoryEntry entry = new DirectoryEntry("LDAP://CN=Services," + configurationNamingContext);
                // Set up the search for child objects  
                string filter = string.Format("(&(objectClass=msExchExchangeServer)(serialnumber=Version 15*))");
                DirectorySearcher searcher = new DirectorySearcher(entry, filter);
                // A nonzero page size makes FindAll fetch results page by page instead of stopping
                // at a single server response.
                searcher.PageSize = Common.searcherPageSize;
                searcher.PropertiesToLoad.AddRange(new string[] { "distinguishedName", "name", "msExchCurrentServerRoles" });
                foreach (SearchResult exchSearchResult in searcher.FindAll())
                {
                    // Each server is resolved on its own, so a name that fails its DNS lookup is
                    // logged and skipped while the rest are still collected.
                    try
                    {
                        string exchServerHostName = exchSearchResult.Properties["name"][0].ToString();
                        var exchServerIp = Dns.GetHostAddresses(exchServerHostName);
                        Tracer.Log("Count of IP addresses found with the host name is :{0} ", exchServerIp.Count());
                        foreach (var ip in exchServerIp)
                        {
                            // Only IPv4 addresses are kept, matching the InterNetwork socket that
                            // LoadMailServer opens for each one.
                            if (ip.AddressFamily.ToString() == "InterNetwork")
                            {
                                exchServers.Add(ip.ToString());
                                Tracer.Log("Exchange server ip address is :{0}", ip.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.LogException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure to reach the site, domain or configuration partition is logged, and
                // whatever was collected so far is returned, possibly an empty list.
                Tracer.LogException(ex);
            }
            Tracer.LogExit(exchServers.Count);
            return exchServers;
        }

        /// <summary>
        /// Stores settings for an open relay. The sender is the signed-in user's directory mail
        /// address, the password is empty, and port 25 matches the probe in LoadMailServer.
        /// </summary>
        private static void SaveExchangeServerSettings(string ipAddress)
        {
            Tracer.LogEntrace(ipAddress);
            SMTPServerSetting settings = new SMTPServerSetting();
            settings.IsOpenRelay = true;
            settings.UserName = UserPrincipal.Current.EmailAddress;
            settings.Password = string.Empty;
            settings.Port = 25;
            settings.ServerName = ipAddress;
            settings.UseSSL = false;
            settings.isHighPriority = false;
            settings.TimeOut = 100;
            settings.Save();
            Tracer.LogExit();
        }



        public static void SendMailViaExchangeServer(string mailSubject, string mailBody, string mailId, string attachments)
        {
            Tracer.LogEntrace(mailId);
            // The saved settings are read on every call. The stored UserName becomes the sender,
            // so it must parse as an address or the MailAddress constructor throws.
            SMTPServerSetting ss = SMTPServerSetting.Load();

            MailMessage message = new MailMessage();
            message.To.Add(mailId);
            message.From = new MailAddress(ss.UserName);
            message.Subject = mailSubject;
            message.Body = mailBody;

            if (!string.IsNullOrEmpty(attachments))
            {
                // attachments is a semicolon-separated list of file paths, each attached as
                // application/octet-stream: "a.pdf;b.txt" gives two attachments.
                string[] filePaths = attachments.Split(';');
                foreach (var path in filePaths)
                {
                    Attachment attachment = new Attachment(path, System.Net.Mime.MediaTypeNames.Application.Octet);
                    message.Attachments.Add(attachment);
                }
            }
            // The HTML view carries the rewritten body together with the inline images as linked
            // resources.
            AlternateView htmlView = SetImagesInMail(mailBody);
            message.AlternateViews.Add(htmlView);
            message.IsBodyHtml = true;
            SmtpClient smtp = new SmtpClient(ss.ServerName, ss.Port);
            try
            {
                smtp.Send(message);
            }
            finally
            {
                // Closes the attached files also when the server rejects the mail.
                message.Dispose();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Rewrites image sources in the HTML into cid:imageN references and returns an HTML view
        /// with a linked resource for each distinct collected path.
        /// </summary>
        public static AlternateView SetImagesInMail(string mailBody)
        {
            Tracer.LogEntrace(mailBody);
            List<string> inlineFiles = new List<string>();
            int imageCounter = 0;
            // Matches self-closing img tags whose src is in double or single quotes; the path
            // inside the quotes lands in group 1.
            string pat = @"<img[^>]+src\s*=\s*(""" + @"(?<1>[^""" + @"]*)""" + @"|'(?<1>[^']*)'" + @")[^>]*\/>";

            // Match the regular expression pattern against a text string.
            var imageMatches = Regex.Matches(mailBody, pat, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string url;
            foreach (Match m in imageMatches)
            {
                url = m.Groups[1].Value;
                url = url.Replace("file:///", "");
                if (File.Exists(url) && !inlineFiles.Contains(url))
                {
                    inlineFiles.Add(url);
                    // Replace changes every occurrence of the path in the body. The matches come
                    // from the body as it was before this loop, so a repeated path is met again;
                    // it is skipped above, and each distinct path takes the next number.
                    mailBody = mailBody.Replace(url, "cid:image" + imageCounter.ToString());
                    imageCounter++;
                }
            }

            // A second pass over src attributes that open with either quote and close with a
            // double quote, including those in tags the first pattern skipped. Only existing files
            // not yet collected are taken; web sources, the cid references written by the first
            // pass and missing files are left as they are, and the counter does not move for them.
            string pattern = @"src=['""][^'""]*""";
            Regex myRegex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection sourceMatches = myRegex.Matches(mailBody);
            for (int i = 0, j = sourceMatches.Count; i < j; i++)
            {
                string filepath = sourceMatches[i].Value.Replace(@"""", "");
                filepath = filepath.Replace("src=", "");
                filepath = filepath.Replace("file:///", "");
                if (!filepath.StartsWith("http") && File.Exists(filepath) && !inlineFiles.Contains(filepath))
                {
                    inlineFiles.Add(filepath);
                    // Every occurrence of the path is replaced, written with or without "file:///".
                    mailBody = mailBody.Replace("file:///" + filepath, filepath).Replace(filepath, "cid:image" + imageCounter.ToString());
                    imageCounter++;
                }
            }

           
            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(mailBody, null, "text/html");
            imageCounter = 0;
            // Content IDs restart at zero and follow the order in which the distinct paths were
            // first collected, the same numbers the two passes wrote into the body.
            foreach (string imagepath in inlineFiles.Distinct().ToList())
            {
                LinkedResource inline = new LinkedResource(imagepath, GetContentTypeByExtension(Path.GetExtension(imagepath)));
                inline.TransferEncoding = TransferEncoding.Base64;
                inline.ContentId = "image" + imageCounter.ToString();
                htmlView.LinkedResources.Add(inline);
                imageCounter++;
            }
            Tracer.LogExit(inlineFiles.Count);
            return htmlView;
        }

        /// <summary>
        /// Maps a file extension, dot included as Path.GetExtension returns it, to an image MIME
        /// type regardless of case: ".JPG" gives image/jpeg. Any other extension, such as ".png",
        /// gives an empty string.
        /// </summary>
        public static string GetContentTypeByExtension(string strExtension)
        {
            string strRetVal = string.Empty;
            switch (strExtension.ToLower())
            {
                case ".bmp":
                    strRetVal = "image/bmp";
                    break;
                case ".gif":
                    strRetVal = "image/gif";
                    break;               
                case ".tiff":
                    strRetVal = "image/tiff";
                    break;
                case ".jpg":
                case ".jpeg":
                    strRetVal = "image/jpeg";
                    break;
            }

            return strRetVal;
        }
    }
}
