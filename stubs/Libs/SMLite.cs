// Stand-in for the outside library SMLite, which can't be had: only the members this project
// calls, written from their callers.

namespace SMLite.Models
{
    public class Alert
    {
        public string Code { get; set; }
        public string Title { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public bool Sticky { get; set; }
    }
}

namespace SMLite.DataContracts.Responces
{
    /// <summary>One object that a modelling packet created: its lib and its long id (id × 10000 + lib).</summary>
    public class ResponceRow
    {
        public string lib { get; set; }
        public ulong? id { get; set; }
    }
}
