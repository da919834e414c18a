using System;
using AutoMapper;

namespace DallaVik
{
    /// <summary>
    /// The static mapping entry point the layers call (Mapper.Initialize once, then Mapper.Map),
    /// over one AutoMapper configuration.
    /// </summary>
    public static class Mapper
    {
        private static IMapper _instance;

        public static IMapper Instance =>
            _instance ?? throw new InvalidOperationException("Mapper.Initialize has not been called.");

        /// <summary>
        /// Builds the maps; a DateTimeOffset member maps to a DateTime member as its clock time.
        /// </summary>
        public static void Initialize(Action<IMapperConfigurationExpression> config)
        {
            var configuration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DateTimeOffset, DateTime>().ConvertUsing(d => d.DateTime);
                config(cfg);
            });

            _instance = configuration.CreateMapper();
        }

        public static TDestination Map<TDestination>(object source) => Instance.Map<TDestination>(source);

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination) =>
            Instance.Map(source, destination);
    }
}
