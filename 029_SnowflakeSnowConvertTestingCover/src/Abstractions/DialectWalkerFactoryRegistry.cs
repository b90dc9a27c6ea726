using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

/// <summary>
/// Enum-indexed registry over keyed <see cref="IDialectWalkerFactory"/> singletons.<br/>
/// Exposes only <see cref="SourceDialect"/> values.
/// </summary>
internal class DialectWalkerFactoryRegistry
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IEnumerable<SourceDialect> _supportedDialects;

    /// <summary>
    /// The dialect list is stored as given and not checked against the keyed registrations in the
    /// container.
    /// </summary>
    public DialectWalkerFactoryRegistry(IServiceProvider serviceProvider, IEnumerable<SourceDialect> supportedDialects)
    {
        // The provider is kept so factories are resolved per call, not captured when this registry
        // is built.
        _serviceProvider = serviceProvider;
        _supportedDialects = supportedDialects;
    }

    /// <summary>Gets the source dialects registered in this instance.</summary>
    public IEnumerable<SourceDialect> SupportedDialects => _supportedDialects;

    /// <summary>
    /// Resolves the keyed <see cref="IDialectWalkerFactory"/> for the given dialect.
    /// </summary>
    /// <param name="dialect">Source dialect to resolve.</param>
    public IDialectWalkerFactory GetFactory(SourceDialect dialect) =>
        _serviceProvider.GetKeyedService<IDialectWalkerFactory>(dialect)!;
}
