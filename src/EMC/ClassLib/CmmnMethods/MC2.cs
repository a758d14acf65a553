using System;
using ECPLib.Common.Patient.Models;
using MongoDB.Driver;
using UMKBRequests.EMC.Requests;

namespace UMKBRequests.EMC.ClassLib.CmmnMethods
{
    /// <summary>
    /// The document store: patients in one collection, protocols in a collection of the current
    /// year and month. The database is the one the connection string names, else "EMC".
    /// </summary>
    public class MC2
    {
        public IMongoDatabase Db { get; private set; }
        public string CurrentCollectionProto { get; private set; }
        public IMongoCollection<EMCProtoM> CurrentProtoClctn { get; private set; }
        private IMongoCollection<Patient> PatColl;

        private void Open()
        {
            MongoUrl url = new MongoUrl(MngConsts.MngConnStr);
            Db = new MongoClient(url).GetDatabase(url.DatabaseName ?? "EMC");
        }

        public void InitPatient<T>()
        {
            Open();
            PatColl = (IMongoCollection<Patient>)Db.GetCollection<T>("patients");
        }

        public void InitProtocol<T>()
        {
            Open();
            CurrentCollectionProto = MakeNameYM("");
            CurrentProtoClctn = (IMongoCollection<EMCProtoM>)Db.GetCollection<T>(CurrentCollectionProto);
        }

        /// <summary>
        /// "protocols" after s, then the current year and month: MakeNameYM("") in May 2026
        /// gives "protocols_2026_05".
        /// </summary>
        public string MakeNameYM(string s)
        {
            return s + "protocols_" + DateTime.UtcNow.ToString("yyyy_MM");
        }

        public IMongoCollection<Patient> CheckPatColls(string id)
        {
            return PatColl;
        }
    }
}
