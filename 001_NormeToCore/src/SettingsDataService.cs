using System;
using System.Linq;
using System.Threading.Tasks;
using NormeTo.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	public class SettingsDataService : ISettingsDataService
	{
		private const string Tag = "DB";
		private readonly IDatabaseService _databaseService;
		private readonly IConfigurationService _configurationService;

		public SettingsDataService(IDatabaseService databaseService, IConfigurationService configurationService)
		{
			_databaseService = databaseService;
			_configurationService = configurationService;
		}

		public void Initialize()
		{
			_databaseService.InitializeTable<Settings>();
		}

		/// <summary>
		/// Settings are kept as a single row with Id 1. An empty table gets a default row pointing
		/// at the configured backend URL.
		/// </summary>
		public async Task<Settings> GetOrCreateSettings()
		{
			try
			{
				// Only one record should exist. Check to see if the record exist.
				var settings = await _databaseService.GetAll<Settings>().ConfigureAwait(false);

				// if no record is found create default record.
				if (settings.Count == 0)
				{
					// Create new record
					var newSettings = new Settings {Id = 1, DDBACServiceUrl = _configurationService.DefaultBackendUrl};
					await _databaseService.InsertOrReplace(newSettings).ConfigureAwait(false);

					return newSettings;
				}

				// if more than found, return the first record.
				if (settings.Count > 1)
				{
					// Extra rows are only logged. They are neither deleted nor merged.
					Mvx.TaggedWarning(Tag, "GetOrCreateSettings() found {0} settings-objects. Only the first found settings object is returned!", settings.Count);
				}
				// here we have at least the record, return the first.
				return settings[0];
			}
			catch (Exception ex)
			{
				// Any failure is wrapped, including one from the insert of the default row.
				throw new UnexpectedDatabaseException("Failed to get or create settings.", ex);
			}
		}

		public async Task InsertOrReplace(Settings settings)
		{
			// Thrown before the try, so a null argument is not wrapped as a database error.
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			// Set the record id to the unique row id.
			settings.Id = 1;

			// Forcing Id to 1 above makes this overwrite the single row instead of adding another.
			try
			{
				// Store the settings.
				await _databaseService.InsertOrReplace(settings).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException("Failed to insert or replace settings.", ex);
			}
		}
	}
}
