/*
 * Supplies the shared resolution steps for the InfPowerCenter reference extractors. Field and
 * group scanners hand expression text to AppendVariableReferencesFromExpression, which tokenizes
 * it and sends each name to TryAppendVariableReference. That method tries an exact namespace
 * match, falls back to the inherited scoped resolver, and records one input-only reference per
 * resolved name. The caller owns the reference list and processed-name set, so deduplication lasts
 * as long as the caller keeps them.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors;

/// <summary>
/// Base class for all InfPc variable reference extractors
/// </summary>
public abstract class BaseInfPcVariableReferenceExtractor<TComponent>
    : BaseEtlVariableReferenceExtractor<TComponent>
    where TComponent : class
{
    /// <summary>
    /// Every derived extractor receives the InfPowerCenter reference syntax through this
    /// constructor.
    /// </summary>
    protected BaseInfPcVariableReferenceExtractor(ILogger logger)
        : base(logger, new InfPcEtlVariableReferenceSyntax()) { }

    /// <summary>
    /// Returns the variable whose declaration namespace exactly equals <paramref name="exactNamespace"/>,
    /// or <c>null</c> when no such declaration exists.
    /// </summary>
    protected static EtlVariableDefinition? TryResolveByExactNamespace(
        string variableName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string? exactNamespace
    ) =>
        string.IsNullOrEmpty(exactNamespace)
            ? null
            : availableVariables.FirstOrDefault(v =>
                string.Equals(v.Name, variableName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(v.Namespace, exactNamespace, StringComparison.OrdinalIgnoreCase)
            );

    /// <summary>
    /// Tracks <paramref name="variableName"/> against exact-namespace first,
    /// then falls back to <see cref="BaseEtlVariableReferenceExtractor{TComponent}.SafeResolveVariableReference"/>.
    /// Dedups on <paramref name="processedVariables"/>.
    /// </summary>
    protected void TryAppendVariableReference(
        string variableName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> componentScope,
        string? exactNamespace,
        string transformationName,
        string contextDescription,
        List<EtlVariableReference> references,
        HashSet<string> processedVariables
    )
    {
        // A name already resolved earlier in this scan is skipped, so each variable appears at
        // most once.
        if (processedVariables.Contains(variableName))
        {
            return;
        }

        // A null or empty namespace skips this step. Otherwise the first definition whose name and
        // namespace both match, ignoring case, wins by list order.
        var exactMatch = TryResolveByExactNamespace(variableName, availableVariables, exactNamespace);
        // The fallback runs only when there is no exact match, and it receives the component scope
        // and context label.
        var variableDefinition =
            exactMatch
            ?? SafeResolveVariableReference(
                variableName,
                availableVariables,
                componentScope,
                transformationName,
                contextDescription
            );

        // Unresolved names are not marked as processed, so a later occurrence of the same name is
        // tried again.
        if (variableDefinition is null)
        {
            return;
        }

        processedVariables.Add(variableName);
        // References found here are recorded as reads: input true, output false.
        references.Add(
            new EtlVariableReference
            {
                ReferencedVariable = variableDefinition,
                IsInput = true,
                IsOutput = false,
            }
        );
    }

    /// <summary>
    /// Resolves every <c>$$name</c>/<c>$name</c> token in <paramref name="expression"/>
    /// to an <see cref="EtlVariableReference"/> and appends it (deduped via
    /// <paramref name="processedVariables"/>).
    /// </summary>
    protected void AppendVariableReferencesFromExpression(
        string expression,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> componentScope,
        string? exactNamespace,
        string transformationName,
        string contextDescription,
        List<EtlVariableReference> references,
        HashSet<string> processedVariables
    )
    {
        // Each token from the utility is resolved in order, and repeats are filtered by the
        // processed set.
        foreach (var variableName in InfPcVariableReferenceUtils.ExtractVariableReferencesFromExpression(expression))
        {
            TryAppendVariableReference(
                variableName,
                availableVariables,
                componentScope,
                exactNamespace,
                transformationName,
                contextDescription,
                references,
                processedVariables
            );
        }
    }

    /// <summary>
    /// Walks every <c>&lt;TRANSFORMFIELD&gt;</c> <see cref="InfPcTransformField.Expression"/>
    /// and accumulates variable references. Shared by Aggregator and Expression extractors,
    /// which scan the same field tokens — only the scope-label prefix differs.
    /// </summary>
    protected IEnumerable<EtlVariableReference> FindVariableReferencesFromFieldExpressions(
        InfPcTransformation transformation,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string? containerName,
        string transformationName,
        string contextLabelPrefix
    )
    {
        // For example, container M_LOAD gives exact namespace M_LOAD and scope [M_LOAD]. An empty
        // container gives no namespace and an empty scope.
        var exactNs = containerName;
        var componentScope = new List<string>();
        if (!string.IsNullOrEmpty(exactNs))
        {
            componentScope.Add(exactNs);
        }

        var references = new List<EtlVariableReference>();
        // One set spans all fields, so a variable used in several fields is reported once.
        var processed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var field in transformation.TransformFields)
        {
            var expression = field.Expression.Value?.Value.AsString();
            // Fields with no expression contribute nothing and are skipped.
            if (string.IsNullOrWhiteSpace(expression))
            {
                continue;
            }

            // The field name feeds only the context label; for example, prefix expression field
            // and field OUT_X give expression field 'OUT_X'.
            var fieldName = field.Name.Value?.AsString() ?? "Unknown";
            AppendVariableReferencesFromExpression(
                expression,
                availableVariables,
                componentScope,
                exactNs,
                transformationName,
                $"{contextLabelPrefix} '{fieldName}'",
                references,
                processed
            );
        }

        // The list is empty when no field expression resolves any variable.
        return references;
    }
}
