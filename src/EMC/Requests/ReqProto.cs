using System;
using System.Collections.Generic;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.Requests
{
    public class RequestAddEmcdocsM
    {
        public Permit permit { get; set; }
        public List<EMCDocumentM> docs { get; set; }
    }

    /// <summary>
    /// A patient's protocols of the given type ids.
    /// </summary>
    public class ReqProtoByFilter
    {
        public Permit permit { get; set; }
        public ulong patient { get; set; }
        public List<ulong> types { get; set; }
    }

    /// <summary>
    /// A patient's protocols whose time lies from "from" to "to", both included.
    /// </summary>
    public class ReqProtoByDateSpan
    {
        public Permit permit { get; set; }
        public ulong patient { get; set; }
        public DateTime from { get; set; }
        public DateTime to { get; set; }
    }

    public class ReqProtoCommon
    {
    }

    /// <summary>
    /// A new patient: creator and userid are long ids (id × 10000 + lib), bdate is milliseconds
    /// since 1970-01-01, links are long ids of clinics or doctors to link the patient to.
    /// </summary>
    public class CrObj
    {
        public string creator { get; set; }
        public string userid { get; set; }
        public string username { get; set; }
        public string name { get; set; }
        public string fio { get; set; }
        public string email { get; set; }
        public string snils { get; set; }
        public long? bdate { get; set; }
        public string misid { get; set; }
        public List<string> links { get; set; }
    }
}
