/*
 * Supplies shared numeric codes as static ushort fields and lists, plus three lookup tables built
 * from them. CheckLLv1FT restates the FT_*_levels lists: each code maps to a lib/level pair whose
 * level is that group's FT_*_level and whose lib is FT_details_lib. CheckLLv2FT keys those six
 * level values to that same lib. The tables hold literal copies rather than references to the
 * fields, so editing a field or list leaves them unchanged.
 */
using System.Collections.Generic;

namespace UMKBRequests.EMC
{
    public static class EDConsts
    {
        internal static ushort patLib = 119;
        internal static ushort docLib = 120;
        internal static ushort lpuLib = 121;
        internal static List<ushort> satLib = new List<ushort>() { 912};
        internal static List<ushort> fterLib = new List<ushort>() { 34 };
        internal static List<ushort> protoLib = new List<ushort>() { 81 };

        internal static ushort proto1Lib = 0;

        internal static ushort proto2Lib = 0;
        internal static ushort PR_level = 3002;
        internal static ushort PR_lib = 113;
        internal static ushort FT_level = 3002;
        internal static ushort FT_lib = 113;

        /// <summary>
        /// Proto_LibsEvent below holds the first two entries of this list.
        /// </summary>
        internal static List<ushort> Proto_LibsParam = new List<ushort>(){25, 44, 11, 57 };
        internal static List<ushort> Proto_LibsEvent = new List<ushort>() { 25, 44};


        /// <summary>
        /// Each of these ten codes is a key in CheckLLv1FT with level 3010, the value of
        /// FT_DV_level just below.
        /// </summary>
        internal static List<ushort> FT_DV_levels = new List<ushort>() {237, 239, 240 , 241, 246, 247, 248,
                249, 280, 281 };
        internal static ushort FT_DV_level = 3010;

        internal static List<ushort> FT_LF_levels = new List<ushort>() { 245 };
        internal static ushort FT_LF_level = 3012;

        internal static List<ushort> FT_SP_levels = new List<ushort>() { 256 };
        internal static ushort FT_SP_level = 3013;

        internal static List<ushort> FT_Dose_levels = new List<ushort>() { 260 };
        internal static ushort FT_Dose_level = 3011;

        internal static List<ushort> FT_Order_levels = new List<ushort>() { 257 };
        internal static ushort FT_Order_level = 3014;

        internal static List<ushort> FT_Duration_levels = new List<ushort>() { 259 };
        internal static ushort FT_Duration_level = 3015;

        internal static ushort FT_details_lib = 102;

        internal static List<ushort> FT_DV_Libs = new List<ushort>() { 62 };

        internal static List<ushort> FT_LF_Libs = new List<ushort>() { 69 };

        internal static List<ushort> FT_Details_Libs = new List<ushort>() { 26 };

        /// <summary>
        /// Its 15 keys are exactly the codes in the six FT_*_levels lists; for example 245 maps to
        /// lib 102 and level 3012, matching FT_LF_level. A duplicate key here would throw during
        /// static initialization and make the whole class unusable.
        /// </summary>
        internal static Dictionary<ushort, liblevel> CheckLLv1FT = new Dictionary<ushort, liblevel>()
        {{237,new liblevel(){lib = 102,level = 3010}},
         {239,new liblevel(){lib = 102,level = 3010}},
        {240,new liblevel(){lib = 102,level = 3010}},
        {241,new liblevel(){lib = 102,level = 3010}},
        {246,new liblevel(){lib = 102,level = 3010}},
        {247,new liblevel(){lib = 102,level = 3010}},
        {248,new liblevel(){lib = 102,level = 3010}},
        {249,new liblevel(){lib = 102,level = 3010}},
        {280,new liblevel(){lib = 102,level = 3010}},
        {281,new liblevel(){lib = 102,level = 3010}},
        {245,new liblevel(){lib = 102,level = 3012}},
        {256,new liblevel(){lib = 102,level = 3013}},
        {260,new liblevel(){lib = 102,level = 3011}},
        {257,new liblevel(){lib = 102,level = 3014}},
        {259,new liblevel(){lib = 102,level = 3015}}
        };

        /// <summary>
        /// Each key is one FT_*_level value and each value equals FT_details_lib, so for any
        /// CheckLLv1FT entry e, CheckLLv2FT[e.level] equals e.lib.
        /// </summary>
        internal static Dictionary<ushort,ushort> CheckLLv2FT = new Dictionary<ushort, ushort>() 
        { { 3010 , 102 },
        { 3012 , 102 },
        { 3013 , 102 },
        { 3011 , 102 },
        { 3014 , 102 },
        { 3015 , 102 }
        };

        internal static Dictionary<ushort, ushort> CheckLLv2Proto = new Dictionary<ushort, ushort>() { { 3004, 104 }, { 3005, 106 } };


    }
}
