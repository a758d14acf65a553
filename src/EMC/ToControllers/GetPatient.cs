/*
 * Posts a ReqPatientM as JSON and deserializes the reply as a RespPatM. Get and GetDev follow the
 * same steps and differ only in the endpoint constant. A null request, a post exception or an
 * unreadable reply yields a RespPatM whose only content is an alert with code "0" or "500".
 */
using System;
using UMKBRequests.EMC.ECP.Req;
using UMKBRequests.EMC.ECP.Res;

namespace UMKBRequests.EMC.ToControllers
{
    public static class GetPatient
    {
        public static RespPatM Get(ReqPatientM args)
        {
            if (args == null)
            {
                return new RespPatM { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }



            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetPat, reqToArgs, "application/json");


            // Post failures are checked before Answer is touched, so a failed call never reaches
            // the parser.
            if (r.Exception != null) return new RespPatM { alert = new Alert { message = r.Exception.Message, code = "500" } };


            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<RespPatM>(r.Answer);

            }
            catch (Exception ex)
            {

                return new RespPatM { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
        /// <summary>
        /// Mirror of Get against the Dev endpoint.
        /// </summary>
        public static RespPatM GetDev(ReqPatientM args)
        {
            if (args == null)
            {
                return new RespPatM { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }



            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetPatDev, reqToArgs, "application/json");


            if (r.Exception != null) return new RespPatM { alert = new Alert { message = r.Exception.Message, code = "500" } };


            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<RespPatM>(r.Answer);

            }
            catch (Exception ex)
            {

                return new RespPatM { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }

    }
   
}
