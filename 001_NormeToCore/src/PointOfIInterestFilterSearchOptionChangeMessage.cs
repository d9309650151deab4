/*
 * An MvvmCross messenger message that carries one MapFilterType value from a sender to its
 * subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class PointOfInterestFilterSearchOptionChangeMessage : MvxMessage
	{		
		/// <summary>
		/// The private setter means only the constructor assigns it.
		/// </summary>
		public MapFilterType PointOfInterestFilterOption { get; private set; }

		public PointOfInterestFilterSearchOptionChangeMessage (object sender, MapFilterType pointOfInterestFilterOption) : base (sender)
		{
			PointOfInterestFilterOption = pointOfInterestFilterOption;
		}
	}
}
