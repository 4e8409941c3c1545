/*
 * Builds and sends plain-text mails over SMTP. Server, credentials, sender, footers and size
 * limits are static and shared by every instance, while each instance holds its own recipients,
 * subject, body and attachment paths. Recipient setters parse address strings into lists, and the
 * Body setter appends the footer at assignment time. Send checks attachment count and total size,
 * builds a MailMessage, sends it synchronously or asynchronously, and logs a summary. In async
 * mode, completion is reported through the MailSent event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public class Email
    {
        public delegate void MailSentEvent(AsyncCompletedEventArgs e);

        private static readonly ILog Logger = LogManager.GetLogger(typeof (Email));

        private static string _footer1 = "";
        private static string _footer2 = "";
        private static string _footer3 = "";
        private static string _footer4 = "";
        private static string _footer5 = "";

        private string _to = "";
        private string _cc = "";
        private string _bcc = "";
        private string _subject = "";
        private string _body = "";
        private MailSentEvent _mailSent;

        private readonly List<string> _lstAttachments = new List<string>();
        private readonly List<string> _lstTo = new List<string>();
        private readonly List<string> _lstCc = new List<string>();
        private readonly List<string> _lstBcc = new List<string>();

        private MailPriority _priority;

        private static string _mailserver = "";
        private static string _mailserverUser = "";
        private static string _mailserverPassword = "";
        private static string _defaultSenderEmailAddress = "";
        private static string _defaultSenderName = "";
        private static bool _useSsl = false;
        private static int _sslPort = 587;

        private static int _maxEmailSizeInMb = 5; // mb
        private static int _maxCountAttachments = 5;

        /// <summary>
        /// The add accessor first removes the handler and then adds it, so the same handler is
        /// never registered twice; removing a handler that is not registered changes nothing.
        /// </summary>
        public event MailSentEvent MailSent
        {
            add
            {
                if (null != _mailSent) _mailSent -= value;
                _mailSent += value;
            }
            remove
            {
                if (null != _mailSent) _mailSent -= value;
            }
        }

        /// <summary>
        /// Forwards only the event arguments, dropping the SmtpClient sender; subscribers check
        /// e.Error to learn whether the async send failed.
        /// </summary>
        private void ClientSendCompleted(object sender,
            AsyncCompletedEventArgs e)
        {
            if (null != _mailSent) _mailSent(e);
        }

        /// <summary>
        /// Replaces the list content on every call, so setting To, Cc or Bcc again discards earlier
        /// addresses; a null or empty string leaves the list empty.
        /// </summary>
        private static void AddAddress(ICollection<string> lst, string address)
        {
            using (LogManager.GetTracer(Logger))
            {
                lst.Clear();
                if (!string.IsNullOrEmpty(address))
                {
                    if (address.Contains(";"))
                    {
                        foreach (string s in address.Split(';'))
                        {
                            if (IsEmail(s.Trim()))
                            {
                                lst.Add(s.Trim());
                            }
                            else
                            {
                                Logger.Warn("Adresse '" + s + "' ist ungültig und wird ignoriert.");
                            }
                        }
                    }
                    else
                    {
                        // A single address is added as given, without trimming or IsEmail
                        // validation.
                        lst.Add(address);
                    }
                }
            }
        }

        public string To
        {
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The raw string is kept only for the summary line in Send, so dropped invalid
                    // addresses still appear there.
                    _to = value;
                    AddAddress(_lstTo, _to);
                }
            }
        }


        public string Bcc
        {
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _bcc = value;
                    AddAddress(_lstBcc, _bcc);
                }
            }
        }

        public string Cc
        {
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _cc = value;
                    AddAddress(_lstCc, _cc);
                }
            }
        }

        /// <summary>
        /// Footers are static and read when Body is set, so they must be set first to appear in a
        /// mail.
        /// </summary>
        public static void SetFooter(string f1, string f2, string f3, string f4, string f5)
        {
            _footer1 = f1;
            _footer2 = f2;
            _footer3 = f3;
            _footer4 = f4;
            _footer5 = f5;
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string Body
        {
            set
            {
                _body = value;
                // When any footer is non-empty, all five lines are appended, empty ones included,
                // followed by a fixed signature line.
                if (!string.IsNullOrEmpty(_footer1)|| !string.IsNullOrEmpty(_footer2) 
                    || !string.IsNullOrEmpty(_footer3) 
                    || !string.IsNullOrEmpty(_footer4) 
                    || !string.IsNullOrEmpty(_footer5) 
                    )
                {
                    _body += Environment.NewLine;
                    _body += Environment.NewLine;
                    _body += "---" + Environment.NewLine;
                    _body += _footer1 + Environment.NewLine;
                    _body += _footer2 + Environment.NewLine;
                    _body += _footer3 + Environment.NewLine;
                    _body += _footer4 + Environment.NewLine;
                    _body += _footer5 + Environment.NewLine;
                    _body += "gesendet mit mivenia - http://www.mivenia.example" + Environment.NewLine + Environment.NewLine;
                }
            }
        }

        /// <summary>
        /// Stores the text unchanged and skips the footer, for callers that already include their
        /// own.
        /// </summary>
        public string BodyWithFooter
        {

            set
            {
                _body = value; 
            }
        }      

        /// <summary>
        /// Defaults to MailPriority.Normal, the enum's zero value.
        /// </summary>
        public MailPriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public static string Mailserver
        {
            get { return _mailserver; }
            set { _mailserver = value; }
        }

        public static string MailserverUser
        {
            get { return _mailserverUser; }
            set { _mailserverUser = value; }
        }

        public static string MailserverPassword
        {
            get { return _mailserverPassword; }
            set { _mailserverPassword = value; }
        }

        public static string DefaultSenderEmailAddress
        {
            get { return _defaultSenderEmailAddress; }
            set { _defaultSenderEmailAddress = value; }
        }

        public static string DefaultSenderName
        {
            get { return _defaultSenderName; }
            set { _defaultSenderName = value; }
        }

        public static int MaxEmailSizeInMb
        {
            get { return _maxEmailSizeInMb; }
            set { _maxEmailSizeInMb = value; }
        }

        public static int MaxCountAttachments
        {
            get { return _maxCountAttachments; }
            set { _maxCountAttachments = value; }
        }

        public static bool UseSsl
        {
            get { return Email._useSsl; }
            set { Email._useSsl = value; }
        }

        public static int SslPort
        {
            get { return Email._sslPort; }
            set { Email._sslPort = value; }
        }

        public void RemoveAttachment(string path)
        {
            // Removes only the first matching path if the same path was added more than once.
            using (LogManager.GetTracer(Logger))
            {
                if (_lstAttachments.Contains(path)) _lstAttachments.Remove(path);
            }
        }

        public void ClearAttachments()
        {
            using (LogManager.GetTracer(Logger))
            {
                _lstAttachments.Clear();
            }
        }

        public void AddAttachment(string path)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Paths are not checked here; Send skips files that no longer exist.
                _lstAttachments.Add(path);
            }
        }

        public void AddAttachments(List<string> pathes)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (string s in pathes)
                {
                    _lstAttachments.Add(s);
                }
            }
        }

        public static bool IsEmail(string inputEmail)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!string.IsNullOrEmpty(inputEmail))
                {
                    Regex re = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @"."
                                         + @")+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                    if (re.IsMatch(inputEmail))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sends synchronously and returns false on missing recipients, rejected attachments or an
        /// SMTP error.
        /// </summary>
        public bool Send()
        {
            return Send(false);
        }

        public bool Send(bool asynch)
        {
            using (LogManager.GetTracer(Logger))
            {
                MailMessage mail = new MailMessage();
                // MailAddress throws if the default sender address is empty or malformed, before
                // any recipient check.
                mail.From = new MailAddress(_defaultSenderEmailAddress, _defaultSenderName);

                // Without a To address nothing is sent, even if Cc or Bcc are filled.
                if (_lstTo.Count == 0)
                {
                    Logger.Warn("Es wurde keine Ziel-Adresse angegeben.");
                    return false;
                }

                foreach (string s in _lstTo)
                {
                    mail.To.Add(s);
                }

                foreach (string s in _lstCc)
                {
                    mail.CC.Add(s);
                }

                foreach (string s in _lstBcc)
                {
                    mail.Bcc.Add(s);
                }

                mail.Priority = _priority;
                mail.Subject = !string.IsNullOrEmpty(_subject) ? _subject : "mivenia Bilder";
                // an empty body, not none: Mono cannot send attachments without a body
                mail.Body = _body ?? string.Empty;
                
                mail.IsBodyHtml = false;

                // imailSize is a running total across attachments, so later files are judged
                // together with earlier ones.
                long imailSize = 0;
                int icountAttachments = 0;

                bool attachmentsOk = true;
                foreach (string s in _lstAttachments)
                {
                    // Paths whose file does not exist are skipped without error and do not count
                    // toward size or number.
                    if (File.Exists(s))
                    {
                        FileInfo fi = new FileInfo(s);
                        imailSize += fi.Length;
                        // The limit is decimal megabytes. With 5 MB, a 3 MB file passes (3,000,000
                        // < 5,000,000), but a following 2.5 MB file brings the total to 5,500,000
                        // and is rejected. The total keeps the rejected size, so every later file
                        // fails too.
                        if (imailSize < _maxEmailSizeInMb*1000000)
                        {
                            icountAttachments++;
                            // The counter grows only for files within the size limit; with the
                            // default of 5, the sixth such file is rejected.
                            if (icountAttachments <= _maxCountAttachments)
                            {
                                mail.Attachments.Add(new Attachment(s));
                            }
                            else
                            {
                                Logger.Error("Attachment " + s + " konnte nicht per Mail verschickt werden, da die maximale Anztahl von " + _maxCountAttachments +
                                             " überschritten wurde.");
                                attachmentsOk = false;
                            }
                        }
                        else
                        {
                            Logger.Error("Attachment " + s + " konnte nicht per Mail verschickt werden, da die Dateigröße die maximale Emailgröße von " + _maxEmailSizeInMb +
                                         " Megabyte übersteigt.");
                            attachmentsOk = false; 
                        }
                    }
                }

                // A single rejected attachment stops the whole mail; partial sends do not happen.
                if (!attachmentsOk)
                {
                    Logger.Warn("Es gab Probleme mit Dateianhängen, Email wurde nicht verschickt.");
                    return false; 
                }

                // Send by SMTP
                SmtpClient smtpClient = new SmtpClient();
                // Without SSL, the port is left at the SmtpClient default of 25.
                smtpClient.Host = Mailserver;

                if (_useSsl)
                {
                    smtpClient.Port = _sslPort; 
                    smtpClient.EnableSsl = true;
                }

                smtpClient.UseDefaultCredentials = false;
                // Credentials are always set, even when user and password are empty.
                smtpClient.Credentials = new NetworkCredential(MailserverUser, MailserverPassword);
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                
                if (asynch)
                {
                    // Handlers run in order of registration, so subscribers are notified before
                    // the message and client are disposed.
                    smtpClient.SendCompleted += ClientSendCompleted;
                    smtpClient.SendCompleted += (o, args) =>
                    {
                        mail.Dispose();
                        smtpClient.Dispose();
                    };
                    // Returns right away; the true result and the summary log below mean only that
                    // sending started, and failures arrive through MailSent.
                    smtpClient.SendAsync(mail, null);
                }
                else
                {
                    // 4 Minuten
                    smtpClient.Timeout = 240000;
                    // Only SmtpException is caught and turned into false; other exceptions reach
                    // the caller.
                    try
                    {
                        smtpClient.Send(mail);
                        mail.Dispose();
                    }
                    catch (SmtpException ex)
                    {
                        Logger.Error("Fehler beim Mailversand: " + ex.Message);
                        return false;
                    }
                }

                string attstr = "";

                // All existing files are listed with their byte length, since any rejected
                // attachment already returned false above.
                foreach (string s in _lstAttachments)
                {
                    FileInfo fi = new FileInfo(s);
                    if (!fi.Exists) continue;
                    attstr += fi.Name + "(" + fi.Length + ") ";
                }

                attstr = attstr.Trim();

                if (string.IsNullOrEmpty(attstr)) attstr = "keine";

                Logger.Info("Email verschickt:  " + "An: " + _to + " CC: " + _cc + " BCC: " + _bcc + " Betreff: " + _subject + " Anhänge: " + attstr);

                return true;
            }
        }
    }
}
