using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker
{
/// <summary>
/// Generates the CTE body for a <see cref="MacroCallForDbt"/>: a <c>SELECT 1</c>
/// statement that carries the rendered macro-call Jinja, collapsed to a single
/// line, in a leading line comment marked <c>__MACRO_CTE_JINJA__</c>.
/// </summary>
internal sealed class MacroCallCteBodyGenerator : ICteBodyGenerator
{
    private static readonly Regex MultipleSpacesRegex = new Regex(@"\s+", RegexOptions.Compiled);

    public bool CanGenerate(ITranslationResult artifact) => artifact is MacroCallForDbt;

    public ISqlDml GenerateBody(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        if (artifact is not MacroCallForDbt macroCall)
            throw new System.ArgumentException("Expected MacroCallForDbt", nameof(artifact));

        return GenerateMacroCallCteBody(macroCall, formattedToOriginal);
    }

    /// <summary>
    /// Renders the macro-call Jinja with each inbound source pointed at its
    /// original CTE name (quoted) when known, or at the binding's model
    /// reference otherwise, and attaches it as a line comment to <c>SELECT 1</c>.
    /// </summary>
    private static ISqlDml GenerateMacroCallCteBody(
        MacroCallForDbt macroCall,
        IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        // Generate the macro call Jinja with inbound source rewriting.
        string macroCallInner;
        // With no bindings, an empty map is still passed, so the macro call is rendered rather
        // than skipped.
        if (macroCall.InboundSources == null || macroCall.InboundSources.Count == 0)
        {
            // No inbound sources: render the call without bindings
            macroCallInner = MacroCallModelFactory.GenerateMacroCallJinja(
                macroCall.QualifiedMacroName,
                new Dictionary<string, (string SourceCteRef, Dictionary<string, string> ColumnMappings, List<CarryColumnMapping> CarryColumns)>());
        }
        else
        {
            // Rewrite each binding's source transformation name from formatted → original CTE name
            var rewrittenSources = new Dictionary<string, (string SourceCteRef, Dictionary<string, string> ColumnMappings, List<CarryColumnMapping> CarryColumns)>();
            foreach (var (argKey, binding) in macroCall.InboundSources)
            {
                string sourceCteRef;
                // An exact key hit means the binding still names a formatted step, so it is
                // swapped for the original CTE name and quoted as a string literal for the macro.
                if (formattedToOriginal.ContainsKey(binding.SourceTransformationName))
                {
                    var originalName = formattedToOriginal[binding.SourceTransformationName];
                    sourceCteRef = $"'{originalName}'";
                }
                else if (formattedToOriginal.Values.Contains(binding.SourceTransformationName, System.StringComparer.OrdinalIgnoreCase))
                {
                    sourceCteRef = $"'{binding.SourceTransformationName}'";
                }
                else
                {
                    // The source is not a CTE in this model, so the binding's model reference is
                    // passed through unquoted.
                    rewrittenSources[argKey] = (binding.SourceModelReference, binding.ColumnMappings, binding.CarryColumns);
                    continue;
                }

                rewrittenSources[argKey] = (sourceCteRef, binding.ColumnMappings, binding.CarryColumns);
            }

            macroCallInner = MacroCallModelFactory.GenerateMacroCallJinja(macroCall.QualifiedMacroName, rewrittenSources);
        }

        // Collapse newlines/whitespace, since an embedded newline would end the
        // line comment that carries the Jinja.
        var singleLineJinja = macroCallInner.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
        // Tabs and runs of spaces left after the newline swap are squeezed to one space, so the
        // comment stays compact.
        singleLineJinja = MultipleSpacesRegex.Replace(singleLineJinja, " ");
        // Remove internal curly-brace padding
        singleLineJinja = Regex.Replace(singleLineJinja, @"(?<![{])\{\s+", "{");
        singleLineJinja = Regex.Replace(singleLineJinja, @"\s+\}(?![}])", "}");

        // Embed the expression inside a line comment
        var commentText = $" __MACRO_CTE_JINJA__ {singleLineJinja}";
        // The marker prefix lets later processing find this comment and pull the Jinja out of it.
        var commentNode = LineCommentExt.LineComment(SqlEmit.Instance, commentText);

        // Select the literal constant 1; the macro call travels in the comment.
        var selectBody = SqlEmit.Instance.SelectBody(
            null,
            new SqlExpr[]
            {
                SqlEmit.Instance.LiteralExpr(
                    SqlEmitExt.Literal(SqlEmit.Instance, "1", LiteralKind.Number))
            },
            System.Array.Empty<SqlSelectBodyClause>());

        // Wrap the body in a SELECT statement and attach the comment to it.
        return SqlEmit.Instance.Select(selectBody)
            .ApplyToComments(c => c.Add(commentNode));
    }
}
}
