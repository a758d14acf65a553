using UMKBRequests.ECP.Models;

namespace UMKBRequests.Models.API.Codes
{
    /// <summary>
    /// Credentials sent with a request: the same key, authkey and service as SecurityArgs.
    /// </summary>
    public class Permit : SecurityArgs
    {
    }
}
