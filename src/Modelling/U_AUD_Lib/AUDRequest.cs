/*
 * Builds a fixed modeling packet of two field entries and serializes it to indented JSON. It
 * prints the JSON, posts it as UTF-8 to the modeling endpoint and returns the response text, or
 * the exception message if the call throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Newtonsoft.Json;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    public class AUDRequest
    {
        public string JsonModeling()
        {
            string url = "https://cs.medknowledge.example/api/umkb/modeling";

            List<UMKB_Field> fields = new List<UMKB_Field>();
            fields.Add(new UMKB_Field
            {
                id = 29, lib = 100, action = "add", model = "bel", level = "111", parent_id = "0"
            });
            fields.Add(new UMKB_Field
            {
                master_id = "1", lib = 100, action = "add", model = "names", weight = "0", text = "Организация777"
            });

            UMKB_Packet packet = new UMKB_Packet
            {
                key = "YOUR_API_KEY",
                modeling = fields,
                cache = false
            };

            string jsonString;
            // This copy is only printed; the upload body is serialized again from the same packet
            // below, so both texts match.
            jsonString = JsonConvert.SerializeObject(packet, Newtonsoft.Json.Formatting.Indented);

            Console.WriteLine("\n --- Запрос --- ");
            Console.WriteLine(jsonString);

            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] response;
                    string result;

                    client.Headers["content-type"] = "application/json";
                    var bytesrequest = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(packet, Newtonsoft.Json.Formatting.Indented));
                    // UploadData blocks until the reply arrives and throws WebException on an
                    // error status, which the catch below turns into a returned message.
                    response = client.UploadData(url, "post", bytesrequest);
                    result = Encoding.UTF8.GetString(response);

                    Console.WriteLine(result);

                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                // Failures come back as a plain string, so callers cannot tell an error message
                // from a server reply by return type alone.
                return ex.Message;
            }
        }
    }
}
