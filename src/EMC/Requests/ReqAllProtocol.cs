/*
 * Defines the document that AddProtoCommon posts: a patient with protocols, each protocol carrying
 * named values and a list of subjects. Each subject has its own values, an optional value table
 * and facts. EMCSubject has the same value helpers as EMCProtoM, and EMCProtoM reuses EMCSubject
 * for its subjects.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace UMKBRequests.EMC.Requests
{
    public class ReqEMCDocument
    {
        [BsonElement]
        public ulong patient { get; set; }

        [BsonElement]
        public List<EMCProtocol> protocols { get; set; }
    }
    public class EMCProtocol
    {
        [BsonElement]
        public ulong id { get; set; }

        [BsonElement]
        public Dictionary<string, List<string>> values { get; set; }

        [BsonElement]
        public DateTime time { get; set; }

        [BsonElement]
        public ulong author { get; set; }

        [BsonElement]
        public ulong? lpu { get; set; }

        [BsonElement]
        public double? status { get; set; }

        /// <summary>
        /// Starts as an empty list, so a newly built protocol can take subjects without a null
        /// check.
        /// </summary>
        [BsonElement]
        public List<EMCSubject> subjects { get; set; } = new List<EMCSubject>();
    }

    public class EMCSubject
    {
        [BsonElement]
        public ulong id { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public Dictionary<string, List<string>> values { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public uint level { get; set; }

        [BsonIgnoreIfNull]
        [BsonElement]
        public uint levelb { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public double? status { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public uint? parent { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public List<EMCValTab> valueTable { get; set; }

        /// <summary>
        /// Follows the same rules as EMCProtoM.AddValue: the dictionary and each name's list are
        /// created on first use, and repeated names append.
        /// </summary>
        public void AddValue(string valname, string value)
        {
            if (values == null)
            {
                values = new  Dictionary<string, List<string>>();
                values.Add(valname, new List<string> { value });
            }
            else
            {
                if (values.TryGetValue(valname, out List<string> tst))
                {
                    tst.Add(value);
                }
                else
                {
                    values.Add(valname, new List<string> { value });
                }
            }
        }
        /// <summary>
        /// A new name keeps a reference to the caller's list. An existing name gets the items
        /// copied in, and a null list then throws from AddRange.
        /// </summary>
        public void AddValue(string valname, List<string> value)
        {
            if (values == null)
            {
                values = new Dictionary<string, List<string>>();
                values.Add(valname, value);
            }
            else
            {
                if (values.TryGetValue(valname, out List<string> tst))
                {
                    tst.AddRange(value);
                }
                else
                {
                    values.Add(valname, value);
                }
            }
        }

        /// <summary>
        /// An unknown name, or a subject without values, returns null.
        /// </summary>
        public List<string> GetValues(string valname)
        {
            if (values == null) return null;
            values.TryGetValue(valname, out List<string> res);
            return res;
        }
        /// <summary>
        /// Returns only the first value, and null when values, the name or its items are missing.
        /// </summary>
        public string GetValue(string valname)
        {
            if (values == null) return null;
            values.TryGetValue(valname, out List<string> res);
            if (res != null && res.Count > 0) return res[0];
            return null;
        }


        /// <summary>
        /// Starts empty rather than null, so BsonIgnoreIfNull drops it only if code sets it to
        /// null.
        /// </summary>
        [BsonElement]
        [BsonIgnoreIfNull]
        public List<EMCFact> facts { get; set; } = new List<EMCFact>();
    }
}
