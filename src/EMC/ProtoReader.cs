using System.Collections.Generic;
using MongoDB.Driver;
using UMKBRequests.EMC.Requests;

namespace UMKBRequests.EMC
{
    public static class ProtoReader
    {
        /// <summary>
        /// The protocols of the current protocol collection that match the filter.
        /// </summary>
        public static List<EMCProtoM> GetSomeDocTSTAP(FilterDefinition<EMCProtoM> filter)
        {
            return EMC_instanse.MC2PP.CurrentProtoClctn.Find(filter).ToList();
        }
    }
}
