/*
 * Json.NET serializes this response with lowercase "alert" and "concepts" keys and maps "concepts"
 * onto the Concepts list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResultConcept
    {
        [JsonProperty("alert")]
        public Alert alert { get; set; }

        [JsonProperty("concepts")]
        public List<Concept> Concepts { get; set; }
    }
}
