/*
 * Declares page-variable descriptors as shared static Field instances. Each one is built once with
 * BIG_id 0, level "3005", lib "44" and ValueLib 106. The entries differ only in name and id.
 */
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Типы страничных переменных
    /// </summary>
    public static class PageVarsTypesLib
    {
        /// <summary>
        /// These fields are public static and not readonly, so assigning a new Field replaces the
        /// descriptor for every reader.
        /// </summary>
        public static Field HeartRate = new Field { BIG_id = 0, name = "ЧСС", level = "3005", id = "75", lib = "44", ValueLib = 106 };
        public static Field Temperature = new Field { BIG_id = 0, name = "Температура", level = "3005", id = "395", lib = "44", ValueLib = 106 };
        public static Field BpressureSystolic = new Field { BIG_id = 0, name = "АДс", level = "3005", id = "76", lib = "44", ValueLib = 106 };
        public static Field BpressureDiastolic = new Field { BIG_id = 0, name = "АДд", level = "3005", id = "87", lib = "44", ValueLib = 106 };
        public static Field SPO2 = new Field { BIG_id = 0, name = "SP O2(кислород в крови %)", level = "3005", id = "1894", lib = "44", ValueLib = 106 };
    }
}
