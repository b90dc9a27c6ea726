/*
 * Sends a PowerCenter component to the first imported extractor that reports it applies, and
 * returns the variable references that extractor finds. Extractors are collected once in the
 * constructor, which logs a warning if none were imported. FindVariableReferences returns a plain
 * empty sequence when no extractor exists or none applies. On success it returns a result flagged
 * false, and when the extractor throws it returns an empty result flagged true, logging each case
 * at its own level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Service implementation for extracting variable references from Informatica components using appropriate extractors.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractionService))]
public class InfPcEtlVariableReferenceExtractionService : IEtlVariableReferenceExtractionService
{
    private readonly IReadOnlyList<IEtlVariableReferenceExtractor> extractors;
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcEtlVariableReferenceExtractionService(
        ILogger logger,
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
            IEnumerable<IEtlVariableReferenceExtractor> extractors
    )
    {
        this.logger = logger;
        // Materialized so the imported sequence is enumerated once, and the count check and later
        // searches all see the same extractors.
        this.extractors = extractors.ToList();

        var extractorCount = this.extractors.Count;
        if (extractorCount == 0)
        {
            logger.LogWarning(
                "No Informatica variable extractors were registered. Variable reference detection will not work correctly."
            );
        }
        else
        {
            logger.LogInformation(
                "Initialized InfPcEtlVariableReferenceExtractionService with {ExtractorCount} extractors",
                extractorCount
            );
        }
    }

    public IEnumerable<EtlVariableReference> FindVariableReferences(
        IEtlComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName
    )
    {
        if (!extractors.Any())
        {
            logger.LogWarning(
                "No Informatica variable extractors are available. Variable reference detection will not work."
            );
            return [];
        }

        // Import order decides which extractor wins when several apply; only the first applicable
        // one is ever asked to extract.
        var suitableExtractor = extractors.FirstOrDefault(extractor =>
            extractor.IsApplicable(component)
        );

        if (suitableExtractor is not null)
        {
            try
            {
                // Extractors can return lazy sequences, so we materialize them to force any
                // extraction failure inside the try/catch.
                var references = suitableExtractor
                    .FindVariableReferences(component, availableVariables, containerName)
                    .ToList();
                // The second argument is false on this path and true on the exception path below,
                // which separates a failed extraction from one that simply found nothing.
                return new EtlVariableReferenceExtractionResult(references, false);
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "Error finding variable references in component {ComponentName} using {ExtractorType}: {ErrorMessage}",
                    GetComponentName(component),
                    suitableExtractor.GetType().Name,
                    ex.Message
                );
                return new EtlVariableReferenceExtractionResult([], true);
            }
        }

        logger.LogDebug(
            "No suitable extractor found for component {ComponentName}",
            GetComponentName(component)
        );
        // Having no applicable extractor is not treated as a failure: a plain empty sequence is
        // returned and logged only at debug level.
        return [];
    }

    /// <summary>
    /// Safely gets the name of an Informatica component.
    /// </summary>
    /// <param name="component">The component.</param>
    /// <returns>The component name, or "Unknown" if name cannot be determined.</returns>
    private static string GetComponentName(IEtlComponent component)
    {
        // Returns the component's runtime type name, not any name stored on the component. The
        // null-conditional operator yields "Unknown" when the component is null.
        return component?.GetType().Name ?? "Unknown";
    }
}
