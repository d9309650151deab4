/*
 * Maps a row of the Settings table onto two separate objects. ToAppUsageData copies the id, the
 * last post-update date and both accepted version and date pairs. ToSettings copies only the id
 * and DDBACServiceUrl.
 */
using System;

using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
    [Table("Settings")]
    public class LegacySettings : NMDatabaseObject
    {
        [PrimaryKey]
        public int? Id { get; set; }

        public string DDBACServiceUrl { get; set; }

        public DateTime LastPostUpdateDate { get; set; }

        /// <summary>
        /// The version and date pairs are nullable, and null values are copied as they are into
        /// AppUsageData.
        /// </summary>
        public int? AcceptedCashToSVersion { get; set; }

        public DateTime? AcceptedCashToSDate { get; set; }

        public int? AcceptedEldarelToSVersion { get; set; }

        public DateTime? AcceptedEldarelToSDate { get; set; }

        /// <summary>
        /// DDBACServiceUrl is left out here, and the same Id goes to both results.
        /// </summary>
        public AppUsageData ToAppUsageData()
        {
            return new AppUsageData
            {
                Id = Id,
                LastPostUpdateDate = LastPostUpdateDate,
                AcceptedCashToSVersion = AcceptedCashToSVersion,
                AcceptedCashToSDate = AcceptedCashToSDate,
                AcceptedEldarelToSVersion = AcceptedEldarelToSVersion,
                AcceptedEldarelToSDate = AcceptedEldarelToSDate,
            };
        }

        /// <summary>
        /// Of all the columns, only Id and DDBACServiceUrl reach Settings.
        /// </summary>
        public Settings ToSettings()
        {
            return new Settings
            {
                Id = Id,
                DDBACServiceUrl = DDBACServiceUrl,
            };
        }
    }
}
