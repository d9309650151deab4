/*
 * Hands content to the platform: email as HTML or plain text, with or without an attachment,
 * generic sharing, or a PDF by URI. Each call reports its outcome as a bool.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ISharingService
    {
        Task<bool> SendEmail(string recipient, string subject, string body, bool isHtml = true);

        Task<bool> ShareData(string subject, string body);

        Task<bool> SendEmailWithAttachment(string recipient, string subject, string body, EmailAttachment attachment, bool isHtml = true);

        Task<bool> SharePdf(System.Uri uri);
    }
}
