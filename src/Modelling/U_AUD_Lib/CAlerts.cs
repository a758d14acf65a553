/*
 * Holds a list of CAlert items, created empty so callers can add to it at once.
 */
using System.Collections.Generic;
using UMKBRequests.Models.API.SimpleFields;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    public class CAlerts
    {
        public List<Models.API.SimpleFields.CAlert> alerts = new List<Models.API.SimpleFields.CAlert> { };
        public CAlerts()
        {

        }

    }
}
