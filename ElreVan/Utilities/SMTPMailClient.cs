/*
 * Sends one mail through an SMTP server with System.Net.Mail. The sender is the account name,
 * which also logs in when a password is given. Local image files named in an HTML body travel as
 * inline resources. Every failure throws, so callers can keep the message as the mail's status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;

namespace ElreVan.Utilities
{
    public class SMTPMailClient : IDisposable
    {
        private readonly MailMessage message;
        private readonly SmtpClient client;

        /// <summary>
        /// Prepares the message and the connection. timeOut is in seconds.
        /// </summary>
        public SMTPMailClient(string userName, string password, string serverName, int port, string subject, string body,
            bool useSSL, bool isBodyHtml, int timeOut, bool isHighPriority)
        {
            message = new MailMessage();
            message.From = new MailAddress(userName);
            message.Subject = subject;
            message.SubjectEncoding = Encoding.UTF8;
            message.Body = body;
            message.BodyEncoding = Encoding.UTF8;
            message.IsBodyHtml = isBodyHtml;
            message.Priority = isHighPriority ? MailPriority.High : MailPriority.Normal;
            if (isBodyHtml && !string.IsNullOrEmpty(body))
                AddInlineImages(body);

            client = new SmtpClient(serverName, port);
            client.EnableSsl = useSSL;
            client.Timeout = timeOut * 1000;
            if (!string.IsNullOrEmpty(password))
                client.Credentials = new NetworkCredential(userName, password);
        }

        /// <summary>
        /// Attaches a file; an empty path is skipped.
        /// </summary>
        public void AddAttachment(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return;
            message.Attachments.Add(new Attachment(path.Trim()));
        }

        /// <summary>
        /// Sends the mail to one address or to a list separated by ',' or ';'.
        /// </summary>
        public void SendMail(string to)
        {
            message.To.Clear();
            foreach (string address in (to ?? string.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (address.Trim().Length > 0)
                    message.To.Add(address.Trim());
            }
            client.Send(message);
        }

        public void Dispose()
        {
            message.Dispose();
            client.Dispose();
        }

        /// <summary>
        /// Points each &lt;img src&gt; that names an existing local file (optionally as file:///) at
        /// an inline resource cid:imageN, and adds the rewritten HTML as the message's view.
        /// </summary>
        private void AddInlineImages(string body)
        {
            List<LinkedResource> images = new List<LinkedResource>();
            string html = Regex.Replace(body, @"(<img[^>]+src\s*=\s*[""'])(?:file:///)?([^""']+)([""'])", match =>
            {
                string path = match.Groups[2].Value;
                if (!File.Exists(path))
                    return match.Value;
                string extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
                string mediaType = extension.Length == 0 ? MediaTypeNames.Application.Octet : "image/" + (extension == "jpg" ? "jpeg" : extension);
                LinkedResource image = new LinkedResource(path, mediaType);
                image.ContentId = "image" + images.Count;
                images.Add(image);
                return match.Groups[1].Value + "cid:" + image.ContentId + match.Groups[3].Value;
            }, RegexOptions.IgnoreCase);

            if (images.Count == 0)
                return;
            AlternateView view = AlternateView.CreateAlternateViewFromString(html, Encoding.UTF8, MediaTypeNames.Text.Html);
            foreach (LinkedResource image in images)
                view.LinkedResources.Add(image);
            message.AlternateViews.Add(view);
        }
    }
}
