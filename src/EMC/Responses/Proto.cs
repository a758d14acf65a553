/*
 * Response shapes for EMC service calls. The ToControllers classes deserialize replies into
 * ResponseAddProtoM, ResponseEMCDocMF and ResponseCrObj, and put local failures into their alert
 * field.
 */
using System.Collections.Generic;
using UMKBRequests.EMC.Requests;

namespace UMKBRequests.EMC.Responses
{
    public class ResponseAddDocs
    {
        public Alert alert { get; set; }
        public List<string> docids { get; set; }
    }
    public class ResponseListULDP
    {
        /// <summary>
        /// Uses the Semantic Alert type, not the Alert that the other responses here use.
        /// </summary>
        public UMKBRequests.Models.API.Semantic.Alert alerts { get; set; }
        public Dictionary<string, string> names { get; set; }
        public List<ListULDP> userobjs { get; set; }
    }
    public class ListULDP
    {
        public string idlib { get; set; }
        public string type { get; set; }
        public string level { get; set; }
        /// <summary>
        /// Each entry can hold child entries of the same type, which forms a tree of any depth.
        /// </summary>
        public List<ListULDP> idlibs { get; set; }
    }
    public class ResponseProtoCommon
    {
        public List<List<EMCProtoM>> docs { get; set; }
        public Dictionary<string,List<RespField>> patientfields { get; set; }
        public Alert alert { get; set; }
    }
   public class ResponseEMCDocMF
    {
        public List<EMCProtoM> docs { get; set; }
        public Alert alert { get; set; }
    }
    public class ResponseAddProtoM
    {
        public Alert alert { get; set; }
        public Alert[] alerts { get; set; }
        public Alert[][] alertslvl2 { get; set; }
    }
    public class RespField
    {
        public string type { get; set; }
        public string value { get; set; }
        public string field { get; set; }
    }
    
    public class ResponseCrObj
    {
        /// <summary>
        /// GetToUMKB fills this on null input, a failed post or an unreadable reply.
        /// </summary>
        public Alert alerts { get; set; }

        public UMKBRequests.Modelling.U_AUD_Lib.UMKB_RespStat mstat { get; set; }
    }
}
