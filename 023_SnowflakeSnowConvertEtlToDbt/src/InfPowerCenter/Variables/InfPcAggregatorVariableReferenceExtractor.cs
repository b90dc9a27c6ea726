/*
 * Claims Informatica transformations whose type reads Aggregator and reports the mapping variables
 * their ports use. The composition container finds the class through the Export contract and
 * builds it through the importing constructor. A caller checks IsApplicable first, then calls
 * FindVariableReferences, which hands every transform field expression to the shared base scan.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts variable references from Aggregator transformations
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractor))]
public class InfPcAggregatorVariableReferenceExtractor
    : BaseInfPcVariableReferenceExtractor<InfPcTransformation>
{
    [ImportingConstructor]
    public InfPcAggregatorVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    /// <inheritdoc />
    public override bool IsApplicable(InfPcTransformation component)
    {
        // A missing or empty type value makes the check false. The comparison ignores case, so
        // aggregator and AGGREGATOR both match.
        var transformationType = component.Type.Value?.AsString();
        return !string.IsNullOrEmpty(transformationType)
            && transformationType.Equals(
                "Aggregator",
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
        // When the name node has no value, the placeholder is used as the transformation name in
        // resolution context.
        var transformationName = component.Name.Value?.AsString() ?? "UnknownAggregator";

        // Aggregator ports are a kind of expression field, so scan TransformFields for variable refs.
        return FindVariableReferencesFromFieldExpressions(
            component, availableVariables, containerName, transformationName, "aggregator port");
    }
}
