using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IWebServiceUpdatableResource
    {
        // Gets or sets the date of the last update.
        System.DateTime LastUpdate { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Content is write-only, so a resource can receive content without exposing it through
        /// this interface.
        /// </summary>
        string Content { set; }
    }

    public interface IWebserviceResourcesBackendService
    {
        Task<IList<WebserviceResource>> GetResources();

        Task<string> GetContent(string name);
    }
}
