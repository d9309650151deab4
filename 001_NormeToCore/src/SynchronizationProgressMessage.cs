/*
 * Wraps a SynchronizationProgress in an MvvmCross messenger message, so a sender can publish a
 * bank contact's progress to subscribers. The value is set only at construction.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class SynchronizationProgressMessage :
		MvxMessage
	{
		#region Fields

		SynchronizationProgress _progress;

		#endregion

		#region Constructors

		public SynchronizationProgressMessage (object sender, SynchronizationProgress progress) : base (sender)
		{
			Progress = progress;
		}
		#endregion

		#region Properties

		public SynchronizationProgress Progress { get => _progress; private set => _progress = value; }

        #endregion
    }
}
