/*
 * Starts the add-bank-contact flow by navigating straight to the onboarding view model, and offers
 * a command that closes this root view model.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
    public class AddBankContactRootViewModel : NMViewModel
    {
        public override void Start( ){
            base.Start();
            ShowViewModel<AddBankContactOnBoardingViewModel>( );
        }

        public IMvxCommand CloseViewModelCommand
        {
            // Each read of the property builds a new MvxCommand instance.
            get {
                return new MvxCommand( ( ) => {
                    this.Close( this );
                } );
            }
        }
    }
}
