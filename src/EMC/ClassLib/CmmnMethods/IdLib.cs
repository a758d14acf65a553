using System;

namespace UMKBRequests.EMC.ClassLib.CmmnMethods
{
    public static class IdLib
    {
        /// <summary>
        /// {lib, id} of a long id written as id × 10000 + lib: 3350081 gives {81, 335}.
        /// </summary>
        public static UInt32[] GetLibId(ulong big)
        {
            return new UInt32[] { (UInt32)(big % 10000), (UInt32)(big / 10000) };
        }
    }
}
