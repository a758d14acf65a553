// Stand-in for the outside library UMKBNeedStuff, which can't be had: only the members this
// project and the stand-in server use, written from their callers.
using System.Collections.Generic;

namespace UMKBNeedStuff
{
    public class Alert
    {
        public string code { get; set; }
        public string title { get; set; }
        public string level { get; set; }
        public string message { get; set; }
        public bool sticky { get; set; }
    }
}

namespace UMKBNeedStuff.Requests.UMKB
{
    /// <summary>Two objects by their long ids (id × 10000 + lib).</summary>
    public class RequestGetGraphsBetween
    {
        public ulong from { get; set; }
        public ulong to { get; set; }
    }

    /// <summary>Objects whose text value (varchar) named field equals value.</summary>
    public class RequestGetVarcharWhere
    {
        public string field { get; set; }
        public string value { get; set; }
    }
}

namespace UMKBNeedStuff.Responses.UMKB
{
    /// <summary>The long ids on the path of links, from the first object to the second.</summary>
    public class PlexusLongId
    {
        public Alert alerts { get; set; }
        public List<ulong> path { get; set; }
    }

    public class ResponseGetVarcharWhere
    {
        public Alert Alert { get; set; }
        public List<ulong> Result { get; set; }
    }

    /// <summary>Names by long id.</summary>
    public class ResponseGetNamesMoreDB
    {
        public Alert alert { get; set; }
        public Dictionary<string, string> names { get; set; }
    }
}
