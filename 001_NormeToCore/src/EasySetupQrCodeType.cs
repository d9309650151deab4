namespace NormeTo.Core
{
	/// <summary>
	/// InitialCode is 0 and the default; ActivationCode is 1.
	/// </summary>
	public enum EasySetupQrCodeType
	{
		InitialCode,
		ActivationCode
	}
}
