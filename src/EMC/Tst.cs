/*
 * Empty class with only a parameterless constructor; holds no state.
 */
namespace UMKBRequests.EMC
{
    class Tst
    {
        public Tst()
        {
        }
    }
}
