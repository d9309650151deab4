/*
 * Encrypts values into byte arrays and decrypts them back using the key in _encryptionKey, which
 * this class never assigns, so a derived class must set it before either method runs. Dates, ints,
 * decimals, bools, byte arrays, strings and BACSecureString each map to a matching Crypto call.
 * Any other type is turned into JSON by the resolved converter and encrypted as a string.
 * DeserializeObject selects its branch from the requested type, so reading must use the same type
 * and key as writing.
 */
using System;
using System.Text;
using DDBAC.Net;
using DDBAC.Net.Security;
using QuasaDex.Data.Sqlite;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	public abstract class AbstractDDBACEncryptionHookConverter : INMHookConverter
	{
		#region Constructors

		public AbstractDDBACEncryptionHookConverter ()
		{
			// Resolved from the MvvmCross container, so a converter must be registered before any
			// derived instance is built.
			_converter = Mvx.Resolve<IMvxJsonConverter>();
		}

		#endregion

		#region Fields

		protected IMvxJsonConverter _converter;
		protected byte[] _encryptionKey;

		#endregion

		#region INMHookConverter implementation

		public object DeserializeObject (Type type, byte[] inputData)
		{
			// Types must match exactly, so a nullable int, for example, falls through to the JSON
			// branch.
			if(type == typeof(DateTime))
				return Crypto.DecryptDate(inputData, _encryptionKey);
			else if(type == typeof(int))
				return Crypto.DecryptInt(inputData, _encryptionKey);
			else if(type == typeof(decimal))
				return Crypto.DecryptDecimal(inputData, _encryptionKey);
			else if(type == typeof(bool))
				return Crypto.DecryptBool(inputData, _encryptionKey);
			else if(type == typeof(byte[]))
				return Crypto.DecryptBytes(inputData, _encryptionKey);
			else if(type == typeof(string))
				return Crypto.DecryptString(inputData, _encryptionKey);
			else if(type == typeof(BACSecureString))
			{
				// Mirrors SerializeObject, which writes zero bytes for an empty secure string.
				if (inputData == null || inputData.Length == 0)
					return new BACSecureString(string.Empty);
				return Crypto.DecryptSecureString(inputData, _encryptionKey);
			}
			else if(inputData.Length == 0)
				return null;
			else
			{
				// JSON-backed values are decrypted as raw bytes and read as UTF-8 text before the
				// converter rebuilds the requested type.
				byte[] inputUnCryptedData = Crypto.DecryptBytes(inputData, _encryptionKey);
				string inputString = Encoding.UTF8.GetString(inputUnCryptedData, 0, inputUnCryptedData.Length);
				return _converter.DeserializeObject (type, inputString);
			}
		}

		public byte[] SerializeObject (object toSerialise)
		{
			if(toSerialise == null)
				return new byte[0];

			// Uses the runtime type, so a value passed as object still reaches its typed branch.
			Type type = toSerialise.GetType ();

			if(type == typeof(DateTime))
				return Crypto.EncryptDate((DateTime)toSerialise, _encryptionKey);
			else if(type == typeof(int))
				return Crypto.EncryptInt((int)toSerialise, _encryptionKey);
			else if(type == typeof(decimal))
				return Crypto.EncryptDecimal((decimal)toSerialise, _encryptionKey);
			else if(type == typeof(bool))
				return Crypto.EncryptBool((bool)toSerialise, _encryptionKey);
			else if(type == typeof(byte[]))
				return Crypto.EncryptBytes(toSerialise as byte[], _encryptionKey);
			else if(type == typeof(string))
				return Crypto.EncryptString(toSerialise as string, _encryptionKey);
			else if(type == typeof(BACSecureString))
			{
				var secureString = toSerialise as BACSecureString;
				if (secureString.Length > 0)
				{
					return Crypto.EncryptSecureString(secureString, _encryptionKey);
				}
				else
				{
					return new byte[0];
				}
			}
			else
			{
				var serialisedObject = _converter.SerializeObject (toSerialise);

				return Crypto.EncryptString (serialisedObject, _encryptionKey);
			}
		}
		#endregion
	}
}
