/*
 * Resolves the dynamic tables generator for one language from a MEF container, and falls back to
 * the container's unnamed generator export when none is found. Export builds the provider and
 * registers it in the same container, so other parts can import it as
 * IDynamicTablesGeneratorProvider.
 */
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment.AssessmentMode;

public class DynamicTablesGeneratorProvider : IDynamicTablesGeneratorProvider
{
    private readonly string language;
    private readonly CompositionContainer container;
    private readonly ILogger? logger;
    private IDynamicTablesGenerator? dynamicTablesGenerator;

    private DynamicTablesGeneratorProvider(string language, CompositionContainer container, ILogger? logger = null)
    {
        this.language = language;
        this.container = container;
        this.logger = logger;
    }

    public IDynamicTablesGenerator DynamicTablesGenerator
    {
        get
        {
            // Every read looks up a generator exported with the language as its contract name. The
            // previous result is overwritten, not reused.
            dynamicTablesGenerator =
                container.GetExportedValueOrDefault<IDynamicTablesGenerator>(language);
            dynamicTablesGenerator ??= dynamicTablesGenerator = CreateDefaultDynamicTablesGenerator();
            return dynamicTablesGenerator;
        }
    }

    public static IDynamicTablesGeneratorProvider Export(string language,
        CompositionContainer container, ILogger? logger = null)
    {
        var dynamicTablesGeneratorProvider = new DynamicTablesGeneratorProvider(
            language,
            container,
            logger
        );

        // The provider is added as an already-built part, so importers receive this instance with
        // its language and logger.
        container.AddParts([dynamicTablesGeneratorProvider],
            CompositionExtensions.CreateExportDefinition(typeof(IDynamicTablesGeneratorProvider))
        );

        return dynamicTablesGeneratorProvider;
    }

    private IDynamicTablesGenerator CreateDefaultDynamicTablesGenerator()
    {
        try
        {
            // MEF throws when there is no default export or more than one. The error is logged and
            // rethrown, so the caller still sees the failure.
            return container.GetExportedValue<IDynamicTablesGenerator>();
        }
        catch
        {
            logger?.LogError("Default Dynamic Tables Generator was not properly configured.");
            throw;
        }
    }
}
