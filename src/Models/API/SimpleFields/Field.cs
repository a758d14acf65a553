using System.Collections.Generic;

namespace UMKBRequests.Models.API.SimpleFields
{
    /// <summary>
    /// A known knowledge-base element: its id in lib, its level (or levels), its name and code.
    /// </summary>
    public class Field
    {
        public ulong BIG_id { get; set; }
        public string name { get; set; }
        public string level { get; set; }
        public List<string> levels { get; set; }
        public string id { get; set; }
        public string lib { get; set; }
        public ushort ValueLib { get; set; }
        public string code { get; set; }
    }

    public class CAlert
    {
    }
}
