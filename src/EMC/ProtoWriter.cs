/*
 * Saves a batch of EMCProtoM records through the shared MC2PP instance. Missing ids are filled in
 * first, then parent and subproto references given as list positions are swapped for those ids,
 * and finally every record is upserted by _id in one bulk call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using UMKBRequests.EMC.Requests;
namespace UMKBRequests.EMC
{
    public class ProtoWriter 
    {
        public List<string> WriteProtocolsSP(List<EMCProtoM> protocols) 
        {
            List<string> rez = new List<string>();
            // If the name from MakeNameYM no longer matches the current protocol collection,
            // InitProtocol runs again; this happens even for a null or empty batch, which then
            // returns an empty list.
            if (EMC_instanse.MC2PP.MakeNameYM("") != EMC_instanse.MC2PP.CurrentCollectionProto)
            {
                EMC_instanse.MC2PP.InitProtocol<EMCProtoM>();
            }
            if (protocols != null && protocols.Count > 0)
            {
                // Every id must exist before the linking loop, because a parent or subproto index
                // may point to a later record.
                string[] id_list = new string[protocols.Count];
                for (int i = 0; i < protocols.Count; i++)
                {
                    if (protocols[i]._id == null || protocols[i]._id == string.Empty)
                    {
                        protocols[i]._id = ObjectId.GenerateNewId().ToString();
                    }
                    id_list[i] = protocols[i]._id;
                }
                for (int i = 0; i < protocols.Count; i++)
                {
                    // With three records, parent "2" becomes protocols[2]._id, while "5", "-1",
                    // null or non-numeric text stay unchanged.
                    if(int.TryParse(protocols[i].parent , out int ind1)) 
                    {
                        if (ind1 >= 0 && ind1 < protocols.Count) 
                        {
                            protocols[i].parent = id_list[ind1];
                        }
                    }
                    if (protocols[i].subproto != null) 
                    {
                        for (int j = 0; j < protocols[i].subproto.Count; j++) 
                        {
                            if (int.TryParse(protocols[i].subproto[j], out int ind2))
                            {
                                if (ind2 >= 0 && ind2 < protocols.Count)
                                {
                                    protocols[i].subproto[j] = id_list[ind2];
                                }
                            }
                        }
                    }
                }
                List<WriteModel<EMCProtoM>> requests = new List<WriteModel<EMCProtoM>>();
                foreach (var record in protocols)
                {
                    // Ids come back in input order, and the caller's objects are changed in place.
                    rez.Add(record._id);

                    // With IsUpsert, a record whose _id is not stored yet is inserted; otherwise
                    // the stored document is replaced whole.
                    var writeRequest = new ReplaceOneModel<EMCProtoM>(Builders<EMCProtoM>.Filter.Where(x => x._id == record._id), record)
                    { IsUpsert = true };
                    requests.Add(writeRequest);

                }

                EMC_instanse.MC2PP.CurrentProtoClctn.BulkWrite(requests);
            }
            

            return rez;
        }

        public string WriteProtocolCmmn(ReqProtoCommon req,
            string Keygraph, string KeyDescm, 
            string varchar, string Double, string ValTab, string Date) 
        {
            string rez = "";

            return rez;
        }
    }
}
