/*
 * Response model that pairs an alert with a list of fieldsBel result rows and has no logic of its
 * own.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    public class ResponseGetBelWhere
    {

        public UMKBRequests.Alert Alert { get; set; }
        public List<fieldsBel> Result { get; set; }
    }
}
