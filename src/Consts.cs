/*
 * Addresses of the knowledge base's name lookup and text-value search, with a development twin of
 * the search, plus the JSON body type that UMKB_Packet sends.
 */
namespace UMKBRequests
{
    public static class Consts
    {
        public const string ContentTypeJson = "application/json";
        public const string UriGetNamesDB = "https://cs.medservice.example/api/umkb/getnamesdb";
        public const string UriVarCharWhere = "https://cs.medservice.example/api/umkb/getvarcharwhere";
        public const string UriVarCharWhereDev = "https://csdev.medservice.example/api/umkb/getvarcharwhere";
    }
}
