/*
 * Posts a satellite request as JSON to a fixed endpoint and parses the reply into a names
 * response. Null input, a transport exception or a parse exception comes back as a response
 * carrying an error alert instead of being thrown.
 */
using System;
using Newtonsoft.Json;
using UMKBNeedStuff;
using UMKBRequests.Models.API.Satellite;

namespace UMKBRequests
{
  public static class GetNamesDB
  {
    public static UMKBNeedStuff.Responses.UMKB.ResponseGetNamesMoreDB Get(RequestSatellite args)
    {
      if (args == null)
      {
        // Unlike the later failures, no code is set here.
        return new UMKBNeedStuff.Responses.UMKB.ResponseGetNamesMoreDB { alert = new Alert { message = "EMPTY DATA", title = "error" } };
      }
      var r = WebUtils.Post(Consts.UriGetNamesDB, JsonConvert.SerializeObject(args), Consts.ContentTypeJson, 1200000);
      if (r.Exception != null)
      {
        return new UMKBNeedStuff.Responses.UMKB.ResponseGetNamesMoreDB { alert = new Alert { message = r.Exception.Message, title = "error", code = "500" } };
      }
      try
      {
        // A malformed answer throws here and is reported with the same "500" alert as a transport
        // failure.
        return JsonConvert.DeserializeObject<UMKBNeedStuff.Responses.UMKB.ResponseGetNamesMoreDB>(r.Answer);
      }
      catch (Exception t)
      {
        return new UMKBNeedStuff.Responses.UMKB.ResponseGetNamesMoreDB { alert = new Alert { message = t.Message, title = "error", code = "500" } };
      }
    }
  }
}
