// Stand-in for the knowledge base, not the real one: objects by (lib, id), each new id the next in
// its lib, with names, text values (varchars), dates and links, kept in memory. A long id is
// id × 10000 + lib. It also answers the medical card service's patient read and its
// add-to-knowledge-base, which work on these objects.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class Knowledge
    {
        private class Obj
        {
            public ulong BigId;
            public string Level;
            public List<string> Names = new();
            public Dictionary<string, List<string>> Varchars = new();
            public Dictionary<string, string> Dates = new();
        }

        private readonly Dictionary<ulong, Obj> objects = new();
        private readonly Dictionary<ushort, ulong> lastId = new();
        /// <summary>Links as (from, to) long ids, each beside the link's own object.</summary>
        private readonly List<(ulong From, ulong To)> links = new();

        public void AddRoutes(Dictionary<string, Func<JToken, Reply>> routes)
        {
            routes["/api/umkb/modeling"] = req => new Reply(200, Model(req["modeling"] as JArray ?? new JArray()));
            routes["/api/umkb/getnamesdb"] = GetNames;
            routes["/api/umkb/getvarcharwhere"] = GetVarcharWhere;
            routes["/api/umkb/getgraphsbetween"] = GetGraphsBetween;
            routes["/api/emc/getpatient"] = GetPatient;
            routes["/api/emc/addprotoumkb"] = AddProtoToKnowledge;
        }

        private Obj New(ushort lib, string level, JArray log)
        {
            ulong id = lastId[lib] = lastId.GetValueOrDefault(lib) + 1;
            var obj = new Obj { BigId = id * 10000 + lib, Level = level };
            objects[obj.BigId] = obj;
            log.Add(new JObject { ["lib"] = lib.ToString(), ["id"] = obj.BigId });
            return obj;
        }

        /// <summary>
        /// Runs a packet row by row (see UMKB_Field in the library): a row that points at nothing,
        /// or of an unknown model, counts an error and the rest go on.
        /// </summary>
        private JObject Model(JArray rows)
        {
            var made = new Dictionary<string, Obj>();
            var log = new JArray();
            var errors = new List<string>();
            for (int n = 0; n < rows.Count; n++)
            {
                JToken row = rows[n];
                ushort lib = row.Value<ushort?>("lib") ?? 0;
                string model = (string)row["model"];
                Obj target = Target(row, made, model == "link" ? row.Value<ushort?>("master_lib") ?? 0 : lib);
                Obj child = made.GetValueOrDefault((string)row["child_id"] ?? "");
                if (model == "bel")
                {
                    target = made[(string)row["id"]] = New(lib, (string)row["level"], log);
                    if (row["text"]?.Type == JTokenType.String) target.Names.Add((string)row["text"]);
                    if (row["field"]?.Type == JTokenType.String) SetVarchar(target, row);
                }
                else if (target == null || (model == "link" && child == null))
                    errors.Add($"row {n + 1}: points at nothing");
                else if (model == "link")
                {
                    made[(string)row["id"]] = New(lib, (string)row["level"], log);
                    links.Add((target.BigId, child.BigId));
                }
                else if (model == "names") target.Names.Add((string)row["text"]);
                else if (model == "varchar") SetVarchar(target, row);
                else if (model == "date") target.Dates[(string)row["field"]] = (string)row["value"];
                else errors.Add($"row {n + 1}: unknown model {model}");
            }
            return new JObject
            {
                ["totalerror"] = errors.Count,
                ["coment"] = errors.Count == 0 ? $"{rows.Count} rows done" : string.Join("; ", errors),
                ["log"] = log
            };
        }

        /// <summary>The row's object: the new one of row parent_id, else the stored master_id of lib.</summary>
        private Obj Target(JToken row, Dictionary<string, Obj> made, ushort lib)
        {
            string parent = (string)row["parent_id"];
            if (parent != null && parent != "0") return made.GetValueOrDefault(parent);
            return ulong.TryParse((string)row["master_id"], out ulong id) ? objects.GetValueOrDefault(id * 10000 + lib) : null;
        }

        /// <summary>Mode 2 adds to a list field; any other mode sets the single value.</summary>
        private static void SetVarchar(Obj obj, JToken row)
        {
            string field = (string)row["field"];
            if ((int?)row["mode"] != 2 || !obj.Varchars.ContainsKey(field)) obj.Varchars[field] = new List<string>();
            obj.Varchars[field].Add((string)row["value"]);
        }

        private Reply GetNames(JToken req)
        {
            var names = new JObject();
            foreach (string big in req["bigids"]?.Values<string>() ?? Enumerable.Empty<string>())
                if (ulong.TryParse(big, out ulong id) && objects.TryGetValue(id, out Obj obj) && obj.Names.Count > 0)
                    names[big] = obj.Names[0];
            return new Reply(200, new JObject { ["alert"] = MedCard.Alert("200", $"{names.Count} names"), ["names"] = names });
        }

        private Reply GetVarcharWhere(JToken req)
        {
            string field = (string)req["field"], value = (string)req["value"];
            var found = objects.Values.Where(o => o.Varchars.TryGetValue(field ?? "", out var v) && v.Contains(value)).Select(o => o.BigId);
            return new Reply(200, new JObject { ["Alert"] = MedCard.Alert("200", "found"), ["Result"] = new JArray(found) });
        }

        /// <summary>The shortest path of links, either way, breadth first: the long ids from "from" to "to".</summary>
        private Reply GetGraphsBetween(JToken req)
        {
            ulong from = req.Value<ulong>("from"), to = req.Value<ulong>("to");
            var cameFrom = new Dictionary<ulong, ulong> { [from] = from };
            var queue = new Queue<ulong>(new[] { from });
            while (queue.Count > 0 && !cameFrom.ContainsKey(to))
            {
                ulong at = queue.Dequeue();
                foreach (var (a, b) in links)
                {
                    ulong next = a == at ? b : b == at ? a : at;
                    if (next != at && cameFrom.TryAdd(next, at)) queue.Enqueue(next);
                }
            }
            if (!objects.ContainsKey(from) || !cameFrom.ContainsKey(to))
                return new Reply(200, new JObject { ["alerts"] = MedCard.Alert("404", "no path"), ["path"] = new JArray() });
            var path = new List<ulong> { to };
            while (path[0] != from) path.Insert(0, cameFrom[path[0]]);
            return new Reply(200, new JObject { ["alerts"] = MedCard.Alert("200", $"{path.Count - 1} links"), ["path"] = new JArray(path) });
        }

        /// <summary>The patient object (lib 119) of currentPat.id, a long id, with its names, varchars and birth date.</summary>
        private Reply GetPatient(JToken req)
        {
            ulong.TryParse((string)req["currentPat"]?["id"], out ulong id);
            if (id % 10000 != 119 || !objects.TryGetValue(id, out Obj obj))
                return new Reply(200, new JObject { ["alert"] = MedCard.Alert("404", "no patient " + id) });
            string Varchar(string field) => obj.Varchars.TryGetValue(field, out var v) ? v[0] : null;
            var patient = new JObject
            {
                ["id"] = id.ToString(),
                ["name"] = obj.Names.FirstOrDefault(),
                ["fio"] = Varchar("full_name"),
                ["email"] = Varchar("email"),
                ["snils"] = Varchar("snils"),
                ["birthdate"] = obj.Dates.TryGetValue("date_birth", out string d)
                    ? DateTimeOffset.Parse(d, CultureInfo.InvariantCulture).ToUnixTimeMilliseconds() : null
            };
            return new Reply(200, new JObject { ["alert"] = MedCard.Alert("200", "found"), ["patient"] = patient });
        }

        /// <summary>One object a protocol (lib 113, level 3002), named by the protocol's type id; answers with the modelling log.</summary>
        private Reply AddProtoToKnowledge(JToken req)
        {
            var log = new JArray();
            foreach (JToken p in req["protocols"] as JArray ?? new JArray())
                New(113, "3002", log).Names.Add((string)p["id"]);
            var mstat = new JObject { ["totalerror"] = 0, ["coment"] = $"{log.Count} protocols", ["log"] = log };
            return new Reply(200, new JObject { ["alerts"] = MedCard.Alert("200", $"{log.Count} objects"), ["mstat"] = mstat });
        }
    }
}
