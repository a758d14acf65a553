/*
 * Defines a fixed catalogue of symptom descriptors as static Field instances. Each one is created
 * once, when the class is first used, and is then shared by every caller. All entries set the same
 * level "3004", ValueLib 104 and lib "25". Only the name text and the id string tell them apart.
 * No BIG_id is assigned here, so it keeps whatever default Field gives it.
 */
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Библиотека симптомов
    /// </summary>
    public static class USymptoms
    {
        /// <summary>
        /// Ids are stored as strings and follow no numeric order in this list. A new symptom reuses
        /// the same level, ValueLib and lib, with its own name and id.
        /// </summary>
        public static Field SlabObsh_WeaknessCommon = new Field { name = "Слабость общая", level = "3004", ValueLib = 104,lib="25",id="139" };
        public static Field GolovBol_Headache = new Field { name = "Головная боль", level = "3004", ValueLib = 104, lib = "25",id="14096" };
        public static Field GolovoKruj_Dizziness = new Field { name = "Головокружение ", level = "3004", ValueLib = 104, lib = "25", id = "35" };
        public static Field Pershe_SoreThroat_Tickle = new Field { name = "Першение в горле", level = "3004", ValueLib = 104, lib = "25", id = "19108" };
        public static Field Konjuktiv_Conjunctivitis = new Field { name = "Конъюнктивит", level = "3004", ValueLib = 104, lib = "25", id = "4884" };
        public static Field SlezoTech_Lacrimation = new Field { name = "Слезотечение", level = "3004", ValueLib = 104, lib = "25", id = "338" };
        public static Field Nasmork_RunnyNose = new Field { name = "Насморк", level = "3004", ValueLib = 104, lib = "25", id = "40486" };
        public static Field Chihany_Sneezing = new Field { name = "Чихание", level = "3004", ValueLib = 104, lib = "25", id = "512" };
        public static Field OtsutObIVkus_LackSmellTaste = new Field { name = "отсутствие обоняния и вкуса", level = "3004", ValueLib = 104, lib = "25", id = "42444" };
        public static Field BolVGorle_SoreThroat = new Field { name = "боль в горле", level = "3004", ValueLib = 104, lib = "25", id = "14334" };
        public static Field Sukhoykashel_DryCough = new Field { name = "сухой кашель", level = "3004", ValueLib = 104, lib = "25", id = "19816" };
        public static Field SuhoeOtdMokrot_LeanSputum = new Field { name = "скудное отделение мокроты", level = "3004", ValueLib = 104, lib = "25", id = "166" };
        public static Field BolVGrudi_ChestPain = new Field { name = "боль в грудной клетке", level = "3004", ValueLib = 104, lib = "25", id = "14231" };
        public static Field OshcyshZalVGrud_ChestTightness = new Field { name = "ощущение заложенности в грудной клетке", level = "3004", ValueLib = 104, lib = "25", id = "42299" };
        public static Field KrovoShark_Hemoptysis = new Field { name = "Кровохарканье", level = "3004", ValueLib = 104, lib = "25", id = "1319" };
        public static Field Odishka_Dyspnea = new Field { name = "Одышка", level = "3004", ValueLib = 104, lib = "25", id = "38637" };
        public static Field UchashSerdc_Cardiopalmus = new Field { name = "учащенное сердцебиение", level = "3004", ValueLib = 104, lib = "25", id = "171" };
        public static Field Toshnot_Nausea = new Field { name = "Тошнота", level = "3004", ValueLib = 104, lib = "25", id = "203" };
        public static Field Rvota_Vomiting = new Field { name = "Рвота", level = "3004", ValueLib = 104, lib = "25", id = "205" };
        public static Field Mialgiya_Myalgia = new Field { name = "Миалгия", level = "3004", ValueLib = 104, lib = "25", id = "7410" };
        /// <summary>
        /// This member name puts the English word first, unlike the entries above. The id is still
        /// the value that distinguishes the entry.
        /// </summary>
        public static Field Diarrhea_Ponos = new Field { name = "Диарея", level = "3004", ValueLib = 104, lib = "25", id = "237" };
    }
}
