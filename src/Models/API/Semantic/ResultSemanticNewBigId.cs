/*
 * Same shape as ResultSemantic, but it uses PlexNewBigId entries and ulong keys for names and
 * keygraph, so identifiers above the uint maximum of 4294967295 fit.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    /// <summary>
    /// Семантика
    /// </summary>
    public class ResultSemanticNewBigId
    {
        public Alert alerts { get; set; }
        public List<PlexNewBigId> graph { get; set; }
        public Dictionary<ulong, string> names { get; set; }
        public Dictionary<ushort, string> levels { get; set; }
        public Dictionary<ulong, int> keygraph { get; set; }
    }
}
