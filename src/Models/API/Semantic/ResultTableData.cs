/*
 * Table response with its own code, title, message, level and sticky fields, a list of alerts, and
 * fieldsValues, where each row is a list of fieldsValue.
 */
using System.Collections.Generic;
namespace UMKBRequests.Models.API.Semantic
{
    public class ResultTableData
    {
        public string code { get; set; }
        public string title { get; set; }
        public string message { get; set; }
        public string level { get; set; }
        public bool sticky { get; set; }
        public List<Alert> alerts { get; set; }
        public List<List<fieldsValue>> fieldsValues { get; set; }
    }
}
