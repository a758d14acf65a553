/*
 * Fixed protocol and subject identifiers used when clinical-guide answers and patient data are
 * stored as EMC protocols, together with small helpers that turn doubles into flags and back and
 * parse numeric id strings into unsigned ids.
 */
using System;
using System.Collections.Generic;
using UMKBRequests.EMC.Requests;

namespace UMKBRequests.EMC.ClassLib
{
    public static class CRCConstsLib
    {

        public static uint levelEchecker = 1941; //ЭведенныйПациентомДанные
        public static ulong EcheckerIdB = 1110404; //ЭведенныйПациентомДанные

        public static uint levelENodes = 1945; //ЭкземпсяорКлинречий
        public static ulong EnodesIdB= 1120404; //ЭкземпсяорКлинречий

        /// <summary>
        /// Any value of 1 or more gives true and everything else gives false, NaN included, so null
        /// is never returned; 0.5 gives false.
        /// </summary>
        public static bool? DtoB(double dval)
        {
            if (dval >= 1) return true; else return false;
        }

        /// <summary>
        /// A null flag stays null; otherwise true maps to 1 and false to 0, which DtoB maps back to
        /// the same flag.
        /// </summary>
        public static double? BtoD(bool? bval)
        {
            if (bval == null) return null;
            if (bval == true) return 1; else return 0;
        }

        public static Dictionary<string, ulong> ProtoTypeIds = new Dictionary<string, ulong>()
        {
            {"StatusLocalis", 900081 },
            {"Symphtoms", 3330081 },
            {"Antropometry",3320081},
            {"Research",2690081 },
            {"HZSHIT2",3340081},
            {"Anamnez" , 1000081},
            {"Other", 3350081 },
            {"FT",20034 },
            {"AllergycStatus",310081 },
            {"Disease",2670081 },
            {"CoDisease",2680081 }

        };

        /// <summary>
        /// An unknown key yields 0 rather than an exception.
        /// </summary>
        public static ulong GetID(string Key)
        {
            ulong res = 0;
            if (!ProtoTypeIds.TryGetValue(Key, out res)) { return 0; }
            return res;


        }

        /// <summary>
        /// Keeps only the lowest seven decimal digits, so "123456789" gives 3456789; a string that
        /// is empty, negative or not a whole number gives null.
        /// </summary>
        public static ulong? GetIdFromLold(string val)
        {
            ulong ugid = 0;
            if (UInt64.TryParse(val, out ugid))
            {
                return ugid % 10000000;
            }
            return null;
        }
        /// <summary>
        /// Drops the last four decimal digits, the same as integer division by 10000: "1234567890"
        /// gives 123456 and "9999" gives 0. Unparseable input gives null.
        /// </summary>
        public static ulong? GetIdFromL(string val)
        {
            ulong ugid = 0;
            if (UInt64.TryParse(val, out ugid))
            {
                ulong rems = ugid % 10000;
                return (ugid - rems) / 10000;
            }
            return null;
        }

        /// <summary>
        /// Parses the string as it stands, with no digits removed; unparseable input gives null.
        /// </summary>
        public static ulong? GetIdFromS(string val)
        {
            ulong ugid = 0;
            if (UInt64.TryParse(val, out ugid))
            {
                return ugid;
            }
            return null;
        }
    }
}
