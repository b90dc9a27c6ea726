using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Extracts variables from Microsoft.RowCount components
/// </summary>
public class RowCountVariableReferenceExtractor : BaseDtsxVariableReferenceExtractor
{
    /// <summary>
    /// Unlike the other extractors this class has no Export attribute, so MEF discovery alone will
    /// not include it.
    /// </summary>
    private const string RowCountComponentType = "Microsoft.RowCount";
    private const string VariableNameProperty = "VariableName";
    
    [ImportingConstructor]
    public RowCountVariableReferenceExtractor(ILogger logger) : base(logger)
    {
    }
    
    /// <summary>
    /// Checks if the component is a RowCount component
    /// </summary>
    public override bool IsApplicable(DtsxComponent component)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        return !string.IsNullOrEmpty(componentClassId) &&
               componentClassId.Equals(RowCountComponentType, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds all variable references in the RowCount component
    /// </summary>
    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName)
    {
        // Applicability is checked again so a direct call with another component type returns an
        // empty result instead of wrong references.
        if (!IsApplicable(component))
        {
            Logger.LogWarning("Component is not a supported RowCount component");
            return [];
        }
        
        var references = new List<EtlVariableReference>();
        
        var componentName = component.Name.Value?.Value.AsString() ?? "Unknown";
        // A component without a RefId falls back to an empty path.
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(component.RefId.Value?.Value.AsString() ?? string.Empty);

        // Find the VariableName property which could contain variable references
        var variableNameProperty = component.Properties.FirstOrDefault(p =>
            p.Name.Value.AsString() is { } name && name.Equals(VariableNameProperty, StringComparison.OrdinalIgnoreCase));

        // The property value is parsed as an expression, so a value holding several variable
        // references yields one output reference for each.
        if (variableNameProperty?.TextContents?.Value?.Text is not null)
        {
            // Extract references from the variable name
            var variableReferences = SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(
                variableNameProperty.TextContents.Value.AsString(),
                availableVariables);

            // Create a reference for each variable found
            foreach (var variableName in variableReferences)
            {
                // Each resolved variable is marked output-only because the component writes the
                // row count into it.
                var definition = SafeResolveVariableReference(variableName, availableVariables,
                    scopeHierarchy, componentName, "RowCount output variable");
                references.Add(new EtlVariableReference
                {
                    ReferencedVariable = definition,
                    IsInput = false, // RowCount component writes to the variable
                    IsOutput = true
                });
            }
        }
        else
        {
            // A missing or empty VariableName property is logged and gives an empty list, not an
            // error.
            Logger.LogWarning("No variable name property found in RowCount component {ComponentName}", componentName);
        }
        
        return references;
    }
}
