/*
 * Two clients for stored protocols: GetProtoCmmnMFilter posts a ReqProtoByFilter, and
 * GetProtoCmmnMTimeFilter posts a ReqProtoByDateSpan. Both deserialize the reply as a
 * ResponseEMCDocMF, which holds a flat list of EMCProtoM. Each class has a Get and a GetDev that
 * differ only in the endpoint constant. Errors come back in alert: code "0" for null input, and
 * "500" when r.Exception is set or the reply fails to parse, in which case docs stays null.
 */
using System;
using UMKBRequests.EMC.Requests;
using UMKBRequests.EMC.Responses;

namespace UMKBRequests.EMC.ToControllers
{
    public static class GetProtoCmmnMFilter
    {
        public static ResponseEMCDocMF Get(ReqProtoByFilter args)
        {
            if (args == null)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetDocCmmnMF, reqToArgs, "application/json");

            // When r.Exception is set the reply is not parsed, and the caller sees only the
            // exception message.
            if (r.Exception != null) return new ResponseEMCDocMF { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                // A reply that parses but has no docs field leaves docs null, so callers need a
                // null check before looping.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseEMCDocMF>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
        public static ResponseEMCDocMF GetDev(ReqProtoByFilter args)
        {
            if (args == null)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetDocCmmnMFDev, reqToArgs, "application/json");

            if (r.Exception != null) return new ResponseEMCDocMF { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseEMCDocMF>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
    }
    public static class GetProtoCmmnMTimeFilter
    {
        /// <summary>
        /// Same flow as GetProtoCmmnMFilter.Get, but with the date-span request and its own
        /// endpoint.
        /// </summary>
        public static ResponseEMCDocMF Get(ReqProtoByDateSpan args)
        {
            if (args == null)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            // The request object is serialized whole, so its property names become the JSON field
            // names the service receives.
            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetDocCmmnMFT, reqToArgs, "application/json");

            if (r.Exception != null) return new ResponseEMCDocMF { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseEMCDocMF>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
        /// <summary>
        /// Dev endpoint variant of the date-span lookup.
        /// </summary>
        public static ResponseEMCDocMF GetDev(ReqProtoByDateSpan args)
        {
            if (args == null)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = "ARGS MUST BE NOT NULL", code = "0" } };
            }

            var reqToArgs = Newtonsoft.Json.JsonConvert.SerializeObject(args);
            var r = WebUtils.Post(EMCConsts.GetDocCmmnMFTDev, reqToArgs, "application/json");

            if (r.Exception != null) return new ResponseEMCDocMF { alert = new Alert { message = r.Exception.Message, code = "500" } };

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseEMCDocMF>(r.Answer);
            }
            catch (Exception ex)
            {
                return new ResponseEMCDocMF { alert = new Alert { message = ex.Message, code = "500" } };
            }
        }
    }
}
