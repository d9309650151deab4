using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using NormeTo.Core.LegacyDatabase;
using DDBAC.Net;
using DDBAC.Net.Security;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    /// <summary>
    /// The <see cref="MasterKeyService"/> is responsible for all master-key operations (creating, encryption and decryption).
    /// 
    /// The idea is, that the encryption-key used for database-encryption is itself encrypted with a key created from a passphrase.
    /// The encrypted encryption-key (also referred to as master-key) is stored in database and should be accessible all the time, so that
    /// the app is able to encrypt/decrypt database. In contrast the passphrase is not stored, meaning that you have to enter it if you want to log in.
    /// 
    /// Usage:
    /// - On first app-start, the user sets a passphrase and <see cref="CreateMasterKey"/> generates and stores the encrypted master-key.
    /// - On every following app-start, the passphrase is requested and <see cref="DecryptMasterKey"/> decrypts the master-key into memory.
    ///   An <see cref="InvalidPassphraseException"/> is thrown if the passphrase is wrong.
    /// - At app exit, the decrypted key can be cleared from memory using <see cref="RemoveDecryptedMasterKeyFromMemory"/>.
    /// - To access the master-key, use <see cref="GetMasterKey"/> (throws a <see cref="KeyNotDecryptedException"/> if it is not decrypted).
    /// </summary>
    public class MasterKeyService : IMasterKeyService
    {
        /// <summary>
        /// The current encryption version of the master-key database entry.
        /// </summary>
        private static readonly int CurrentEncryptionVersion = 2;

        /// <summary>
        /// The minimum binary length when encrypting anything with a passphrase.
        /// </summary>
        private static readonly int MinimumBinaryLength = 20;

        /// <summary>
        /// The desired key-size of the master-key in bytes. Make sure, that the used algorithm supports this length.
        /// </summary>
        private static readonly int MasterKeyMinimumBinaryLength = 32;

        /// <summary>
        /// The minimum number of milliseconds, the master-key must use for encryption / decryption using master-key-key.
        /// </summary>
        private static readonly int MinimumMillisecondsForCompleteEncryption = 5000;

        /// <summary>
        /// The upper bound of the random number of iterations which is added to the required number of iterations.
        /// </summary>
        private static readonly int MaximumMillisecondsToBeAdded_Random100MsIncrements = 1000;

        /// <summary>
        /// FIXED SALT - DON'T CHANGE!
        /// Must-remain-constant-salt to detect, if the key has been decrypted correctly. If the key has been decrypted correctly, the decrypted test string stored in database equals this salt string.
        /// </summary>
        private static readonly string MandatorySalt = "<FIXED_VALIDATION_SALT>";

        /// <summary>
        /// Separator-string, which is attached to a passphrase before using it as master-key-key. Do not change this ever.
        /// </summary>
        private static readonly string Separator = "<PASSPHRASE_SEPARATOR>";

        /// <summary>
        /// The overwrite separator for a master key key.
        /// </summary>
        private static readonly string OverwriteSeparator = "a0-Z";

        /// <summary>
        /// The key to store the the decrypted master key credentials during an app function
        /// </summary>
        private static readonly string cacheBasicLoginKey = "CREDENTIALS";

        /// <summary>
        /// The database service needed for getting and setting encrypted database-key.
        /// </summary>
        private IDatabaseService _database;

        /// <summary>
        /// The legacy database service needed for loading data from a legacy database.
        /// </summary>
        private ILegacyDatabaseService _legacyDatabase;

        /// <summary>
        /// The random bytes generator service needed for generating random salt.
        /// </summary>
        private readonly IRandomBytesGeneratorService _randomBytesGeneratorService;

        /// <summary>
        /// The random generator (Used for adding a random number of iterations).
        /// </summary>
        private readonly Random _random;

        /// <summary>
        /// Holds the master key (also referred to as the encryption/decryption key).
        /// </summary>
        private byte[] _key;

        /// <summary>
        /// We need this so that the ServiceFactory class can resolve the required interfaces.
        /// </summary>
        /// <param name="randomBytesGeneratorService"></param>
        public MasterKeyService( IRandomBytesGeneratorService randomBytesGeneratorService )
        {
            // _database and _legacyDatabase stay null until Initialize runs, so Initialize must be
            // called before any method that touches the database.
            _randomBytesGeneratorService = randomBytesGeneratorService;
            _random = new Random();
        }

        public bool IsMasterKeyAvailable
        {
            get { return _key != null; }
        }

        public void Initialize()
        {
            // The KeyData and DecryptionTest tables are created here, and every create, decrypt
            // and validate call relies on them.
            _database = Mvx.Resolve<IDatabaseService>();
            _database.InitializeTable<KeyData>();
            _database.InitializeTable<DecryptionTest>();

            _legacyDatabase = Mvx.Resolve<ILegacyDatabaseService>();
        }

        public byte[] GetMasterKey()
        {
            // Returns the array held in _key, not a copy. RemoveDecryptedMasterKeyFromMemory
            // zeroes it in place, so every holder sees zeros afterwards.
            if( _key != null )
            {
                return _key;
            }
            throw new KeyNotDecryptedException( "The decrypted master-key is currently not available in memory. It has to be decrypted from database." );
        }

        /// <summary>
        /// Gets the master-key as hex-string with the overwrite separator appended, for use as a key passphrase.
        /// </summary>
        /// <returns>A task containing the generated key.</returns>
        public Task<BACSecureString> GetMasterKeyForUseAsKeyPassphrase()
        {
            if( _key != null )
            {
                // A 32-byte key gives 64 hex characters plus the 4 of OverwriteSeparator, 68 in
                // all. IsCorrectMasterKeyForUseAsKeyPassphrase compares against exactly this
                // string.
                var keyAsHexString = Tools.BytesToHexString( this._key );
                return Task.FromResult( new BACSecureString( string.Format( "{0}{1}", keyAsHexString, OverwriteSeparator ) ) );
            }
            throw new KeyNotDecryptedException( "The decrypted master-key is currently not available in memory. It has to be decrypted from database." );
        }

        /// <summary>
        /// Creates a master-key (also referred to as encryption/decryption key) when the app is all first launched.
        /// 
        /// 1) Created salt and iterations used for master-key-key-generation.
        /// 2) Encrypts master key.
        /// 3) Save all to database.
        /// </summary>
        /// <param name="passphrase">The passphrase.</param>
        /// <returns>Nothing</returns>
        public async Task CreateMasterKey( BACSecureString passphrase )
        {
            // Order matters: the existence check runs before any random bytes or timing work, and
            // _key is set before the DecryptionTest row is written.
            int numberOfIterations;
            byte[] salt, key, encrypted;
            BACSecureString masterKeyKeyPassphrase;

            // Check if all important arguments are set.
            if( passphrase == null )
            {
                throw new ArgumentException( "The passphrase must not be null" );
            }
            // An empty passphrase is an ArgumentException here, while DecryptMasterKey reports the
            // same input as InvalidPassphraseException.
            if( passphrase.Length == 0 )
            {
                throw new ArgumentException( "The passphrase must not be empty" );
            }

            // Make sure that no master-key was created before.
            await CheckForExistingKeyAndThrow();

            // Generate passphrase used as master-key-key.
            masterKeyKeyPassphrase = GeneratePassphraseFromPassphrase( passphrase );

            // Generate random salt.
            salt = await GetRandomSalt();

            // Create master-key (also referred to as database-encryption-key).
            key = await GetRandomBytesForMasterKey();

            // Determine the number of iterations needed for a key, depending on the number
            // of milliseconds it takes to create an encrypted master-key.
            numberOfIterations = await GetNumberOfIterationsRequired( masterKeyKeyPassphrase, salt, key );

            // Encrypt master-key.
            encrypted = await Task.Run( () => Crypto.EncryptKeyWithPassword( masterKeyKeyPassphrase, salt, numberOfIterations, key ) );

            // Save the key in database.
            await _database.InsertOrReplace( new KeyData()
                                            {
                                                Id = null,
                                                Iterations = numberOfIterations,
                                                Salt = salt,
                                                Key = encrypted,
                                                EncryptionVersion = CurrentEncryptionVersion,
                                            } );

            // Keep the decrypted master-key in memory and save the decryption test with it.
            _key = key;
            // Written only after _key holds the new key. ValidateKey later reads this row back
            // under a candidate key and compares it with MandatorySalt.
            await _database.InsertOrReplace( new DecryptionTest( MandatorySalt ) );
        }

        /// <summary>
        /// Decrypts an encrypted master-key with the passphrase and stores it in memory for later retrieval by <see cref="GetMasterKey"/>.
        /// Throws an <see cref="InvalidPassphraseException"/> if the passphrase is wrong.
        /// </summary>
        /// <param name="passphrase">The passphrase (Must not be null).</param>
        /// <param name="keepPreviousKeyOnFailure">True, if the previous key should be kept (in memory) if decryption has failed, False if new key is null.</param>
        /// <returns>True if the stored encryption version is missing or outdated, else False.</returns>
        public async Task<bool> DecryptMasterKey( BACSecureString passphrase, bool keepPreviousKeyOnFailure = false )
        {
            KeyData keyData;
            BACSecureString masterKeyKeyPassphrase;
            byte[] decryptedKey;

            // Null or empty input is reported as InvalidPassphraseException, so
            // IsCorrectMasterKeyPassphrase answers false instead of throwing.
            if( passphrase == null || passphrase.Length == 0 )
            {
                throw new InvalidPassphraseException( "The passphrase must not be null or empty" );
            }

            // Load encrypted master key.
            keyData = await GetKeyData();
            // Exceptions from GetKeyData (null result, no row, several rows) propagate unchanged
            // and are not treated as a wrong passphrase.
            masterKeyKeyPassphrase = GeneratePassphraseFromPassphrase( passphrase );
            decryptedKey = null;

            // Decrypt master-key with master-key-key.
            try
            {
                // A wrong passphrase may throw here or yield wrong bytes without an error. The
                // second case is caught by ValidateKey.
                decryptedKey = await Task.Run( () => Crypto.DecryptKeyWithPassword( masterKeyKeyPassphrase, keyData.Salt, keyData.Iterations, keyData.Key ) );
            }
            catch( Exception e )
            {
                // _key is untouched on this path, whatever keepPreviousKeyOnFailure says.
                throw new InvalidPassphraseException( "Failed to decrypt master-key with the given passphrase.", e, null );
            }

            // Validate the decrypted master-key and keep it in memory.
            try
            {
                // A row without EncryptionVersion is validated as version 1, against the legacy
                // database.
                await ValidateKey( decryptedKey, keyData.EncryptionVersion ?? 1 );
                _key = decryptedKey;
            }
            catch( InvalidPassphraseException )
            {
                // Only a failed validation clears _key. With keepPreviousKeyOnFailure, a key
                // loaded earlier survives a wrong passphrase.
                if( !keepPreviousKeyOnFailure )
                {
                    _key = null;
                }
                throw;
            }

            // A missing version or one below CurrentEncryptionVersion returns true. Example: a row
            // with version 1 gives true, and a row with version 2 gives false.
            return !keyData.EncryptionVersion.HasValue || keyData.EncryptionVersion < CurrentEncryptionVersion;
        }

        /// <summary>
        /// Changes A master-key passphrase after verifying the current passphrase.
        /// </summary>
        /// <param name="currentPassphrase">The current passphrase.</param>
        /// <param name="newPassphrase">The new passphrase.</param>
        /// <returns>Nothing</returns>
        public async Task ChangePassphraseForMasterKey( BACSecureString currentPassphrase, BACSecureString newPassphrase )
        {
            // The salt and iterations of the stored row are reused and only Key is replaced. The
            // current passphrase is checked with keepPreviousKeyOnFailure, so on success _key
            // holds the key that gets re-encrypted. EncryptionVersion keeps its loaded value,
            // while a current-version DecryptionTest is written again.
            KeyData keyData;
            BACSecureString newMasterKeyKeyPassphrase;

            // Check if passphrases are provided.
            if( currentPassphrase == null || currentPassphrase.Length == 0 )
            {
                throw new InvalidPassphraseException( "The current passphrase must not be null or empty" );
            }
            // Both checks run before any database access, so rejected input never changes state.
            if( newPassphrase == null || newPassphrase.Length == 0 )
            {
                throw new ArgumentException( "The new passphrase must not be null or empty" );
            }

            // Load current encrypted master key.
            keyData = await GetKeyData();

            // Decrypt master-key with current passphrase.
            await DecryptMasterKey( currentPassphrase, keepPreviousKeyOnFailure: true );

            // Create master-key-key from new passphrase.
            newMasterKeyKeyPassphrase = GeneratePassphraseFromPassphrase( newPassphrase );

            // Reencrypt/encrypt master-key using new master-key-key.
            keyData.Key = await Task.Run( () => Crypto.EncryptKeyWithPassword( newMasterKeyKeyPassphrase, keyData.Salt, keyData.Iterations, _key ) );

            // Save to database.
            await _database.InsertOrReplace( keyData );

            // Update decryption test
            await _database.InsertOrReplace( new DecryptionTest( MandatorySalt ) );
        }

        /// <summary>
        /// Checks if the passphrase is correct by using <see cref="DecryptMasterKey"/>.
        /// </summary>
        /// <param name="passphrase">The passphrase (Must not be null).</param>
        /// <returns>True if passphrase is correct, else False.</returns>
        public async Task<bool> IsCorrectMasterKeyPassphrase( BACSecureString passphrase )
        {
            // On success, _key is replaced by the freshly decrypted key. Only
            // InvalidPassphraseException becomes false; other exceptions propagate.
            try
            {
                await DecryptMasterKey( passphrase, keepPreviousKeyOnFailure: true );
                return true;
            }
            catch( InvalidPassphraseException )
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the given passphrase ( which will be obtains by the GetMasterKeyForUseAsKeyPassphrase() method ) matches the key hold by this service.
        /// </summary>
        /// <param name="masterKeyKeyPassphrase"></param>
        /// <returns>True if the passphrase matches, else False.</returns>
        public async Task<bool> IsCorrectMasterKeyForUseAsKeyPassphrase( BACSecureString masterKeyKeyPassphrase )
        {
            // When no key is in memory, this throws KeyNotDecryptedException instead of returning
            // false.
            ArgAssertion.AssertArgumentIsNotNull( masterKeyKeyPassphrase, nameof( masterKeyKeyPassphrase ) );

            // Get pass from masterkey as HEX-string
            var mkAsString = await GetMasterKeyForUseAsKeyPassphrase();
            
            // Compare the given String proper key + separator with the actual key.
            var plainString = mkAsString.GetPlainString();
            // The comparison is exact and ordinal, so the separator and the letter case of the hex
            // digits must match.
            var result = masterKeyKeyPassphrase.GetPlainString().Equals( plainString );
            return result;
        }

        /// <summary>
        /// Removes the decrypted master key from memory.
        /// NOTE: Make sure, that all decrypted values in the database are not requested anymore.
        /// </summary>
        /// <returns>Nothing</returns>
        public Task RemoveDecryptedMasterKeyFromMemory()
        {
            // Overwrite master key with zero bytes.
            if( _key != null )
            {
                // Zeroing in place reaches every reference obtained from GetMasterKey before _key
                // is dropped.
                for( int i = 0; i < _key.Length; i++ )
                {
                    _key[i] = 0;
                }
            }

            _key = null;
            return Task.FromResult( true );
        }

        #region Private Methods.

        /// <summary>
        /// Checks if we already saved a key in database or not, and throws an exception if so. Throws another exception(KeyNotCreatedException) if retrieving the key from database fails.
        /// </summary>
        /// <returns>Nothing</returns>
        private async Task CheckForExistingKeyAndThrow()
        {
            // A null result counts as no existing key.
            try
            {
                // Check if there is already a master-key created.
                var keyData = await _database.GetAll<KeyData>().ConfigureAwait( false );

                // If yes, throw exception.
                if( keyData != null && keyData.Count > 0 )
                {
                    throw new KeyAlreadyExistsException( "A master-key already exists and there can only be one." );
                }
            }
            catch( KeyAlreadyExistsException )
            {
                // Rethrown as it is, so the general handler below does not wrap it into
                // KeyNotCreatedException.
                throw;
            }
            catch( Exception e )
            {
                // Database-exception.
                throw new KeyNotCreatedException( "Failed to check database for existing master-key.", e );
            }
        }

        /// <summary>
        /// Generate a passphrase from a given passphrase ( to be used as a key ) by appending the separator.
        /// </summary>
        /// <param name="passphrase">The input password</param>
        /// <returns>The input passphrase combined with the <see cref="Separator"/></returns>
        private BACSecureString GeneratePassphraseFromPassphrase( BACSecureString passphrase )
        {
            // Separator is part of the derived master-key-key. Changing it means no stored
            // master-key can be decrypted with the user's passphrase any more.
            return new BACSecureString( string.Format( "{0}{1}", passphrase.GetPlainString(), Separator ) );
        }

        /// <summary>
        /// Gets random bytes as salt (the password added before enrypting data).
        /// </summary>
        /// <returns>A task containing the salt.</returns>
        private Task<byte[]> GetRandomSalt()
        {
            // 20 bytes, the same value as MinimumBinaryLength.
            return _randomBytesGeneratorService.GetRandomBytes( 20 );
        }

        /// <summary>
        /// Gets random bytes as a base for a master key.
        /// </summary>
        /// <returns>A task containing the bytes.</returns>
        private Task<byte[]> GetRandomBytesForMasterKey()
        {
            // 32 bytes, the same value as MasterKeyMinimumBinaryLength.
            return _randomBytesGeneratorService.GetRandomBytes( 32 );
        }

        /// <summary>
        /// Determines the number of iterations required for key requirement determined by <see cref="MinimumMillisecondsForCompleteEncryption"/>.
        /// </summary>
        /// <param name="passphrase">The passphrase (which will usually be the master-key-key) to encrypt the master-key.</param>
        /// <param name="salt">The salt to encrypt the master-key.</param>
        /// <param name="encryptedKey">The master-key used for the test encryption.</param>
        /// <returns>A task containing the required number of iterations</returns>
        private Task<int> GetNumberOfIterationsRequired( BACSecureString passphrase, byte[] salt, byte[] encryptedKey )
        {
            return Task.Run( () =>
                             {
                                 int returnValue;
                                 var before = DateTime.UtcNow;
                                 // Trial run using MinimumMillisecondsForCompleteEncryption (5000)
                                 // as the iteration count; its output is discarded.
                                 Crypto.EncryptKeyWithPassword( passphrase, salt, MinimumMillisecondsForCompleteEncryption, encryptedKey );
                                 var after = DateTime.UtcNow;
                                 var duration = after.Subtract( before );
                                 // Scales the trial linearly to a 5000 ms target. Example: 5000
                                 // iterations in 1250 ms give 5000 * (5000 / 1250) = 20000.
                                 var encryptionCount = ( int )( MinimumMillisecondsForCompleteEncryption * ( MinimumMillisecondsForCompleteEncryption / duration.TotalMilliseconds ) );
                                 // The result never falls below 5000, and 0 to 999 are added.
                                 // Example: a 10000 ms trial yields 2500, which is raised to 5000
                                 // and ends between 5000 and 5999.
                                 returnValue = Math.Max( MinimumMillisecondsForCompleteEncryption, encryptionCount ) + _random.Next( MaximumMillisecondsToBeAdded_Random100MsIncrements );
                                 return returnValue;
                             } );
        }

        /// <summary>
        /// Validates a decrypted master-key by decrypting the stored test string with it and comparing it to <see cref="MandatorySalt"/>.
        /// The previous key in memory is restored afterwards.
        /// </summary>
        /// <param name="key">The decrypted master-key to validate.</param>
        /// <param name="encryptionVersion">The encryption version of the stored master-key.</param>
        /// <returns>Nothing</returns>
        private async Task ValidateKey( byte[] key, int encryptionVersion )
        {
            string testString;
            byte[] previousKey;

            if( key == null )
            {
                throw new DecryptionException( "Given key is null." );
            }

            // Use the given key for database-decryption.
            previousKey = _key;
            // The finally block below puts the previous key back on every path, success included,
            // so DecryptMasterKey must assign _key itself afterwards.
            _key = key;

            try
            {
                try
                {
                    // Only version 1 and CurrentEncryptionVersion can be validated; any other
                    // stored value fails with DecryptionException.
                    if( encryptionVersion == 1 )
                    {
                        testString = GetSingleValidationEntry( await _legacyDatabase.GetAll<LegacyDecryptionTest>() ).TestString;
                    }
                    else if( encryptionVersion == CurrentEncryptionVersion )
                    {
                        testString = GetSingleValidationEntry( await _database.GetAll<DecryptionTest>() ).TestString;
                    }
                    else
                    {
                        throw new DecryptionException( "Failed to validate master-key: Unknown encryption version." );
                    }
                }
                catch( DecryptionException )
                {
                    // Rethrown, so only other errors, such as database failures, get wrapped.
                    throw;
                }
                catch( Exception e )
                {
                    throw new DecryptionException( "Failed to validate master-key due to a database-problem. The previous key has been restored.", e );
                }
            }
            finally
            {
                // Restore the previous key.
                _key = previousKey;
            }

            // Compared after the previous key is restored. A null TestString also fails as an
            // invalid passphrase.
            if( !MandatorySalt.Equals( testString ) )
            {
                throw new InvalidPassphraseException( "The given passphrase is invalid." );
            }
        }

        /// <summary>
        /// Gets the only entry of a list of validation entries.
        /// </summary>
        /// <param name="entries">The entries loaded from database.</param>
        /// <returns>The single entry.</returns>
        private T GetSingleValidationEntry<T>( IList<T> entries )
        {
            // Exactly one test row is required; none or several both fail validation.
            if( entries == null || entries.Count == 0 || entries.Count > 1 )
            {
                throw new DecryptionException( "Failed to retrieve object for master-key-validation. The previous key has been restored." );
            }
            return entries[0];
        }

        #endregion Private Methods.

        #region Database Methods

        /// <summary>
        /// Get encrypted master key and it's salt and number of iterations from database.
        /// </summary>
        /// <returns>The salt ( byte[] ) and iterations ( int ).</returns>
        public async Task<KeyData> GetKeyData()
        {
            IList<KeyData> key;
            key = await _database.GetAll<KeyData>();

            // A null result, zero rows and several rows are told apart by exception type, so
            // callers can react to each.
            if( key == null )
            {
                throw new UnexpectedDatabaseException( "Failed to retrieve the encrypted master-key from database" );
            }

            if( key.Count == 0 )
            {
                throw new KeyNotFoundException( "No master-key was found in database" );
            }

            if( key.Count > 1 )
            {
                throw new MultipleKeysExistException( "FATAL: Multiple master-keys were found in database." );
            }

            return key[0];
        }

        /// <summary>
        /// Updates the database-encryption-version in the master-key database entry.
        /// </summary>
        /// <param name="version">The updated encryption version, determined by decrypting database, and string-checks.</param>
        /// <returns>Nothing</returns>
        public async Task UpdateEncryptionVersion( int version )
        {
            var key = await GetKeyData();
            // Downgrades are refused. An equal version is written again unchanged, and a row
            // without a version never compares as greater, so it can always be set.
            if( key.EncryptionVersion > version )
            {
                throw new UnexpectedDatabaseException( "Failed to update encryption version: Higher version already exists." );
            }
            key.EncryptionVersion = version;
            await _database.InsertOrReplace( key );
        }

        #endregion Database Methods
    }
}
