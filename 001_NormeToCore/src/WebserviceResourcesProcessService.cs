/*
 * Keeps a local copy of backend web-service resources (info texts, card images and certificate
 * pins) and serves it back, falling back to built-in values when nothing is stored.
 * ShouldUpdateWebServiceResources decides from local counts whether a refresh is due, and
 * UpdateWebserviceResources then downloads the resource list. That method refreshes the pins first
 * and rebuilds the info-text and card-image lists. GetAllInfoTexts, GetInfoText and
 * GetCertificatePins read the stored data and fill gaps from fallback sources. The pin list is
 * cached in a field that a pin update resets, so the next read picks up the new pins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform.Platform;

namespace NormeTo.Core
{
    public class WebserviceResourcesProcessService : AbstractProcessService, IWebserviceResourcesProcessService
    {
        public const string InfoTextIdTermsOfService = "TermsOfService";
        public const string InfoTextIdCashTermsOfService = "CashTermsOfService";
        public const string InfoTextIdEldarelTermsOfService = "EldarelTermsOfService";
        public const string InfoTextIdImpressum = "Impressum";
        public const string InfoTextIdLegal = "Legal";

        private const string CertificatePinsResourceName = "CertificatePins";

        private const string ImageFileNamePart = "png";

        private readonly IWebserviceResourcesBackendService webserviceResourcesBackendService;
        private readonly IInfoTextDataService infoTextDataService;
        private readonly IInfoTextFallbackDataService infoTextFallbackDataService;
        private readonly ISettingsDataService settingsDataService;
        private readonly ICertificatePinDataService certificatePinDataService;
        private readonly IMvxJsonConverter mvxJsonConverter;
        private readonly IConfigurationService configurationService;
        private readonly ICardImageDataService cardImageDataService;

        /// <summary>
        /// The five info-text ids this service handles. Its count (5) is also the minimum number of
        /// stored info texts below which a refresh is requested.
        /// </summary>
        private readonly ISet<string> relevantInfoTextIds;

        /// <summary>
        /// Null means the pins have not been loaded yet or were invalidated by a pin update. Once
        /// set, GetCertificatePins returns it without reading storage.
        /// </summary>
        private IList<CertificatePin> currentCertificatePinsCache;

        public WebserviceResourcesProcessService(IWebserviceResourcesBackendService webserviceResourcesBackendService,
            IInfoTextDataService infoTextDataService,
            IInfoTextFallbackDataService infoTextFallbackDataService,
            ISettingsDataService settingsDataService,
            ICertificatePinDataService certificatePinDataService,
            IMvxJsonConverter jsonConverter,
            IConfigurationService configurationService,
            IReachabilityService reachabilityService,
            ICardImageDataService cardImageDataService)
            : base(reachabilityService)
        {
            relevantInfoTextIds = new HashSet<string>
            {
                InfoTextIdTermsOfService,
                InfoTextIdCashTermsOfService,
                InfoTextIdEldarelTermsOfService,
                InfoTextIdImpressum,
                InfoTextIdLegal
            };

            this.webserviceResourcesBackendService = webserviceResourcesBackendService;
            this.infoTextDataService = infoTextDataService;
            this.infoTextFallbackDataService = infoTextFallbackDataService;
            this.settingsDataService = settingsDataService;
            this.certificatePinDataService = certificatePinDataService;
            this.mvxJsonConverter = jsonConverter;
            this.configurationService = configurationService;
            this.cardImageDataService = cardImageDataService;
        }

        /// <summary>
        /// Returns true as soon as one check shows missing data. That means fewer stored info texts
        /// than relevant ids (for example 4 &lt; 5), no stored pins, or no stored card images. The
        /// later counts are skipped once an earlier one decides.
        /// </summary>
        public async Task<bool> ShouldUpdateWebServiceResources()
        {
            int currentNbInfoTexts = await infoTextDataService.CountInfoTexts();
            if (currentNbInfoTexts < relevantInfoTextIds.Count)
                return true;

            int currentNbCertificatePins = await certificatePinDataService.CountCertificatePins();
            if (currentNbCertificatePins == 0)
                return true;

            int currentNbCardImages = await cardImageDataService.CountCardImages();

            return currentNbCardImages == 0;
        }

        public async Task UpdateWebserviceResources()
        {
            // Reachability is checked before any backend call is attempted.
            await EnsureReachability().ConfigureAwait(false);

            IList<WebserviceResource> webServiceResources = await webserviceResourcesBackendService.GetResources().ConfigureAwait(false);

            // Pins are handled before the loop so they are updated even though their name is
            // neither an info-text id nor a png type.
            WebserviceResource certificatePinsResource = webServiceResources.FirstOrDefault(resource => resource.Name == CertificatePinsResourceName);
            if (certificatePinsResource != null)
                await updateCertificatePins(certificatePinsResource).ConfigureAwait(false);

            IList<InfoText> currentInfoTextsStored = await infoTextDataService.GetInfoTexts().ConfigureAwait(false);
            IList<InfoText> infoTextsToUpdate = new List<InfoText>();

            IList<CardImage> currentCardImagesStored = await cardImageDataService.GetCardImages(false).ConfigureAwait(false);
            IList<CardImage> cardImagesToUpdate = new List<CardImage>();

            // A resource whose name is a relevant info-text id is always treated as an info text,
            // whatever its type. Only other resources are tested for the png type. A null Type
            // yields null from the ?. operator, which never equals "png", so such a resource is
            // skipped.
            foreach (WebserviceResource webServiceResource in webServiceResources)
            {
                if (relevantInfoTextIds.Contains(webServiceResource.Name))
                    await updateResource(webServiceResource, currentInfoTextsStored, infoTextsToUpdate, resource => new InfoText
                    {
                        Name = resource.Name,
                        LastUpdate = resource.LastUpdate ?? DateTime.MinValue,
                        BackendId = resource.Name
                    }); // we only store the Infotext Info, not the content, it's too long.
                else if ("png" == webServiceResource.Type?.ToLowerInvariant())
                    await updateResource(webServiceResource, currentCardImagesStored, cardImagesToUpdate, resource => new CardImage
                    {
                        Name = resource.Name,
                        LastUpdate = resource.LastUpdate ?? DateTime.MinValue
                    }); // we only store the CardImage Info, not the content, it's too long.
            }

            // Every previously stored info text and card image is passed to the remove calls
            // before the newly built lists are written. This happens whether or not the backend
            // listed those entries again.
            await infoTextDataService.RemoveInfoTexts(currentInfoTextsStored).ConfigureAwait(false);
            await infoTextDataService.UpdateInfoTexts(infoTextsToUpdate).ConfigureAwait(false);
            await cardImageDataService.RemoveCardImages(currentCardImagesStored).ConfigureAwait(false);
            await cardImageDataService.UpdateCardImages(cardImagesToUpdate).ConfigureAwait(false);
        }

        /// <summary>
        /// Matches stored entries to ids by BackendId and appends a fallback text for each relevant
        /// id with no stored match. For example, with only TermsOfService and Legal stored, three
        /// fallback texts are added. The list returned by the data service is extended in place.
        /// </summary>
        public async Task<IList<InfoText>> GetAllInfoTexts()
        {
            var firstLoadInfoTexts = await infoTextDataService.GetInfoTexts().ConfigureAwait(false);

            foreach (string infoTextId in relevantInfoTextIds)
            {
                if (!InfoTextExistsInLocalList(firstLoadInfoTexts, infoTextId))
                    firstLoadInfoTexts.Add(await infoTextFallbackDataService.GetFallbackInfoText(infoTextId).ConfigureAwait(false));
            }

            return firstLoadInfoTexts;
        }

        /// <summary>
        /// The stored text wins. The fallback service is only queried when the stored lookup
        /// returns null.
        /// </summary>
        public async Task<InfoText> GetInfoText(string id)
        {
            InfoText firstLoadText = await infoTextDataService.GetInfoText(id).ConfigureAwait(false);

            return firstLoadText ?? await infoTextFallbackDataService.GetFallbackInfoText(id).ConfigureAwait(false);
        }

        /// <summary>
        /// On first call, reads the stored pins. If storage returns null or an empty list, it uses
        /// the configured basic pins instead. Either result is cached until updateCertificatePins
        /// clears the cache.
        /// </summary>
        public async Task<IList<CertificatePin>> GetCertificatePins()
        {
            if (currentCertificatePinsCache != null)
                return currentCertificatePinsCache;

            var currentCertificatePins = await certificatePinDataService.GetAll().ConfigureAwait(false);

            if (currentCertificatePins == null || currentCertificatePins.Count == 0)
                currentCertificatePins = configurationService.BasicCertificatePins;

            currentCertificatePinsCache = currentCertificatePins;

            return currentCertificatePins;
        }

        /// <summary>
        /// Linear search that stops at the first entry whose BackendId equals the id. Returns false
        /// for an empty list.
        /// </summary>
        private bool InfoTextExistsInLocalList(IList<InfoText> localInfoTexts, string id)
        {
            var firstLoadText = false;
            foreach (var item in localInfoTexts)
            {
                if (item.BackendId == id)
                {
                    firstLoadText = true;
                    break;
                }
            }
            return firstLoadText;
        }

        /// <summary>
        /// Skips the download only when both dates exist and the backend date is not newer than the
        /// stored one. If either date is missing, the pins are always fetched and replaced.
        /// </summary>
        private async Task updateCertificatePins(WebserviceResource certificatePinsResource)
        {
            var currentSettings = await settingsDataService.GetOrCreateSettings().ConfigureAwait(false);

            if (certificatePinsResource.LastUpdate.HasValue && currentSettings.LastCertificatePinsUpdateDate.HasValue &&
                certificatePinsResource.LastUpdate.Value <= currentSettings.LastCertificatePinsUpdateDate.Value)
                return;

            string data = await webserviceResourcesBackendService.GetContent(CertificatePinsResourceName).ConfigureAwait(false);
            var newCertificatePins = mvxJsonConverter.DeserializeObject<List<CertificatePin>>(data);

            // Id and EncryptedData are cleared on every deserialized pin before they are handed to
            // ReplaceAll.
            foreach (var certificatePin in newCertificatePins)
            {
                certificatePin.Id = null;
                certificatePin.EncryptedData = null;
            }

            await certificatePinDataService.ReplaceAll(newCertificatePins).ConfigureAwait(false);

            // Clearing the cache makes the next GetCertificatePins read the pins that were just
            // stored.
            currentCertificatePinsCache = null;

            // The update date is saved only after ReplaceAll completes. If the replace fails, the
            // date stays old and the next run downloads the pins again. A null backend date is
            // stored as null, which forces a download next time.
            currentSettings.LastCertificatePinsUpdateDate = certificatePinsResource.LastUpdate;
            await settingsDataService.InsertOrReplace(currentSettings).ConfigureAwait(false);
        }

        /// <summary>
        /// Downloads the resource content, builds the stored entry through the caller's converter
        /// and appends it to resourcesToUpdate. The currentResourcesArray parameter is not read in
        /// this method.
        /// </summary>
        private async Task updateResource<T>(WebserviceResource webserviceResource, IList<T> currentResourcesArray, IList<T> resourcesToUpdate,
            Func<WebserviceResource, T> convertCallback)
            where T : IWebServiceUpdatableResource
        {
            // Download the content
            string content = await webserviceResourcesBackendService.GetContent(webserviceResource.Name).ConfigureAwait(false);
            T resource = convertCallback(webserviceResource);
            // an info text keeps its text: the legal screen and the terms of service read it
            if (resource is InfoText infoText)
                infoText.Content = content;
            resourcesToUpdate.Add(resource);
        }
    }
}
