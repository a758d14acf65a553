namespace UMKBRequests
{
    /// <summary>
    /// The project's alert: the outside alert with the three outcomes this code sets.
    /// </summary>
    public class Alert : UMKBNeedStuff.Alert
    {
        public void Ok()
        {
            code = "200";
            level = "success";
        }

        public void BadRequest()
        {
            code = "400";
            level = "error";
        }

        public void InternalError(string message = null)
        {
            code = "500";
            level = "error";
            this.message = message;
        }
    }
}
