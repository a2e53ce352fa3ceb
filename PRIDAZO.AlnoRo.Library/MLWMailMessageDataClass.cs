using System;

namespace PRIDAZO.AlnoRo.Library
{
	public class MLWMailMessageDataClass
	{
		public enum MailMessageType
		{
			BackupCompleted,
			BackupError,
			PreBackupError,
			News,
			CapacityWarning,
			Other,
			MailTest,
			BackupInterrupted,
			Nothing = 999,
			Send_Test = MailTest,
			None = Nothing,
		}
		/// <summary>
		/// The order here must match MailTypeFlagList one for one, since the lookups pair them by
		/// index.
		/// </summary>
		public static MailMessageType[] MailMessageTypeList =
			{
				MailMessageType.BackupCompleted,
				MailMessageType.BackupError,
				MailMessageType.PreBackupError,
				MailMessageType.News,
				MailMessageType.CapacityWarning,
				MailMessageType.Other,
				MailMessageType.MailTest,
				MailMessageType.BackupInterrupted
			};
		/// <summary>
		/// Each type owns one distinct bit, so the flags can be combined with OR and tested with
		/// AND. BackupInterrupted goes with the BackupError bit (the error mail setting).
		/// </summary>
		public static int TypeFlagBackupCompleted = 1;
		public static int TypeFlagBackupError = 2;
		public static int TypeFlagPreBackupError = 4;
		public static int TypeFlagNews = 8;
		public static int TypeFlagCapacityWarning = 16;
		public static int TypeFlagOther = 32;
		public static int TypeFlagMailTest = 64;
		public static int TypeFlagUnExec = 128;
		public static int[] MailTypeFlagList =
		{
			TypeFlagBackupCompleted,
			TypeFlagBackupError,
			TypeFlagPreBackupError,
			TypeFlagNews,
			TypeFlagCapacityWarning,
			TypeFlagOther,
			TypeFlagMailTest,
			TypeFlagBackupError
		};
		/// <summary>
		/// A new object defaults to Other with an empty title and message.
		/// </summary>
		public MailMessageType Type = MailMessageType.Other;
		public string Title = "";
		public string Message = "";
	
		public MLWMailMessageDataClass()
		{
		}
	}
}
