/*
 * Drives the console program through its first jobs with typed command lines, then checks which
 * view model the presenter shows and what the services hold. Each test runs inside FreshStart.Run.
 * Launch starts the program on the test's data folder with the given input, while Type keeps
 * typing into the running one. So after a Launch of OnBoarding, a second Launch must unlock with
 * the app password again. OnBoarding and Unlock come from FreshStart through the static import.
 */
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The first jobs, typed into the program's start as a user would.</summary>
    public class JobTests
    {

        /// <summary>
        /// Typed after a relaunch: unlocks, opens the add-contact flow, enters the user id and
        /// reaches the PIN/TAN step; callers append the PIN and the send command.
        /// </summary>
        private const string UnlockAndAddDravavanContact =
            "PasswordInput = Geheim-2026\n" +
            "ValidatePassword\n" +
            "ShowAddBankContactRootViewModel\n" +
            "DravavanUserId = 4711000001\n" +
            "ShowDravavanUserId\n" +
            "ShowPinTanMethodViewModel\n";

        [Fact]
        public void OnBoarding_SetsAppPassword()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                // Path holds the stack of shown view models, with the onboarding host first;
                // Visible is the one on top.
                Assert.IsType<OnBoardingViewModel>(start.Start.Presenter.Path.First());
                Assert.IsType<OnBoardingWelcomeViewModel>(start.Start.Presenter.Visible);

                start.Type(OnBoarding);

                Assert.IsType<OnBoardingSupportViewModel>(start.Start.Presenter.Visible);
                // This flag lets a later start skip onboarding and ask for the unlock password, as
                // Unlock_AfterRestart_OpensFinances relies on.
                Assert.True(Mvx.Resolve<IUserPreferencesService>().IsAppSetupComplete);
            });
        }

        [Fact]
        public void OnBoarding_RefusesTooWeakAppPassword()
        {
            FreshStart.Run(start =>
            {
                // The weak password is refused with an alert, which the trailing 1 answers; the
                // screen stays on password entry and setup stays incomplete.
                start.Launch("ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = geheim26\nNewPasswordValidation = geheim26\nSetAppPassword\n1\n");

                Assert.Contains("[alert]", start.Output.ToString());
                Assert.IsType<OnBoardingEnterAppPasswordViewModel>(start.Start.Presenter.Visible);
                Assert.False(Mvx.Resolve<IUserPreferencesService>().IsAppSetupComplete);
            });
        }

        [Fact]
        public void Unlock_AfterRestart_OpensFinances()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\n");

                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
            });
        }

        [Fact]
        public void Unlock_RefusesWrongPassword_AndDelaysAfterTooManyAttempts()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                // Five wrong passwords in one start; the fifth reaches the TooManyAttempts state,
                // the count is also kept by the unlock delay service, and the master key stays
                // unavailable.
                start.Launch(string.Concat(System.Linq.Enumerable.Repeat("PasswordInput = Falsch-2026\nValidatePassword\n", 5)));

                var unlock = Assert.IsType<AppUnlockViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(5, unlock.NumberOfFailedUnlockAttempts);
                Assert.Contains("IsPasswordValidState: TooManyAttempts", start.Output.ToString());
                Assert.Equal(5, start.Await(Mvx.Resolve<IAppUnlockDelayDataService>().GetAppUnlockDelay()).NumberOfFailedUnlockAttempts);
                Assert.False(Mvx.Resolve<IMasterKeyService>().IsMasterKeyAvailable);
            });
        }

        [Fact]
        public void AddPinTanContact_RefusesWrongPin()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                // A wrong PIN leaves the PIN/TAN step on screen with the PIN marked invalid and
                // nothing processed; the trailing 1 dismisses the message.
                start.Launch(UnlockAndAddDravavanContact + "Pin = 11111\nSendUserData\n1\n");

                var pinTan = Assert.IsType<AddBankContactPinTanMethodViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(AddBankContactPinTanMethodViewModel.PasswordValidation.Invalid, pinTan.PinValidationState);
                Assert.False(pinTan.HasProcessedUserData);
            });
        }

        [Fact]
        public void Finances_ShowsAccountsAndBalancesAfterSynchronization()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                start.Launch(UnlockAndAddDravavanContact + "Pin = 24680\nSendUserData\nShowFinancesViewModel\n");

                var finances = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                var accounts = finances.BankContactItems.Single().AccountItems;
                // The synchronised contact brings three accounts, and the formatted IBAN of the
                // first one appears in the output.
                Assert.Equal(3, accounts.Count);
                Assert.Contains("DE56 2802 0050 0471 1000 01", start.Output.ToString());
            });
        }
    }
}
