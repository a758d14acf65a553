/*
 * Carries a doctor's profile to DoctorsEditor.EditDoc, which sends only the properties that are
 * non-null, together with the alert that reports the outcome.
 */
using System.Collections.Generic;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.EMC.ECP.Models
{
    public class DoctorModel
    {
        public string key { get; set; } = null;
        public string authkey { get; set; } = null;
        public string service { get; set; } = null;
        public string id { get; set; } = null;
        public string fio { get; set; } = null;
        public string fname { get; set; } = null;
        public string lname { get; set; } = null;
        public string patronymic { get; set; } = null;
        public string sex { get; set; } = null;
        public string snils { get; set; } = null;
        /// <summary>
        /// These default to empty List&lt;string&gt; instances, the type that EditDoc casts them
        /// to.
        /// </summary>
        public IEnumerable<string> diploms { get; set; } = new List<string>();
        public IEnumerable<string> licenses { get; set; } = new List<string>();
        public IEnumerable<string> emails { get; set; } = new List<string>();
        public IEnumerable<string> phone { get; set; } = new List<string>();
        /// <summary>
        /// clinics is a public field rather than a property, and EditDoc does not read it.
        /// </summary>
        public Dictionary<string, string> clinics = new Dictionary<string, string>();
        public string active_language { get; set; } = "ru";
        /// <summary>
        /// The alert starts as code 200 with level success.
        /// </summary>
        public Alert alert { get; set; } = new Alert() { code = "200", level = "success" };
    }
}
