/*
 * Newtonsoft.Json bindings where each class inherits the "field" key from UESat and adds its own
 * payload. When a key is absent, nullable members are left null and UEDouble.value is left at 0.
 */
using UMKBNeedStuff;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UMKBRequests.Modelling.EMCCommonReq
{
    public class UESat
    {
        [JsonProperty("field")]
        public string field { get; set; }
    }

    /// <summary>
    /// Serializes both the "field" and "text" keys, because the inherited property keeps its
    /// JsonProperty name.
    /// </summary>
    public class UEVarch : UESat
    {
        [JsonProperty("text")]
        public string text { get; set; }
    }
    /// <summary>
    /// Every added member is nullable. With default settings, unset members are written as explicit
    /// JSON nulls.
    /// </summary>
    public class UEValue : UESat
    {
        [JsonProperty("row")]
        public int? row { get; set; }

        [JsonProperty("column")]
        public int? column { get; set; }

        [JsonProperty("type")]
        public string type { get; set; }

        [JsonProperty("val1")]
        public double? val1 { get; set; }

        [JsonProperty("val2")]
        public double? val2 { get; set; }

        [JsonProperty("val3")]
        public double? val3 { get; set; }

        [JsonProperty("val4")]
        public double? val4 { get; set; }

        /// <summary>
        /// A JSON number outside 0–65535 makes deserialization fail.
        /// </summary>
        [JsonProperty("lib1")]
        public ushort? lib1 { get; set; }

        [JsonProperty("lib2")]
        public ushort? lib2 { get; set; }

        [JsonProperty("id1")]
        public uint? id1 { get; set; }

        [JsonProperty("id2")]
        public uint? id2 { get; set; }
    }
    public class UEDouble : UESat
    {
        /// <summary>
        /// Because this is not nullable, a missing key gives 0, which looks the same as a real
        /// zero.
        /// </summary>
        [JsonProperty("value")]
        public double value { get; set; }

        [JsonProperty("source_id")]
        public uint? source_id { get; set; }
    }
}
