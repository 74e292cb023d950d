using System.Collections.Generic;
using tsbUnfinishCauseT.Domain;

namespace tsbUnfinishCauseT.Interface.Repository
{
    public interface ItsbUnfinishCauseRepository
    {
        /// <summary>
        /// Rows whose tsbUfCauseNo and tsbYear match those of pKeys.
        /// </summary>
        IEnumerable<tsbUnfinishCause> SelectData(tsbUnfinishCause pKeys);

        IEnumerable<tsbUnfinishCause> SelectAnyData();

        /// <summary>
        /// pWHERE holds clauses that each begin with AND; an empty part leaves the base statement as it is.
        /// </summary>
        IEnumerable<tsbUnfinishCause> SelectAnyData(string pSELECT, string pWHERE, string pORDER);

        int InsertData(tsbUnfinishCause pData);

        int UpdateData(tsbUnfinishCause pData);

        int DeleteData(tsbUnfinishCause pKeys);
    }
}
