// Stand-in for the medical card service, not the real one: protocols by patient, kept in memory.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class MedCard
    {
        private readonly List<JObject> protocols = new();

        public static JObject Alert(string code, string message) => new JObject
        {
            ["code"] = code,
            ["level"] = code == "200" ? "success" : "error",
            ["message"] = message
        };

        public void AddRoutes(Dictionary<string, Func<JToken, Reply>> routes)
        {
            routes["/api/emc/addprotocmmnm"] = Add;
            routes["/api/emc/getprotocmmnmfilter"] = ByFilter;
            routes["/api/emc/getprotocmmnmtimefilter"] = ByDateSpan;
        }

        /// <summary>
        /// Keeps each protocol of each document under the document's patient, replacing one with
        /// the same _id and giving an _id where there is none. One alert a document, one a protocol
        /// (its _id).
        /// </summary>
        private Reply Add(JToken req)
        {
            if (req["docs"] is not JArray docs)
                return new Reply(400, new JObject { ["alert"] = Alert("400", "docs missing") });
            var perDoc = new JArray();
            var perProto = new JArray();
            foreach (JToken doc in docs)
            {
                var alerts = new JArray();
                foreach (JObject p in (doc["protocols"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    if (string.IsNullOrEmpty((string)p["_id"])) p["_id"] = Guid.NewGuid().ToString("N")[..24];
                    p["patient"] = doc["patient"];
                    protocols.RemoveAll(x => (string)x["_id"] == (string)p["_id"]);
                    protocols.Add(p);
                    alerts.Add(Alert("200", (string)p["_id"]));
                }
                perProto.Add(alerts);
                perDoc.Add(Alert("200", $"{alerts.Count} protocols of patient {doc["patient"]}"));
            }
            return new Reply(200, new JObject { ["alert"] = Alert("200", $"{docs.Count} documents"), ["alerts"] = perDoc, ["alertslvl2"] = perProto });
        }

        private Reply Docs(IEnumerable<JObject> found)
        {
            var docs = new JArray(found);
            return new Reply(200, new JObject { ["docs"] = docs, ["alert"] = Alert("200", $"{docs.Count} protocols") });
        }

        private IEnumerable<JObject> OfPatient(JToken req) =>
            protocols.Where(p => p.Value<ulong>("patient") == req.Value<ulong>("patient"));

        /// <summary>The patient's protocols whose type id is one of types (all when types is absent).</summary>
        private Reply ByFilter(JToken req)
        {
            var types = (req["types"] as JArray)?.Select(t => t.Value<ulong>()).ToHashSet();
            return Docs(OfPatient(req).Where(p => types == null || types.Contains(p.Value<ulong>("id"))));
        }

        /// <summary>The patient's protocols whose time lies from "from" to "to", both included.</summary>
        private Reply ByDateSpan(JToken req)
        {
            DateTimeOffset from = Time(req["from"]), to = Time(req["to"]);
            return Docs(OfPatient(req).Where(p => Time(p["time"]) >= from && Time(p["time"]) <= to));
        }

        private static DateTimeOffset Time(JToken t) => DateTimeOffset.Parse((string)t, CultureInfo.InvariantCulture);
    }
}
