/*
 * Cached lookup by bank contact and account number that yields two optional values.
 */
namespace NormeTo.Core
{
	using System;
	using System.Threading.Tasks;

	public interface IAccountViewConfigCache
	{
		Task<Tuple<int?, bool?>> Get(int bankConctactId, string accountNumber);
	}
}
