/*
 * Defines the JSON body of a search request for Json.NET. Each property except limit is
 * Required.Always, so a null string or list fails serialization and a payload missing any of them
 * fails deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UMKBRequests.Models.API.Semantic
{
    public class RequestSearch
    {
        [JsonProperty(Required = Required.Always)]
        public string key { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string security_key { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string authkey { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string text { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string lib { get; set; }

        [JsonProperty(Required = Required.Always)]
        public short chain { get; set; }

        [JsonProperty(Required = Required.Always)]
        public List<ushort> levels { get; set; }
        
        /// <summary>
        /// This is optional and stays 30 when the caller never sets it or the JSON omits it.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public int limit { get; set; } = 30;
    }
}
