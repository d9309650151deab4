/*
 * Fetches the banking service's list of resources, converting each one into a WebserviceResource,
 * and loads one resource's content by name. Both methods get the service object from the base
 * class's GetBacServices. Failures while updating the list are wrapped in
 * UnexpectedBackendException, while errors from loading content pass through to the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using DDBAC.Net.FinTS;
using QuasaDex.Data;

namespace NormeTo.Core
{
	public class DDBACWebserviceResourcesBackendService : AbstractDDBACService, IWebserviceResourcesBackendService
	{
		public DDBACWebserviceResourcesBackendService(IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDataContainerService dataContainerService, ISecurityFunctionService securityFunctionService, IAppLockService appLockService)
			: base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
		}

		public async Task<IList<WebserviceResource>> GetResources()
		{
			IList<WebserviceResource> backendResult;

			// The update runs inside Task.Run, so it starts on a thread-pool thread rather than on
			// the caller's context.
			backendResult = await Task.Run<List<WebserviceResource>>(async () =>
			{
				try
				{
					var resources = await (await GetBacServices()).Resources.UpdateAsync();

					return resources.Select((BACResource arg) => new WebserviceResource
					{
						Name = arg.Name,
						Type = arg.Type,
						LastUpdate = arg.LastUpdate
					}).ToList();
				}
				catch (Exception exception)
				{
					// Wraps any failure, whether in getting the services, updating or mapping, and
					// keeps the original as the inner exception.
					throw new UnexpectedBackendException("Failed to update resources.", exception);
				}
			});
			 
			return backendResult;

		}

		public async Task<string> GetContent(string name)
		{
			string content;

			// Only Name is set on the lookup resource, so the content is looked up by name alone.
			content = await (await GetBacServices())
                .Resources.LoadContentAsync(new BACResource()
			    {
					Name = name
			   	});
			 
			return content;
		}
	}
}
