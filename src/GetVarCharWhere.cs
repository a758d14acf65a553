/*
 * Posts the request, serialized as JSON, to one of two endpoints and turns the reply into a
 * ResponseGetVarcharWhere. Errors come back as an Alert on the response rather than as an
 * exception: code "0" for a failed post and "500" for a reply that will not deserialize.
 */
using System;
using Newtonsoft.Json;
using UMKBNeedStuff;
using UMKBNeedStuff.Requests.UMKB;
using UMKBNeedStuff.Responses.UMKB;

namespace UMKBRequests
{
    public class GetVarCharWhere
    {
        public static ResponseGetVarcharWhere Get(RequestGetVarcharWhere args, bool dev = true)
        {
            // dev defaults to true, so callers reach the dev endpoint unless they pass false.
            var r = WebUtils.Post(
                dev ? Consts.UriVarCharWhereDev : Consts.UriVarCharWhere,
                JsonConvert.SerializeObject(args), Consts.ContentTypeJson, 20 * 60 * 1000);
            if (r.Exception != null)
                return new ResponseGetVarcharWhere
                {
                    Alert = new Alert {message = r.Exception.Message, code = "0"}
                };
            try
            {
                return JsonConvert.DeserializeObject<ResponseGetVarcharWhere>(r.Answer);
            }
            catch (Exception e)
            {
                return new ResponseGetVarcharWhere
                {
                    Alert = new Alert {message = e.Message, code = "500"}
                };
            }
        }
    }
}
