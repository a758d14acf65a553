/*
 * Posts a protocol-add request as JSON and turns the reply into a ResponseAddProtoM; Get and
 * GetDev differ only in the endpoint constant they post to. Failures come back as an alert: code
 * "0" for null input, and "500" when the post reports an exception or the reply does not parse.
 */
using System;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;

namespace UMKBRequests.EMC.ToControllers
{
    public static class AddProtoCmmnM
    {
        public static ResponseAddProtoM Get(RequestAddEmcdocsM args)
        {
            if (args == null)
            {
                return new ResponseAddProtoM { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            // Sent as application/json, using Newtonsoft's default serializer settings.
            var r = WebUtils.Post(EMCConsts.AddDocCmmnM, reqToArgs, "application/json");

            // WebUtils.Post reports failure through r.Exception, and Answer is read only when that
            // is null.
            if (r.Exception != null) return new ResponseAddProtoM { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseAddProtoM>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseAddProtoM { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
        /// <summary>
        /// Same steps as Get, but posting to the Dev endpoint.
        /// </summary>
        public static ResponseAddProtoM GetDev(RequestAddEmcdocsM args)
        {
            if (args == null)
            {
                return new ResponseAddProtoM { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.AddDocCmmnMDev, reqToArgs, "application/json");

            if (r.Exception != null) return new ResponseAddProtoM { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseAddProtoM>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseAddProtoM { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
    }

}
