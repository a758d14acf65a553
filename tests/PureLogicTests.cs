/*
 * Checks medical card code that needs no server or database. It covers flag and id conversions,
 * mapping between the two alert models, and named value lists on protocols and facts. It also
 * checks parent and child linking, and CRConverter's translation of answers, clinical nodes,
 * concepts and check logs into protocols and back.
 */
using System.Collections.Generic;
using ECPLib.ClinicalGuide.Models;
using ECPLib.Common.General.Models;
using ECPLib.Common.Patient.Models;
using ECPLib.EMCs;
using UMKBRequests.EMC.ClassLib;
using UMKBRequests.EMC.Requests;
using UMKBRequests.Methods;
using Xunit;

namespace UMKBRequests.Tests
{
    public class PureLogicTests
    {
        [Fact]
        public void ConstsLibConvertsFlagsAndIds()
        {
            // Numbers above one read as true and 0.5 as false; BtoD maps back to 1.0 or 0.0 and
            // keeps null as null.
            Assert.Equal(true, CRCConstsLib.DtoB(2));
            Assert.Equal(false, CRCConstsLib.DtoB(0.5));
            Assert.Null(CRCConstsLib.BtoD(null));
            Assert.Equal(1.0, CRCConstsLib.BtoD(true));
            Assert.Equal(0.0, CRCConstsLib.BtoD(false));
            Assert.Equal(3350081UL, CRCConstsLib.GetID("Other"));
            // An unknown type name gives 0 instead of an error.
            Assert.Equal(0UL, CRCConstsLib.GetID("nothing"));
            // Worked case on "123456789": GetIdFromL drops the last four digits to give 12345,
            // GetIdFromLold keeps the last seven to give 3456789, and GetIdFromS parses the whole
            // string.
            Assert.Equal(12345UL, CRCConstsLib.GetIdFromL("123456789"));
            Assert.Equal(3456789UL, CRCConstsLib.GetIdFromLold("123456789"));
            Assert.Equal(42UL, CRCConstsLib.GetIdFromS("42"));
            // Non-numeric, negative and empty input each give null rather than throwing.
            Assert.Null(CRCConstsLib.GetIdFromL("x"));
            Assert.Null(CRCConstsLib.GetIdFromLold("-1"));
            Assert.Null(CRCConstsLib.GetIdFromS(""));
        }

        [Fact]
        public void AlertsConvertBothWays()
        {
            var lite = new SMLite.Models.Alert { Code = "400", Title = "t", Level = "error", Message = "m", Sticky = true };
            // Each of the five fields maps across by name and survives the round trip.
            UMKBNeedStuff.Alert need = lite.ToAlertNeedStuff();
            Assert.Equal(("400", "t", "error", "m", true), (need.code, need.title, need.level, need.message, need.sticky));
            SMLite.Models.Alert back = need.ToAlertSMLite();
            Assert.Equal(("400", "t", "error", "m", true), (back.Code, back.Title, back.Level, back.Message, back.Sticky));
        }

        [Fact]
        public void ValuesCollectUnderTheirNames()
        {
            var proto = new EMCProtoM();
            // A single string and a list both append to the same named list, so GetValue returns
            // the first value added.
            proto.AddValue("a", "1");
            proto.AddValue("a", new List<string> { "2", "3" });
            Assert.Equal(new[] { "1", "2", "3" }, proto.GetValues("a"));
            Assert.Equal("1", proto.GetValue("a"));
            Assert.Null(proto.GetValue("b"));

            // Facts keep their values as subjects do.
            EMCSubject subject = new EMCFact();
            subject.AddValue("s", new List<string> { "x" });
            subject.AddValue("s", "y");
            Assert.Equal(new[] { "x", "y" }, subject.GetValues("s"));
            // An unknown name gives null, not an empty list, and so does any read on an object
            // with no values.
            Assert.Null(subject.GetValues("g"));
            Assert.Null(new EMCProtoM().GetValue("a"));
            Assert.Null(new EMCFact().GetValue("a"));
        }

        [Fact]
        public void ProtocolsLinkBothWays()
        {
            var parent = new EMCProtoM() { subproto = new List<string>() };
            var child = new EMCProtoM();
            // Without ids, the given stand-ins are written.
            child.AddSubToParent(parent, "P", "C");
            Assert.Equal("P", child.parent);
            // AddSubToParent writes the given strings when neither protocol has an id yet.
            Assert.Equal(new[] { "C" }, parent.subproto);

            // GenerateId returns a 24-character id, different on each call.
            string pid = parent.GenerateId();
            string cid = child.GenerateId();
            Assert.Equal(24, pid.Length);
            Assert.NotEqual(pid, cid);
            // Once ids exist, MakeSubProto writes the real ids, and the child's id is appended
            // after the earlier entry rather than replacing it.
            parent.MakeSubProto(child, "P", "C");
            Assert.Equal(pid, child.parent);
            Assert.Equal(new[] { "C", cid }, parent.subproto);
        }

        /// <summary>
        /// Fills every field of one item and one node so the round trip can check each, while
        /// "smoker" leaves optional fields unset to check that nulls survive.
        /// </summary>
        private static AnswerChecker SampleAnswers()
        {
            return new AnswerChecker()
            {
                checker = new Dictionary<string, PersonalizationItem>()
                {
                    { "age", new PersonalizationItem { value = 42, sort = 1, type = "number", parent = "p1", unitid = 20, page = 2 } },
                    { "smoker", new PersonalizationItem { value = 1, sort = 2 } }
                },
                ClinRec = new Dictionary<string, ClinRecNode>()
                {
                    { "n1", new ClinRecNode { name = "Node", parents = "n0", childs = new HashSet<string> { "n2", "n3" }, type = "t",
                        comment = "c", schedulepreset = new List<string> { "s" }, intervalpreset = new List<string> { "i1", "i2" },
                        efficiency = 0.8, warning = 0.1, trust = 0.9 } }
                }
            };
        }

        [Fact]
        public void AnswersSurviveProtocolRoundTrip()
        {
            // Ids "50119", "70120" and "30121" lose their last four digits to become patient 5,
            // author 7 and lpu 3. The protocol is typed with the same id that GetID("Other")
            // gives, and the last argument becomes its parent.
            EMCProtoM proto = CRConverter.SaveCRToProto("50119", "70120", "30121", SampleAnswers(), "parentid");
            Assert.Equal(3350081UL, proto.id);
            Assert.Equal((5UL, 7UL, 3UL), (proto.patient, proto.author, proto.lpu.Value));
            Assert.Equal("parentid", proto.parent);
            // Answer items are kept in the first subject and nodes in the second, each marked by
            // its constant id.
            Assert.Equal((CRCConstsLib.EcheckerIdB, CRCConstsLib.EnodesIdB), (proto.subjects[0].id, proto.subjects[1].id));

            AnswerChecker back = CRConverter.LoadFromProto(proto);
            PersonalizationItem age = back.checker["age"];
            Assert.Equal((42.0, 1, "number", "p1", 20, 2), (age.value.Value, age.sort.Value, age.type, age.parent, age.unitid.Value, age.page.Value));
            Assert.Null(back.checker["smoker"].type);
            Assert.Null(back.checker["smoker"].parent);
            ClinRecNode node = back.ClinRec["n1"];
            Assert.Equal(("Node", "n0", "t", "c"), (node.name, node.parents, node.type, node.comment));
            Assert.Equal(new HashSet<string> { "n2", "n3" }, node.childs);
            Assert.Equal(new[] { "s" }, node.schedulepreset);
            Assert.Equal(new[] { "i1", "i2" }, node.intervalpreset);
            Assert.Equal((0.8, 0.1, 0.9), (node.efficiency.Value, node.warning.Value, node.trust.Value));
        }

        [Fact]
        public void FactsHoldNodeAndItemFields()
        {
            var node = new ClinRecNode { efficiency = 0.1, warning = 0.2, trust = 0.3, childs = new HashSet<string> { "a" } };
            // Efficiency, warning and trust land in value_a, value_b and value_c.
            EMCFact nodeFact = CRConverter.ClinRecNodeToFact("k", node);
            Assert.Equal((0.1, 0.2, 0.3), (nodeFact.value_a.Value, nodeFact.value_b.Value, nodeFact.value_c.Value));
            // The fact keeps the childs present at conversion, so adding to the node's set later
            // does not change it.
            node.childs.Add("b");
            Assert.Equal(new[] { "a" }, nodeFact.GetValues("childs"));

            // A fact without a value table gives the key with no item.
            var bare = new EMCFact();
            bare.AddValue("key", "k2");
            Assert.Equal(("k2", (PersonalizationItem)null), CRConverter.FactToPersonalizationItem(bare));

            // A fact without childs leaves the node's empty set.
            var noChilds = new EMCFact();
            noChilds.AddValue("key", "k3");
            Assert.Empty(CRConverter.FactToClinRecNode(noChilds).Item2.childs);

            // A concept's level goes to levelb and its id is stored as the "id" value.
            EMCFact conceptFact = CRConverter.ConceptToFact(new Concept { id = "77", level = 3004 });
            Assert.Equal(3004u, conceptFact.levelb);
            Assert.Equal("77", conceptFact.GetValue("id"));
        }

        [Fact]
        public void CheckLogBecomesStatusWithFourChildren()
        {
            var log = new CheckLog { doctor_id = "70120", clinic_id = "30121" };
            var pat = new Patient
            {
                id = "50119",
                weight = 80,
                growth = 180,
                disease = new List<Concept> { new Concept { id = "2670081", level = 3004, name = "Flu", fpid = "12" } },
                co_disease = new List<Concept>(),
                allergy = new List<Concept> { new Concept { id = "bad" } }
            };
            // Produces the status protocol first, then one child each for diseases, co-diseases,
            // allergies and body measurements, in that order.
            List<EMCProtoM> protos = CRConverter.DoConvertation(log, pat, null, null);

            EMCProtoM status = protos[0];
            Assert.Equal(CRCConstsLib.GetID("StatusLocalis"), status.id);
            Assert.Equal(5, protos.Count);
            Assert.Equal(protos.GetRange(1, 4).ConvertAll(p => p._id), status.subproto);
            Assert.All(protos.GetRange(1, 4), p => Assert.Equal(status._id, p.parent));
            // Every protocol takes patient 5, lpu 3 and author 7 from the check log and patient
            // ids.
            Assert.All(protos, p => Assert.Equal((5UL, 3UL, 7UL), (p.patient, p.lpu.Value, p.author)));

            Assert.Equal("Flu", protos[1].subjects[0].GetValue("Disease"));
            // An empty co-disease list still yields its protocol, with no subjects.
            Assert.Empty(protos[2].subjects);
            // The unparsable allergy id gives a null subject.
            Assert.Null(Assert.Single(protos[3].subjects));
            // Weight is the first value of the first subject; growth is filed under the field name
            // "height" in the second.
            Assert.Equal(80, protos[4].subjects[0].valueTable[0].value_1);
            Assert.Equal("height", protos[4].subjects[1].valueTable[0].field);
        }

        [Fact]
        public void ConceptBecomesSubjectOnlyWithNumericId()
        {
            // Id 25 is parsed, the level is kept, the third argument becomes status 1.0, the name
            // is stored under "Disease", and fpid becomes a fact with id 99 at the same level.
            EMCSubject subj = CRConverter.ConceptToSubj(new Concept { id = "25", level = 3004, name = "Cough", fpid = "99" }, 7, 1);
            Assert.Equal((25UL, 3004u, 1.0), (subj.id, subj.level, subj.status.Value));
            Assert.Equal("Cough", subj.GetValue("Disease"));
            Assert.Equal((99UL, 3004u), (subj.facts[0].id, subj.facts[0].level));

            // An empty name stores no values and a missing fpid adds no fact; a non-numeric id
            // gives null instead of a subject.
            EMCSubject bare = CRConverter.ConceptToSubj(new Concept { id = "26", name = "" });
            Assert.Null(bare.values);
            Assert.Empty(bare.facts);
            Assert.Null(CRConverter.ConceptToSubj(new Concept { id = "x" }));
        }
    }
}
