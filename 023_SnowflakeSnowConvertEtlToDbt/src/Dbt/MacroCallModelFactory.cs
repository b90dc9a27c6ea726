using System.Text;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Factory for creating <see cref="DbtIntermediateModel"/> instances from a
/// <see cref="Snowflake.SnowConvert.EtlToDbt.DbtGeneration.MacroCallForDbt"/>.
/// When the macro call declares runtime parameters (inbound sources), the
/// generated SQL emits a structured Jinja map: each input becomes
/// <c>{ source_ref, columns, [carry_columns] }</c>. The macro body reads that
/// map and produces the unified projection.
/// </summary>
public static class MacroCallModelFactory
{
    private const string SourceRefKey = "source_ref";

    /// <summary>
    /// Creates a <see cref="DbtIntermediateModel"/> for a reusable macro call,
    /// with inbound sources wired as runtime arguments and the call's leading
    /// comments kept above it.
    /// </summary>
    public static DbtIntermediateModel CreateModel(MacroCallForDbt macroCall, IEtlIrToDbtContext context)
    {
        // Default body is a bare call with no arguments; the interpolated string doubles braces,
        // so "{{{{" renders as "{{".
        var sqlContent = $"{{{{ {macroCall.QualifiedMacroName}() }}}}";
        if (macroCall.InboundSources is { Count: > 0 })
        {
            sqlContent = GenerateMacroCallWithInboundSources(macroCall, context);
        }

        // Leading comments are attached by wrapping the Jinja text as a raw multi-line identifier,
        // so the printer emits the comments above the call without parsing the Jinja.
        if (macroCall.LeadingComments.Any())
        {
            var macroCallExpr = SqlEmit.Instance.SingleNameExpr(
                SqlEmit.Instance.IdentMultipleLinesRaw(sqlContent, default));
            sqlContent = DbtSqlFormatter.PrintAstFragment(
                macroCallExpr.ApplyToComments(comments => comments.Add(macroCall.LeadingComments)));
        }

        return new DbtIntermediateModel(
            macroCall.Transformation,
            context,
            macroCall.Metadata.Tags,
            sqlContent,
            macroCall.Metadata.PreHook,
            macroCall.Metadata.PostHook,
            macroCall.OverrideName,
            macroCall.Metadata.Materialization);
    }

    /// <summary>
    /// Generates the Jinja fragment for one macro call with all inbound
    /// sources wired as runtime arguments. Each input becomes a nested map
    /// <c>{ source_ref, columns, [carry_columns] }</c>; the macro body reads
    /// refs and projections from that map.
    /// </summary>
    /// <param name="qualifiedMacroName">
    /// Qualified Jinja macro identifier rendered after <c>{{ </c>, e.g.
    /// <c>dim_customer()</c>. Pass-through: this helper does not normalise the
    /// macro name.
    /// </param>
    /// <param name="inboundSources">
    /// Map keyed by the macro's declared input name with a tuple of
    /// (rendered value, column mappings, carry columns). The rendered value
    /// is emitted verbatim — callers that need <c>ref()</c> semantics pass
    /// the fully-formed expression.
    /// </param>
    /// <returns>
    /// <c>{{ macro_name() }}</c> when there are no inbound sources, or the
    /// multi-line nested Jinja map produced by <see cref="System.Text.StringBuilder"/>
    /// when there are.
    /// </returns>
    internal static string GenerateMacroCallJinja(
        string qualifiedMacroName,
        Dictionary<string, (string Value, Dictionary<string, string?> ColumnMappings, List<CarryColumnMapping>? CarryColumns)> inboundSources)
    {
        if (inboundSources.Count == 0)
        {
            return $"{{{{ {qualifiedMacroName}() }}}}";
        }

        var sb = new StringBuilder();
        // Output shape for one input "a" with column "x" mapped to "y": {{ m(inbound_sources = {
        // "a": { "source_ref": ref('s'), "columns": { "x": "y" } } }) }}.
        sb.AppendLine($"{{{{ {qualifiedMacroName}(inbound_sources = {{");

        var sourceEntries = inboundSources.Keys.ToList();
        for (var sourceIndex = 0; sourceIndex < sourceEntries.Count; sourceIndex++)
        {
            var inputName = sourceEntries[sourceIndex];
            var (sourceExpression, columnMappings, carryColumns) = inboundSources[inputName];
            // Input names are written without escaping, unlike column keys and values below.
            sb.AppendLine($"    \"{inputName}\": {{");

            // The source expression is written unquoted because it is already a Jinja expression
            // such as ref('...') or none.
            sb.AppendLine($"        \"{SourceRefKey}\": {sourceExpression},");

            sb.AppendLine("        \"columns\": {");
            var columnEntries = columnMappings.Keys.ToList();
            for (var columnIndex = 0; columnIndex < columnEntries.Count; columnIndex++)
            {
                var mappingKey = columnEntries[columnIndex];
                var mappingValue = columnMappings[mappingKey];
                // No trailing comma after the last entry; an empty mapping yields an empty columns
                // map.
                var comma = columnIndex < columnEntries.Count - 1 ? "," : string.Empty;
                var escapedKey = mappingKey.Replace("\"", "\\\"");
                // A null mapping renders as Jinja none, not as a quoted string.
                if (mappingValue is null)
                {
                    sb.AppendLine($"            \"{escapedKey}\": none{comma}");
                }
                else
                {
                    var escapedValue = mappingValue.Replace("\"", "\\\"");
                    sb.AppendLine($"            \"{escapedKey}\": \"{escapedValue}\"{comma}");
                }
            }
            sb.AppendLine("        }");

            if (carryColumns is { Count: > 0 })
            {
                // The comma after the columns map is written only when carry columns follow, on
                // its own line.
                sb.AppendLine(",");
                sb.AppendLine("        \"carry_columns\": [");
                for (var carryIndex = 0; carryIndex < carryColumns.Count; carryIndex++)
                {
                    var carry = carryColumns[carryIndex];
                    var comma = carryIndex < carryColumns.Count - 1 ? "," : string.Empty;
                    var escapedSource = carry.SourceColumnName.Replace("\"", "\\\"");
                    var escapedAlias = carry.AliasName.Replace("\"", "\\\"");
                    // Each carry column renders as a two-element [source, alias] list.
                    sb.AppendLine($"            [\"{escapedSource}\", \"{escapedAlias}\"]{comma}");
                }
                sb.AppendLine("        ]");
            }

            // Only the last input omits its trailing comma.
            var sourceComma = sourceIndex < sourceEntries.Count - 1 ? "," : string.Empty;
            sb.AppendLine($"    }}{sourceComma}");
        }

        sb.Append("}) }}");
        return sb.ToString();
    }

    /// <summary>
    /// Resolves each input's source transformation, builds the ref expression,
    /// and delegates the final rendering to <see cref="GenerateMacroCallJinja"/>.
    /// </summary>
    private static string GenerateMacroCallWithInboundSources(MacroCallForDbt macroCall, IEtlIrToDbtContext context)
    {
        // Keys follow InboundSources enumeration order, and that order decides the emitted order
        // of inputs.
        var sources = new Dictionary<string, (string Value, Dictionary<string, string?> ColumnMappings, List<CarryColumnMapping>? CarryColumns)>();

        foreach (var (inputName, sourceBinding) in macroCall.InboundSources)
        {
            // Resolve each input's source transformation name to its declared
            // dbt model name. Fall back to the 'none' sentinel when no model
            // name is available.
            var sourceNode = context.GetNodeByName(sourceBinding.SourceTransformationName);
            string sourceExpression;
            if (sourceNode is not null)
            {
                // A single quote in the model name is escaped because the name sits inside a
                // single-quoted ref() argument.
                var sourceModelName = context.GetFormattedSourceModelName(sourceNode.Element, macroCall.Transformation);
                if (string.IsNullOrEmpty(sourceModelName))
                {
                    // An empty resolved model name yields the none sentinel rather than ref('').
                    sourceExpression = "none";
                }
                else
                {
                    var escapedSourceModelName = sourceModelName.Replace("'", "\\'");
                    sourceExpression = $"ref('{escapedSourceModelName}')";
                }
            }
            else
            {
                // No DAG node found — emit the raw transformation name when one
                // was recorded, otherwise the 'none' sentinel.
                sourceExpression = string.IsNullOrEmpty(sourceBinding.SourceTransformationName)
                    ? "none"
                    : sourceBinding.SourceTransformationName;
            }

            sources[inputName] = (
                Value: sourceExpression,
                ColumnMappings: sourceBinding.ColumnMappings,
                CarryColumns: sourceBinding.CarryColumns);
        }

        return GenerateMacroCallJinja(macroCall.QualifiedMacroName, sources);
    }
}
