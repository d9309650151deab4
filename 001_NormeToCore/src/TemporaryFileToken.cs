/*
 * Identifies a temporary file by a new random GUID plus an optional extension; equality and
 * hashing use only the GUID, so tokens with equal extensions still differ.
 */
using System;

namespace NormeTo.Core
{
	public class TemporaryFileToken
	{
		public TemporaryFileToken (string fileExtension = null)
		{
			FileId = Guid.NewGuid ();
			FileExtension = fileExtension;
		}

		public Guid FileId { get; private set; }
		public string FileExtension { get; private set; }

		public override int GetHashCode ()
		{
			return FileId.GetHashCode ();
		}

		public override bool Equals (object obj)
		{
			if (obj is TemporaryFileToken)
				return ((TemporaryFileToken)obj).FileId == FileId;
			return false;
		}
	}
}
