/*
 * Exercises the security settings through typed commands: changing the app password, the lock
 * time, and deleting all data from the unlock screen. The password test stores a remittee before
 * the change and reads it back afterwards, showing that stored data stays readable under the new
 * password. The lock test moves the app to the background (bg) and back (fg) under two lock times.
 * The deletion test expects the welcome screen on this and a later start, and an empty KeyData
 * table.
 */
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Security settings (app password, lock time, fingerprint switches) and removing all app data.</summary>
    public class SecuritySettingsJobTests
    {

        [Fact]
        public void ChangeAppPassword_NewUnlocks_OldNoLonger_StoredDataStillDecrypts()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                // Stored before the change, to be read back under the new password at the end.
                start.Await(Mvx.Resolve<IDatabaseService>().InsertOrReplace(new ManuallyEnteredRemittee { Id = 1, Name = "Erika Mustermann", Iban = "DE02120300000000202051" }));

                // This script makes three attempts. The first pairs a wrong old password with a
                // too simple new one, so the change command cannot run. The second pairs a strong
                // new password with the still wrong old one and is refused with a message. The
                // third supplies the right old password and succeeds. Each trailing 1 answers the
                // dialog shown after a run. AfterFiveMinutes is set first, to see that it outlasts
                // the change.
                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\ntab 5\nSelectItem 2.3\nAppLockType = AfterFiveMinutes\n" +
                             "ShowChangeAppPasswordViewModel\nOldPassword = Falsch-2026\nNewPassword = neugeheim27\nNewPasswordValidation = neugeheim27\nChangePassword\n" +
                             "NewPassword = Neu-Geheim-27\nNewPasswordValidation = Neu-Geheim-27\nChangePassword\n1\n" +
                             "OldPassword = Geheim-2026\nChangePassword\n1\n");

                var output = start.Output.ToString();
                Assert.Contains("IsFingerPrintAvailableAndUsable: False", output);
                // The first attempt's new password, neugeheim27, has only two kinds of characters,
                // so the command is blocked rather than run.
                Assert.Contains("(ChangePasswordCommand cannot run now)", output);
                Assert.Contains("Das bisherige App-Passwort ist nicht korrekt.", output);
                Assert.Contains("Ihr App-Passwort wurde geändert.", output);
                Assert.IsType<SecurityViewModel>(start.Start.Presenter.Visible);

                // On the next start the old password is refused and the new one leads to the
                // finances screen.
                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\nPasswordInput = Neu-Geheim-27\nValidatePassword\n");

                Assert.Contains("IsPasswordValidState: Invalid", start.Output.ToString());
                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                // The lock time chosen before the password change is still in force after it.
                Assert.Equal(AppLockTimeType.AfterFiveMinutes, Mvx.Resolve<IUserPreferencesService>().AppLockMode);
                Assert.Equal("Erika Mustermann", start.Await(Mvx.Resolve<IDatabaseService>().GetAll<ManuallyEnteredRemittee>()).Single().Name);
            });
        }

        [Fact]
        public void LockImmediately_ShowsUnlockScreenOnReturn_AfterFiveMinutesStaysUnlocked()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                // bg and fg follow at once, well inside five minutes, so the security screen stays
                // visible.
                start.Launch(Unlock + "tab 5\nSelectItem 2.3\nAppLockType = AfterFiveMinutes\nbg\nfg\n");
                Assert.IsType<SecurityViewModel>(start.Start.Presenter.Visible);

                // Under Immediately the same bg and fg pair is enough to bring the unlock screen.
                start.Type("AppLockType = Immediately\nbg\nfg\n");
                Assert.IsType<AppUnlockViewModel>(start.Start.Presenter.Visible);

                start.Type(Unlock);
                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
            });
        }

        [Fact]
        public void RemoveAppData_FromUnlockScreen_BringsBackOnBoarding()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                // ForgotPassword on the unlock screen leads to DeleteData, and the trailing 2
                // answers the dialog it opens.
                start.Launch("ForgotPassword\nDeleteData\n2\n");

                Assert.IsType<OnBoardingWelcomeViewModel>(start.Start.Presenter.Visible);
                // A start with no typed lines must still land on the welcome screen.
                start.Launch();
                Assert.IsType<OnBoardingWelcomeViewModel>(start.Start.Presenter.Visible);
                // The KeyData table is empty after deletion.
                Assert.Empty(start.Await(Mvx.Resolve<IDatabaseService>().GetAll<KeyData>()));
            });
        }
    }
}
