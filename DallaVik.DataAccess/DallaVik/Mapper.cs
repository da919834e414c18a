using System;
using System.Collections.Generic;
using AutoMapper;
using AutoMapper.Internal;

namespace DallaVik
{
    /// <summary>
    /// The static mapping entry point the layers call (Mapper.Initialize once, then Mapper.Map),
    /// over one AutoMapper configuration.
    /// </summary>
    public static class Mapper
    {
        private static IMapper _instance;
        private static Action<IMapperConfigurationExpression> _config;
        private static readonly HashSet<TypePair> _inlineMaps = new HashSet<TypePair>();

        public static IMapper Instance =>
            _instance ?? throw new InvalidOperationException("Mapper.Initialize has not been called.");

        /// <summary>
        /// Builds the maps; a DateTimeOffset member maps to a DateTime member as its clock time.
        /// </summary>
        public static void Initialize(Action<IMapperConfigurationExpression> config)
        {
            _config = config;
            Build();
        }

        private static void Build()
        {
            var configuration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DateTimeOffset, DateTime>().ConvertUsing(d => d.DateTime);
                _config(cfg);
                foreach (var pair in _inlineMaps)
                    cfg.CreateMap(pair.SourceType, pair.DestinationType);
            });

            _instance = configuration.CreateMapper();
        }

        public static TDestination Map<TDestination>(object source) => WithInlineMaps(() => Instance.Map<TDestination>(source));

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination) =>
            WithInlineMaps(() => Instance.Map(source, destination));

        /// <summary>
        /// A pair the code maps without declaring it gets a map on first use, as AutoMapper 6's
        /// inline maps did, and the call is run again.
        /// </summary>
        private static T WithInlineMaps<T>(Func<T> map)
        {
            while (true)
            {
                try
                {
                    return map();
                }
                catch (AutoMapperMappingException e) when (AddInlineMap(e))
                {
                }
            }
        }

        private static bool AddInlineMap(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                if (e is AutoMapperMappingException m && m.Types.HasValue && m.Message.StartsWith("Missing type map configuration"))
                {
                    lock (_inlineMaps)
                    {
                        if (!_inlineMaps.Add(m.Types.Value))
                            return false;
                        Build();
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
