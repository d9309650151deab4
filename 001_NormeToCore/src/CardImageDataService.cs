/*
 * Persists card images through the database service, wrapping every database failure in
 * UnexpectedDatabaseException. Initialize sets up the CardImage table; the other methods read,
 * count, replace or delete its rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	/// <summary>
	/// Stores the card images that are downloaded as webservice resources.
	/// </summary>
	public class CardImageDataService : ICardImageDataService
	{
		private const string _logTag = "DB";

		private readonly IDatabaseService _databaseService;

		public CardImageDataService(IDatabaseService databaseService)
		{
			_databaseService = databaseService;
		}

		public void Initialize()
		{
			_databaseService.InitializeTable<CardImage>();
		}

		public async Task RemoveCardImages(IList<CardImage> outdatedList)
		{
			try
			{
				await _databaseService.DeleteAll<CardImage>(outdatedList).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				// The message names how many images were passed, or "null" when no list was given.
				throw new UnexpectedDatabaseException(
					$"Failed to remove {((outdatedList != null) ? $"{outdatedList.Count}" : "null")} card images", ex);
			}
		}

		public async Task UpdateCardImages(IList<CardImage> cardImages)
		{
			try
			{
				await _databaseService.InsertOrReplaceAll(cardImages).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException(
					$"Failed to update {((cardImages != null) ? $"{cardImages.Count}" : "null")} card images", ex);
			}
		}

		public async Task<IList<CardImage>> GetCardImages(bool withContent = true)
		{
			try
			{
				// All rows are loaded with their content before any content is stripped.
				var cardImages = await _databaseService.GetAll<CardImage>().ConfigureAwait(false);

				// Content is cleared only on the loaded objects, so callers get the images without
				// their data; nothing is written back here.
				if (!withContent)
				{
					foreach (var cardImage in cardImages)
					{
						cardImage.Content = null;
					}
				}

				return cardImages;
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException("Failed to get all card images.", ex);
			}
		}

		public async Task<int> CountCardImages()
		{
			try
			{
				return await _databaseService.GetRowCount<CardImage>().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException("Failed to count card images in database.", ex);
			}
		}

		public async Task<CardImage> GetCardImage(string name)
		{
			try
			{
				var cardImages = await _databaseService.GetAll<CardImage>(cardImage => cardImage.Name == name).ConfigureAwait(false);

				// A null result or no match gives null rather than an exception.
				if (cardImages == null || cardImages.Count == 0)
				{
					return null;
				}

				// A name can match several rows; then a warning with the count is logged and the
				// first entry of the list is returned.
				if (cardImages.Count > 1)
				{
					Mvx.TaggedWarning(_logTag,
						"GetCardImage(string name={0}) found {1} CardImage-objects. Only the first CardImage-object is returned!",
						name, cardImages.Count);
				}

				return cardImages[0];
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to get card image with name '{name}'.", ex);
			}
		}
	}
}
