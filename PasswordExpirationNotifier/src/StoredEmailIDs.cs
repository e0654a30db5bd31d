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
					mailIdXmlPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MailIds.xml");
				return mailIdXmlPath;
			}
		}

		public static List<string> LoadEMailIDs()
		{
			Tracer.LogEntrace();
			List<string> list = new List<string>();
			if (File.Exists(MailIdXmlPath))
			{
				XElement xElement = XElement.Load(MailIdXmlPath);
				foreach (XElement xElement2 in xElement.Elements())
				{
					string item = (string)xElement2;
					list.Add(item);
				}
			}
			Tracer.LogExit(list.Count);
			return list;
		}

		public static void SaveEmailID(string EmailId)
		{
			Tracer.LogEntrace(EmailId);
			if (!File.Exists(MailIdXmlPath))
			{
				XElement xElement = new XElement("E-mailIds");
				xElement.Add(new XElement("mailId", EmailId));
				xElement.Save(MailIdXmlPath);
			}
			else
			{
				XElement content = new XElement("mailId", EmailId);
				XElement xElement2 = XElement.Load(MailIdXmlPath);
				IEnumerable<XElement> enumerable = xElement2.Elements();
				// This reads the same file a second time to check for duplicates. The match is
				// exact, so addresses that differ only in case are both kept.
				List<string> list = StoredEmailIDs.LoadEMailIDs();
				if (!list.Contains(EmailId))
				{
					int num = enumerable.Count<XElement>();
					// At the limit the first, oldest element is removed before appending, so with
					// 20 stored a new address still leaves 20.
					if (num >= 20)
					{
						foreach (XElement xElement3 in xElement2.Elements())
						{
							xElement3.Remove();
							break;
						}
						xElement2.Add(content);
					}
					else
					{
						xElement2.Add(content);
					}
				}
				// Runs even for a duplicate, rewriting unchanged content.
				xElement2.Save(MailIdXmlPath);
			}
			Tracer.LogExit();
		}
	}
}
