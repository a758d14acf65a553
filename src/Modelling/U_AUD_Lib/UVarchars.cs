/*
 * Lists user-profile variables as shared static Field descriptors. All of them have an empty
 * level, and lib "912" matches ValueLib 912. Besides the Russian name and the id string, most
 * entries set a code in lower snake case.
 */
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Библиотека школьных переменных
    /// </summary>
    public static class UVarchars
    {
        /// <summary>
        /// Email and Phone take ids 340 and 341, while the other entries use 373 through 384.
        /// </summary>
        public static Field Email = new Field { name = "Email", level = "", ValueLib = 912, lib = "912", id = "340", code = "email" };
        public static Field Pass = new Field { name = "Пароль", level = "", ValueLib = 912, lib = "912", id = "373", code = "password" };
        public static Field FIOfull = new Field { name = "ФИО (полностью)", level = "", ValueLib = 912, lib = "912", id = "374", code = "full_name" };
        public static Field Name = new Field { name = "Имя", level = "", ValueLib = 912, lib = "912", id = "376", code = "name" };
        public static Field Fname = new Field { name = "Фамилия", level = "", ValueLib = 912, lib = "912", id = "375", code = "surname" };
        public static Field Sname = new Field { name = "Отчество", level = "", ValueLib = 912, lib = "912", id = "377" ,code="middle_name" };
        public static Field Sex = new Field { name = "Пол", level = "", ValueLib = 912, lib = "912", id = "378", code = "sex" };
        public static Field BDate = new Field { name = "Дата рождения", level = "", ValueLib = 912, lib = "912", id = "379", code = "date_birth" };
        public static Field Age = new Field { name = "Возраст", level = "", ValueLib = 912, lib = "912", id = "380", code = "age" };
        public static Field SNILS = new Field { name = "СНИЛС", level = "", ValueLib = 912, lib = "912", id = "381",code="" };
        public static Field DipNum = new Field { name = "Номер диплома", level = "", ValueLib = 912, lib = "912", id = "382", code = "diplom_number" };
        public static Field SertNum = new Field { name = "Номер сертификата или лицензии", level = "", ValueLib = 912, lib = "912", id = "383",code="certificate_number" };
        public static Field Phone = new Field { name = "Номер телефона", level = "", ValueLib = 912, lib = "912", id = "341" ,code = "phone"};
        /// <summary>
        /// The diploma copy entry is declared like the text fields here, and nothing in the
        /// descriptor marks it as a file.
        /// </summary>
        public static Field DipCopyFile = new Field { name = "Ксерокопия диплома", level = "", ValueLib = 912, lib = "912", id = "384",code = "copy_diplom" };
    }
}
