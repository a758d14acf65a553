/*
 * Endpoints for reading a patient, for reading a patient's protocols by type or by time span, and
 * for adding protocols to the medical card or to the knowledge base.
 */
namespace UMKBRequests.EMC
{
    /// <summary>
    /// Addresses of the medical card service; each ...Dev address is its development twin.
    /// </summary>
    public static class EMCConsts
    {
        public const string GetPat = "https://cs.medservice.example/api/emc/getpatient";
        public const string GetPatDev = "https://csdev.medservice.example/api/emc/getpatient";
        /// <summary>
        /// The MFT address below filters by time, and this MF address filters by type ids.
        /// </summary>
        public const string GetDocCmmnMF = "https://cs.medservice.example/api/emc/getprotocmmnmfilter";
        public const string GetDocCmmnMFDev = "https://csdev.medservice.example/api/emc/getprotocmmnmfilter";
        public const string GetDocCmmnMFT = "https://cs.medservice.example/api/emc/getprotocmmnmtimefilter";
        public const string GetDocCmmnMFTDev = "https://csdev.medservice.example/api/emc/getprotocmmnmtimefilter";
        /// <summary>
        /// These AddDocUMKB addresses add to the knowledge base, and the AddDocCmmnM addresses
        /// below add to the medical card.
        /// </summary>
        public const string AddDocUMKB = "https://cs.medservice.example/api/emc/addprotoumkb";
        public const string AddDocUMKBDev = "https://csdev.medservice.example/api/emc/addprotoumkb";
        public const string AddDocCmmnM = "https://cs.medservice.example/api/emc/addprotocmmnm";
        public const string AddDocCmmnMDev = "https://csdev.medservice.example/api/emc/addprotocmmnm";
    }
}
