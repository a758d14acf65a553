using System.Collections.Generic;
using SMLite.DataContracts.Responces;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Reply to a modelling packet: the count of rows that failed, a comment, and a log row for
    /// each object the packet created.
    /// </summary>
    public class UMKB_RespStat
    {
        public int totalerror { get; set; }
        public string coment { get; set; }
        public List<ResponceRow> log { get; set; }
    }
}
