/*
 * Empty marker interface with no members, so implementing it only tags a type.
 */
namespace NormeTo.Core
{
	public interface SerializableObject
	{
	}
}
