/*
 * A lib number paired with a level, each held in an unsigned 16-bit field.
 */
namespace UMKBRequests.EMC
{
    public class liblevel
    {
        public ushort lib { get; set; }
        public ushort level { get; set; }
    }
}
