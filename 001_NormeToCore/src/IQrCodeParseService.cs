/*
 * Parses scanned QR code text into remittance data, or asynchronously into easy-setup QR code
 * data.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IQrCodeParseService
    {
        QrCodeRemittance ParseQrCodePayload(string resultText);
        Task<EasySetupQrCode> ParseEasySetupQrCode(string resultText);
    }
}
