/*
 * Settable record of a resource's name, type and optional last update time.
 */
using System;

namespace NormeTo.Core
{
    public class WebserviceResource
    {
        public DateTime? LastUpdate { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
