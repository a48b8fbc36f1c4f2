// Stand-in for IMailPlusLibrary.EmailAccounts (an outside mail library): the account data of a site,
// with the fields the program reads.
using System;

namespace IMailPlusLibrary
{
	public class EmailAccounts
	{
		// POP3 account the receiver's mails are fetched from.
		public string Server { get; set; }
		public int PortNumber { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public DateTime PollIntervall { get; set; } = new DateTime(2000, 1, 1);
		public bool UseSSL { get; set; }
		public bool KeepMessagesOnServer { get; set; }

		// SMTP account for sending; SendTime holds the send times of day, ';'-separated.
		public string SMTP_Server { get; set; }
		public string SMTP_User { get; set; }
		public string SMTP_Password { get; set; }
		public bool SMTP_SSL { get; set; }
		public string SendTime { get; set; }
	}
}
