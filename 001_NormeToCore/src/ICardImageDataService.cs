/*
 * Stores card images locally; listing can skip the image content, and single images are fetched by
 * name.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface ICardImageDataService
	{
		void Initialize();

		Task RemoveCardImages(IList<CardImage> outdatedList );
		
		Task UpdateCardImages(IList<CardImage> cardImages);

		Task<IList<CardImage>> GetCardImages(bool withContent = true);

		Task<int> CountCardImages();

		Task<CardImage> GetCardImage(string name);

	}
}
