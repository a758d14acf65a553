/*
 * Exercises the knowledge-base client code end to end: NewObject posts a packet holding a new
 * object and its name child and returns the long id from the reply log, and most tests first make
 * doctors, clinics or users this way, then call the editors, writers and look-ups on them and
 * check codes, logs, paths and names. Values from Unique make value look-ups match only what the
 * same test stored.
 */
using System;
using System.Collections.Generic;
using ECPLib.Common.Patient.Models;
using Newtonsoft.Json.Linq;
using UMKBNeedStuff.Requests.UMKB;
using UMKBNeedStuff.Responses.UMKB;
using UMKBRequests.EMC;
using UMKBRequests.EMC.ClassLib;
using UMKBRequests.EMC.ECP.Models;
using UMKBRequests.EMC.ECP.Req;
using UMKBRequests.EMC.ECP.Res;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;
using UMKBRequests.EMC.ToControllers;
using UMKBRequests.Models.API.Satellite;
using UMKBRequests.Modelling.U_AUD_Lib;
using Xunit;

namespace UMKBRequests.Tests
{
    /// <summary>Modelling packets and the knowledge base's look-ups, against the stand-in server.</summary>
    public class KnowledgeBaseTests
    {
        private const string Url = "https://cs.modelhost.example/api/umkb/modeling";

        /// <summary>A new named object of lib at level, made by a packet; its long id.</summary>
        private static ulong NewObject(ushort lib, int level, string name)
        {
            // The field constructor takes this counter by ref, so it must be a variable; it starts
            // at 0 for the first field of the packet.
            int i = 0;
            var packet = new UMKB_Packet("key");
            var obj = new UMKB_Field(null, null, null, null, null, lib, level, ref i, out UError error);
            // The object goes first and its name child second, so the first log entry of the reply
            // belongs to the object itself.
            packet.modeling.AddRange(new[] { obj, obj.CrChildName(name, "name", "ru") });
            packet.UMKBRequestSP(Url);
            // A non-zero totalerror means some row of the packet failed, and then log[0] would not
            // hold a usable id.
            Assert.Equal(0, packet.URresult.totalerror);
            return packet.URresult.log[0].id.Value;
        }

        private static string Unique() => Guid.NewGuid().ToString("N");

        [Fact]
        public void DoctorsFieldsAreStoredAndFoundByValue()
        {
            ulong doctor = NewObject(120, 952, "Doctor");
            string snils = Unique();
            // The editor takes the long id divided by 10000 as a string: a long id of 4250952
            // would be sent as "425".
            var model = new DoctorModel() { id = (doctor / 10000).ToString(), snils = snils, emails = new List<string> { "a@b.example" } };
            Alert stored = DoctorsEditor.EditDoc(model, "key", 1);
            Assert.Equal(("200", "success"), (stored.code, stored.level));

            ResponseGetVarcharWhere found = GetVarCharWhere.Get(new RequestGetVarcharWhere() { field = "SNILS", value = snils });
            Assert.Equal(new[] { doctor }, found.Result);
            // The value is new, so no stored doctor has it and the result must be empty.
            Assert.Empty(GetVarCharWhere.Get(new RequestGetVarcharWhere() { field = "SNILS", value = Unique() }, false).Result);
        }

        [Fact]
        public void DoctorEditIsRefusedForBadOrUnknownIds()
        {
            Alert bad = DoctorsEditor.EditDoc(new DoctorModel() { id = "abc", fio = "X" }, "key", null);
            // The message is compared exactly, spaces around the words included.
            Assert.Equal(("400", " Invalid Id "), (bad.code, bad.message));

            // Rows that point at no stored doctor make the packet's totalerror non-zero.
            Alert unknown = DoctorsEditor.EditDoc(new DoctorModel() { id = "999999", fio = "X", phone = new List<string> { "1" } }, "key", null);
            Assert.Equal("500", unknown.code);
            Assert.Contains("points at nothing", unknown.message);

            // An id past 32 bits names no doctor, even when its low 32 bits name a stored one.
            ulong doctor = NewObject(120, 952, "Doctor");
            // Adding 0x100000000 leaves the low 32 bits as they were: 425 becomes 4294967721,
            // whose low 32 bits are still 425, so a 500 here shows that the whole value is used.
            Alert wide = DoctorsEditor.EditDoc(new DoctorModel() { id = (doctor / 10000 + 0x100000000UL).ToString(), fio = "X" }, "key", null);
            Assert.Equal("500", wide.code);
        }

        [Fact]
        public void PatientIsModelledReadAndLinkedToItsClinic()
        {
            ulong clinic = NewObject(121, 949, "Clinic");
            ulong doctor = NewObject(120, 952, "Doctor");
            var crObj = new CrObj()
            {
                creator = doctor.ToString(),
                name = "Ivan",
                fio = "Ivanov Ivan",
                email = "ivan@mail.example",
                snils = "",
                bdate = 86400000L * 365,
                links = new List<string>() { clinic.ToString(), "x", "70119" }
            };
            ResponseCrObj created = new PatWriter().CreatePatientMod(crObj, "key", Url, out string id);
            Assert.Equal("200", created.alerts.code);
            Assert.Equal(0, created.mstat.totalerror);
            Assert.EndsWith("0119", id);

            RespPatM read = GetPatient.Get(new ReqPatientM() { currentPat = new Patient() { id = id } });
            Patient pat = read.patient;
            Assert.Equal((id, "Ivan", "Ivanov Ivan", "ivan@mail.example", 86400000L * 365), (pat.id, pat.name, pat.fio, pat.email, pat.birthdate.Value));
            // An empty snils is not sent.
            Assert.Null(pat.snils);
            // Asked with the clinic's id rather than a patient's, GetDev is expected to answer
            // 404.
            Assert.Equal("404", GetPatient.GetDev(new ReqPatientM() { currentPat = new Patient() { id = clinic.ToString() } }).alert.code);

            PlexusLongId path = GetGraphsBeetween.Get(new RequestGetGraphsBetween() { from = ulong.Parse(id), to = clinic });
            Assert.Equal(new[] { ulong.Parse(id), clinic }, path.path);
            // Passing true lets the path run from the doctor through the patient to the clinic, so
            // three ids are expected.
            PlexusLongId viaDoctor = GetGraphsBeetween.Get(new RequestGetGraphsBetween() { from = doctor, to = clinic }, true);
            Assert.Equal(new[] { doctor, ulong.Parse(id), clinic }, viaDoctor.path);

            ResponseGetNamesMoreDB names = GetNamesDB.Get(new RequestSatellite() { bigids = new List<string> { id, clinic.ToString() } });
            Assert.Equal("Ivan", names.names[id]);
            Assert.Equal("Clinic", names.names[clinic.ToString()]);
        }

        [Fact]
        public void NewCreatorIsMadeWhenNoneIsGiven()
        {
            ulong user = NewObject(902, 951, "User");
            var crObj = new CrObj() { userid = user.ToString(), username = "Creator", name = "Petr" };
            ResponseCrObj created = new PatWriter().CreatePatientMod(crObj, "key", Url, out string id);
            Assert.Equal(0, created.mstat.totalerror);
            // With no creator given, the reply log is expected to hold four rows, in this order of
            // lib.
            Assert.Equal(new[] { "120", "920", "119", "97" }, created.mstat.log.ConvertAll(r => r.lib));

            PlexusLongId path = GetGraphsBeetween.Get(new RequestGetGraphsBetween() { from = user, to = ulong.Parse(id) });
            // The path runs user, creator, patient, so its middle id is the creator made from
            // username.
            Assert.Equal(3, path.path.Count);
            Assert.Equal("Creator", GetNamesDB.Get(new RequestSatellite() { bigids = new List<string> { path.path[1].ToString() } }).names[path.path[1].ToString()]);
        }

        [Fact]
        public void ProtocolsBecomeKnowledgeBaseObjects()
        {
            var doc = new ReqEMCDocument()
            {
                patient = 5,
                protocols = new List<EMCProtocol>() { new EMCProtocol() { id = CRCConstsLib.GetID("Other") }, new EMCProtocol() { id = CRCConstsLib.GetID("FT") } }
            };
            ResponseCrObj res = AddProtoCommon.GetToUMKB(doc);
            Assert.Equal("200", res.alerts.code);
            // One log entry is expected per protocol, in the order the protocols are given.
            Assert.Equal(2, res.mstat.log.Count);
            string second = res.mstat.log[1].id.ToString();
            Assert.Equal("20034", GetNamesDB.Get(new RequestSatellite() { bigids = new List<string> { second } }).names[second]);
            // A null document is expected to give alert code "0" rather than an error.
            Assert.Equal("0", AddProtoCommon.GetToUMKBDev(null).alerts.code);
        }

        [Fact]
        public void SamplePacketReturnsTheServiceReply()
        {
            string reply = new AUDRequest().JsonModeling();
            JObject parsed = JObject.Parse(reply);
            // JsonModeling returns the reply text, which is parsed here as a JSON object.
            Assert.Equal(0, (int)parsed["totalerror"]);
            Assert.Equal("100", (string)parsed["log"][0]["lib"]);
        }
    }
}
