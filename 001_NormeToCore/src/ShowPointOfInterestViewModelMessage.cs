/*
 * MvvmCross messenger message carrying a MapFilterType option, which is set only in the
 * constructor because its setter is private.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class ShowPointOfInterestViewModelMessage : MvxMessage
	{
		public MapFilterType PointOfInterestFilterOption { get; private set; }

		public ShowPointOfInterestViewModelMessage(object sender, MapFilterType pointOfInterestFilterOption) : base(sender)
		{
			PointOfInterestFilterOption = pointOfInterestFilterOption;
		}
	}
}
