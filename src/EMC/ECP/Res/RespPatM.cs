using ECPLib.Common.Patient.Models;

namespace UMKBRequests.EMC.ECP.Res
{
    /// <summary>
    /// Reply to a patient read: the alert, and the patient when one was found.
    /// </summary>
    public class RespPatM
    {
        public Alert alert { get; set; }
        public Patient patient { get; set; }
    }
}
