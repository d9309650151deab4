using System.Threading.Tasks;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// Provides the legal and terms-of-service texts that ship with the app, for as long as none has been downloaded.
	/// The title of a text is the string "legal_view_item_title_{id}", its content the string "info_text_fallback_content_{id}".
	/// </summary>
	public class InfoTextFallbackDataService : IInfoTextFallbackDataService
	{
		private const string TitleResourceIdPrefix = "legal_view_item_title_";
		private const string ContentResourceIdPrefix = "info_text_fallback_content_";

		/// <summary>
		/// Answers null instead of throwing when no text ships for the id. The title is looked up
		/// only once content exists.
		/// </summary>
		public Task<InfoText> GetFallbackInfoText(string id)
		{
			string contentResourceId = ContentResourceIdPrefix + id;
			string content = NMResources.GetString(contentResourceId);

			// NMResources answers the key itself for a key that has no text: there is no bundled text for this id.
			if (content == contentResourceId)
			{
				return Task.FromResult<InfoText>(null);
			}

			string name = NMResources.GetString(TitleResourceIdPrefix + id);

			// The requested id becomes the BackendId, with Id null and the default LastUpdate.
			return Task.FromResult(InfoText.CreateFallbackInfoText(id, name, content));
		}
	}
}
