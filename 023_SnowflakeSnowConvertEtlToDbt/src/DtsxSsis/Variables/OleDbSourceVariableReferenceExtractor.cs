using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Extracts variables from Microsoft.OLEDBSource components
/// </summary>
[Export(typeof(IEtlVariableReferenceExtractor))]
public class OleDbSourceVariableReferenceExtractor : BaseDtsxVariableReferenceExtractor
{
    /// <summary>
    /// Represents Microsoft OLE DB Source components and subclasses
    /// </summary>
    private const string OleDbSourceComponentClassId = "Microsoft.OLEDBSource";

    /// <summary>
    /// SQL command variable indicator for parameterized queries
    /// </summary>
    private const string SqlCommandVariableIndicator = "?";

    /// <summary>
    /// Property name for parameter to variable mappings
    /// </summary>
    private const string ParameterMappingPropertyName = "ParameterMapping";

    /// <summary>
    /// Regex pattern to extract parameter name (group 1) and variable GUID (group 2) from
    /// ParameterMapping entries like: "Parameter0:Input",{GUID} or "Parameter0","{GUID}"
    /// </summary>
    private static readonly Regex ParameterMappingRegex = new(
        @"""(Parameter\d+)(?::\w+)?""\s*,\s*""?(\{[0-9A-Fa-f\-]+\})",
        RegexOptions.Compiled);

    /// <summary>
    /// Capture group index for the parameter name in context extraction regexes
    /// </summary>
    private const int ParameterNameGroupIndex = 1;

    /// <summary>
    /// Capture group index for the variable GUID in the ParameterMapping context regex
    /// </summary>
    private const int VariableGuidGroupIndex = 2;

    /// <summary>
    /// Created by MEF through this constructor.
    /// </summary>
    [ImportingConstructor]
    public OleDbSourceVariableReferenceExtractor(ILogger logger) : base(logger)
    {
    }

    /// <summary>
    /// Checks if the component is an OLE DB Source component
    /// </summary>
    public override bool IsApplicable(DtsxComponent component)
    {
        // Class ID matching is case-insensitive; a null or empty ID is never applicable.
        var componentClassId = component.ComponentClassID.Value.AsString();
        return !string.IsNullOrEmpty(componentClassId) &&
               componentClassId.Equals(OleDbSourceComponentClassId, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds all variable references in the OLE DB Source component
    /// </summary>
    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxComponent component,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName)
    {
        var references = new List<EtlVariableReference>();
        var componentName = component.RefId.Value?.Value.Text ?? "Unknown";
        // Like componentName above, a missing RefId falls back to an empty path.
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(component.RefId.Value?.Value.AsString() ?? string.Empty);

        // Find relevant properties that could contain variable references
        var sqlCommandProperty = FindPropertyByName(component, "SqlCommand");
        var sqlCommandVariableProperty = FindPropertyByName(component, "SqlCommandVariable");

        // An OpenRowset variable names the table or view to read, so it counts as an input and is
        // reported before the SQL command references.
        var openRowsetVariable = FindPropertyByName(component, "OpenRowsetVariable")?.TextContents.Value.AsString();
        if (!string.IsNullOrEmpty(openRowsetVariable))
        {
            var definition = SafeResolveVariableReference(openRowsetVariable, availableVariables,
                scopeHierarchy, componentName, "OpenRowset variable");
            references.Add(new EtlVariableReference
            {
                ReferencedVariable = definition,
                IsInput = true,
                ReferenceContext = "OpenRowsetVariable"
            });
        }

        // Process SQL command variable containing the table name and schema
        var sqlCommandVariable = sqlCommandVariableProperty?.TextContents.Value.AsString();
        // Reported even when SqlCommand is also set; both properties are handled independently.
        if (!string.IsNullOrEmpty(sqlCommandVariable))
        {
            var definition = SafeResolveVariableReference(sqlCommandVariable, availableVariables,
                scopeHierarchy, componentName, "SQL command variable");
            references.Add(new EtlVariableReference
            {
                ReferencedVariable = definition,
                IsInput = true,
                IsOutput = false,
                ReferenceContext = "SqlCommandVariable"
            });
        }

        // Process SQL command which contains the query
        var sqlCommand = sqlCommandProperty?.TextContents.Value.AsString();
        if (!string.IsNullOrEmpty(sqlCommand))
        {
            // References are appended to the shared list in place, after the OpenRowset and
            // SqlCommandVariable entries.
            ExtractVariablesFromSqlCommand(sqlCommand, component, componentName, availableVariables, references, scopeHierarchy);
        }

        return references;
    }

    /// <summary>
    /// Extracts variable references from a SQL command
    /// </summary>
    private void ExtractVariablesFromSqlCommand(
        string sqlCommand,
        DtsxComponent component,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<EtlVariableReference> references,
        List<string> scopeHierarchy)
    {
        // Repeats the caller's check so the method can be called on its own with empty text.
        if (string.IsNullOrEmpty(sqlCommand))
        {
            return;
        }

        // Handle parameterized queries (with ? parameters)
        if (sqlCommand.Contains(SqlCommandVariableIndicator))
        {
            // Any '?' in the text, including one inside a literal or comment, triggers the
            // ParameterMapping lookup.
            var parameterMapping = FindPropertyByName(component, ParameterMappingPropertyName)
                ?.TextContents.Value?.AsString();

            var parameterBindings = ExtractParameterBindings(parameterMapping, availableVariables, componentName);
            if (parameterBindings.Count > 0)
            {
                references.AddRange(parameterBindings);
            }
            else
            {
                // Add a reference with the variable name at least
                references.Add(new EtlVariableReference
                {
                    ReferencedVariable = new EtlVariableDefinition { Name = componentName },
                    IsInput = true,
                    IsOutput = false,
                    ReferenceContext = "SqlCommandExpression"
                });
            }
        }

        // Extract any direct variable references from the SQL command
        var sqlCommandVariablesNames = SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(
            sqlCommand, availableVariables);

        // Direct @[...] references are collected in addition to '?' parameters, so one query can
        // produce both kinds.
        foreach (var variableName in sqlCommandVariablesNames)
        {
            var referencedDef = SafeResolveVariableReference(variableName, availableVariables,
                scopeHierarchy, componentName, "SQL command");

            references.Add(new EtlVariableReference
            {
                ReferencedVariable = referencedDef,
                IsInput = true,
                IsOutput = false,
                ReferenceContext = "SqlCommandExpression"
            });
        }
    }

    /// <summary>
    /// Extracts parameter bindings from ParameterMapping XML.
    /// Matches parameter name and variable GUID explicitly to ensure correct ordering,
    /// as ParameterMapping SubComponent entries follow the structure:
    /// "ParameterN","{GUID}","1","0",""
    /// </summary>
    private List<EtlParameterBindingReference> ExtractParameterBindings(
        string? parameterMapping,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string componentName)
    {
        var bindings = new List<EtlParameterBindingReference>();

        // A missing or blank mapping returns an empty list, which makes the caller add the
        // placeholder reference.
        if (string.IsNullOrWhiteSpace(parameterMapping))
        {
            return bindings;
        }
        
        // Each entry pairs its own parameter name with its GUID, for example "Parameter1","{...}"
        // binds Parameter1, regardless of the order the entries appear in.
        foreach (Match m in ParameterMappingRegex.Matches(parameterMapping))
        {
            var parameterName = m.Groups[ParameterNameGroupIndex].Value;
            var variableGuid = m.Groups[VariableGuidGroupIndex].Value;

            // Variables are matched by GUID, not by name, case-insensitively; scope hierarchy is
            // not used here.
            var variable = availableVariables.FirstOrDefault(v =>
                string.Equals(v.Id, variableGuid, StringComparison.OrdinalIgnoreCase));

            if (variable is null)
            {
                // An unknown GUID is logged and skipped, so the remaining parameters still bind.
                Logger.LogWarning("Could not resolve ParameterMapping GUID {Guid} for {ParameterName} in {ComponentName}",
                    variableGuid, parameterName, componentName);
                continue;
            }

            bindings.Add(new EtlParameterBindingReference
            {
                ReferencedVariable = variable,
                ParameterName = parameterName,
                IsInput = true,
                IsOutput = false,
                ReferenceContext = "SqlCommandExpression"
            });
        }

        return bindings;
    }
}
