/*
 * Maps a Dravavan document title to a PostDocument kind value.
 */
namespace NormeTo.Core
{
    public interface IPostDocumentKindService
    {
        PostDocument.PostDocumentKind GetPostDocumentKindFromDravavanTitle(string title);
    }
}
