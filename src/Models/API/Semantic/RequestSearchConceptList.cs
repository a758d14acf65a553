/*
 * Defines the JSON body of a concept-list search for Json.NET, with all eight properties
 * Required.Always. A null key, texts or libs fails serialization, and a payload missing any field
 * fails deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UMKBRequests.Models.API.Semantic
{
    public class RequestSearchConceptList
    {
        [JsonProperty(Required = Required.Always)]
        public string key { get; set; }

        [JsonProperty(Required = Required.Always)]
        public List<string> texts { get; set; }

        [JsonProperty(Required = Required.Always)]
        public List<ushort> libs { get; set; }

        /// <summary>
        /// chain is an int here, while RequestSearch.chain is a short.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public int chain { get; set; }

        /// <summary>
        /// Because these are ushort, values are limited to 0 through 65535.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public ushort deep { get; set; }

        [JsonProperty(Required = Required.Always)]
        public ushort linguistics { get; set; }

        [JsonProperty(Required = Required.Always)]
        public int secondary { get; set; }

        [JsonProperty(Required = Required.Always)]
        public int greedy { get; set; }
    }
}
