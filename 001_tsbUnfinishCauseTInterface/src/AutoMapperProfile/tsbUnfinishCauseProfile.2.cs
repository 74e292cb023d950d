namespace tsbUnfinishCauseT.Interface.AutoMapperProfile
{
    using AutoMapper;
    using tsbUnfinishCauseT.Domain.DTOs;
    using tsbUnfinishCauseT.Domain;

    public class tsbUnfinishCauseProfile : Profile
    {
        protected override void Configure()
        {
            //AutoMapper实 体对象与DTO之间的映射
            Mapper.CreateMap<tsbUnfinishCause, tsbUnfinishCauseDTO>();
            // The reverse map is needed; without it, mapping a DTO back to an entity throws for
            // lack of configuration.
            Mapper.CreateMap<tsbUnfinishCauseDTO, tsbUnfinishCause>();
        }
    }
}
