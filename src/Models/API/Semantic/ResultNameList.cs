/*
 * Response models for name lookups. ResultNameList carries a single alert, an Alerts wrapper
 * holding a list of alerts, and two string lists for full and short names.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResultNameList
    {
        public UMKBRequests.Alert alert { get; set; }
        public Alerts alerts { get; set; }
        public List<string> names { get; set; }
        public List<string> namesShort { get; set; }
    }


    public class Alerts
    {
        public List<UMKBRequests.Alert> alerts { get; set; }
    }
}
