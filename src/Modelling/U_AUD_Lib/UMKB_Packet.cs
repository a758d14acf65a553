using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// A modelling packet: rows that the knowledge base runs in order (see UMKB_Field).
    /// </summary>
    public class UMKB_Packet
    {
        public string key { get; set; }
        public int mode { get; set; }
        public int? user { get; set; }
        public bool cache { get; set; }
        public string action { get; set; }
        public List<UMKB_Field> modeling { get; set; } = new List<UMKB_Field>();

        /// <summary>
        /// The reply of the last UMKBRequestSP, or null when it failed.
        /// </summary>
        [JsonIgnore]
        public UMKB_RespStat URresult { get; set; }

        public UMKB_Packet(string key = null)
        {
            this.key = key;
        }

        /// <summary>
        /// A link of lib at level from the new object of row master to the new object of row slave.
        /// </summary>
        public UMKB_Field BelCreateBetween(UMKB_Field master, UMKB_Field slave, string level, ushort lib, ref int i, string weight)
        {
            i++;
            return new UMKB_Field()
            {
                action = "add",
                model = "link",
                id = i,
                lib = lib,
                level = level,
                parent_id = master.id.ToString(),
                child_id = slave.id.ToString(),
                weight = weight
            };
        }

        public void UMKBRequestSP(string url)
        {
            URresult = null;
            WebUtils.Result r = WebUtils.Post(url, JsonConvert.SerializeObject(this), Consts.ContentTypeJson);
            if (r.Exception != null) return;
            try
            {
                URresult = JsonConvert.DeserializeObject<UMKB_RespStat>(r.Answer);
            }
            catch (Exception)
            {
                URresult = null;
            }
        }
    }
}
