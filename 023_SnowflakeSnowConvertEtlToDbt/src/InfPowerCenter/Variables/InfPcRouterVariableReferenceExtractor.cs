/*
 * Claims Router transformations and reports the variables read by their group conditions. Every
 * group with a non-blank expression is tokenized and resolved through the base class. All groups
 * share one result list and one processed-name set, so a variable used by several groups is
 * reported once.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts variable references from Router transformations
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractor))]
public class InfPcRouterVariableReferenceExtractor
    : BaseInfPcVariableReferenceExtractor<InfPcTransformation>
{
    [ImportingConstructor]
    public InfPcRouterVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    /// <inheritdoc />
    public override bool IsApplicable(InfPcTransformation component)
    {
        // The null-conditional on Type also tolerates a missing type node. In either case an
        // absent or empty value returns false.
        var transformationType = component.Type?.Value?.AsString();
        return !string.IsNullOrEmpty(transformationType)
            && transformationType.Equals(
                "Router",
                StringComparison.OrdinalIgnoreCase
            );
    }

    /// <inheritdoc />
    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        InfPcTransformation component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName
    )
    {
        // The container name is the exact namespace, tried before the scoped fallback.
        var exactNs = containerName;
        var transformationName = component.Name.Value?.AsString() ?? "UnknownRouter";

        // The scope list stays empty when there is no container name.
        var componentScope = new List<string>();
        if (!string.IsNullOrEmpty(exactNs))
        {
            componentScope.Add(exactNs);
        }

        var references = new List<EtlVariableReference>();
        // Created once, outside the loop, so deduplication spans all groups rather than each group
        // separately.
        var processed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Router groups hold boolean filter expressions that frequently reference mapping variables.
        foreach (var group in component.Groups)
        {
            var expression = group.Expression.Value?.Value.AsString();
            // Groups without a condition contribute nothing and are skipped.
            if (string.IsNullOrWhiteSpace(expression))
            {
                continue;
            }

            // The group name only shapes the context label; for example, group HIGH gives router
            // group 'HIGH'.
            var groupName = group.Name.Value?.AsString() ?? "UnknownGroup";
            AppendVariableReferencesFromExpression(
                expression,
                availableVariables,
                componentScope,
                exactNs,
                transformationName,
                $"router group '{groupName}'",
                references,
                processed);
        }

        return references;
    }
}
