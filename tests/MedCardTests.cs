/*
 * Drives the medical card service's add and read calls in sequence. One document with three
 * protocols is added, then read back by protocol type and by date span. Malformed requests are
 * checked to come back as alert codes. Both tests use one random patient number held in a static
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UMKBRequests.EMC.ClassLib;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;
using UMKBRequests.EMC.ToControllers;
using Xunit;

namespace UMKBRequests.Tests
{
    /// <summary>The medical card service's protocol calls, against the stand-in server.</summary>
    public class MedCardTests
    {
        /// <summary>
        /// Drawn once per test process from 1000000 to 1999999 and shared by every protocol built
        /// here.
        /// </summary>
        private static readonly ulong Patient = (ulong)new Random().Next(1000000, 2000000);

        /// <summary>
        /// Builds a protocol of the given type and stores the type name as its "note" value, so a
        /// read can show which protocol came back.
        /// </summary>
        private static EMCProtoM Proto(string kind, DateTime time)
        {
            var p = new EMCProtoM() { id = CRCConstsLib.GetID(kind), patient = Patient, author = 7, lpu = 3, time = time };
            p.AddValue("note", kind);
            return p;
        }

        [Fact]
        public void ProtocolsAddedAreReadByTypeAndByDateSpan()
        {
            DateTime day = new DateTime(2026, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            var doc = new EMCDocumentM()
            {
                patient = Patient,
                protocols = new List<EMCProtoM>() { Proto("Other", day), Proto("Disease", day.AddDays(10)), Proto("Other", day.AddDays(20)) }
            };
            // Only the first protocol gets an id before sending; the asserts below expect the
            // service to keep that id and give the other two fresh, distinct ids.
            doc.protocols[0].GenerateId();
            ResponseAddProtoM added = AddProtoCmmnM.Get(new RequestAddEmcdocsM() { docs = new List<EMCDocumentM>() { doc } });
            Assert.Equal("200", added.alert.code);
            Assert.Equal("200", Assert.Single(added.alerts).code);
            // alertslvl2[0] holds one alert per protocol of the first document, in protocol order,
            // each carrying that protocol's id as its message.
            string[] ids = added.alertslvl2[0].Select(a => a.message).ToArray();
            Assert.Equal(3, ids.Distinct().Count());
            Assert.Equal(doc.protocols[0]._id, ids[0]);

            ResponseEMCDocMF others = GetProtoCmmnMFilter.Get(new ReqProtoByFilter()
            {
                patient = Patient,
                types = new List<ulong>() { CRCConstsLib.GetID("Other") }
            });
            Assert.Equal(new[] { ids[0], ids[2] }, others.docs.Select(d => d._id));
            Assert.Equal("Other", others.docs[1].GetValue("note"));
            Assert.Equal(day.AddDays(20), others.docs[1].time.ToUniversalTime());

            // The span from day 5 to day 20 keeps the protocols at days 10 and 20 and drops the
            // one at day 0.
            ResponseEMCDocMF span = GetProtoCmmnMTimeFilter.GetDev(new ReqProtoByDateSpan()
            {
                patient = Patient,
                from = day.AddDays(5),
                to = day.AddDays(20)
            });
            Assert.Equal(new[] { ids[1], ids[2] }, span.docs.Select(d => d._id));
        }

        [Fact]
        public void FailuresComeBackAsAlerts()
        {
            Assert.Equal("0", GetProtoCmmnMFilter.Get(null).alert.code);
            // A request without documents is refused by the service: the status comes back as 500.
            ResponseAddProtoM refused = AddProtoCmmnM.Get(new RequestAddEmcdocsM());
            Assert.Equal("500", refused.alert.code);
            Assert.Null(refused.alerts);
        }
    }
}
