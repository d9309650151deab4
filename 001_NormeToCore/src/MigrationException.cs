using System;

namespace NormeTo.Core
{
	/// <summary>
	/// Thrown if something goes wrong during the migration process
	/// </summary>
	public class MigrationException : Exception
	{
		public MigrationException() { }

		public MigrationException(string message) : base(message) { }

		/// <summary>
		/// Keeps the underlying failure as InnerException so its cause and stack are preserved.
		/// </summary>
		public MigrationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
