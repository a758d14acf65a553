/*
 * Pairs an alert with a dictionary keyed by object, so keys compare by their runtime type's
 * Equals, and boxed equal integers match.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResultNameListDB
    {
        public UMKBRequests.Alert alert { get; set; }
        public Dictionary<object, string> result { get; set; }
    }
}
