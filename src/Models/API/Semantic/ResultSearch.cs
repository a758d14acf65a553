/*
 * Search response model holding one alert and a list of SfinxSearchConcept entries.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResultSearch
    {
        public Alert alert { get; set; }
        public List<SfinxSearchConcept> concepts { get; set; }
    }
}
