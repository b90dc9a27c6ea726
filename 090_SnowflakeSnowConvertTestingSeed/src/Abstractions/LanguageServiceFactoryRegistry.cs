/*
 * Holds a service provider and a dialect list side by side. SupportedDialects returns that list as
 * given, and GetFactory looks up a factory by dialect key from the provider on each call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
///     Resolves the <see cref="ILanguageServiceFactory"/> registered under a source dialect key.
/// </summary>
internal class LanguageServiceFactoryRegistry
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IEnumerable<SourceDialect> _supportedDialects;

    public LanguageServiceFactoryRegistry(IServiceProvider serviceProvider, IEnumerable<SourceDialect> supportedDialects)
    {
        _serviceProvider = serviceProvider;
        _supportedDialects = supportedDialects;
    }

    public IEnumerable<SourceDialect> SupportedDialects => _supportedDialects;

    /// <summary>
    /// Returns null when no factory is registered under that dialect key. The supported-dialect
    /// list is not checked here.
    /// </summary>
    public ILanguageServiceFactory? GetFactory(SourceDialect dialect) =>
        _serviceProvider.GetKeyedService<ILanguageServiceFactory>(dialect);
}
