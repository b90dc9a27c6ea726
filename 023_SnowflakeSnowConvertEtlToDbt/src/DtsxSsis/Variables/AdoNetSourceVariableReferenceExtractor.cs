/*
 * Finds the variables an ADO.NET source reads through its SqlCommand property and reports each one
 * as an input-only reference. The command text is scanned for variable names, and each name is
 * resolved against the available variables using the scope hierarchy built from the component's
 * reference id. Each resolved name becomes a reference tagged with the SqlCommandExpression
 * context.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Exported through MEF as a variable reference extractor, and IsApplicable limits it to components
/// that the ADO.NET source check accepts.
/// </summary>
[Export(typeof(IEtlVariableReferenceExtractor))]
public class AdoNetSourceVariableReferenceExtractor : BaseDtsxVariableReferenceExtractor
{
    [ImportingConstructor]
    public AdoNetSourceVariableReferenceExtractor(ILogger logger)
        : base(logger) { }

    public override bool IsApplicable(DtsxComponent component) =>
        DtsxComponentExtensions.IsAdoNetSource(component);

    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName
    )
    {
        var references = new List<EtlVariableReference>();
        // The label passed to resolution is the reference id text, not the Name property, and
        // becomes "Unknown" when the id is missing.
        var componentName = component.RefId.Value?.Value.Text ?? "Unknown";
        // The scope hierarchy is built from the reference id, falling back to an empty path when
        // the component lacks one, as the name lookup above does.
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(
            component.RefId.Value?.Value.AsString() ?? string.Empty
        );
        // The property lookup ignores case; a missing property or an empty command leaves the list
        // empty, so an empty sequence is returned.
        var sqlCommand = FindPropertyByName(component, "SqlCommand")?.TextContents.Value.AsString();
        if (!string.IsNullOrEmpty(sqlCommand))
        {
            var variableReferences =
                SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(
                    sqlCommand,
                    availableVariables
                );
            // Unlike the conditional split and derived column extractors, no seen-names set is
            // used here, so each name the scan returns is added as its own reference.
            foreach (var variableName in variableReferences)
            {
                var referencedVariable = SafeResolveVariableReference(
                    variableName,
                    availableVariables,
                    scopeHierarchy,
                    componentName,
                    "SQL command"
                );
                references.Add(
                    new EtlVariableReference()
                    {
                        ReferencedVariable = referencedVariable,
                        IsInput = true,
                        IsOutput = false,
                        ReferenceContext = "SqlCommandExpression"
                    }
                );
            }
        }

        return references;
    }
}
