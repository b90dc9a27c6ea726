/*
 * Adapts an already built IServiceProvider to Spectre.Console.Cli's registrar and resolver, so
 * commands and their dependencies come from that container.
 */
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

[ExcludeFromCodeCoverage]
public sealed class TypeRegistrar : ITypeRegistrar
{
    private readonly IServiceProvider _provider;

    public TypeRegistrar(IServiceProvider provider)
    {
        _provider = provider;
    }

    public ITypeResolver Build()
    {
        return new TypeResolver(_provider);
    }

    /// <summary>
    /// Registration calls are ignored, so every type must already be in the provider passed to the
    /// constructor.
    /// </summary>
    public void Register(Type service, Type implementation)
    {
    }

    public void RegisterInstance(Type service, object implementation)
    {
    }

    public void RegisterLazy(Type service, Func<object> factory)
    {
    }

    private sealed class TypeResolver : ITypeResolver
    {
        private readonly IServiceProvider _provider;

        public TypeResolver(IServiceProvider provider)
        {
            _provider = provider;
        }

        public object? Resolve(Type? type)
        {
            // A null type returns null without asking the provider.
            return type == null ? null : _provider.GetService(type);
        }

        /// <summary>
        /// Disposing the resolver also disposes the shared provider when it is disposable.
        /// </summary>
        public void Dispose()
        {
            if (_provider is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }
    }
}
