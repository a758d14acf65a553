namespace UMKBRequests.EMC.ClassLib.CmmnMethods
{
    public static class MngConsts
    {
        /// <summary>
        /// Connection string of the document store; MC2 opens the store from it.
        /// </summary>
        public static string MngConnStr { get; private set; }

        public static void SWICHLOCALMONGO(string connStr)
        {
            MngConnStr = connStr;
        }
    }
}
