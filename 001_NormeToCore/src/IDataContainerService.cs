/*
 * Stores objects under string keys; TryGetData reads one back as a typed value and can remove it.
 */
using System;

namespace NormeTo.Core
{
	public interface IDataContainerService
	{
		void SaveData (string key, Object data);

		bool TryGetData<TValue> (string key, bool removeData, out TValue data);
	}
}
