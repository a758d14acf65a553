using Newtonsoft.Json;
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResultConcepts
    {
        /// <summary>
        /// Explicit JSON names keep the wire format stable if members are renamed.
        /// </summary>
        [JsonProperty("alert")]
        public Alert alert { get; set; }

 /// <summary>
 /// Список списков, где каждой список - Символы по одному лингвою
 /// </summary>
        [JsonProperty("concepts")]
        public List<List<Concept>> Concepts { get; set; }
       
    }
}
