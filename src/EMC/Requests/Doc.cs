/*
 * Models a MongoDB-stored protocol record and the request shapes used to list records. EMCProtoM
 * keeps named value lists in a dictionary that is created on the first write. It links records
 * into a tree by string ids: a child's parent field holds the parent's _id, and the parent's
 * subproto list holds the child's _id. Calling GenerateId before linking makes the linking helpers
 * use real ids rather than their fallback arguments.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.Requests
{
    public class EMCDocumentM
    {
        public ulong patient { get; set; }
        public List<EMCProtoM> protocols { get; set; }
    }
    public class EMCProtoM
    {
        /// <summary>
        /// Hashes by _id alone, so _id must be set before the record goes into a hash-based
        /// collection; a null _id throws here.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
           
        }
        [BsonId]
        public string _id { get; set; }
        [BsonElement]
        public ulong patient { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public string parent { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public List<string> subproto { get; set; }
        [BsonElement]
        public ulong id { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public Dictionary<string, List<string>> values { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public DateTime time { get; set; }
        [BsonElement]
        public ulong author { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public DateTime timeauthor { get; set; }
        [BsonElement]
        public ulong? lpu { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public DateTime timelpu { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public double? status { get; set; }
        [BsonElement, BsonIgnoreIfNull]
        public List<EMCSubject> subjects { get; set; }

        /// <summary>
        /// Appends one value under valname and creates the dictionary and the list on first use;
        /// calling with ("a","x") and then ("a","y") leaves values["a"] = ["x","y"].
        /// </summary>
        public void AddValue(string valname, string value)
        {
            if (values == null)
            {
                values = new Dictionary<string, List<string>>();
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
        /// A new name stores the caller's list itself, so later changes to that list show up here.
        /// For a name that already exists, the items are copied onto the stored list instead, and a
        /// null list throws from AddRange.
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
        /// An unknown name, or a protocol without values, returns null.
        /// </summary>
        public List<string> GetValues(string valname)
        {
            if (values == null) return null;
            values.TryGetValue(valname, out List<string> res);            
            return res;
        }
        public string GetValue(string valname)
        {
            if (values == null) return null;
            values.TryGetValue(valname, out List<string> res);
            if (res != null && res.Count > 0) return res[0];
            return null;
        }
        public void AddParent(string ParentId)
        {
            parent = ParentId;
        }
        public void AddSub(string Id)
        {
            subproto.Add(Id);
        }
        /// <summary>
        /// Makes this record a child of Parent and writes both ends of the link. ids is used when
        /// this record's _id is null, and idp when Parent._id is null. Parent.subproto must already
        /// be a list.
        /// </summary>
        public void AddSubToParent(EMCProtoM Parent, string idp, string ids)
        {
            if (_id!=null) Parent.subproto.Add(_id);
            else Parent.subproto.Add(ids);

            if (Parent._id != null) parent= Parent._id;
            else parent = idp;
        }
      
        /// <summary>
        /// The mirror of AddSubToParent: SupProto becomes the child of this record. ids is used for
        /// a null SupProto._id, and idp for a null _id here; subproto here must be non-null.
        /// </summary>
        public void MakeSubProto(EMCProtoM SupProto, string idp, string ids)
        {
            if (SupProto._id != null) subproto.Add(SupProto._id); 
            else subproto.Add(ids);

            if (_id != null) SupProto.parent = _id;
            else SupProto.parent = idp;
        }
        /// <summary>
        /// Overwrites any existing _id with a new ObjectId string and returns that same value.
        /// </summary>
        public string GenerateId()
        {
          return  _id = MongoDB.Bson.ObjectId.GenerateNewId().ToString();
            
        }
    }
    public class ListRequest
    {
        public int deep { get; set; } = 1;
        public Permit permit { get; set; } = new Permit();

        public int? mode { get; set; }
        public List<string> typefilter { get; set; }
        public List<string> bigids { get; set; }
        public List<Libid> libIds { get; set; }
    }
    public class Libid
    {
        public ushort? lib { get; set; }
        public uint? id { get; set; }
    }
}
