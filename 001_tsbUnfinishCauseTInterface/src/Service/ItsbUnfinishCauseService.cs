using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Domain.Repositories;

namespace tsbUnfinishCauseT.Interface.Service
{
    public interface ItsbUnfinishCauseService
    {
        /// <summary>
        /// Deletes the cause identified by both number and year together; the returned int's
        /// meaning is left to the implementation.
        /// </summary>
        int DeleteDataByKeys(int ptsbUfCauseNo, int ptsbYear);
    }
}
