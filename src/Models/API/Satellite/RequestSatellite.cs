using System.Collections.Generic;

namespace UMKBRequests.Models.API.Satellite
{
    /// <summary>
    /// Long ids (id × 10000 + lib) whose names are asked for.
    /// </summary>
    public class RequestSatellite
    {
        public List<string> bigids { get; set; }
    }
}
