/*
 * Writes one encrypted record many times in parallel through the database service. It checks that
 * exactly one row remains, readable through the service, and that the name does not appear in the
 * raw column. Each of 20 rounds starts 8 writes at once, alternating single and list inserts of
 * the same object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
using NormeTo.Core;
using QuasaDex.Data.Sqlite;
using Xunit;

namespace NormeTo.Console.Tests
{
    /// <summary>The detail screen of a bank contact saves the same contact twice at once (flaky BankContactJobTests).</summary>
    public class DatabaseServiceConcurrencyTests
    {
        [Fact]
        public void WritingOneObjectSeveralTimesAtOnce_KeepsItsEncryptedFields_StoredEncrypted()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                // The master key is created before any write of the encrypted type.
                start.Await(Mvx.Resolve<IMasterKeyService>().CreateMasterKey(new BACSecureString("Secret-Pass1")));
                var database = Mvx.Resolve<IDatabaseService>();
                database.InitializeTable<ManuallyEnteredRemittee>();
                var remittee = new ManuallyEnteredRemittee { Id = 1, Name = "Erika Mustermann", Iban = "DE02120300000000202051" };

                for (var round = 0; round < 20; round++)
                {
                    start.Await(Task.WhenAll(Enumerable.Range(0, 8).Select(i => i % 2 == 0
                        ? database.InsertOrReplace(remittee)
                        : database.InsertOrReplaceAll(new List<ManuallyEnteredRemittee> { remittee }))));

                    Assert.Equal("Erika Mustermann", start.Await(database.GetAll<ManuallyEnteredRemittee>()).Single().Name);
                }

                // The bytes are read through the helper rather than the service, so they are seen
                // as stored. The name must not appear in them as UTF-8 text.
                var stored = Mvx.Resolve<INMDatabaseHelperService>().RunReadAction(c => c.ExecuteScalar<byte[]>("select EncryptedData from ManuallyEnteredRemittee"));
                Assert.DoesNotContain("Erika", System.Text.Encoding.UTF8.GetString(stored));
            });
        }
    }
}
