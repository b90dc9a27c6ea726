/*
 * Collects the variables read by a derived column component's column expressions.
 * GetExpressionsFromComponent lazily yields pairs of expression and column name, first from input
 * columns and then from non-error output columns. FindVariableReferences enumerates these pairs
 * and passes each to ExtractVariableReferencesFromExpression, which scans the text, resolves new
 * names against the scope hierarchy from the reference id, and appends input-only references. One
 * seen-names set spans all columns, so a variable used in several expressions is reported once,
 * labelled with the first column that used it.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

public class DerivedColumnVariableReferenceExtractor : BaseDtsxVariableReferenceExtractor
{
    /// <summary>
    /// IsApplicable compares this against ComponentClassID, ignoring case.
    /// </summary>
    private const string DerivedColumnComponentType = "Microsoft.DerivedColumn";

    /// <summary>
    /// Property name used to store expressions in derived column properties
    /// </summary>
    private const string ExpressionProperty = "Expression";

    /// <summary>
    /// Property name used to store the friendly expression in derived column properties
    /// </summary>
    private const string FriendlyExpressionProperty = "FriendlyExpression";

    [ImportingConstructor]
    public DerivedColumnVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    public override bool IsApplicable(DtsxComponent component)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        return !string.IsNullOrEmpty(componentClassId)
            && componentClassId.Equals(
                DerivedColumnComponentType,
                StringComparison.OrdinalIgnoreCase
            );
    }

    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName
    )
    {
        // A component of any other class logs a warning and returns an empty sequence.
        if (!IsApplicable(component))
        {
            Logger.LogWarning("Component is not a supported DerivedColumn component");
            return Enumerable.Empty<EtlVariableReference>();
        }

        var componentName = component.Name.Value?.Value.AsString() ?? "Unknown";
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(
            component.RefId.Value?.Value.AsString()
        );
        var references = new List<EtlVariableReference>();
        // This set is shared across all input and output columns and uses the default
        // case-sensitive string comparer.
        var processedVariables = new HashSet<string>();

        foreach (var (expression, columnName) in GetExpressionsFromComponent(component))
        {
            ExtractVariableReferencesFromExpression(
                expression,
                componentName,
                columnName,
                availableVariables,
                scopeHierarchy,
                references,
                processedVariables
            );
        }

        return references;
    }

    private IEnumerable<(string expression, string columnName)> GetExpressionsFromComponent(
        DtsxComponent component
    )
    {
        // None of these queries runs until the foreach in FindVariableReferences enumerates the
        // result. Input columns read their property list directly and take their label from
        // CachedName.
        var inputExpressions = component
            .Inputs.Where(input => input.InputColumns.Columns.Count != 0)
            .SelectMany(input => input.InputColumns.Columns)
            .Select(col =>
            {
                var expression = GetExpressionFromProperties(col.Properties);
                var columnName = col.CachedName.Value?.Value.AsString() ?? "Unknown Input Column";
                return (expression, columnName);
            })
            .Where(tuple => !string.IsNullOrEmpty(tuple.expression));

        // Outputs whose name contains "Error Output" (case-sensitive) are skipped. An output with
        // no name is kept, because the null-conditional Contains yields null, which is not true.
        // When OutputColumns is missing, the count comparison yields null, which Where treats as
        // false, so that output is dropped before SelectMany reads Value.
        var outputExpressions = component
            .Outputs.Where(output =>
                output.Name.Value?.Value.AsString()?.Contains("Error Output") != true
            )
            .Where(output => output.OutputColumns.Value?.Columns.Count > 0)
            .SelectMany(output => output.OutputColumns.Value.Columns)
            .Select(col =>
            {
                var expression = GetExpressionFromProperties(col.Properties.Value?.Properties);
                var columnName = col.Name.Value?.Value.AsString() ?? "Unknown Output Column";
                return (expression, columnName);
            })
            .Where(tuple => !string.IsNullOrEmpty(tuple.expression));

        // Input pairs come first, so when an input column and an output column use the same
        // variable, the input column's name becomes the resolution context.
        return inputExpressions.Concat(outputExpressions);
    }

    /// <summary>
    /// Extract expression from DTSX properties for derived columns
    /// </summary>
    private string GetExpressionFromProperties(IEnumerable<DtsxProperty> properties)
    {
        if (properties == null)
            return string.Empty;

        // Both Expression and FriendlyExpression are accepted, and whichever appears first in the
        // list is returned; for a column listing Expression and then FriendlyExpression, only the
        // Expression text is scanned.
        foreach (var property in properties)
        {
            var propertyName = property.Name.Value?.AsString();
            if (
                propertyName != null
                && (
                    propertyName.Equals(ExpressionProperty, StringComparison.OrdinalIgnoreCase)
                    || propertyName.Equals(
                        FriendlyExpressionProperty,
                        StringComparison.OrdinalIgnoreCase
                    )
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
        string columnName,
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
            // Names already seen in an earlier column are skipped, which gives one reference per
            // variable for the whole component.
            if (processedVariables.Contains(variableName))
                continue;

            processedVariables.Add(variableName);

            var referencedVariable = SafeResolveVariableReference(
                variableName,
                availableVariables,
                scopeHierarchy,
                componentName,
                $"derived column '{columnName}'"
            );
            // Expressions only read variables, so each reference is input-only and carries no
            // ReferenceContext.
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
