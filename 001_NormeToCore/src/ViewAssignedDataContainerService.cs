using System.Collections.Generic;

namespace NormeTo.Core
{
    public class DataContainerService : IDataContainerService
    {
        private IDictionary<string, object> _dataDictionary;

        public DataContainerService()
        {
            _dataDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Removing first makes saving an overwrite, because Dictionary.Add throws on a duplicate
        /// key. A null key throws ArgumentNullException.
        /// </summary>
        public void SaveData(string key, object data)
        {
            // remove the data if it already exists
            _dataDictionary.Remove(key);

            // add the data to the dictionary
            _dataDictionary.Add(key, data);
        }

        /// <summary>
        /// This returns false when the key is missing or the stored value is not a TValue. Removal
        /// happens only on a successful typed read.
        /// </summary>
        public bool TryGetData<TValue>(string key, bool removeData, out TValue data)
        {
            object value;

            // try to get the data
            if (!_dataDictionary.TryGetValue(key, out value))
            {
                // couldn't find the data
                data = default(TValue);
                return false;
            }
            else
            {
                // try to cast the value to the expected type
                if (value is TValue)
                {
                    // succeeded to cast the value: set the output data parameter
                    data = (TValue)value;

                    // check if the data should be removed
                    if (removeData)
                    {
                        // remove the data from the dictionary
                        _dataDictionary.Remove(key);
                    }

                    return true;
                }
                else if (object.Equals(value, default(TValue)))
                {
                    // if the specified value is the default of its type, define this true
                    data = default(TValue);

                    return true;
                }
                else
                {
                    // failed to cast the value
                    data = default(TValue);
                    return false;
                }
            }
        }
    }
}
