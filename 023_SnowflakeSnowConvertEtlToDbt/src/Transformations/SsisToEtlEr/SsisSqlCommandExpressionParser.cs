/*
 * Turns an SSIS component's SqlCommand property expression into a SQL template with numbered
 * placeholders plus an ordered list of variable references, or returns null when it cannot.
 * TryParse first requires a stored expression for the component and a component whose AccessMode
 * is "2" and whose SqlCommand expression type is the evaluated kind. It then parses the expression
 * and walks the tree with TryAppend, which accepts only concatenation, parentheses, plain
 * double-quoted literals and variable accesses, optionally cast to DT_STR or DT_WSTR. Any other
 * node fails the whole walk, so a partial template is never returned.
 */
using System.Text;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public static class SsisSqlCommandExpressionParser
{
    private const string EvaluatedExpressionType = "Notify";

    public static SsisSqlCommandExpression? TryParse(
        DtsxComponent source,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyList<EtlVariableDefinition> definitions)
    {
        // For a component named Src the key is "[Src].[SqlCommand]"; a null name gives
        // "[].[SqlCommand]", which normally finds nothing.
        var propertyKey = $"[{source.Name.Value?.Value.AsString()}].[SqlCommand]";
        if (!propertyExpressions.TryGetValue(propertyKey, out var rawExpression)
            || !RunsEvaluatedSqlCommand(source))
            return null;

        SsisExprExpression expr;

        try
        {
            // Line endings become spaces so that a multi-line expression parses as one line; any
            // parser exception is swallowed and turns into a null result.
            expr = new SsisExprParser().ParseExpr(rawExpression.ReplaceLineEndings(" "), default);
        }
        catch (Exception)
        {
            return null;
        }

        var query = new StringBuilder();
        var variableKeys = new List<string>();

        // The builder and key list are shared across the whole recursive walk, so key i always
        // belongs to placeholder i.
        if (expr is null || !TryAppend(expr, query, variableKeys, definitions))
            return null;

        return new SsisSqlCommandExpression(propertyKey, query.ToString(), variableKeys);
    }

    private static readonly HashSet<string> StringCastTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "DT_STR",
        "DT_WSTR"
    };

    private static bool RunsEvaluatedSqlCommand(DtsxComponent source)
    {
        var accessMode = FindProperty(source, "AccessMode")?.TextContents.Value.AsString();
        var sqlCommand = FindProperty(source, "SqlCommand");
        return accessMode == "2" && sqlCommand?.ExpressionType.Value?.Value.AsString() == EvaluatedExpressionType;
    }

    private static DtsxProperty? FindProperty(DtsxComponent source, string name)
        => source.Properties.FirstOrDefault(p =>
            string.Equals(p.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase));

    private static bool TryAppend(
        SsisExprExpression expr,
        StringBuilder template,
        List<string> variableKeys,
        IReadOnlyList<EtlVariableDefinition> definitions)
    {
        // Left is appended before Right, which keeps the text order, and && stops at the first
        // failure; leftover text in the builder is harmless because the caller drops it on false.
        return expr switch
        {
            SsisExprPlus add
                => TryAppend(add.Left, template, variableKeys, definitions)
                   && TryAppend(add.Right, template, variableKeys, definitions),
            SsisExprNestedExpr nested
                => TryAppend(nested.Expr, template, variableKeys, definitions),
            SsisExprLiteralExpr literal => TryAppendLiteral(literal, template),
            SsisExprCast { Expr: SsisExprVariableAccess variable } cast
                when StringCastTypes.Contains(cast.TypeSection?.TypeName?.Text ?? string.Empty)
                => TryAppendVariable(variable, template, variableKeys, definitions),
            SsisExprVariableAccess variable
                => TryAppendVariable(variable, template, variableKeys, definitions),
            _ => false
        };
    }

    private static bool TryAppendLiteral(SsisExprLiteralExpr literal, StringBuilder template)
    {
        var rawLiteral = literal.GetRawLiteral();
        // Only double-quoted literals are accepted, and a backslash is rejected outright so that
        // escape sequences never reach the template undecoded.
        if (!rawLiteral.StartsWith('"') || rawLiteral.Contains('\\'))
            return false;

        template.Append(literal.GetUnquotedLiteral());
        return true;
    }

    private static bool TryAppendVariable(
        SsisExprVariableAccess variable,
        StringBuilder template,
        List<string> variableKeys,
        IReadOnlyList<EtlVariableDefinition> definitions)
    {
        var (variableNamespace, name) = SsisVariableReferenceUtils.ParseVariableReference(variable.Id.Text);
        // Synthetic definitions are skipped, and Take(2) is enough to tell a unique match from an
        // ambiguous one.
        var matching = definitions
            .Where(d => d is not EtlSyntheticVariableDefinition
                        && string.Equals(d.Namespace, variableNamespace, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))
            .Take(2)
            .ToList();
        // The match must be unique, and it must be either a system variable or have an expression;
        // otherwise the command is not converted.
        if (matching.Count != 1 || (!SsisSystemVariableMapper.IsSystemVariable(matching[0]) && !matching[0].HasExpression))
            return false;

        // The placeholder number is read before the key is added, so the first variable gets
        // SCPLACEHOLDER0VAR, the second SCPLACEHOLDER1VAR, and so on.
        template.Append(string.Format("SCPLACEHOLDER{0}VAR", variableKeys.Count));
        variableKeys.Add(matching[0].ConstantReference);
        return true;
    }
}
