/*
 * Rewrites placeholder function calls inside a SQL AST into raw Jinja text for dbt models.
 * TryLower first checks whether any recognized placeholder name appears. If none does, it returns
 * the root unchanged. Otherwise a ReplaceSearcher visits common table expressions, table-function
 * factors and function expressions. Each handler returns either the original node or a replacement
 * built through SqlEmit that carries the Jinja text as a raw identifier or as a comment. Every
 * rewrite is gated on argument extraction: a non-literal argument empties the list, so the call
 * stays as written.
 */
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Lowers AST-backed structural placeholders into Jinja fragments.
/// </summary>
public static class DbtStructuralPlaceholderLowerer
{
    /// <summary>
    /// Shared emitter that builds every replacement node below.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string RefFunctionName = "ref";
    private const string SourceFunctionName = "source";
    /// <summary>
    /// Names of the placeholder calls this class recognizes; __dbt_var__ and __dbt_quoted_var__ are
    /// matched as inline literals instead of constants.
    /// </summary>
    private const string InboundSourceRefFunctionName = "__inbound_source_ref__";
    private const string InboundSourceColumnFunctionName = "__inbound_source_column__";
    private const string CarryColumnsFromSourceFunctionName = "__carry_columns_from_source__";
    private const string CarryColumnsPassthroughFunctionName = "__carry_columns_passthrough__";

    public static bool TryLower(ICompound root, out ICompound lowered)
    {
        ArgumentNullException.ThrowIfNull(root);

        // Fast path: a tree with no recognized call is handed back as is, and the searcher never
        // runs.
        if (!ContainsStructuralPlaceholder(root))
        {
            lowered = root;
            return true;
        }

        // Each of the three specs handles one node type; returning the node it was given means no
        // change.
        var searcher = new ReplaceSearcher();
        searcher.Spec =
            RSpec<ReplaceState>.New((SqlCommonTableExpression cte) => LowerCommonTableExpression(cte)) |
            RSpec<ReplaceState>.New((SqlTableFunctionFactor factor) => LowerTableFactor(factor)) |
            RSpec<ReplaceState>.New((SqlFunctionExpr function) => LowerExpression(function));

        // Execute takes the tree by ref, so even the root node can come back as a different
        // object.
        var ast = root as Zenletia.Common.AST.IAst;
        try
        {
            searcher.Execute(ref ast, Zenletia.Common.Visitor.Traversal.Children);
            lowered = (ICompound)ast!;
            return true;
        }
        catch (NullReferenceException)
        {
            // If traversal throws NullReferenceException, the caller gets the untouched root and
            // false.
            lowered = root;
            return false;
        }
    }

    /// <summary>
    /// Only simple names count; a qualified call name yields null from GetFunctionName and never
    /// matches.
    /// </summary>
    private static bool ContainsStructuralPlaceholder(ICompound root) =>
        root
            .DescendentCompounds()
            .OfType<SqlFunctionExpr>()
            .Select(GetFunctionName)
            .Any(functionName => functionName is RefFunctionName or
                SourceFunctionName or
                InboundSourceRefFunctionName or
                InboundSourceColumnFunctionName or
                CarryColumnsFromSourceFunctionName or
                CarryColumnsPassthroughFunctionName or
                "__dbt_var__" or
                "__dbt_quoted_var__");

    /// <summary>
    /// For inputs ["A","B"] the result is a leading newline and then one for/endfor block per
    /// input, with a newline between blocks but none after the last.
    /// </summary>
    internal static string GenerateCarryColumnsFromSourceJinja(IReadOnlyList<string> inputs)
    {
        // With no inputs the result is empty text.
        if (inputs.Count == 0)
        {
            return string.Empty;
        }

        var builder = new StringBuilder();
        builder.AppendLine();
        for (int i = 0; i < inputs.Count; i++)
        {
            var inputName = inputs[i];
            // Doubled braces in the interpolated string emit literal Jinja braces; the .get
            // defaults make a missing input or missing carry_columns loop zero times.
            builder.AppendLine($"{{% for carry_col in inbound_sources.get({Quote(inputName)}, {{}}).get('carry_columns', []) %}}");
            // Each carry_col is a pair, emitted as source_ref.carry_col[0] AS carry_col[1] with a
            // trailing comma.
            builder.AppendLine($"      {{{{ inbound_sources[{Quote(inputName)}]['source_ref'] }}}}.{{{{ carry_col[0] }}}} AS {{{{ carry_col[1] }}}} ,");
            builder.Append("{% endfor %}");
            if (i != inputs.Count - 1)
            {
                builder.AppendLine();
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Same block layout as above, but each row emits only carry_col[1], without the source_ref
    /// prefix or an AS clause.
    /// </summary>
    internal static string GenerateCarryColumnsPassthroughJinja(IReadOnlyList<string> inputs)
    {
        if (inputs.Count == 0)
        {
            return string.Empty;
        }

        var builder = new StringBuilder();
        builder.AppendLine();
        for (int i = 0; i < inputs.Count; i++)
        {
            var inputName = inputs[i];
            builder.AppendLine($"{{% for carry_col in inbound_sources.get({Quote(inputName)}, {{}}).get('carry_columns', []) %}}");
            builder.AppendLine("      {{ carry_col[1] }} ,");
            builder.Append("{% endfor %}");
            if (i != inputs.Count - 1)
            {
                builder.AppendLine();
            }
        }

        return builder.ToString();
    }

    private static SqlTableFactor LowerTableFactor(SqlTableFunctionFactor factor)
    {
        // Only the first table argument is inspected, and the factor is kept unless that argument
        // is a function call.
        var function = factor.TableArguments?.Expr?.FirstOrDefault() as SqlFunctionExpr;
        if (function is null)
        {
            return factor;
        }

        var functionName = GetFunctionName(function);
        var literalArguments = GetLiteralArguments(function);
        var jinjaArguments = GetJinjaArguments(function);
        // Examples: ref with literal orders gives {{ ref('orders') }}; source with 'raw' and
        // __dbt_var__('tbl') gives {{ source('raw', var('tbl')) }}; any other shape keeps the
        // factor.
        var replacement = functionName switch
        {
            RefFunctionName when literalArguments is { Count: 1 } => $"{{{{ ref({Quote(literalArguments[0])}) }}}}",
            SourceFunctionName when jinjaArguments.Count > 0 => $"{{{{ source({string.Join(", ", jinjaArguments)}) }}}}",
            InboundSourceRefFunctionName when literalArguments is { Count: 1 } => $"{{{{ inbound_sources[\"{EscapeDoubleQuotes(literalArguments[0])}\"][\"source_ref\"] }}}}",
            _ => null
        };

        if (replacement is null)
        {
            return factor;
        }

        // The Jinja text goes into a simple name as a raw identifier, and the original factor's
        // Options are reused.
        var nameExpressions = Sql.SimpleName(Sql.IdentMultipleLinesRaw(replacement));
        return Sql.TableOrQueryFactor(nameExpressions, factor.Options);
    }

    private static SqlWithElement LowerCommonTableExpression(SqlCommonTableExpression cte)
    {
        // Matches only a SELECT with exactly one column and no body clauses, where that column is
        // a __dbt_var__ or __dbt_quoted_var__ call with one literal argument.
        if (cte.Query is not SqlSelect
            {
                SelectBody:
                {
                    Columns: { Count: 1 },
                    SelectBodyClauses.Count: 0
                } body
            } ||
            body.Columns.First is not SqlFunctionExpr { Name: SqlSingleNameExpr } function ||
            GetFunctionName(function) is not ("__dbt_var__" or "__dbt_quoted_var__") ||
            GetLiteralArguments(function) is not { Count: 1 } arguments)
        {
            return cte;
        }

        var varName = arguments[0];
        // Both variable placeholders lower to the same var('name') call here.
        var replacement = $"{{{{ var({Quote(varName)}) }}}}";

        var directExpressionComment = Sql.LineComment(
            $" __MACRO_CTE_JINJA__ __DIRECT_CTE_EXPRESSION__ {replacement}");

        var directSelect = Sql.Select(Sql.SelectBody(null, [Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Integer))]))
            .ApplyToComments(comments => comments.Add(directExpressionComment));

        return Sql.CommonTableExpression(
            cte.QueryName,
            directSelect);
    }

    private static SqlExpr LowerExpression(SqlFunctionExpr function)
    {
        var functionName = GetFunctionName(function);
        var literalArguments = GetLiteralArguments(function);
        // The inbound column form needs exactly two literals, a source name and a column name;
        // default('null', true) renders null when the column lookup is missing or empty. With no
        // literal inputs, the carry forms return empty text, and that empty text still replaces
        // the call.
        var replacement = functionName switch
        {
            InboundSourceColumnFunctionName when literalArguments is { Count: 2 } => $"{{{{ inbound_sources[\"{EscapeDoubleQuotes(literalArguments[0])}\"][\"source_ref\"] }}}}.{{{{ inbound_sources[\"{EscapeDoubleQuotes(literalArguments[0])}\"][\"columns\"][\"{EscapeDoubleQuotes(literalArguments[1])}\"] | default('null', true) }}}}",
            CarryColumnsFromSourceFunctionName => GenerateCarryColumnsFromSourceJinja(literalArguments),
            CarryColumnsPassthroughFunctionName => GenerateCarryColumnsPassthroughJinja(literalArguments),
            _ => null
        };

        return replacement is null ? function : Sql.SingleNameExpr(Sql.IdentMultipleLinesRaw(replacement));
    }

    /// <summary>
    /// Returns null whenever the call name is anything other than a single simple name.
    /// </summary>
    private static string? GetFunctionName(SqlFunctionExpr function) =>
        function.Name is SqlSingleNameExpr name ? name.Name.Text : null;

    /// <summary>
    /// All or nothing: one non-literal argument returns an empty list, which the callers' Count
    /// checks then reject.
    /// </summary>
    private static IReadOnlyList<string> GetLiteralArguments(SqlFunctionExpr function)
    {
        var arguments = new List<string>();
        foreach (var argument in function.ArgumentList.Arguments)
        {
            var expression = FunctionArgumentUtils.GetExpression(argument);
            if (expression is not SqlLiteralExpr { } literal || literal.GetLiteral() is not { } text)
            {
                return Array.Empty<string>();
            }

            arguments.Add(text);
        }

        return arguments;
    }

    /// <summary>
    /// Literals are quoted, and a var-like call with one literal becomes var('name'). Any other
    /// argument empties the list, so the source placeholder stays unrewritten.
    /// </summary>
    private static IReadOnlyList<string> GetJinjaArguments(SqlFunctionExpr function)
    {
        var arguments = new List<string>();
        foreach (var argument in function.ArgumentList.Arguments)
        {
            var expression = FunctionArgumentUtils.GetExpression(argument);
            if (expression is SqlLiteralExpr { } literal && literal.GetLiteral() is { } text)
            {
                arguments.Add(Quote(text));
                continue;
            }

            if (expression is SqlFunctionExpr { } functionArgument &&
                GetFunctionName(functionArgument) is "var" or "__dbt_var__" or "__dbt_quoted_var__" &&
                GetLiteralArguments(functionArgument) is { Count: 1 } nestedArguments)
            {
                arguments.Add($"var({Quote(nestedArguments[0])})");
                continue;
            }

            return Array.Empty<string>();
        }

        return arguments;
    }

    /// <summary>
    /// Backslash-escapes embedded backslashes and single quotes, so "o'k" becomes 'o\'k'.
    /// </summary>
    private static string Quote(string value) => $"'{value.Replace("\\", "\\\\", StringComparison.Ordinal).Replace("'", "\\'", StringComparison.Ordinal)}'";

    /// <summary>
    /// Escapes only double quotes, because these values are placed inside double-quoted Jinja
    /// subscripts.
    /// </summary>
    private static string EscapeDoubleQuotes(string value) => value.Replace("\"", "\\\"", StringComparison.Ordinal);
}
