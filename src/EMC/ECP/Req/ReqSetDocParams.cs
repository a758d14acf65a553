/*
 * Request body that carries a doctor profile together with an alert.
 */
using UMKBRequests.EMC.ECP.Models;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.ECP.Req
{
    public class ReqSetDocParams
    {
        public Alert alert { get; set; }
        public DoctorModel doc { get; set; }

    }
}
