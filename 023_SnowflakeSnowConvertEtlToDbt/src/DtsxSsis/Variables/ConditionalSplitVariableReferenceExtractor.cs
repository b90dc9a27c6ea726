/*
 * Collects the variables read by a conditional split's output conditions. FindVariableReferences
 * takes the FriendlyExpression of each non-error output and hands it, with the output name, to
 * ExtractVariableReferencesFromExpression. That method scans the text, resolves each name against
 * the scope hierarchy built from the reference id, and appends to a result list and a seen-names
 * set that are shared across all outputs. A variable used by several conditions therefore yields
 * one input-only reference.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

public class ConditionalSplitVariableReferenceExtractor : BaseDtsxVariableReferenceExtractor
{
    /// <summary>
    /// IsApplicable compares this against ComponentClassID, ignoring case.
    /// </summary>
    private const string ConditionalSplitComponentType = "Microsoft.ConditionalSplit";

    /// <summary>
    /// Property name used to store the friendly expression in conditional split outputs
    /// </summary>
    private const string FriendlyExpressionProperty = "FriendlyExpression";

    [ImportingConstructor]
    public ConditionalSplitVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    public override bool IsApplicable(DtsxComponent component)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        return !string.IsNullOrEmpty(componentClassId)
            && componentClassId.Equals(
                ConditionalSplitComponentType,
                StringComparison.OrdinalIgnoreCase
            );
    }

    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName
    )
    {
        // The class check is repeated here, so a component of any other class logs a warning and
        // returns an empty sequence instead of being scanned.
        if (!IsApplicable(component))
        {
            Logger.LogWarning("Component is not a supported ConditionalSplit component");
            return Enumerable.Empty<EtlVariableReference>();
        }

        var componentName = component.Name.Value?.Value.AsString() ?? "Unknown";
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(
            component.RefId.Value?.Value.AsString()
        );
        var references = new List<EtlVariableReference>();
        // Uses the default string comparer, so names that differ only in case are treated as
        // different variables.
        var processedVariables = new HashSet<string>();

        // Outputs are walked in order, so for a variable used by outputs "Case 1" and "Case 2",
        // the single reference is resolved with the context text naming "Case 1".
        foreach (var (expression, outputName) in GetConditionExpressionsFromOutputs(component))
        {
            ExtractVariableReferencesFromExpression(
                expression,
                componentName,
                outputName,
                availableVariables,
                scopeHierarchy,
                references,
                processedVariables
            );
        }

        return references;
    }

    private IEnumerable<(string expression, string outputName)> GetConditionExpressionsFromOutputs(
        DtsxComponent component
    )
    {
        // Convert.ToBoolean returns false for a null IsErrorOut, so outputs without the flag are
        // kept, while text other than a true or false value throws FormatException. Outputs
        // without a FriendlyExpression are dropped by the last filter.
        return component
            .Outputs.Where(output => !Convert.ToBoolean(output.IsErrorOut.Value?.Value.AsString()))
            .Select(output =>
            {
                var expression = GetExpressionFromProperties(output.Properties.Value?.Properties);
                var outputName = output.Name.Value?.Value.AsString() ?? "Unknown Output";
                return (expression, outputName);
            })
            .Where(tuple => !string.IsNullOrEmpty(tuple.expression));
    }

    /// <summary>
    /// Extract expression from DTSX properties
    /// </summary>
    private string GetExpressionFromProperties(IEnumerable<DtsxProperty> properties)
    {
        if (properties == null)
            return string.Empty;

        // The first property whose name matches while ignoring case wins; a missing name or
        // missing text gives an empty string, which the caller filters out.
        foreach (var property in properties)
        {
            var propertyName = property.Name.Value?.AsString();
            if (
                propertyName != null
                && propertyName.Equals(
                    FriendlyExpressionProperty,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                return property.TextContents.Value?.AsString() ?? string.Empty;
            }
        }

        return string.Empty;
    }

    private void ExtractVariableReferencesFromExpression(
        string expression,
        string componentName,
        string outputName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy,
        List<EtlVariableReference> references,
        HashSet<string> processedVariables
    )
    {
        var variableReferences =
            SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(
                expression,
                availableVariables
            );

        foreach (var variableName in variableReferences)
        {
            // Skipping names already seen keeps one reference per variable across all outputs of
            // the component.
            if (processedVariables.Contains(variableName))
                continue;

            processedVariables.Add(variableName);

            var referencedVariable = SafeResolveVariableReference(
                variableName,
                availableVariables,
                scopeHierarchy,
                componentName,
                $"conditional split output '{outputName}'"
            );
            // Condition expressions only read variables, so each reference is input-only; unlike
            // the ADO.NET source extractor, no ReferenceContext is set.
            references.Add(
                new EtlVariableReference()
                {
                    ReferencedVariable = referencedVariable,
                    IsInput = true,
                    IsOutput = false,
                }
            );
        }
    }
}
