using System;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// One row of a modelling packet, by model:
    /// "bel" makes a new object in lib at level, with the name text and the text value
    /// field = value when they are given;
    /// "names" adds the name text, "varchar" the text value field = value (mode 2 adds it to a
    /// list, other modes set the one value) and "date" the date field = value (ISO 8601) to an
    /// object;
    /// "link" makes a link object in lib at level from an object to the new object of row child_id.
    /// Rows that make an object are numbered by id, counted through the builders' ref i from 1;
    /// that number lives only in the packet. A row names the object it works on either by
    /// master_id, an id that is stored already (in lib, or in master_lib for a link), or by
    /// parent_id, the number of a row of this packet; a parent_id of "0" or null names none.
    /// </summary>
    public class UMKB_Field
    {
        public string action { get; set; }
        public string model { get; set; }
        public int? mode { get; set; }
        public int? id { get; set; }
        public ushort lib { get; set; }
        public string level { get; set; }
        public string master_id { get; set; }
        public ushort? master_lib { get; set; }
        public string parent_id { get; set; }
        public string child_id { get; set; }
        public string field { get; set; }
        public string value { get; set; }
        public string text { get; set; }
        public string lang { get; set; }
        public string weight { get; set; }

        public UMKB_Field()
        {
        }

        /// <summary>
        /// A new object ("bel") in lib at level, numbered by the next i.
        /// </summary>
        public UMKB_Field(string text, string lang, string weight, string field, string value,
            ushort lib, int level, ref int i, out UError error)
        {
            i++;
            action = "add";
            model = "bel";
            id = i;
            this.lib = lib;
            this.level = level.ToString();
            this.text = text;
            this.lang = lang;
            this.weight = weight;
            this.field = field;
            this.value = value;
            error = new UError() { errorCounter = 0 };
        }

        private UMKB_Field Child(string model, string field, string value)
        {
            return new UMKB_Field()
            {
                action = "add",
                model = model,
                lib = lib,
                parent_id = id.ToString(),
                field = field,
                value = value
            };
        }

        public UMKB_Field CrChildName(string text, string field, string lang)
        {
            UMKB_Field res = Child("names", field, null);
            res.text = text;
            res.lang = lang;
            return res;
        }

        public UMKB_Field CrChildDate(DateTime date, string field)
        {
            return Child("date", field, date.ToString("o"));
        }

        public UMKB_Field AddNewVarcharTo(string value, int? mode, string field, ushort lib)
        {
            UMKB_Field res = Child("varchar", field, value);
            res.mode = mode;
            res.lib = lib;
            return res;
        }

        /// <summary>
        /// A link of linkLib at level to this row's new object, from the stored object id of lib,
        /// or from the new object of row parent_id when that is given.
        /// </summary>
        public UMKB_Field BelAddInverse(UInt32 id, string parent_id, UInt16 lib, UInt16 linkLib, int level,
            ref int i, out UError error)
        {
            i++;
            error = new UError() { errorCounter = 0 };
            if (id == 0 && parent_id == null)
            {
                error.errorCounter = 1;
                error.ErrMsg = "No object to link from";
                error.ModelType = "link";
            }
            return new UMKB_Field()
            {
                action = "add",
                model = "link",
                id = i,
                lib = linkLib,
                level = level.ToString(),
                master_id = id.ToString(),
                master_lib = lib,
                parent_id = parent_id,
                child_id = this.id.ToString()
            };
        }
    }
}
