namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Alert message model; every string field starts empty rather than null, so serialising a
    /// fresh instance writes empty strings.
    /// </summary>
    public class UAlert
    {
        /// <summary> Код ошибки </summary>
        public string code = "";
        /// <summary> Заголовок ошибки </summary>
        public string title = "";
        /// <summary> Текст ошибки </summary>
        public string message = "" ;
        /// <summary> Уровень ошибки </summary>
        public string level = "";
        /// <summary>
        /// Defaults to true when not set.
        /// </summary>
        public bool sticky = true;
    }
}
