/*
 * Keeps the optional input from Init, then on Start shows NewRemittanceViewModel with it, passing
 * null if Init never ran.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
	public class NewRemittanceRootViewModel : NMViewModel
	{
		NewRemittanceViewModel.Input _input;

		public void Init (NewRemittanceViewModel.Input input = null)
		{
			_input = input;
		}

		public override void Start ()
        {
            base.Start();
            ShowViewModel<NewRemittanceViewModel>(_input);
        }
	}
}
