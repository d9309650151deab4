/*
 * Declares a single synchronous, parameterless Initialize step for the database.
 */
namespace NormeTo.Core
{
	public interface IDatabaseInitializationService
	{
		void Initialize();
	}
}
