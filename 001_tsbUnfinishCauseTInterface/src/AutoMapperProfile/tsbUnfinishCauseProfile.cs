using AutoMapper;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;

namespace tsbUnfinishCauseT.Interface.AutoMapperProfile
{
    public class tsbUnfinishCauseProfile : Profile
    {
        /// <summary>
        /// Registers the maps in the constructor; they apply once the profile is added to the configuration.
        /// </summary>
        public tsbUnfinishCauseProfile()
        {
            // Maps both directions so records and DTOs convert either way; each direction must be
            // registered separately.
            CreateMap<tsbUnfinishCause, tsbUnfinishCauseDTO>();
            CreateMap<tsbUnfinishCauseDTO, tsbUnfinishCause>();
        }
    }
}
