/*
 * Claims Expression transformations and reports the variables their field expressions read. It
 * uses the same shared field scan as the Aggregator extractor, with only a different context
 * label. IsApplicable gates the component before FindVariableReferences runs, and both are reached
 * through the export contract.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts variable references from Expression transformations
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractor))]
public class InfPcExpressionVariableReferenceExtractor
    : BaseInfPcVariableReferenceExtractor<InfPcTransformation>
{
    [ImportingConstructor]
    public InfPcExpressionVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    /// <inheritdoc />
    public override bool IsApplicable(InfPcTransformation component)
    {
        // A missing or empty type returns false, and matching ignores case.
        var transformationType = component.Type.Value?.AsString();
        return !string.IsNullOrEmpty(transformationType)
            && transformationType.Equals(
                "Expression",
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
        var transformationName = component.Name.Value?.AsString() ?? "UnknownExpression";

        // Each field gets a context label such as expression field 'OUT_X', which is passed along
        // only for resolution context.
        return FindVariableReferencesFromFieldExpressions(
            component, availableVariables, containerName, transformationName, "expression field");
    }
}
