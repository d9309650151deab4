/*
 * Holds a named text record mapped for SQLite; fallback copies, built without an Id and with a
 * default LastUpdate, are told apart by IsFallbackInfoText.
 */
using System;
using System.Net.Http;
using NormeTo.Core;
using SQLite;
namespace NormeTo.Core
{
	public class InfoText:BaseDatabaseObject, IWebServiceUpdatableResource
	{
		#region IWebServiceUpdatableResource implementation

		[PrimaryKey]
		public int? Id { get; set; }

		public string BackendId { get; set; }

		public DateTime LastUpdate { get; set; }

		#endregion

		public string Name { get; set; }
		public string Content { get; set; }

		public bool IsFallbackInfoText
		{
			get
			{
				// A stored row with an Id is never a fallback.
				if (!Id.HasValue)
					return LastUpdate == new DateTime ();
				return false;
			}
		}

		public override bool Equals (object obj)
		{
            var other = obj as InfoText;
			if (other == null)
				return false;

			// Id, BackendId and Content are ignored, so a fallback equals a stored text sharing
			// Name and LastUpdate.
			return string.Equals (Name, other.Name) && LastUpdate == other.LastUpdate;
		}

		public override int GetHashCode ()
		{
			return string.Format ("{0}|{1}", Name, LastUpdate.Ticks).GetHashCode ();
		}

		public static InfoText CreateFallbackInfoText(string id, string name, string content)
		{
			return new InfoText
			{
				Id = null,
				BackendId = id,
				LastUpdate = new DateTime(),
				Name = name,
				Content = content
			};
		}
	}
}
