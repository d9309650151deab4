/*
 * Base class for stored objects, plus a card image record whose content can also be set as Base64
 * text.
 */
using System;
using SQLite;

// Contains classes representing objects stored in the database.
namespace NormeTo.Core
{
	public abstract class BaseDatabaseObject
	{
		public virtual byte[] EncryptionContext
		{
			get
			{
				// The context is the UTF-8 bytes of the runtime type's full name, so each subclass
				// gets its own unless it overrides this.
				return System.Text.Encoding.UTF8.GetBytes(this.GetType().FullName);
			}
		}

		private byte[] m_EncryptedData;
		public byte[] EncryptedData
		{
			get
			{
				return m_EncryptedData;
			}
			set
			{
				m_EncryptedData = value;
			}
		}
	}

	public class CardImage : BaseDatabaseObject, IWebServiceUpdatableResource
	{
		[PrimaryKey]
		public int? Id { get; set; }

		public string Name { get; set; }

		public DateTime LastUpdate { get; set; }
		public byte[] Content { get; set; }

		/// <summary>
		/// SQLite's Ignore attribute leaves this text setter out of the table mapping.
		/// </summary>
		[Ignore]
		string IWebServiceUpdatableResource.Content
		{
			set
			{
				// Base64 text is decoded into the byte Content, and null clears it.
				Content = (value == null) ? null : Convert.FromBase64String(value);
			}
		}
	}
}
