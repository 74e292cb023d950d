using AutoMapper;
using tsbUnfinishCauseT.Domain;
using tsbUnfinishCauseT.Domain.DTOs;

namespace tsbUnfinishCauseT.Interface.AutoMapperProfile
{
    public class tsbUnfinishCauseProfile : Profile
    {
        /// <summary>
        /// Uses the static Mapper inside Configure, so registrations apply globally.
        /// </summary>
        protected override void Configure()
        {
            // Maps both directions so records and DTOs convert either way; each direction must be
            // registered separately.
            Mapper.CreateMap<tsbUnfinishCause, tsbUnfinishCauseDTO>();
            Mapper.CreateMap<tsbUnfinishCauseDTO, tsbUnfinishCause>();
        }
    }
}
