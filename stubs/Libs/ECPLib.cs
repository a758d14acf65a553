// Stand-in for the outside library ECPLib, which can't be had: only the members this project
// calls, written from their callers.
using System.Collections.Generic;

namespace ECPLib.Common.General.Models
{
    public class Concept
    {
        public string id { get; set; }
        public uint level { get; set; }
        public string name { get; set; }
        public string fpid { get; set; }
    }
}

namespace ECPLib.Common.Patient.Models
{
    using ECPLib.Common.General.Models;

    public class Patient
    {
        public string id { get; set; }
        public string fio { get; set; }
        public string email { get; set; }
        public string name { get; set; }
        public string snils { get; set; }
        public string miscode { get; set; }
        /// <summary>Milliseconds since 1970-01-01.</summary>
        public long? birthdate { get; set; }
        public double? weight { get; set; }
        public double? growth { get; set; }
        public List<Concept> disease { get; set; }
        public List<Concept> co_disease { get; set; }
        public List<Concept> allergy { get; set; }
    }
}

namespace ECPLib.EMCs
{
    public class CheckLog
    {
        public string doctor_id { get; set; }
        public string clinic_id { get; set; }
    }
}

namespace ECPLib.ClinicalGuide.Models
{
    public class AnswerChecker
    {
        public Dictionary<string, PersonalizationItem> checker { get; set; }
        public Dictionary<string, ClinRecNode> ClinRec { get; set; }
    }

    public class PersonalizationItem
    {
        public double? value { get; set; }
        public int? sort { get; set; }
        public string type { get; set; }
        public string parent { get; set; }
        public int? unitid { get; set; }
        public int? page { get; set; }
    }

    public class ClinRecNode
    {
        public double? efficiency { get; set; }
        public double? warning { get; set; }
        public double? trust { get; set; }
        public string name { get; set; }
        public string parents { get; set; }
        public HashSet<string> childs { get; set; } = new HashSet<string>();
        public string type { get; set; }
        public string comment { get; set; }
        public List<string> schedulepreset { get; set; }
        public List<string> intervalpreset { get; set; }
    }
}
