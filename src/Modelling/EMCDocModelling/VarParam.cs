/*
 * Holds a double value keyed by id, with lib defaulting to 56.
 */
namespace UMKBRequests.Modelling.EMCDocModelling
{
    public class VarParam
    {
        public ushort lib { get; set; } = 56;
        public uint id { get; set; }
        public double value { get; set; }
    }
}
