/*
 * A plain settable holder for an error message, two type strings and a nullable counter.
 */
namespace UMKBRequests.Modelling.U_AUD_Lib
{
    public class UError
    {
        public int? errorCounter { get; set; }

        public string ErrMsg { get; set; }

        public string ErrorType { get; set; }

        public string ModelType { get; set; }
    }
}
