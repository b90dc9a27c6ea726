/*
 * Resolves assessment configurations from a MEF composition container by contract name.
 * Configuration looks up the provider's own language once and caches the result.
 * GetConfigurationForDialect looks up any dialect on every call. A failed lookup is logged and
 * rethrown as InvalidOperationException. Instances are made only by Export, which also adds the
 * provider to the same container.
 */
namespace Miberia.Snow.Assessment;

using global::Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition.Hosting;

/// <summary>
/// Provides the assessment configuration exported for a source language.
/// </summary>
public class AssessmentConfigurationProvider : IAssessmentConfigurationProvider
{
    private readonly string language;
    private readonly CompositionContainer container;
    private readonly ILogger? logger;
    /// <summary>
    /// Cache for Configuration; stays null until a lookup succeeds.
    /// </summary>
    private IAssessmentConfiguration? configuration;

    /// <summary>
    /// Private, so instances come only from Export.
    /// </summary>
    private AssessmentConfigurationProvider(string language, CompositionContainer container, ILogger? logger = null)
    {
        this.language = language;
        this.container = container;
        this.logger = logger;
        this.configuration = null;
    }

    /// <inheritdoc cref="IAssessmentConfigurationProvider.Configuration"/>
    public IAssessmentConfiguration Configuration
    {
        get
        {
            // A failed lookup leaves the cache null, so the next read asks the container again.
            if (this.configuration == null)
            {
                try
                {
                    this.configuration = this.container.GetExportedValue<IAssessmentConfiguration>(this.language);
                }
                catch (Exception exception)
                {
                    var message = "There is no Configuration for the " + this.language + " source language.";
                    this.logger?.LogError(exception, message);
                    // Logs only when a logger was given, and keeps the container's exception as
                    // the inner exception.
                    throw new InvalidOperationException(message, exception);
                }
            }

            return this.configuration;
        }
    }

    /// <inheritdoc cref="IAssessmentConfigurationProvider.GetConfigurationForDialect"/>
    public IAssessmentConfiguration GetConfigurationForDialect(string dialect)
    {
        // Not cached: each call asks the container for the export under the dialect's contract
        // name.
        try
        {
            return this.container.GetExportedValue<IAssessmentConfiguration>(dialect);
        }
        catch (Exception exception)
        {
            var message = "There is no Configuration for the " + dialect + " source language.";
            this.logger?.LogError(exception, message);
            throw new InvalidOperationException(message, exception);
        }
    }

    /// <summary>
    /// Creates a provider for the given language and adds it to the container.
    /// </summary>
    public static IAssessmentConfigurationProvider Export(string language, CompositionContainer container, ILogger? logger = null)
    {
        var provider = new AssessmentConfigurationProvider(language, container, logger);
        // Adds the new instance to the container with an export definition built for
        // IAssessmentConfigurationProvider, then returns that same instance.
        container.AddParts<AssessmentConfigurationProvider>(
            new[] { provider },
            CompositionExtensions.CreateExportDefinition(typeof(IAssessmentConfigurationProvider), null));
        return provider;
    }
}
