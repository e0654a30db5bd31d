/*
 * Remembers up to twenty notification addresses in MailIds.xml beside the executable, oldest
 * first. Saving loads the document, appends the address only if it is new, drops the oldest entry
 * when the list is full, and rewrites the file. Loading returns each stored element's text in file
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ElreVan.Utilities;

namespace PasswordExpirationNotifier
{
	public class StoredEmailIDs
	{
		private const string mailIdsXmlFileName = "MailIds.xml";

		private const string emailAddress = "E-mailIds";

		private const string mailId = "mailId";

		private static string mailIdXmlPath;
		public static string MailIdXmlPath
		{
			get
			{
				if (mailIdXmlPath == null)
					mailIdXmlPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), mailIdsXmlFileName);
				return mailIdXmlPath;
			}
		}

		public static List<string> LoadEMailIDs()
		{
			Tracer.LogEntrace();
			List<string> mailIds = new List<string>();
			if (File.Exists(MailIdXmlPath))
			{
				XElement root = XElement.Load(MailIdXmlPath);
				foreach (XElement mailIdElement in root.Elements())
				{
					mailIds.Add((string)mailIdElement);
				}
			}
			Tracer.LogExit(mailIds.Count);
			return mailIds;
		}

		public static void SaveEmailID(string emailId)
		{
			Tracer.LogEntrace(emailId);
			if (!File.Exists(MailIdXmlPath))
			{
				XElement root = new XElement(emailAddress);
				root.Add(new XElement(mailId, emailId));
				root.Save(MailIdXmlPath);
			}
			else
			{
				XElement newMailId = new XElement(mailId, emailId);
				XElement root = XElement.Load(MailIdXmlPath);
				IEnumerable<XElement> storedElements = root.Elements();
				// This reads the same file a second time to check for duplicates. The match is
				// exact, so addresses that differ only in case are both kept.
				List<string> storedMailIds = StoredEmailIDs.LoadEMailIDs();
				if (!storedMailIds.Contains(emailId))
				{
					int storedCount = storedElements.Count<XElement>();
					// At the limit the first, oldest element is removed before appending, so with
					// 20 stored a new address still leaves 20.
					if (storedCount >= 20)
					{
						foreach (XElement oldest in root.Elements())
						{
							oldest.Remove();
							break;
						}
						root.Add(newMailId);
					}
					else
					{
						root.Add(newMailId);
					}
				}
				// Runs even for a duplicate, rewriting unchanged content.
				root.Save(MailIdXmlPath);
			}
			Tracer.LogExit();
		}
	}
}
