/*
 * Builds a patient as a packet of linked fields, sends it to a modelling URL and can then upsert
 * the same patient into MongoDB. CreatePatient calls CreatePatientMod with a fixed URL.
 * CreatePatientMod gathers the creator, the patient, its name, text fields, birth date and allowed
 * links in umkb1.modeling, sends them with UMKBRequestSP, and takes the new patient id from the
 * result log. When NotCrinMongo is false and an id came back, CreatePatient builds a Patient and
 * passes it to JustWritePtM, which writes it through WritePatientsSPM and reports any exception as
 * an Alert rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ECPLib.Common.Patient.Models;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json;
using SMLite.DataContracts.Responces;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;
using UMKBRequests.Modelling.U_AUD_Lib;
using UMKBRequests.EMC.ClassLib.CmmnMethods;

namespace UMKBRequests.EMC
{
    public class PatWriter
    {
        public ResponseCrObj CreatePatient(CrObj Oo, string KeyMod, bool NotCrinMongo = true)
        {
            string id = string.Empty;
            string als = "";
            ResponseCrObj answ = CreatePatientMod(Oo, KeyMod, "https://cs.modelhost.example/api/umkb/modeling", out id);
            // The id out value is null when the result log has no row for lib "119", and then the
            // MongoDB write is skipped.
            if ((!NotCrinMongo) && (!string.IsNullOrEmpty(id)))
            {
                // On this path the alert message carries the new patient id.
                answ.alerts.message = id;

                Patient pe1 = new Patient()
                {

                    id = id,
                    fio = Oo.fio,
                    email = Oo.email,
                    birthdate = Oo.bdate,
                    miscode = Oo.misid,
                    name = Oo.name,
                    snils = Oo.snils
                };
                Alert a1 = JustWritePtM(pe1);
                if (a1.code != "200")
                {
                    als += " " + a1.message;
                }
            }
            return (answ);
        }

        public ResponseCrObj CreatePatientMod(CrObj Oo, string KeyMod, string URL,  out string id)
        {
            UMKB_Packet umkb1 = new UMKB_Packet(KeyMod);
            umkb1.mode = 1;
            umkb1.cache = true;

            // i is passed by ref to every field constructor and link call below, so all of them
            // share one running value.
            int i = 0;

            ulong creatorId = 0;
            ulong userId = 0;
            
            // GetLibId gives two parts: index 0 is used, cast to UInt16, as the library number and
            // index 1 as the id within it. Both arrays start zero-filled, so an unparsable userid
            // links with zeros.
            UInt32[] userLibId = new UInt32[2];
            UInt32[] creatorLibId = new UInt32[2];

            UMKB_Field creator = null;
            UMKB_Field creatorLink = null;
            UMKB_Field PatientRec = null;
            UMKB_Field recLink = null;
            UError error = new UError();

            if(Oo.creator!=null)
            {
                if (ulong.TryParse(Oo.creator, out creatorId)) creatorLibId = IdLib.GetLibId(creatorId);
            }
            if (Oo.userid != null)
            {
                if (ulong.TryParse(Oo.userid, out userId)) userLibId = IdLib.GetLibId(userId);
            }
            // creatorId stays 0 when creator is null, unparsable or "0". In that case a new lib 120
            // creator is built, named from username and linked back to the user.
            if (creatorId == 0)
            {
                creator = new UMKB_Field(null, null, null, null, null, EDConsts.docLib, 952, ref i, out error);
                var child1 = creator.CrChildName(Oo.username, "name", "ru");

                // Links the new creator back to the user's library and id.
                creatorLink = creator.BelAddInverse(userLibId[1], null, (UInt16)userLibId[0], 920, 9112, ref i, out error);
                umkb1.modeling.AddRange(new List<UMKB_Field>(){ creator, creatorLink, child1});
            }

            PatientRec = new UMKB_Field(null, null, null, null, null, EDConsts.patLib, 3001, ref i, out error);


            // A newly built creator is joined to the patient with BelCreateBetween, while an
            // existing creator is linked by its parsed library and id.
            if (creatorId == 0)
            {
                recLink = umkb1.BelCreateBetween(creator, PatientRec, "9113",97, ref i, null);
            }
            else
            {

                recLink = PatientRec.BelAddInverse(creatorLibId[1], null, (UInt16)creatorLibId[0], 97, 9113, ref i, out error);
            }




            UMKB_Field ChildRec = PatientRec.CrChildName(Oo.name,"name", "ru");
            umkb1.modeling.AddRange(new List<UMKB_Field>() { PatientRec, recLink, ChildRec});

            // Each text field is added only when it is non-null and non-empty.
            if ((Oo.fio != null)&&(Oo.fio!=String.Empty)) umkb1.modeling.Add(PatientRec.AddNewVarcharTo(Oo.fio, null, "full_name", EDConsts.patLib));
            if ((Oo.email != null) && (Oo.email != String.Empty)) umkb1.modeling.Add(PatientRec.AddNewVarcharTo(Oo.email, null, "email", EDConsts.patLib));
            if ((Oo.snils != null) && (Oo.snils != String.Empty)) umkb1.modeling.Add(PatientRec.AddNewVarcharTo(Oo.snils, null, "snils", EDConsts.patLib));

            if (Oo.bdate.HasValue)
            {
                // bdate is read as milliseconds since the Unix epoch.
                Int64 bdate = Oo.bdate.Value;
                UMKB_Field x = PatientRec.CrChildDate(Int64ToDateTime(bdate), "date_birth");
                umkb1.modeling.Add(x);
            }

            // Only links whose library is lpuLib or docLib are attached. Unparsable strings and
            // other libraries are skipped without error.
            List<ushort> al = new List<ushort> { EDConsts.lpuLib, EDConsts.docLib };

            if (Oo.links!=null)
            {
                foreach (string link1 in Oo.links)
                {
                    if (ulong.TryParse(link1, out UInt64 lid2))
                    {
                        UInt32[] lid1 = IdLib.GetLibId(lid2);
                        if (al.Contains((UInt16)lid1[0]))
                        {
                            UMKB_Field x1 = PatientRec.BelAddInverse(lid1[1], null, (UInt16)lid1[0],97,9113, ref i, out error);
                            umkb1.modeling.Add(x1);
                        }
                    }
                }
            }

            // Runs the request; URresult is read only after this call.
            umkb1.UMKBRequestSP(URL);

            Alert a01 = new Alert();
            a01.Ok();
            var res01 = new ResponseCrObj()
            {
                alerts = a01,
                mstat = umkb1.URresult

            };
            
            // Takes the first log row whose lib is "119" as the created patient.
            ResponceRow resp01 = umkb1.URresult.log.Find(x => x.lib == "119");
            if ((resp01 != null) && (resp01.id != null) && (resp01.lib != null))
            {
                id = resp01.id.ToString();
            }
            else id = null;
            return res01;
        }



        public void WritePatient()
        {

        }

        /// <summary>
        /// Wraps a single upsert so that callers get an Alert whose message is always the patient
        /// id, with code 200 on success and an internal error that includes the exception text
        /// otherwise.
        /// </summary>
        public static Alert JustWritePtM(Patient doc)
        {
            Alert a1 = new Alert();
            Exception e1 = null;

            try
            {
                WritePatientsSPM(new List<Patient>() { doc });
            }
            catch (Exception e)
            {
                e1 = e;
            }

            if (e1 == null)
            {
                a1.Ok();
                a1.message = doc.id;
             }
            else
            {
                a1.InternalError(doc.id + ":" + e1.Message);
                a1.message = doc.id;
            }

            return a1;   
        }

        public static DateTime Int64ToDateTime(Int64 theDate)
        {
            // Example: 86400000 gives 1970-01-02 00:00. The value has unspecified kind, so
            // ToLocalTime treats it as UTC before shifting it to local time.
            DateTime dt = new DateTime(1970, 1, 1,0,0,0,0).AddMilliseconds(theDate);
            return dt.ToLocalTime();
        }


        public static void WritePatientsSPM(List<Patient> patients)
        {
            if ((patients != null) && (patients.Count > 0))
            {

                List<WriteModel<Patient>> wm = new List<WriteModel<Patient>>();

                foreach (var record in patients)
                {

                    // Each patient gets the collection that CheckPatColls returns for its id, so
                    // patients are written one at a time.
                    var coll = EMC_instanse.MC2PP.CheckPatColls(record.id);

                    // With IsUpsert, the document whose id matches is replaced, or it is inserted
                    // when no document matches.
                    ReplaceOneModel<Patient> a1 = new ReplaceOneModel<Patient>(Builders<Patient>.Filter.Where(x => x.id == record.id), record) { IsUpsert = true };

                    // The list is cleared on each pass, so every BulkWrite carries exactly one
                    // replace.
                    wm.Clear();
                    wm.Add(a1);
                    coll.BulkWrite(wm);                  
                }

            }
        }
    }
}
