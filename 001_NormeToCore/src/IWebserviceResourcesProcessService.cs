/*
 * Decides whether web service resources need updating and updates them. It also serves info texts,
 * one by id or all, and certificate pins.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IWebserviceResourcesProcessService
    {
        Task<bool> ShouldUpdateWebServiceResources();

        Task UpdateWebserviceResources();

        Task<IList<InfoText>> GetAllInfoTexts();

        Task<InfoText> GetInfoText(string id);

        Task<IList<CertificatePin>> GetCertificatePins();
    }
}
