/*
 * Flag set that pairs the pinned item, public key or certificate, with a hash, SHA-1 or SHA-256.
 */
namespace NormeTo.Core
{
	using System;
	using System.Runtime.Serialization;

	[Flags]
	public enum CertificatePinType
	{
		PublicKey = 0x01,
		Certificate = 0x02,
		Sha1 = 0x10,
		Sha256 = 0x20,

		/// <summary>
		/// Combined value with its serialized name, for example PublicKeySha256 = 0x01 | 0x20 =
		/// 0x21.
		/// </summary>
		[EnumMember(Value = "PublicKeySha1")] PublicKeySha1 = PublicKey | Sha1,
		[EnumMember(Value = "PublicKeySha256")] PublicKeySha256 = PublicKey | Sha256,
		[EnumMember(Value = "CertificateSha1")] CertificateSha1 = Certificate | Sha1,
		[EnumMember(Value = "CertificateSha256")] CertificateSha256 = Certificate | Sha256,
	}
}
