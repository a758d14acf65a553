/*
 * Turns a doctor's profile into a modelling packet of field-level "add" entries, posts it to the
 * modelling service and reports the outcome as an Alert. EditDoc adds one entry for each non-null
 * scalar property and one for each non-null item in the list properties, all tied to the doctor's
 * numeric id. MakeSat looks up the target model, field name and mode for each entry in FSelector,
 * so the names EditDoc passes must match FSelector's keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UMKBRequests.EMC.ECP.Models;
using UMKBRequests.Models.API.Codes;
using UMKBRequests.Modelling.U_AUD_Lib;

namespace UMKBRequests.EMC.ClassLib
{
    public static class DoctorsEditor
    {

        /// <summary>
        /// Maps DoctorModel property names to the target model, field and mode; the single-valued
        /// properties use mode 3 and the list properties mode 2.
        /// </summary>
        private static Dictionary<string, (string model, string field, int mode)> FSelector =
           new Dictionary<string, (string model, string field, int mode)>()
           {
               {"fio", ("varchar","full_name",3) },
               {"fname", ("varchar","firstName",3) },
               {"lname", ("varchar","lastName",3) },
               {"patronymic", ("varchar","middleName",3) },
               {"sex", ("varchar","sex",3) },
               {"snils", ("varchar","SNILS",3) },
               {"diploms", ("varchar","diplom_number",2) },
               {"licenses", ("varchar","certificate_number",2) },
               {"emails", ("varchar","email",2) },
               {"phone", ("varchar","phone",2) }
           };

        /// <summary>
        /// Sends the doctor's profile fields as one modelling packet and reports the outcome.
        /// </summary>
        public static Alert EditDoc(DoctorModel DM, string Key, int? user)
        {
            Alert AX = new Alert();
            UMKB_Packet UM = new UMKB_Packet(Key);
            UM.mode = 3;
            UM.user = user;
            UM.cache = true;
            UM.action = "add";

      

            // If the id does not parse, a bad request is returned and nothing is sent. A parsed id
            // is written back through ToString, so an id of "0042" becomes master_id "42".
            if (ulong.TryParse(DM.id, out ulong id))
            {
                if (DM.fio != null)
                {
                    UM.modeling.Add(MakeSat("fio", DM.fio, id, EDConsts.docLib));
                }
                if (DM.fname != null)
                {
                    UM.modeling.Add(MakeSat("fname", DM.fname, id, EDConsts.docLib));
                }
                if (DM.lname != null)
                {
                    UM.modeling.Add(MakeSat("lname", DM.lname, id, EDConsts.docLib));
                }
                if (DM.patronymic != null)
                {
                    UM.modeling.Add(MakeSat("patronymic", DM.patronymic, id, EDConsts.docLib));
                }
                if (DM.sex != null)
                {
                    UM.modeling.Add(MakeSat("sex", DM.sex, id, EDConsts.docLib));
                }
                if (DM.snils != null)
                {
                    UM.modeling.Add(MakeSat("snils", DM.snils, id, EDConsts.docLib));
                }
                if (DM.diploms != null)
                {
                    // At run time each list property must hold a List<string>, as the defaults do,
                    // or this cast throws.
                    List<string> rn = (List<string>)DM.diploms;
                    if (rn.Count > 0)
                    {
                        foreach (var ss in rn)
                        {
                            // Null items are skipped, and an empty list adds nothing.
                            if (ss != null)
                                UM.modeling.Add(MakeSat("diploms", ss, id, EDConsts.docLib));
                        }
                    }
                }
                if (DM.licenses != null)
                {
                    List<string> rn = (List<string>)DM.licenses;
                    if (rn.Count > 0)
                    {
                        foreach (var ss in rn)
                        {
                            if (ss != null)
                                UM.modeling.Add(MakeSat("licenses", ss, id, EDConsts.docLib));
                        }
                    }
                }
                if (DM.emails != null)
                {
                    List<string> rn = (List<string>)DM.emails;
                    if (rn.Count > 0)
                    {
                        foreach (var ss in rn)
                        {
                            if (ss != null)
                                UM.modeling.Add(MakeSat("emails", ss, id, EDConsts.docLib));
                        }
                    }
                }
                if (DM.phone != null)
                {
                    List<string> rn = (List<string>)DM.phone;
                    if (rn.Count > 0)
                    {
                        foreach (var ss in rn)
                        {
                            if (ss != null)
                                UM.modeling.Add(MakeSat("phone", ss, id, EDConsts.docLib));
                        }
                    }
                }
            }
            else
            {
                AX.BadRequest();
                AX.message = " Invalid Id ";
                return AX;
            }
            // The packet is sent even when no property added an entry.
            UM.UMKBRequestSP("https://cs.modeling.example/api/umkb/modeling");
            // A null result means no reply was received and is reported as "ModError". Otherwise a
            // totalerror of 0 is Ok and any other count is an internal error, and in both cases
            // the service's comment becomes the message.
            if (UM.URresult != null)
            {
                if (UM.URresult.totalerror == 0) AX.Ok(); else AX.InternalError();
                AX.message = UM.URresult.coment;
                return AX;
            }
            else
            {
                AX.InternalError("ModError");
                return AX;
            }



        }

        /// <summary>
        /// A name missing from FSelector returns a UMKB_Field with none of these fields set; every
        /// call in EditDoc passes a name that is a key of FSelector.
        /// </summary>
        internal static UMKB_Field MakeSat(string name, string value, ulong id, ushort lib)
        {
            UMKB_Field ff = new UMKB_Field();
            if (FSelector.TryGetValue(name, out (string model, string field, int mode) Z))
            {
                ff.mode = Z.mode;
                ff.value = value;
                ff.action = "add";
                ff.field = Z.field;
                ff.model = Z.model;
                ff.lib = lib;
                ff.master_id = id.ToString();
            }
            return ff;
        }

    }
}
