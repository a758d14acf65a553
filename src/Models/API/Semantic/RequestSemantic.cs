/*
 * Request models with settable properties and no logic. RequestSemantic gathers query options and
 * filter sets. RequestVarCharList and Lib are data contracts with every property marked
 * DataMember, so DataContractSerializer writes each one.
 */
using System.Collections.Generic;
using UMKBRequests.Models.API.Codes;

namespace UMKBRequests.Models.API.Semantic
{
    public class RequestSemantic
    {
        #region spike IIS error for long url >= 2-3k params
        public string key { get; set; }
        public string login { get; set; }
        public string dynamickey { get; set; }
        #endregion

        /// <summary>
        /// tool, lib and level hold ushort values, so each entry must lie in 0..65535.
        /// </summary>
        public IEnumerable<ushort> tool { get; set; }
        public IEnumerable<ushort> lib { get; set; }
        public string processing { get; set; }
        public int binarization { get; set; }
        public IEnumerable<ushort> level { get; set; }
        public IEnumerable<string> libid { get; set; }
        /// <summary>
        /// libids nests sequences, so each inner sequence is a separate group of strings.
        /// </summary>
        public IEnumerable<IEnumerable<string>> libids { get; set; }
        public short route { get; set; }
        public IEnumerable<short> routs { get; set; }
        public short deep { get; set; } //параметр означает, что кроме самих концептов, нужно забрать ассоциации, связанные с ними. Глубина рекурсии
        public string text { get; set; }
        public bool valmore { get; set; }

		#region sphere of Knowledge, Error, Increment
		/// <summary>
		/// Each HashSet property keeps a value at most once. None has an initializer, so each is
		/// null until assigned.
		/// </summary>
		public HashSet<ushort> SelectLevelb { get; set; }
        /// <summary>
        /// SelectLongIDB holds ulong values, while SelectLongIDBByIDA holds ushort values despite
        /// the similar name.
        /// </summary>
        public HashSet<ulong> SelectLongIDB { get; set; }
        public HashSet<ushort> SelectLongIDBByIDA { get; set; }
        public HashSet<ushort> InvisibleLevelb { get; set; }
        public NextArm NextArm { get; set; }
        
        public HashSet<ushort> IgnoreLevelb { get; set; }
        public HashSet<ushort> IgnoreLib_B { get; set; }
        public HashSet<ulong> IgnoreLongIDB { get; set; }
        #endregion

        /// <summary>
        /// Defaults to "ru" when a RequestSemantic is created with new and the caller leaves locale
        /// unset.
        /// </summary>
        public string locale { get; set; } = "ru";
		
		/// <summary>
		/// дополнительный флаг при locale != "ru", чтобы игнорировать concept_name_local.hid_language, если его не существует. true - игнорировать
		/// </summary>
		public bool isForcedDefaultLocale { get; set; } = true;
    }

    [System.Runtime.Serialization.DataContract]
    public class RequestVarCharList
    {
        [System.Runtime.Serialization.DataMember]
        public Permit permit { get; set; }
        [System.Runtime.Serialization.DataMember]
        public IEnumerable<string> bigids { get; set; }
        [System.Runtime.Serialization.DataMember]
        public IEnumerable<Lib> libids { get; set; }
        [System.Runtime.Serialization.DataMember]
        public IEnumerable<string> SelectField { get; set; }


        [System.Runtime.Serialization.DataMember]
        public string locale { get; set; } = "ru";
    }

    /// <summary>
    /// Lib pairs a ushort lib (0..65535) with a uint id (0..4294967295).
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class Lib 
    {
        [System.Runtime.Serialization.DataMember]
        public ushort lib { get; set; }
        [System.Runtime.Serialization.DataMember]
        public uint id { get; set; }


	}
}
