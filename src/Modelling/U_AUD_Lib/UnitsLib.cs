/*
 * Declares measurement units as shared static Field descriptors with BIG_id 0, lib "56" and
 * ValueLib 106. Each unit is told apart by its name and id.
 */
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    public static class UnitsLib
    {
        public static Field GradC = new Field { BIG_id = 0, name = "градус Цельсия", level ="-1",id="43",lib="56",ValueLib=106};
        public static Field KG = new Field { BIG_id = 0, name = "килограмм", level = "-1", id = "20", lib = "56", ValueLib = 106 };
        public static Field Gramm = new Field { BIG_id = 0, name = "грамм", level = "-1", id = "42", lib = "56", ValueLib = 106 };
        public static Field BloodPressure = new Field { BIG_id = 0, name = "миллиметр ртутного столба", level = "-1", id = "82", lib = "56", ValueLib = 106 };
        /// <summary>
        /// Unlike the other units, which use level "-1", this one is set to level "3005".
        /// </summary>
        public static Field BeatsPerMinute = new Field { BIG_id = 0, name = "ударов в минуту", level = "3005", id = "797", lib = "56", ValueLib = 106 };
        public static Field Percent = new Field { BIG_id = 0, name = "Процент", level = "-1", id = "99", lib = "56", ValueLib = 106 };
    }
}
