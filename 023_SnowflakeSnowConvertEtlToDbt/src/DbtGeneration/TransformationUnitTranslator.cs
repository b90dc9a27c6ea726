/*
 * Routes each IR transformation to the element translator registered under its runtime type's full
 * name, then post-processes those results through ReusableMacroTranslationProcessor together with
 * the optional reusable-transformation tracker. Types with no registered translator, and any
 * exception raised while translating or post-processing, fall back to an unsupported-element
 * result. That fallback also records an EWI and a NotSupported status for the element in the
 * assessment reports service.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

[Export(typeof(IEtlIrToDbtTranslator))]
public class TransformationUnitTranslator : IEtlIrToDbtTranslator
{
    /// <summary>
    /// May be null because the import allows a default, and it is passed unchanged to the macro
    /// processor.
    /// </summary>
    private readonly IInfPcReusableTransformationTracker? reusableTransformationTracker;
    /// <summary>
    /// Keyed by each translator's TypeNameToApplyTo, which is matched against the transformation's
    /// full runtime type name.
    /// </summary>
    private Dictionary<string, IEtlIrElementToDbtArtifactTranslator>? translators = new Dictionary<string, IEtlIrElementToDbtArtifactTranslator>();

    [ImportingConstructor]
    public TransformationUnitTranslator(
        [ImportMany] IEnumerable<IEtlIrElementToDbtArtifactTranslator> translators,
        [Import(AllowDefault = true)] IInfPcReusableTransformationTracker? reusableTransformationTracker)
    {
        foreach (var translator in translators)
        {
            // The indexer assignment means that when two imported translators share a key, the one
            // enumerated later silently replaces the earlier one instead of throwing.
            this.translators[translator.TypeNameToApplyTo] = translator;
        }
        this.reusableTransformationTracker = reusableTransformationTracker;
    }

    public ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        try
        {
            // The lookup uses the exact full type name, so a subclass of a registered
            // transformation type gets no translator unless its own name is registered.
            if (translators!.TryGetValue(transformation.GetType().FullName!, out var translator))
            {
                var results = translator.Translate(transformation, ctx);
                return ReusableMacroTranslationProcessor.Process(
                    transformation,
                    ctx,
                    translator,
                    results,
                    reusableTransformationTracker);
            }
            // No translator matched, so the element is emitted as unsupported with the context's
            // unsupported-element issue and no message arguments.
            return GenerateUnsupportedElementConversion(transformation, ctx, ctx.IssueForUnsupportedPipelineElement);
        }
        catch (Exception ex)
        {
            // The log uses the element Id, and the message is then forwarded as the single issue
            // argument of the exception issue.
            ctx.Logger.LogError(ex, "Exception generating dbt model from element {name}: {exception}", transformation.Id, ex.Message);
            return GenerateUnsupportedElementConversion(transformation, ctx, ctx.IssueForExceptionOnPipelineElement, ex.Message);
        }
    }

    private static ITranslationResult[] GenerateUnsupportedElementConversion(
        Transformation transformation,
        IEtlIrToDbtContext ctx,
        IssueName issueName,
        string? exceptionMessage = null)
    {
        // A null or whitespace message gives an empty argument array, so the unsupported-element
        // path reports its issue with no arguments.
        var issueArgs = string.IsNullOrWhiteSpace(exceptionMessage)
            ? Array.Empty<object>()
            : new object[] { exceptionMessage };

        var unsupportedTransformation = new UnsupportedTransformation
        {
            Name = transformation.Name,
            Id = transformation.Id,
            InputColumns = transformation.InputColumns,
            OutputColumns = transformation.OutputColumns,
            Columns = transformation.Columns,
            IssueCodeForNotConverted = issueName,
            IssueArgs = issueArgs,
        };

        // The EWI and status are registered under the original transformation Id, before the
        // placeholder is translated.
        ctx.AssessmentReportsServiceForContainer.RegisterEwi(transformation.Id, issueName, issueArgs);
        ctx.AssessmentReportsServiceForContainer.RegisterStatus(transformation.Id, Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.NotSupported);

        // The placeholder copies the name, Id and columns of the transformation, so the
        // unsupported output keeps the same column shape.
        return new UnsupportedTransformationTranslator().Translate(unsupportedTransformation, ctx);
    }
}
