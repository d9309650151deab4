/*
 * Builds a German IBAN string from a bank code and an account number.
 */
namespace NormeTo.Core
{
	public interface IIBANCalculatorService
	{
		string ConvertToStandardGermanIban (string bankCode, string accountNumber);
	}
}
