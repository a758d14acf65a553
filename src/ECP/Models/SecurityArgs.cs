/*
 * Groups three string settings into one object, which GetPatient holds in its security property.
 */
namespace UMKBRequests.ECP.Models
{
    public class SecurityArgs
    {
		public string key { get; set; }
		public string authkey { get; set; }
		public string service { get; set; }
    }
}
