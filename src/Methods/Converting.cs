/*
 * Extension methods copy the five alert fields (code, title, level, message, sticky) between
 * SMLite.Models.Alert and UMKBNeedStuff.Alert, with one method for each direction.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using UMKBNeedStuff;
using SMLite.Models;

namespace UMKBRequests.Methods
{
    public static class Converting
    {
        /// <summary>
        /// Returns a new object on each call. A null receiver throws NullReferenceException when
        /// the first field is read.
        /// </summary>
        public static UMKBNeedStuff.Alert ToAlertNeedStuff(this SMLite.Models.Alert alert)
        {
            // The type is fully qualified because both imported namespaces define Alert, so a bare
            // name would be ambiguous.
            return new UMKBNeedStuff.Alert()
            {
                code = alert.Code,
                title = alert.Title,
                level = alert.Level,
                message = alert.Message,
                sticky = alert.Sticky
            };
        }

        /// <summary>
        /// Reverse mapping: the lower-case source properties are copied to the Pascal-case target
        /// properties.
        /// </summary>
        public static SMLite.Models.Alert ToAlertSMLite(this UMKBNeedStuff.Alert alert)
        {
            return new SMLite.Models.Alert()
            {
                Code = alert.code,
                Title = alert.title,
                Level = alert.level,
                Message = alert.message,
                Sticky = alert.sticky
            };
        }
    }
}
