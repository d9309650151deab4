// Stands in for the Xamarin.Android host's security classes (Java.Security, Javax.Crypto,
// Android.Security.Keystore) that the QuasaDex security plugin uses. This machine has no Android
// keystore and no Java crypto provider: asking for either throws as Java does when they are missing,
// so the plugin's fallbacks take over.
using System;
using Android.Runtime;

namespace Java.Security
{
	[Register ("java/security/Key", "", "Java.Security.IKeyInvoker")]
	public interface IKey : IJavaObject
	{
	}

	[Register ("java/security/GeneralSecurityException", DoNotGenerateAcw = true)]
	public class GeneralSecurityException : Java.Lang.Exception
	{
		public GeneralSecurityException (string message) : base (message)
		{
		}
	}

	[Register ("java/security/KeyStoreException", DoNotGenerateAcw = true)]
	public class KeyStoreException : GeneralSecurityException
	{
		public KeyStoreException (string message) : base (message)
		{
		}
	}

	[Register ("java/security/NoSuchProviderException", DoNotGenerateAcw = true)]
	public class NoSuchProviderException : GeneralSecurityException
	{
		public NoSuchProviderException (string message) : base (message)
		{
		}
	}

	[Register ("java/security/NoSuchAlgorithmException", DoNotGenerateAcw = true)]
	public class NoSuchAlgorithmException : GeneralSecurityException
	{
		public NoSuchAlgorithmException (string message) : base (message)
		{
		}
	}

	[Register ("java/security/KeyStore", DoNotGenerateAcw = true)]
	public class KeyStore : Java.Lang.Object
	{
		[Register ("java/security/KeyStore$LoadStoreParameter", "", "Java.Security.KeyStore/ILoadStoreParameterInvoker")]
		public interface ILoadStoreParameter : IJavaObject
		{
		}

		protected KeyStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Throws for every type, so this stub never reaches Load, ContainsAlias or GetKey. On
		/// Android, KeyStore.getInstance("AndroidKeyStore") returns the platform keystore.
		/// </summary>
		public static KeyStore GetInstance (string type)
			=> throw new KeyStoreException (type + " not found");

		public void Load (ILoadStoreParameter param)
		{
		}

		public bool ContainsAlias (string alias) => false;

		public IKey GetKey (string alias, char[] password) => null;
	}
}

namespace Java.Security.Spec
{
	[Register ("java/security/spec/AlgorithmParameterSpec", "", "Java.Security.Spec.IAlgorithmParameterSpecInvoker")]
	public interface IAlgorithmParameterSpec : IJavaObject
	{
	}
}

namespace Javax.Crypto
{
	[Register ("javax/crypto/SecretKey", "", "Javax.Crypto.ISecretKeyInvoker")]
	public interface ISecretKey : Java.Security.IKey
	{
	}

	public enum CipherMode
	{
		EncryptMode = 1,
		DecryptMode = 2,
	}

	[Register ("javax/crypto/KeyGenerator", DoNotGenerateAcw = true)]
	public class KeyGenerator : Java.Lang.Object
	{
		protected KeyGenerator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Throws for every provider. On Android, KeyGenerator.getInstance returns a generator when
		/// the provider, such as AndroidKeyStore, supports the algorithm.
		/// </summary>
		public static KeyGenerator GetInstance (string algorithm, string provider)
			=> throw new Java.Security.NoSuchProviderException ("Provider not available: " + provider);

		public void Init (Java.Security.Spec.IAlgorithmParameterSpec @params)
		{
		}

		public ISecretKey GenerateKey () => null;
	}

	[Register ("javax/crypto/Cipher", DoNotGenerateAcw = true)]
	public class Cipher : Java.Lang.Object
	{
		protected Cipher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Throws for every transformation. Java returns a cipher when an installed provider
		/// supports the transformation.
		/// </summary>
		public static Cipher GetInstance (string transformation)
			=> throw new Java.Security.NoSuchAlgorithmException ("Cannot find any provider supporting " + transformation);

		public void Init (CipherMode opmode, Java.Security.IKey key)
		{
		}

		public void Init (CipherMode opmode, Java.Security.IKey key, Java.Security.Spec.IAlgorithmParameterSpec @params)
		{
		}

		public byte[] DoFinal (byte[] input) => null;

		public byte[] GetIV () => null;
	}
}

namespace Javax.Crypto.Spec
{
	[Register ("javax/crypto/spec/IvParameterSpec", DoNotGenerateAcw = true)]
	public class IvParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
	{
		readonly byte[] iv;

		public IvParameterSpec (byte[] iv)
		{
			this.iv = (byte[]) iv.Clone ();
		}
	}
}

namespace Android.Security.Keystore
{
	[Flags]
	public enum KeyStorePurpose
	{
		Encrypt = 1,
		Decrypt = 2,
	}

	[Register ("android/security/keystore/KeyGenParameterSpec", DoNotGenerateAcw = true)]
	public sealed class KeyGenParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
	{
		KeyGenParameterSpec ()
		{
		}

		[Register ("android/security/keystore/KeyGenParameterSpec$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object
		{
			public Builder (string keystoreAlias, KeyStorePurpose purposes)
			{
			}

			public Builder SetBlockModes (params string[] blockModes) => this;

			public Builder SetEncryptionPaddings (params string[] paddings) => this;

			public Builder SetUserAuthenticationRequired (bool required) => this;

			/// <summary>
			/// The alias, purposes and settings given to the builder are all ignored, while
			/// Android's spec passes them on to the key generator.
			/// </summary>
			public KeyGenParameterSpec Build () => new KeyGenParameterSpec ();
		}
	}

	[Register ("android/security/keystore/KeyPermanentlyInvalidatedException", DoNotGenerateAcw = true)]
	public class KeyPermanentlyInvalidatedException : Java.Lang.Exception
	{
		public KeyPermanentlyInvalidatedException ()
		{
		}

		protected KeyPermanentlyInvalidatedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
