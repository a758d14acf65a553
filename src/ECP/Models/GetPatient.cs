/*
 * Request model that pairs a SecurityArgs block with a string id; it holds data only and has no
 * logic.
 */
namespace UMKBRequests.ECP.Models
{
    public class GetPatient
    {
		public SecurityArgs security { get; set; }
		public string id { get; set; }
    }
}
