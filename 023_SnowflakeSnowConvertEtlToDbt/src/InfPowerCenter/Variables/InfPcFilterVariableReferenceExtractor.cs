/*
 * Claims Filter transformations and reports the variables named in their single filter condition.
 * FindVariableReferences reads the condition from the table attributes and builds a scope from the
 * container name. It then hands the text to the base class, which tokenizes it and resolves each
 * name by exact namespace first and then through the general resolver. The result holds at most
 * one reference per variable name, ignoring case.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts variable references from Filter transformations using tokenized expression parsing
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractor))]
public class InfPcFilterVariableReferenceExtractor
    : BaseInfPcVariableReferenceExtractor<InfPcTransformation>
{
    [ImportingConstructor]
    public InfPcFilterVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    /// <inheritdoc />
    public override bool IsApplicable(InfPcTransformation component)
    {
        // A missing or empty type returns false, and case is ignored.
        var transformationType = component.Type.Value?.AsString();
        return !string.IsNullOrEmpty(transformationType)
            && transformationType.Equals(
                "Filter",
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
        // The container name also serves as the exact namespace, which is tried before the scoped
        // fallback lookup.
        var exactNs = containerName;
        var transformationName = component.Name.Value?.AsString() ?? "UnknownFilter";

        // A null or empty container leaves the scope list empty rather than adding a blank entry.
        var componentScope = new List<string>();
        if (!string.IsNullOrEmpty(exactNs))
        {
            componentScope.Add(exactNs);
        }

        // The filter expression is stored as a NameValuePair with Name "Filter Condition"
        var filterCondition = component.TableAttributes
            ?.FirstOrDefault(a => "Filter Condition".Equals(a.Name.Value?.AsString(), StringComparison.OrdinalIgnoreCase))
            ?.Value?.Value.AsString();
        // A null attribute list, no attribute named Filter Condition in any case, or a blank value
        // all end here with an empty sequence.
        if (string.IsNullOrWhiteSpace(filterCondition))
        {
            return Enumerable.Empty<EtlVariableReference>();
        }

        var references = new List<EtlVariableReference>();
        // Case-insensitive, so names that differ only in case produce a single reference.
        var processed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AppendVariableReferencesFromExpression(
            filterCondition,
            availableVariables,
            componentScope,
            exactNs,
            transformationName,
            "filter condition",
            references,
            processed);

        return references;
    }
}
