/*
 * A presentation hint that carries one read-only flag, IsInternalCloseHint, set at construction;
 * the parameterless constructor leaves it false.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class CloseBottomSheetPresentationHint :MvxPresentationHint
	{
		bool isInternalCloseHint;

		public bool IsInternalCloseHint {
			get { return isInternalCloseHint ;}
			// The private setter keeps the flag fixed once the hint is built.
			private set {
				isInternalCloseHint = value;
			}
		} 

		public CloseBottomSheetPresentationHint()
		{
			IsInternalCloseHint = false; 
		}

		public CloseBottomSheetPresentationHint(bool internalCloseHint)
		{
			IsInternalCloseHint = internalCloseHint; 
		}

	}
}
