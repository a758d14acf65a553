/*
 * Request body that pairs a caller's permit with the current patient.
 */
using ECPLib.Common.Patient.Models;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.ECP.Req
{
    public class ReqPatientM
    {
        public Permit permit { get; set; }
        public Patient currentPat { get; set; }
    }
}
