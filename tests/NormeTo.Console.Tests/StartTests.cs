using System.Linq;
using DDBAC.Net;
using MvvmCross.Platform;
using NormeTo.Core;
using QuasaDex.Data.Sqlite;
using Xunit;

namespace NormeTo.Console.Tests
{
    public class StartTests
    {
        private const string AppPassword = "Secret-Pass1";

        [Fact]
        public void FreshDataFolder_OpensOnBoarding()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                Assert.IsType<OnBoardingViewModel>(start.Start.Presenter.Path.First());
                Assert.IsType<OnBoardingWelcomeViewModel>(start.Start.Presenter.Visible);
            });
        }

        [Fact]
        public void DatabaseService_StoresEncryptedFieldInSqlite_AndReadsItBack()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                start.Await(Mvx.Resolve<IMasterKeyService>().CreateMasterKey(new BACSecureString(AppPassword)));
                var database = Mvx.Resolve<IDatabaseService>();
                database.InitializeTable<ManuallyEnteredRemittee>();

                start.Await(database.InsertOrReplace(new ManuallyEnteredRemittee { Id = 1, Name = "Erika Mustermann", Iban = "DE02120300000000202051" }));

                var stored = Mvx.Resolve<INMDatabaseHelperService>().RunReadAction(c => c.ExecuteScalar<byte[]>("select EncryptedData from ManuallyEnteredRemittee"));
                Assert.DoesNotContain("Erika", System.Text.Encoding.UTF8.GetString(stored));
                var read = start.Await(database.GetAll<ManuallyEnteredRemittee>());
                Assert.Equal("Erika Mustermann", read.Single().Name);
            });
        }

        [Fact]
        public void MasterKeyService_RefusesWrongAppPassword()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                var masterKeyService = Mvx.Resolve<IMasterKeyService>();
                start.Await(masterKeyService.CreateMasterKey(new BACSecureString(AppPassword)));
                start.Await(masterKeyService.RemoveDecryptedMasterKeyFromMemory());

                Assert.Throws<InvalidPassphraseException>(() => start.Await(masterKeyService.DecryptMasterKey(new BACSecureString("Wrong-Pass1"))));
                Assert.False(masterKeyService.IsMasterKeyAvailable);
            });
        }
    }
}
