/*
 * Holds one shared MC2 in a static field; InitBox passes a connection string to MngConsts, and
 * Init calls InitPatient and InitProtocol on MC2PP.
 */
using ECPLib.Common.Patient.Models;
using UMKBRequests.EMC.ClassLib.CmmnMethods;
using UMKBRequests.EMC.Requests;

namespace UMKBRequests.EMC
{
    public static class EMC_instanse
    {
        public static void InitBox(string MngConnStr)
        {
            MngConsts.SWICHLOCALMONGO(MngConnStr);
        }
        public static void Init() 
        { 
            MC2PP.InitPatient<Patient>();
            MC2PP.InitProtocol<EMCProtoM>();

        }
        public static MC2 MC2PP = new MC2();
    }
}
