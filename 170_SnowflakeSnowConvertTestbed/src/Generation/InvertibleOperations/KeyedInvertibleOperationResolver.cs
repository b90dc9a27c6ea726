/*
 * Resolves inverters from the service provider by a keyed lookup on the trimmed, upper-cased
 * function name, returning null when no service is registered for that key.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class KeyedInvertibleOperationResolver : IInvertibleOperationResolver
{
    private readonly IServiceProvider _serviceProvider;

    public KeyedInvertibleOperationResolver(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IInvertibleOperation? Resolve(string fn)
    {
        return _serviceProvider.GetKeyedService<IInvertibleOperation>(fn.Trim().ToUpperInvariant());
    }
}
