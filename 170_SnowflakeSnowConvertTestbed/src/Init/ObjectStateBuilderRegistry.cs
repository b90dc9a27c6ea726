/*
 * Finds the state builder registered in the DI container under the given object type key,
 * returning null when no keyed registration exists for that type.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Resolves <see cref="IObjectStateBuilder"/> implementations by object type from DI.
/// </summary>
internal sealed class ObjectStateBuilderRegistry : IObjectStateBuilderRegistry
{
    private readonly IServiceProvider _serviceProvider;

    public ObjectStateBuilderRegistry(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IObjectStateBuilder? GetBuilder(string objectType)
    {
        return _serviceProvider.GetKeyedService<IObjectStateBuilder>(objectType);
    }
}
