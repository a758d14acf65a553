/*
 * Pairs a field name with a string value, both starting empty.
 */
namespace UMKBRequests.Modelling.EMCDocModelling
{
    public class VarChar
    {
        public string field { get; set; } = "";
        public string value { get; set; } = "";
    }
}
