/*
 * Posts a graphs-between request as JSON to a UMKB endpoint and parses the reply as a
 * PlexusLongId. Null arguments, transport exceptions and unparsable replies are reported as a
 * PlexusLongId whose Alert holds the message and a code.
 */
using Newtonsoft.Json;
using System;
using UMKBNeedStuff;
using UMKBNeedStuff.Requests.UMKB;
using UMKBNeedStuff.Responses.UMKB;

namespace UMKBRequests
{
    public static class GetGraphsBeetween
    {
        public static PlexusLongId Get(RequestGetGraphsBetween args, bool dev = false)
        {
            string url;
            if (dev) url = "https://csdev.medservice.example/api/umkb/getgraphsbetween"; else url = "https://cs.medservice.example/api/umkb/getgraphsbetween";
            // Null arguments are rejected before any request is sent, with code "0" to tell them
            // apart from the "500" failures below.
            if (args == null) return new PlexusLongId() { alerts = new Alert() { message = "ARGS MUST BE NOT NULL", code = "0" } };
            WebUtils.Result res = WebUtils.Post(url, JsonConvert.SerializeObject(args), "application/json");
           
            if (res.Exception != null) return new PlexusLongId() { alerts = new Alert() { message = res.Exception.Message, code = "500" } };
            try
            {

                return JsonConvert.DeserializeObject<PlexusLongId>(res.Answer);
            }
            catch (Exception exc)
            {
                // A reply that fails to parse is reported with code 500, the same as a transport
                // failure.
                return new PlexusLongId() { alerts = new Alert() { message = exc.Message, code = "500" } };
            }
        }
    }
}
