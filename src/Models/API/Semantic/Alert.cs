/*
 * Semantic replies reuse the project alert and its Ok, BadRequest and InternalError setters
 * unchanged.
 */
namespace UMKBRequests.Models.API.Semantic
{
    public class Alert : UMKBRequests.Alert
    {
    }
}
