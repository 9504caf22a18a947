using System;
using System.Net.Mail;
using System.Linq;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;

namespace mvcmodeling.CodeTemplates {
    
    /// <summary>
    /// Base class for sending emails
    /// to configure you SMTP server settings, look in the settings resource and fill in the SMTPAddress,SMTPUser,SMTPPassword,SMTPPort, SMTPSSL settings.
    /// then on your controllers you do something like
    /// 
    /// Email myEmailObject = new Email();
    /// string sendMessageResults = myEmailObject.SendMessage("toAddresses", "Subject", "Message Body");
    /// 
    /// Or alternativly, if you just need a generic global email class, you can make a global variable in your controller (not the action method)
    /// that creates a new email object and call that method whenever you need to send an email.
    /// 
    /// Multiple addresses can be sent to, use a semicolon to delimit between each email address
    /// 
    /// You can also pass in a list of file paths to attach on to the email.
    /// all of these methods return a string as well, to let you know if the send was successfull.
    /// </summary>
    public class Email {
        private readonly String SMTPAddress;
        private readonly String SMTPUser;
        private readonly String SMTPPassword;
        private readonly Boolean SMTPSSL;
        private readonly int? SMTPPort;

        /// <summary>
        /// This constructor leaves SMTPPort null, so the SmtpClient keeps its default port.
        /// </summary>
        public Email(string Address, string User, string Password, Boolean SSL) {
            SMTPAddress = Address;
            SMTPUser = User;
            SMTPPassword = Password;
            SMTPSSL = SSL;
        }
        public Email() {
            SMTPAddress = Resources.settings.SMTPAddress;
            // int.Parse and bool.Parse throw if these settings are empty or not in the right
            // format, so a bad setting fails when the Email object is built.
            SMTPPort = int.Parse(Resources.settings.SMTPPort);
            SMTPUser = Resources.settings.SMTPUser;
            SMTPPassword = Resources.settings.SMTPPassword;
            SMTPSSL = bool.Parse(Resources.settings.SMTPSSL);
        }
        



        //send a mail message with just a user name
        public string SendMessage(string sendTo, string sendSubject, string sendMessage) {
            return SendMessageWithAttachment(sendTo, SMTPUser, sendSubject, sendMessage, null);
        }

        //SendMessage with a from address
        public string SendMessage(string sendTo, string sendFrom, string sendSubject, string sendMessage) {
            return SendMessageWithAttachment(sendTo, sendFrom, sendSubject, sendMessage, null);
        }

        //SendMessage With Attchment without from addres
        public string SendMessageWithAttachment(string sendTo, string sendSubject, string sendMessage, ArrayList attachments) {
            // Without a from address, the SMTP user name doubles as the sender address.
            return SendMessageWithAttachment(sendTo, SMTPUser, sendSubject, sendMessage, attachments);
        }

        //SendMessage with a list of attachments
        public string SendMessageWithAttachment(string sendTo,string sendFrom, string sendSubject, string sendMessage, ArrayList attachments) {

            sendTo = sendTo.Trim().Replace(" ", ";");
            sendTo = sendTo.Replace("\n", ";");

            if (!ValidateEmailAddress(sendTo))
            {
                return "Invalid recipient email address: " + sendTo;
            }

            //split the sendto value by semicolon
            //assume the first address is the "To" address
            //subsequent addresses are added to the "To" list as well
            string[] emailAddresses = sendTo.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            if (emailAddresses.Length >= 1)
            {
                // The first address goes to the MailMessage constructor, and the rest are added to
                // To in the loop below.
                sendTo = emailAddresses[0];
                emailAddresses = emailAddresses.Skip(1).ToArray();
            }

            //lets create the mail message
            MailMessage objMessage = new MailMessage(sendFrom, sendTo, sendSubject, sendMessage);


            //loop through any remaining email addresses
            //and add them to the "To" list
            foreach (string emailAddress in emailAddresses)
            {
                objMessage.To.Add(emailAddress);
            }

            //loop through the file attachment paths and attach them to the message
            if (attachments != null) {
                foreach (string attachMe in attachments) {
                    Attachment attachment;
                    // Each path is read from disk and attached as a generic binary stream,
                    // whatever the file type. An unreadable path throws before anything is sent.
                    attachment = new Attachment(attachMe, "application/octet-stream");
                    objMessage.Attachments.Add(attachment);
                }
            }


            //now we can send the message.
            SmtpClient smtpClient = new SmtpClient(SMTPAddress);

            // The port is set only when one was configured, which only the parameterless
            // constructor does.
            if (SMTPPort != null) {
                smtpClient.Port = (int)SMTPPort;
            }
            
            if (SMTPSSL) {
                smtpClient.EnableSsl = true;
            }
            
            // This must come before Credentials is set, because setting UseDefaultCredentials
            // replaces whatever Credentials already holds.
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = new NetworkCredential(SMTPUser, SMTPPassword);
            // Send throws on a server or delivery failure. Nothing catches it here, so the caller
            // gets an exception and no result string.
            try
            {
                smtpClient.Send(objMessage);
            }
            finally
            {
                // Disposing the message closes its attachments' files as well.
                objMessage.Dispose();
                smtpClient.Dispose();
            }

            // Only the first address is named in the result, even when several recipients were
            // added. The time is the server's local time.
            return "Message sent to " + sendTo + " at " + DateTime.Now.ToString() + ".";
        }

        /// <summary>
        /// Validates a string to determine if it is a valid email address
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <returns>True if email address is valid</returns>
        public static bool ValidateEmailAddress(string emailAddress)
        {
            string result = emailAddress.Trim();
            var r = new Regex(@"((\w+@[a-zA-Z_]+?\.[a-zA-Z]{2,3})(;)*)+");

            if (r.IsMatch(result))
            {
                return true;
            }
            else {
                return false;
            }

        }
    }
    
}
