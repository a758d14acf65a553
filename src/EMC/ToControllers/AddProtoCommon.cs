/*
 * Sends a ReqEMCDocument as JSON and reads the reply back as a ResponseCrObj; GetToUMKB and
 * GetToUMKBDev differ only in the endpoint constant. Errors are returned in alerts: code "0" when
 * args is null, and "500" for a post exception or a reply that fails to parse.
 */
using System;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;

namespace UMKBRequests.EMC.ToControllers
{
    public static class AddProtoCommon
    {
        public static ResponseCrObj GetToUMKB(ReqEMCDocument args)
        {
            if (args == null)
            {
                return new ResponseCrObj { alerts = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            // Newtonsoft writes property names as declared and ignores the Bson attributes on the
            // request types.
            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.AddDocUMKB, reqToArgs, "application/json");

            // A failed post carries only the exception message, with nothing from the service
            // itself.
            if (r.Exception != null) return new ResponseCrObj { alerts = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseCrObj>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseCrObj { alerts = new Alert { message = ex.Message, code = "500" } };
            }
        }
        /// <summary>
        /// Copy of GetToUMKB that posts to the Dev endpoint.
        /// </summary>
        public static ResponseCrObj GetToUMKBDev(ReqEMCDocument args)
        {
            if (args == null)
            {
                return new ResponseCrObj { alerts = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.AddDocUMKBDev, reqToArgs, "application/json");

            if (r.Exception != null) return new ResponseCrObj { alerts = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseCrObj>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseCrObj { alerts = new Alert { message = ex.Message, code = "500" } };
            }
        }

    }

}
