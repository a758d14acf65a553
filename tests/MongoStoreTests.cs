/*
 * Runs the medical card storage layer against a MongoDB database whose connection string comes
 * from the EMC_MONGO environment variable. Tests save questionnaire protocols, a batch of linked
 * protocols, a converted check log and patient records. They then read them straight back to check
 * ordering, filters, id assignment and replacement on rewrite. Most tests draw a patient number
 * from their own random range, so they do not read each other's records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ECPLib.ClinicalGuide.Models;
using ECPLib.Common.General.Models;
using ECPLib.Common.Patient.Models;
using ECPLib.EMCs;
using MongoDB.Driver;
using UMKBRequests.EMC;
using UMKBRequests.EMC.ClassLib;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;
using Xunit;

namespace UMKBRequests.Tests
{
    /// <summary>The medical card store, against the MongoDB stand-in that EMC_MONGO names.</summary>
    public class MongoStoreTests
    {
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// xUnit builds a new instance for each test, so the store connection and the getter's
        /// Mongo setup run before every test.
        /// </summary>
        public MongoStoreTests()
        {
            EMC_instanse.InitBox(Environment.GetEnvironmentVariable("EMC_MONGO"));
            CRCGetter.InitMongo();
        }

        private static AnswerChecker Answers(double age)
        {
            return new AnswerChecker()
            {
                checker = new Dictionary<string, PersonalizationItem>() { { "age", new PersonalizationItem { value = age, sort = 1 } } },
                ClinRec = new Dictionary<string, ClinRecNode>() { { "n1", new ClinRecNode { name = "Node" } } }
            };
        }

        [Fact]
        public void QuestionnairesAreSavedAndFoundOldestFirst()
        {
            // Ids are built as pat followed by "0119", and the reads below find them under pat
            // alone.
            int pat = Rnd.Next(1, 100000);
            EMCProtoM newer = CRConverter.SaveCRToProto($"{pat}0119", "70120", "30121", Answers(40));
            EMCProtoM older = CRConverter.SaveCRToProto($"{pat}0119", "70120", "40121", Answers(30));
            // The older one is moved an hour back and uploaded second, so the expected order shows
            // sorting by time, not by upload order.
            older.time = newer.time.AddHours(-1);
            CRCGetter.UpLoadProto(newer);
            CRCGetter.UpLoadProto(older);

            List<EMCProtoM> all = CRCGetter.FindClRcs((ulong)pat, null);
            Assert.Equal(new[] { older._id, newer._id }, all.Select(p => p._id));
            Assert.Equal(30, CRConverter.LoadFromProto(all[0]).checker["age"].value);
            Assert.Equal("Node", CRConverter.LoadFromProto(all[1]).ClinRec["n1"].name);

            // Only the newer protocol was saved with "30121", and a second argument of 3 keeps
            // just that one.
            Assert.Equal(new[] { newer._id }, CRCGetter.FindClRcs((ulong)pat, 3).Select(p => p._id));
            Assert.Empty(CRCGetter.FindClRcs((ulong)pat, null, CRCConstsLib.GetID("Disease")));
        }

        [Fact]
        public void BatchPositionsBecomeIds()
        {
            ulong pat = (ulong)Rnd.Next(100000, 200000);
            // Inside a batch, subproto "1" and parent "0" name other batch positions, while "7",
            // "x" and parent "3" match no position.
            var batch = new List<EMCProtoM>()
            {
                new EMCProtoM() { id = 1, patient = pat, subproto = new List<string>() { "1", "7", "x" }, time = DateTime.UtcNow },
                new EMCProtoM() { id = 1, patient = pat, parent = "0", time = DateTime.UtcNow.AddSeconds(1) },
                new EMCProtoM() { id = 1, patient = pat, parent = "3", time = DateTime.UtcNow.AddSeconds(2) }
            };
            List<string> ids = new ProtoWriter().WriteProtocolsSP(batch);
            Assert.Equal(3, ids.Distinct().Count());

            // The one-second spacing of times makes the read return the batch in its original
            // order.
            List<EMCProtoM> stored = CRCGetter.FindClRcs(pat, null, 1);
            Assert.Equal(ids, stored.Select(p => p._id));
            // Only the in-range position is swapped for the written id; "7", "x" and the
            // out-of-range parent "3" are kept as they were.
            Assert.Equal(new[] { ids[1], "7", "x" }, stored[0].subproto);
            Assert.Equal(ids[0], stored[1].parent);
            Assert.Equal("3", stored[2].parent);

            // Written again with its id, a protocol is replaced, not doubled.
            stored[2].parent = "changed";
            new ProtoWriter().WriteProtocolsSP(new List<EMCProtoM>() { stored[2] });
            Assert.Equal("changed", CRCGetter.FindClRcs(pat, null, 1)[2].parent);
            // A null batch writes nothing and returns an empty list.
            Assert.Empty(new ProtoWriter().WriteProtocolsSP(null));
        }

        [Fact]
        public void ConvertedCheckLogIsWrittenAsOneBatch()
        {
            int pat = Rnd.Next(200000, 300000);
            var patient = new Patient()
            {
                id = $"{pat}0119",
                weight = 70,
                growth = 170,
                disease = new List<Concept> { new Concept { id = "25", name = "Flu" } },
                co_disease = new List<Concept>(),
                allergy = new List<Concept>()
            };
            // The converter's first protocol is the status and the rest are its children, all
            // written by one call.
            List<EMCProtoM> protos = CRConverter.DoConvertation(new CheckLog { doctor_id = "70120", clinic_id = "30121" }, patient, null, null);
            new ProtoWriter().WriteProtocolsSP(protos);

            EMCProtoM status = Assert.Single(CRCGetter.FindClRcs((ulong)pat, 3, CRCConstsLib.GetID("StatusLocalis")));
            EMCProtoM weight = Assert.Single(CRCGetter.FindClRcs((ulong)pat, 3, CRCConstsLib.GetID("Antropometry")));
            // The children's ids set by the converter are kept by the writer, since the stored
            // status lists them unchanged.
            Assert.Equal(protos.Skip(1).Select(p => p._id), status.subproto);
            Assert.Equal(status._id, weight.parent);
            Assert.Equal(70, weight.subjects[0].valueTable[0].value_1);
        }

        /// <summary>
        /// Reads the patient collection picked for the id straight from the store, bypassing the
        /// writer.
        /// </summary>
        private static List<Patient> Stored(string id) =>
            EMC_instanse.MC2PP.CheckPatColls(id).Find(x => x.id == id).ToList();

        [Fact]
        public void PatientWrittenTwiceStaysOne()
        {
            string id = Rnd.Next(300000, 400000) + "0119";
            Alert first = PatWriter.JustWritePtM(new Patient() { id = id, name = "A" });
            Assert.Equal(("200", id), (first.code, first.message));
            // A second write with the same id replaces the fields instead of adding a document.
            PatWriter.JustWritePtM(new Patient() { id = id, name = "B", birthdate = 5 });
            Patient stored = Assert.Single(Stored(id));
            Assert.Equal(("B", 5L), (stored.name, stored.birthdate.Value));
        }

        [Fact]
        public void CreatedPatientKeepsALocalCopy()
        {
            var crObj = new CrObj() { creator = "0", userid = "0", username = "U", name = "Local", fio = "Local Copy", misid = "mis-1", bdate = 1000 };
            // With NotCrinMongo false a local patient record is also written, and the returned
            // message carries its id.
            ResponseCrObj created = new PatWriter().CreatePatient(crObj, "key", NotCrinMongo: false);
            string id = created.alerts.message;
            Patient copy = Assert.Single(Stored(id));
            Assert.Equal(("Local", "Local Copy", "mis-1", 1000L), (copy.name, copy.fio, copy.miscode, copy.birthdate.Value));

            // Without that argument the call still reports 200 but returns no id.
            ResponseCrObj remoteOnly = new PatWriter().CreatePatient(crObj, "key");
            Assert.Equal("200", remoteOnly.alerts.code);
            Assert.Null(remoteOnly.alerts.message);
        }
    }
}
