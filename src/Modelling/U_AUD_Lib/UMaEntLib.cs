using System.Collections.Generic;
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Магическая протосущность
    /// </summary>
    public static class UMaEnt
    {
        /// <summary>
        /// Пациент
        /// </summary>
        public static Field UPatient = new Field {BIG_id=0, level = "3001", ValueLib=119 };
        /// <summary>
        /// Доктор
        /// </summary>
        public static Field UDoctor = new Field { BIG_id = 0, level = "952", ValueLib = 120 };
        /// <summary>
        /// Учреждение
        /// </summary>
        public static Field UHosp = new Field { BIG_id = 0, levels = new List<string> { "949", "950", "", "", "" }, ValueLib = 121 };
        /// <summary>
        /// системный пользователь
        /// </summary>
        public static Field UUser = new Field { BIG_id = 0, level = "951", ValueLib = 902 };
    }

    /// <summary>
    /// Link types. Both share ValueLib 97 and are told apart only by level.
    /// </summary>
    public static class ULink
    {
        /// <summary>
        /// Доктор-Пациент. Для всех по умолчанию. Меняется людьми
        /// </summary>
        public static Field UDocPat = new Field { BIG_id = 0, level = "9113", ValueLib = 97 };
        /// <summary>
        /// Системный | Доктор-Пациент
        /// </summary>
        public static Field UUS_DPL = new Field { BIG_id = 0, level = "9112", ValueLib = 97 };

    }
}
