/*
 * Semantic graph response: a list of Plex entries, names keyed by uint, levels keyed by ushort,
 * and keygraph mapping uint keys to int values.
 */
using System.Collections.Generic;

namespace UMKBRequests.Models.API.Semantic
{
    /// <summary>
    /// Семантика
    /// </summary>
    public class ResultSemantic
    {
        public Alert alerts { get; set; }
        public List<Plex> graph { get; set; }
        public Dictionary<uint, string> names { get; set; }
        public Dictionary<ushort, string> levels { get; set; }
        public Dictionary<uint, int> keygraph { get; set; }

    }
}
