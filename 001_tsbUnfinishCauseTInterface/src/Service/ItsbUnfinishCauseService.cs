/*
 * Declares the service operations for paging, looking up, adding, editing and deleting
 * unfinish-cause records exchanged as DTOs and addressed by cause number plus year.
 */
using System.Collections.Generic;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Interface.Repository;

namespace tsbUnfinishCauseT.Interface.Service
{
    public interface ItsbUnfinishCauseService
    {
        /// <summary>
        /// Also returns the unpaged match count through pTotalCount.
        /// </summary>
        IEnumerable<tsbUnfinishCauseDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount);

        IEnumerable<tsbUnfinishCauseDTO> SelectDataByKeys(int ptsbUfCauseNo, int ptsbYear);

        int NewData(tsbUnfinishCauseDTO pDataModel);

        /// <summary>
        /// The old key pair locates the record, so the DTO may carry a new key.
        /// </summary>
        int EditData(tsbUnfinishCauseDTO pDataModel, int ptsbUfCauseNoOld, int ptsbYearOld);

        int DeleteDataByKeys(int ptsbUfCauseNo, int ptsbYear);
    }
}
