// Stand-in for a MongoDB server, not the real one: the part of the wire protocol that
// MongoDB.Driver 3.14 speaks (the OP_QUERY isMaster handshake answered with OP_REPLY, then OP_MSG
// with kind 0 and kind 1 sections), documents kept in memory by database and collection. Filters
// are field equalities, implicit or under $and; updates replace the whole document (upsert too).
// Any other command answers ok: 0 with an error message.
using System.Buffers.Binary;
using System.Net.Sockets;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace StubServer
{
    public class Mongo
    {
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;
        private readonly Dictionary<string, List<BsonDocument>> collections = new();
        private readonly Dictionary<long, (string Ns, Queue<BsonDocument> Docs)> cursors = new();
        private readonly object gate = new();
        private long lastCursor, lastConnection;

        public int Start() => Loopback.Listen(Serve);

        private async Task Serve(TcpClient client)
        {
            long connectionId = Interlocked.Increment(ref lastConnection);
            using (client)
            {
                NetworkStream s = client.GetStream();
                var header = new byte[16];
                try
                {
                    while (true)
                    {
                        await s.ReadExactlyAsync(header);
                        int length = BinaryPrimitives.ReadInt32LittleEndian(header);
                        int requestId = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4));
                        int opCode = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(12));
                        var body = new byte[length - 16];
                        await s.ReadExactlyAsync(body);
                        byte[] reply = opCode switch
                        {
                            OpQuery => Query(body, requestId, connectionId),
                            OpMsg => Msg(body, requestId, connectionId),
                            _ => throw new IOException("unserved op code " + opCode)
                        };
                        if (reply != null) await s.WriteAsync(reply);
                    }
                }
                catch (EndOfStreamException) { }
                catch (IOException) { }
            }
        }

        private static BsonDocument ReadDoc(byte[] b, ref int at)
        {
            int size = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(at));
            var doc = BsonSerializer.Deserialize<BsonDocument>(b.AsSpan(at, size).ToArray());
            at += size;
            return doc;
        }

        private static string ReadCString(byte[] b, ref int at)
        {
            int end = Array.IndexOf(b, (byte)0, at);
            string s = System.Text.Encoding.UTF8.GetString(b, at, end - at);
            at = end + 1;
            return s;
        }

        private static byte[] Message(int responseTo, int opCode, byte[] prefix, byte[] doc)
        {
            var m = new byte[16 + prefix.Length + doc.Length];
            BinaryPrimitives.WriteInt32LittleEndian(m, m.Length);
            BinaryPrimitives.WriteInt32LittleEndian(m.AsSpan(8), responseTo);
            BinaryPrimitives.WriteInt32LittleEndian(m.AsSpan(12), opCode);
            prefix.CopyTo(m, 16);
            doc.CopyTo(m, 16 + prefix.Length);
            return m;
        }

        /// <summary>The legacy handshake: a command on "db.$cmd", answered with OP_REPLY.</summary>
        private byte[] Query(byte[] b, int requestId, long connectionId)
        {
            int at = 4;
            string ns = ReadCString(b, ref at);
            at += 8;
            BsonDocument query = ReadDoc(b, ref at);
            if (query.Contains("$query")) query = query["$query"].AsBsonDocument;
            BsonDocument reply = Run(query, ns.Split('.')[0], connectionId);
            var prefix = new byte[20];
            BinaryPrimitives.WriteInt32LittleEndian(prefix.AsSpan(16), 1);
            return Message(requestId, OpReply, prefix, reply.ToBson());
        }

        /// <summary>OP_MSG: the kind 0 body, with each kind 1 sequence added to it as an array.</summary>
        private byte[] Msg(byte[] b, int requestId, long connectionId)
        {
            uint flags = BinaryPrimitives.ReadUInt32LittleEndian(b);
            // When flag bit 0 is set the trailing four-byte checksum is skipped without being
            // checked, whereas MongoDB verifies the CRC-32C and rejects a mismatch.
            int end = b.Length - ((flags & 1) != 0 ? 4 : 0);
            int at = 4;
            BsonDocument body = null;
            var sequences = new List<(string, BsonArray)>();
            while (at < end)
            {
                byte kind = b[at++];
                if (kind == 0) body = ReadDoc(b, ref at);
                else
                {
                    int sectionEnd = at + BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(at));
                    at += 4;
                    string id = ReadCString(b, ref at);
                    var docs = new BsonArray();
                    while (at < sectionEnd) docs.Add(ReadDoc(b, ref at));
                    sequences.Add((id, docs));
                }
            }
            foreach (var (id, docs) in sequences) body[id] = docs;
            BsonDocument reply = Run(body, body.GetValue("$db", "admin").AsString, connectionId);
            if ((flags & 2) != 0) return null;
            return Message(requestId, OpMsg, new byte[5], reply.ToBson());
        }

        private BsonDocument Run(BsonDocument cmd, string db, long connectionId)
        {
            string name = cmd.GetElement(0).Name;
            string ns = db + "." + (cmd[0].IsString ? cmd[0].AsString : "");
            try
            {
                lock (gate)
                {
                    BsonDocument res = name switch
                    {
                        "hello" or "isMaster" or "ismaster" => Hello(name, connectionId),
                        "ping" or "endSessions" => new BsonDocument(),
                        "buildInfo" or "buildinfo" => new BsonDocument { { "version", "7.0.0" }, { "versionArray", new BsonArray { 7, 0, 0, 0 } } },
                        "find" => Find(ns, cmd),
                        "getMore" => GetMore(cmd),
                        "insert" => Insert(ns, cmd["documents"].AsBsonArray),
                        "update" => Update(ns, cmd["updates"].AsBsonArray),
                        "delete" => Delete(ns, cmd["deletes"].AsBsonArray),
                        "killCursors" => KillCursors(cmd["cursors"].AsBsonArray),
                        _ => throw new NotSupportedException("no such command: " + name)
                    };
                    res["ok"] = 1.0;
                    return res;
                }
            }
            catch (Exception e)
            {
                // Every failure answers with code 59 in this stub, whereas MongoDB gives each
                // error its own code, such as 43 for a cursor it cannot find.
                return new BsonDocument { { "ok", 0.0 }, { "errmsg", e.Message }, { "code", 59 } };
            }
        }

        private static BsonDocument Hello(string name, long connectionId) => new BsonDocument
        {
            { name == "hello" ? "isWritablePrimary" : "ismaster", true },
            { "helloOk", true },
            { "maxBsonObjectSize", 16 * 1024 * 1024 },
            { "maxMessageSizeBytes", 48000000 },
            { "maxWriteBatchSize", 100000 },
            { "localTime", DateTime.UtcNow },
            { "logicalSessionTimeoutMinutes", 30 },
            { "connectionId", connectionId },
            { "minWireVersion", 0 },
            { "maxWireVersion", 21 },
            { "readOnly", false }
        };

        private List<BsonDocument> Coll(string ns)
        {
            if (!collections.TryGetValue(ns, out var c)) collections[ns] = c = new List<BsonDocument>();
            return c;
        }

        private static bool Matches(BsonDocument doc, BsonDocument filter) => filter.All(e =>
            e.Name == "$and" ? e.Value.AsBsonArray.All(f => Matches(doc, f.AsBsonDocument))
            : e.Name.StartsWith('$') || (e.Value is BsonDocument d && d.ElementCount > 0 && d.GetElement(0).Name.StartsWith('$'))
                ? throw new NotSupportedException("only equality filters are served: " + e.Name)
            : doc.TryGetValue(e.Name, out BsonValue v) && Same(v, e.Value));

        private static bool Same(BsonValue a, BsonValue b) =>
            a.IsNumeric && b.IsNumeric ? a.ToDecimal() == b.ToDecimal() : a.Equals(b);

        /// <summary>The matching documents in insertion order; past batchSize the rest wait for getMore.</summary>
        private BsonDocument Find(string ns, BsonDocument cmd)
        {
            // Only filter and batchSize are read; sort, projection, skip and limit are ignored,
            // unlike MongoDB, which applies them.
            var rest = new Queue<BsonDocument>(Coll(ns).Where(d => Matches(d, cmd.GetValue("filter", new BsonDocument()).AsBsonDocument)));
            return Batch(ns, rest, cmd.GetValue("batchSize", int.MaxValue).ToInt32(), "firstBatch", 0);
        }

        private BsonDocument GetMore(BsonDocument cmd)
        {
            long id = cmd["getMore"].ToInt64();
            if (!cursors.Remove(id, out var cursor)) throw new InvalidOperationException("cursor not found: " + id);
            return Batch(cursor.Ns, cursor.Docs, cmd.GetValue("batchSize", int.MaxValue).ToInt32(), "nextBatch", id);
        }

        private BsonDocument Batch(string ns, Queue<BsonDocument> rest, int size, string name, long id)
        {
            var batch = new BsonArray();
            while (rest.Count > 0 && batch.Count < Math.Max(size, 1)) batch.Add(rest.Dequeue().DeepClone());
            if (rest.Count == 0) id = 0;
            else cursors[id = id != 0 ? id : ++lastCursor] = (ns, rest);
            return new BsonDocument("cursor", new BsonDocument { { name, batch }, { "id", id }, { "ns", ns } });
        }

        private BsonDocument Insert(string ns, BsonArray docs)
        {
            var coll = Coll(ns);
            var errors = new BsonArray();
            int n = 0;
            // Documents after a duplicate key are still inserted here; MongoDB stops at the first
            // error when ordered is true, which is its default.
            foreach (BsonDocument d in docs.Cast<BsonDocument>())
            {
                if (!d.Contains("_id")) d.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                if (coll.Any(x => Same(x["_id"], d["_id"])))
                    errors.Add(new BsonDocument { { "index", n + errors.Count }, { "code", 11000 }, { "errmsg", "duplicate key " + d["_id"] } });
                else { coll.Add(d); n++; }
            }
            var res = new BsonDocument("n", n);
            if (errors.Count > 0) res["writeErrors"] = errors;
            return res;
        }

        /// <summary>Each update replaces the first matching document, keeping its _id; upsert inserts when none matches.</summary>
        private BsonDocument Update(string ns, BsonArray updates)
        {
            var coll = Coll(ns);
            int n = 0, modified = 0;
            var upserted = new BsonArray();
            for (int i = 0; i < updates.Count; i++)
            {
                BsonDocument q = updates[i]["q"].AsBsonDocument, u = updates[i]["u"].AsBsonDocument.DeepClone().AsBsonDocument;
                if (u.Names.Any(k => k.StartsWith('$'))) throw new NotSupportedException("only replacement updates are served");
                int at = coll.FindIndex(d => Matches(d, q));
                if (at >= 0)
                {
                    u.Remove("_id");
                    u.InsertAt(0, coll[at].GetElement("_id"));
                    modified += coll[at].Equals(u) ? 0 : 1;
                    coll[at] = u;
                    n++;
                }
                else if (updates[i].AsBsonDocument.GetValue("upsert", false).ToBoolean())
                {
                    if (!u.Contains("_id")) u.InsertAt(0, new BsonElement("_id", q.GetValue("_id", ObjectId.GenerateNewId())));
                    coll.Add(u);
                    upserted.Add(new BsonDocument { { "index", i }, { "_id", u["_id"] } });
                    n++;
                }
            }
            var res = new BsonDocument { { "n", n }, { "nModified", modified } };
            if (upserted.Count > 0) res["upserted"] = upserted;
            return res;
        }

        /// <summary>A limit of 1 deletes the first match, 0 every match.</summary>
        private BsonDocument Delete(string ns, BsonArray deletes)
        {
            var coll = Coll(ns);
            int n = 0;
            foreach (BsonDocument del in deletes.Cast<BsonDocument>())
            {
                var hits = coll.Where(d => Matches(d, del["q"].AsBsonDocument)).Take(del["limit"].ToInt32() == 1 ? 1 : int.MaxValue).ToList();
                hits.ForEach(h => coll.Remove(h));
                n += hits.Count;
            }
            return new BsonDocument("n", n);
        }

        private BsonDocument KillCursors(BsonArray ids)
        {
            // Every id sent is reported as killed in this stub, even one that no cursor has;
            // MongoDB lists unknown ids under cursorsNotFound.
            foreach (BsonValue id in ids) cursors.Remove(id.ToInt64());
            return new BsonDocument("cursorsKilled", ids);
        }
    }
}
