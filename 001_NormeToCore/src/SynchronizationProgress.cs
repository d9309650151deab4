/*
 * Pairs a bank contact id with a progress value that outside code can only read. Equals and
 * GetHashCode use only the id, while == and != also compare the progress within a tolerance.
 */
using System;

namespace NormeTo.Core
{
	public struct SynchronizationProgress
	{
		#region Fields

		/// <summary>
		/// Tolerance for == and !=: progresses 0.5 and 0.50005 compare equal, but 0.5 and 0.5002 do
		/// not.
		/// </summary>
		const float _accuracy = 0.0001f;

		int _bankContactId;
		float _progress;

		#endregion

		#region Constructors

		/// <summary>
		/// Calling this () first zeroes the struct's fields, so the property setters can run inside
		/// the constructor.
		/// </summary>
		public SynchronizationProgress (int bankContactId, float progress) : this ()
		{
			BankContactId = bankContactId;
			Progress = progress;
		}

		#endregion

		#region Properties

		public int BankContactId { get => _bankContactId;  private set =>  _bankContactId = value; }

		public float Progress { get => _progress; private set => _progress = value; }

        #endregion

        #region Public Methods

        public override bool Equals (object obj)
		{
			if (obj is SynchronizationProgress synchronizationProgress)
				return synchronizationProgress.BankContactId == BankContactId;
			
			else return
				false;
		}

		public override int GetHashCode ()
		{
			int result = BankContactId;

			return result.GetHashCode ();
		}

		public static bool operator == (SynchronizationProgress a, SynchronizationProgress b)
		{
			return
				a.BankContactId == b.BankContactId && Math.Abs (a.Progress - b.Progress) <= _accuracy;
		}

		public static bool operator != (SynchronizationProgress a, SynchronizationProgress b)
		{
			return a.BankContactId != b.BankContactId || Math.Abs (a.Progress - b.Progress) > _accuracy;
		}

        #endregion
    }
}
