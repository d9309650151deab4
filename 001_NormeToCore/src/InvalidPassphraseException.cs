/*
 * Exception for a rejected passphrase that carries an optional second text in MessageForUser, kept
 * apart from the usual message and inner exception.
 */
using System;

namespace NormeTo.Core
{
	public class InvalidPassphraseException : Exception
	{
		/// <summary>
		/// Only the constructors set this, through the private setter, so it cannot change
		/// afterwards; it stays null when the caller passes no text.
		/// </summary>
		public String MessageForUser {
			get { return this.messageForUser; }
			private set { this.messageForUser = value; }
		}
		private String messageForUser;
		
		public InvalidPassphraseException (String messageForUser = null)
		{
			this.MessageForUser = messageForUser;
		}
		
		public InvalidPassphraseException (String message, String messageForUser = null)
			: base (message)
		{
			this.MessageForUser = messageForUser;
		}
		
		public InvalidPassphraseException (String message, Exception innerException, String messageForUser = null)
			: base (message, innerException)
		{
			this.MessageForUser = messageForUser;
		}
	}
}
