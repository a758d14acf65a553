using System.Collections.Generic;
using UMKBRequests.DataStore.CSJournals;
using UMKBRequests.Models.API.SimpleFields;
using UMKBRequests.Models.API.Semantic;
using UMKBRequests.Modelling;

namespace UMKBRequests.Modelling.U_AUD_Lib
{
    /// <summary>
    /// Fetches a contiguous range of items from one library. The result is stored in ResS.
    /// </summary>
    public class UMKB_Deleter
    {
        public List<DLibId> Ids = new List<DLibId>();
        RequestSemantic ReqS = new RequestSemantic();
        ResultSemantic ResS = new ResultSemantic();
        public List<UMKB_Field> Deleted = new List<UMKB_Field>();
        internal MongoC MC = new MongoC();
        public UMKB_Deleter()
        {
        }
        /// <summary>
        /// The range is inclusive. An idFrom greater than idTo gives empty lists and still sends
        /// the request. If idTo is uint.MaxValue the loop never ends, because i wraps around to
        /// zero.
        /// </summary>
        public UMKB_Deleter(ushort lib,uint idFrom,uint idTo)
        {
            List<string> listLibIds = new List<string>() ;
            for(uint i=idFrom;i<=idTo;i++)
            {
                Ids.Add(new DLibId(lib, i));
                // The combined id is lib × 10,000,000 + id, computed in long so the product cannot
                // overflow; lib 25 with id 139 gives "250000139". Ids of 10,000,000 or more run
                // into the next library's range.
                listLibIds.Add(((long)lib * 10000000 + i).ToString());
            }
            //Получить содержимое элемента
            ReqS.key = "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!";
            // Selects semantic level 1050 and only the requested library.
            ReqS.level = new List<ushort>() { 1050 };         //Указывает семантический уровень, по которому будет произведена выборка 
            ReqS.lib = new List<ushort>() { lib };          //Указывает библиотеку, по которой будет произведена выборка 
            ReqS.valmore = true;                                //Факт выдачи значениия
            ReqS.route = 0;             //1- Только журнал, 0-только данные из библиотек
            List<List<string>> big_id_val = new List<List<string>>();
            // One inner list holds every combined id in the range.
            big_id_val.Add(listLibIds);         //BIGID указанных элементов
            ReqS.libids = big_id_val;           //Указывает биг-айди, по которой будет произведена выборка             
            ReqS.deep = 0;                  //Глубина поиска по уровням
            GetSemantic su = new GetSemantic();
            ResS = su.Get(ReqS);
        }
        public string Delete()
        {
            return "";
        }

    }


}
