// A short run of the library against the stand-ins: run it through stubs/with-stubs.sh.
using System;
using System.Collections.Generic;
using ECPLib.ClinicalGuide.Models;
using ECPLib.Common.Patient.Models;
using UMKBRequests.EMC;
using UMKBRequests.EMC.ClassLib;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.ToControllers;
using UMKBRequests.Modelling.U_AUD_Lib;

// Open the store and save a questionnaire as a protocol, then read it back.
EMC_instanse.InitBox(Environment.GetEnvironmentVariable("EMC_MONGO"));
CRCGetter.InitMongo();
var answers = new AnswerChecker()
{
    checker = new Dictionary<string, PersonalizationItem>() { { "temperature", new PersonalizationItem { value = 37.2, sort = 1 } } },
    ClinRec = new Dictionary<string, ClinRecNode>() { { "fever", new ClinRecNode { name = "Fever", comment = "watch" } } }
};
CRCGetter.UpLoadProto(CRConverter.SaveCRToProto("50119", "70120", "30121", answers));
foreach (EMCProtoM proto in CRCGetter.FindClRcs(5, 3))
{
    AnswerChecker back = CRConverter.LoadFromProto(proto);
    Console.WriteLine($"stored protocol {proto._id}: temperature {back.checker["temperature"].value}, node {back.ClinRec["fever"].name}");
}

// A doctor, then a patient created by modelling with that doctor as creator.
const string Url = "https://cs.modelhost.example/api/umkb/modeling";
// The UMKB_Field constructors raise i before using it, so the doctor row gets packet number 1 and
// its name row points back at it through parent_id "1".
int i = 0;
var packet = new UMKB_Packet("key");
var doctor = new UMKB_Field(null, null, null, null, null, 120, 952, ref i, out UError error);
// The name row must come after the doctor row, because the knowledge base runs the rows in order
// and a parent_id can only name a row it has already run.
packet.modeling.AddRange(new[] { doctor, doctor.CrChildName("Dr. House", "name", "ru") });
// URresult is reset to null first and stays null when the post throws or the reply can't be
// parsed.
packet.UMKBRequestSP(Url);
// log[0] is the doctor, since only the first row makes an object; its id is the long id (id ×
// 10000 + lib) that CrObj expects as creator.
var patient = new CrObj() { creator = packet.URresult.log[0].id.ToString(), name = "Ivan", fio = "Ivanov Ivan", email = "ivan@mail.example" };
var created = new PatWriter().CreatePatientMod(patient, "key", Url, out string patientId);
Console.WriteLine($"created patient {patientId}: {created.mstat.coment}, {created.mstat.totalerror} errors");
Patient read = GetPatient.Get(new UMKBRequests.EMC.ECP.Req.ReqPatientM() { currentPat = new Patient() { id = patientId } }).patient;
Console.WriteLine($"medical card service has patient {read.id}: {read.name}, {read.fio}, {read.email}");

// Protocols added to the medical card service, then read by type.
ulong pat = CRCConstsLib.GetIdFromL(patientId).Value;
var doc = new EMCDocumentM()
{
    patient = pat,
    protocols = new List<EMCProtoM>() { CRConverter.SaveCRToProto(patientId, "70120", "30121", answers) }
};
// alertslvl2 holds one list of alerts for each document and one alert for each of its protocols,
// so [0][0] is the first protocol of the only document sent.
var added = AddProtoCmmnM.Get(new RequestAddEmcdocsM() { docs = new List<EMCDocumentM>() { doc } });
Console.WriteLine($"added: {added.alert.message}, protocol {added.alertslvl2[0][0].message}");
var found = GetProtoCmmnMFilter.Get(new ReqProtoByFilter() { patient = pat, types = new List<ulong>() { CRCConstsLib.GetID("Other") } });
Console.WriteLine($"by filter: {found.alert.message}, first {found.docs[0]._id} at {found.docs[0].time:u}");
