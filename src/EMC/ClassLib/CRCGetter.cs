/*
 * Reads and builds EMC protocols held in a MongoDB-backed store. CRCGetter covers store access: it
 * initialises the store, writes a single protocol through ProtoWriter, and finds a patient's
 * protocols of one type, sorted by time. CRConverter maps patient data and AnswerChecker contents
 * to protocol objects and back. SaveCRToProto and LoadFromProto are a pair: entries are saved as
 * facts under two subjects told apart by level, and each To-fact converter has a From-fact partner
 * that must read the same named values and slots it writes.
 */
using ECPLib.Common.General.Models;
using ECPLib.Common.Patient.Models;
using ECPLib.EMCs;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UMKBRequests.EMC.Requests;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.ClassLib
{
    public static class CRCGetter
    {
        public static void InitMongo()
        {
            EMC_instanse.Init();
        }

        /// <summary>
        /// ProtoWriter only takes a list, so the protocol is wrapped in a one-element list.
        /// </summary>
        public static void UpLoadProto(EMCProtoM PPC)
        {
            ProtoWriter PW = new ProtoWriter();
            PW.WriteProtocolsSP(new List<EMCProtoM>() { PPC });
        }

        public static void GetBllSht(ulong idpat, ulong idlpu)
        {

        }

        /// <summary>
        /// Builds an AND filter on protocol type id, patient and, only when idlpu is given, clinic,
        /// so a null idlpu matches every clinic. The default type 3350081 is the "Other" entry of
        /// ProtoTypeIds, the type SaveCRToProto gives its protocols.
        /// </summary>
        public static List<EMCProtoM> FindClRcs(ulong idpat, ulong? idlpu, ulong type = 3350081)
        {
            var builder = Builders<EMCProtoM>.Filter;
            FilterDefinition<EMCProtoM> FFd = builder.Eq("id", type);
            if (idlpu != null) FFd &= builder.Eq("lpu", idlpu);
            FFd &= builder.Eq("patient", idpat);
            List<EMCProtoM> rre = ProtoReader.GetSomeDocTSTAP(FFd);
            // Ascending by time, so the newest protocol ends up last.
            rre.Sort((x, y) => x.time.CompareTo(y.time));
            return rre;
        }
    }


    public static class CRConverter
    {
        /// <summary>
        /// Builds a status protocol and attaches disease, co-disease, allergy and anthropometry
        /// protocols to it as children; nothing here writes them to the store. Returns the five,
        /// status first.
        /// </summary>
        public static List<EMCProtoM> DoConvertation(CheckLog CL, Patient Pat,
            Permit permit, ECPLib.ClinicalGuide.Models.AnswerChecker AC)
        {

            // Each protocol here takes author, clinic and patient from the input ids with the last
            // four digits dropped, so a doctor_id of "1234567890" becomes author 123456. The casts
            // to ulong throw if doctor_id or the patient id does not parse, while an unparseable
            // clinic_id only leaves lpu null.
            EMCProtoM PcStatus = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("StatusLocalis"),
                author = (ulong)CRCConstsLib.GetIdFromL(CL.doctor_id),
                lpu = CRCConstsLib.GetIdFromL(CL.clinic_id),
                patient = (ulong)CRCConstsLib.GetIdFromL(Pat.id),
                time = DateTime.UtcNow,
                subproto = new List<string>()
            };
            // Every protocol calls GenerateId after its own fields are filled and before the
            // MakeSubProto calls at the end link the four children to this one.
            PcStatus.GenerateId();
            EMCProtoM PcDisease = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("Disease"),
                author = (ulong)CRCConstsLib.GetIdFromL(CL.doctor_id),
                lpu = CRCConstsLib.GetIdFromL(CL.clinic_id),
                patient = (ulong)CRCConstsLib.GetIdFromL(Pat.id),
                time = DateTime.UtcNow,
                subjects = new List<EMCSubject>()
            };

            // ConceptToSubj returns null for a concept whose id is not a number, and that null is
            // added to subjects as it is; every subject built here gets status 1.
            foreach (Concept ov in Pat.disease)
            {
                PcDisease.subjects.Add(ConceptToSubj(ov, null, 1));
            }
            PcDisease.GenerateId();
            EMCProtoM PcCoDisease = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("CoDisease"),
                author = (ulong)CRCConstsLib.GetIdFromL(CL.doctor_id),
                lpu = CRCConstsLib.GetIdFromL(CL.clinic_id),
                patient = (ulong)CRCConstsLib.GetIdFromL(Pat.id),
                time = DateTime.UtcNow,
                subjects = new List<EMCSubject>()
            };
            foreach (Concept ov in Pat.co_disease)
            {
                PcCoDisease.subjects.Add(ConceptToSubj(ov, null, 1));
            }
            PcCoDisease.GenerateId();
            EMCProtoM PcAllergy = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("AllergycStatus"),
                author = (ulong)CRCConstsLib.GetIdFromL(CL.doctor_id),
                lpu = CRCConstsLib.GetIdFromL(CL.clinic_id),
                patient = (ulong)CRCConstsLib.GetIdFromL(Pat.id),
                time = DateTime.UtcNow,
                subjects = new List<EMCSubject>()
            };
            foreach (Concept ov in Pat.allergy)
            {
                PcAllergy.subjects.Add(ConceptToSubj(ov, null, 1));
            }
            PcAllergy.GenerateId();
            EMCProtoM PcAnthropom = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("Antropometry"),
                author = (ulong)CRCConstsLib.GetIdFromL(CL.doctor_id),
                lpu = CRCConstsLib.GetIdFromL(CL.clinic_id),
                patient = (ulong)CRCConstsLib.GetIdFromL(Pat.id),
                time = DateTime.UtcNow
            };
            // Weight and height each become a single value-table row at row 0, column 0 under its
            // own subject, with Pat.weight and Pat.growth set as value_1.
            PcAnthropom.subjects = new List<EMCSubject>();
            EMCValTab EMCVTWeight = new EMCValTab()
            {
                type = 0,
                row = 0,
                column = 0,
                unit_1 = 20,
                value_1 = Pat.weight,
                field = "weight"
            };
            EMCValTab EMCVTHeight = new EMCValTab()
            {
                type = 0,
                row = 0,
                column = 0,
                unit_1 = 49,
                value_1 = Pat.growth,
                field = "height"
            };
            PcAnthropom.subjects.Add(new EMCSubject()
            {
                id = 6830044, //Measurement Weight
                level = 3004,
                valueTable = new List<EMCValTab>() { EMCVTWeight }

            });
            PcAnthropom.subjects.Add(new EMCSubject()
            {
                id = 503044, //Height
                level = 3004,
                valueTable = new List<EMCValTab>() { EMCVTHeight }
            });
            PcAnthropom.GenerateId();
            // The children are linked in the same order in which they follow the status protocol
            // in the returned list.
            PcStatus.MakeSubProto(PcDisease, "-1", "-1");
            PcStatus.MakeSubProto(PcCoDisease, "-1", "-1");
            PcStatus.MakeSubProto(PcAllergy, "-1", "-1");
            PcStatus.MakeSubProto(PcAnthropom, "-1", "-1");
            return new List<EMCProtoM>() { PcStatus, PcDisease, PcCoDisease, PcAllergy, PcAnthropom };
        }

        /// <summary>
        /// Builds an "Other" protocol without writing it or calling GenerateId. Author, clinic and
        /// patient come from the id strings with the last four digits dropped, and the author and
        /// patient casts throw when those ids do not parse. The protocol gets two subjects: one
        /// holds a fact for each AC.checker entry and the other a fact for each AC.ClinRec entry.
        /// Each fact keeps its dictionary key as the named value "key".
        /// </summary>
        public static EMCProtoM SaveCRToProto(
        string idpat, string docid, string ClinicId,
        ECPLib.ClinicalGuide.Models.AnswerChecker AC, string parentid = null)
        {
            EMCProtoM pps = new EMCProtoM()
            {
                id = CRCConstsLib.GetID("Other"),
                author = (ulong)CRCConstsLib.GetIdFromL(docid),
                lpu = CRCConstsLib.GetIdFromL(ClinicId),
                patient = (ulong)CRCConstsLib.GetIdFromL(idpat),
                time = DateTime.UtcNow
            };
            // A null parentid leaves the parent unset.
            if (parentid != null) pps.parent = parentid;
            EMCSubject EMC_EChecker = new EMCSubject()
            {
                id = CRCConstsLib.EcheckerIdB, //"ЭведенныйПациентомДанные",
                level = CRCConstsLib.levelEchecker,
                status = 1, //активно
                valueTable = new List<EMCValTab>(),
                facts = new List<EMCFact>()
            };
            EMCSubject EMC_EClin = new EMCSubject()
            {
                id = CRCConstsLib.EnodesIdB,// "ЭкземпсяорКлинречий",
                level = CRCConstsLib.levelENodes,
                status = 1, //активно
                valueTable = new List<EMCValTab>(),
                facts = new List<EMCFact>()
            };


            // Facts follow the enumeration order of each dictionary; an empty dictionary leaves
            // the subject with no facts.
            foreach (var ch in AC.checker)
            {

                EMC_EChecker.facts.Add(PersonalizationItemToFact(ch.Key, ch.Value));
            }
            foreach (var ch in AC.ClinRec)
            {

                EMC_EClin.facts.Add(ClinRecNodeToFact(ch.Key, ch.Value));
            }
            // The subjects list is replaced outright, so the protocol ends with exactly these two
            // subjects.
            pps.subjects = new List<EMCSubject>() { EMC_EChecker, EMC_EClin };
            return pps;
        }

        /// <summary>
        /// Subjects are picked by level, not by id, so facts from every subject at either level are
        /// merged into one result. Dictionary.Add throws if two facts carry the same key, even when
        /// they sit in different subjects. A checker fact with no value-table row comes back as a
        /// null item under its key.
        /// </summary>
        public static ECPLib.ClinicalGuide.Models.AnswerChecker LoadFromProto(EMCProtoM EMP)
        {
            ECPLib.ClinicalGuide.Models.AnswerChecker res = new ECPLib.ClinicalGuide.Models.AnswerChecker()
            {
                checker = new Dictionary<string, ECPLib.ClinicalGuide.Models.PersonalizationItem>(),
                ClinRec = new Dictionary<string, ECPLib.ClinicalGuide.Models.ClinRecNode>()
            };
            List<EMCSubject> SubEChecker = EMP.subjects.FindAll(x => x.level == CRCConstsLib.levelEchecker);
            List<EMCSubject> SubClinRec = EMP.subjects.FindAll(x =>  x.level == CRCConstsLib.levelENodes);
            foreach (EMCSubject ss in SubEChecker)
            {
                foreach (EMCFact EF in ss.facts)
                {
                    (string, ECPLib.ClinicalGuide.Models.PersonalizationItem) k = FactToPersonalizationItem(EF);
                    res.checker.Add(k.Item1, k.Item2);
                }
            }
            foreach(EMCSubject ss in SubClinRec)
            {
                foreach (EMCFact EF in ss.facts)
                {
                    (string, ECPLib.ClinicalGuide.Models.ClinRecNode) k = FactToClinRecNode(EF);
                    res.ClinRec.Add(k.Item1, k.Item2);
                }
            }
            return res;
        }


        /// <summary>
        /// efficiency, warning and trust go into value_a..value_c; the other node fields are stored
        /// as named values under the keys that FactToClinRecNode reads.
        /// </summary>
        public static EMCFact ClinRecNodeToFact(string ss, ECPLib.ClinicalGuide.Models.ClinRecNode ii)
        {
            EMCFact fact = new EMCFact()
            {
                value_a = ii.efficiency,
                value_b = ii.warning,
                value_c = ii.trust
            };
            // The dictionary key is stored as a named value, so LoadFromProto can rebuild the
            // entry from the fact alone.
            fact.AddValue("key", ss);
            fact.AddValue("name", ii.name);
            fact.AddValue("parents", ii.parents);
            // The child set is stored as a new list and rebuilt as a HashSet on load; a null
            // childs makes the List constructor throw.
            fact.AddValue("childs", new List<string>(ii.childs));
            fact.AddValue("type", ii.type);
            fact.AddValue("comment", ii.comment);
            fact.AddValue("schedulepreset", ii.schedulepreset);
            fact.AddValue("intervalpreset", ii.intervalpreset);
            return fact;
        }

        /// <summary>
        /// The value goes into both value_a and value_1 of the single value-table row, sort into
        /// value_b and row, page into column, and type into field and, when set, a named value.
        /// FactToPersonalizationItem reads value_a, the row's field, unit_1, column and row, plus
        /// the named parent.
        /// </summary>
        public static EMCFact PersonalizationItemToFact(string ss, ECPLib.ClinicalGuide.Models.PersonalizationItem ii)
        {
            EMCFact fact = new EMCFact()
            {
                value_a = ii.value,
                value_b = ii.sort
            };
            fact.AddValue("key", ss);
            // A null type or parent adds no named value at all.
            if (ii.type != null) fact.AddValue("type", ii.type);
            if (ii.parent != null) fact.AddValue("parent", ii.parent);
            EMCValTab EMCVTab = new EMCValTab()
            {

                unit_1 = ii.unitid,
                value_1 = ii.value,
                column = ii.page,
                row = ii.sort,
                field = ii.type

            };


            fact.valueTable = new List<EMCValTab>() { EMCVTab };
            return fact;
        }

        /// <summary>
        /// The concept's level goes into levelb and its id is kept as the string named value "id",
        /// with no parsing.
        /// </summary>
        public static EMCFact ConceptToFact(ECPLib.Common.General.Models.Concept cc)
        {
            EMCFact FC = new EMCFact()
            {
                levelb = cc.level
            };
            FC.AddValue("id", cc.id);
            return FC;
        }

        /// <summary>
        /// Undoes ClinRecNodeToFact: scalar fields come back through GetValue, and both presets and
        /// the child names come back through GetValues.
        /// </summary>
        public static (string, ECPLib.ClinicalGuide.Models.ClinRecNode) FactToClinRecNode(EMCFact EF)
        {
            string ss = EF.GetValue("key");
            ECPLib.ClinicalGuide.Models.ClinRecNode ii = new ECPLib.ClinicalGuide.Models.ClinRecNode()
            {
                efficiency = EF.value_a,
                warning = EF.value_b,
                trust = EF.value_c,
                name = EF.GetValue("name"),
                parents = EF.GetValue("parents"),
                type = EF.GetValue("type"),
                comment = EF.GetValue("comment"),
                schedulepreset = EF.GetValues("schedulepreset"),
                intervalpreset = EF.GetValues("intervalpreset")
            };
            
            var chs = EF.GetValues("childs");
            // Child names become a HashSet, so duplicates collapse; when no child values come
            // back, childs is not set here.
            if (chs != null) ii.childs = new HashSet<string>(chs);
            return (ss, ii);
        }

        /// <summary>
        /// Only the first value-table row is read. A fact with a null or empty value table returns
        /// its key with a null item rather than failing.
        /// </summary>
        public static (string, ECPLib.ClinicalGuide.Models.PersonalizationItem) FactToPersonalizationItem(EMCFact EF)
        {
            string ss = EF.GetValue("key");
            if (EF.valueTable != null && EF.valueTable.Count >= 1)
            {
                var ii = new ECPLib.ClinicalGuide.Models.PersonalizationItem()
                {
                    type = EF.valueTable[0].field,
                    parent = EF.GetValue("parent"),
                    value = EF.value_a,
                    unitid = EF.valueTable[0].unit_1,
                    page = EF.valueTable[0].column,
                    sort = EF.valueTable[0].row
                };
                return (ss, ii);
            }
            else   return (ss, null);



        }

        /// <summary>
        /// Returns null when concept.id is empty, negative or not a whole number. The name is
        /// stored under the named value "Disease" whichever list the concept came from, so
        /// co-diseases and allergies use the same key. A non-empty fpid adds one level-3004 fact,
        /// and the cast throws if fpid is not a number.
        /// </summary>
        public static EMCSubject ConceptToSubj(ECPLib.Common.General.Models.Concept concept, uint? parent = null, double? status = null)
        {
            EMCSubject res = null;
            ulong ugid = 0;
            if (UInt64.TryParse(concept.id, out ugid))
            {
                res = new EMCSubject()
                {
                    id = ugid,
                    level = concept.level,
                    status=status
                };
                if (concept.name != null && concept.name != String.Empty)
                {

                    res.AddValue("Disease", concept.name);
                }
                if (concept.fpid != null && concept.fpid != String.Empty)
                {

                    res.facts.Add(
                        new EMCFact()
                        {
                            id = (ulong)CRCConstsLib.GetIdFromS(concept.fpid),
                            level = 3004
                        });
                }
                return res;
            }
            return null;
        }

        public static EMCProtoM DoConvertationV2(CheckLog MS)
        {
            EMCProtoM PSR = new EMCProtoM();



            return PSR;


        }
    }
}
