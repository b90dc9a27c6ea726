/*
 * Keeps PARSE_JSON under the same name but drops every named argument called wide_number_mode,
 * compared without regard to case. All other arguments keep their original order. If at least one
 * such argument was removed, the rebuilt call is flagged once with an issue saying that the mode
 * was dropped.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQParseJsonReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
    private const string WideNumberMode = "WIDE_NUMBER_MODE";

    protected override object[] GetSelectionKeys()
    {
        return new object[]
        {
            "PARSE_JSON"
        };
    }

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // The name is compared without quotes and without regard to case, so a quoted or
        // lower-case parse_json also matches.
        return FunctionArgumentUtils.GetFunctionName(node, NameFormat.SimpleQualified)
            .RemoveMultipleQuotes()
            .Equals("PARSE_JSON", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        var observableArgs = new List<SqlArgumentBase>();
        var hasWideNumberMode = false;

        foreach (var argument in node.ArgumentList.Arguments)
        {
            if (IsWideNumberModeArg(argument))
            {
                hasWideNumberMode = true;
                // The argument is skipped, not copied. For example, PARSE_JSON(j,
                // wide_number_mode=>'round') becomes PARSE_JSON(j).
                continue;
            }

            observableArgs.Add(argument);
        }

        var n = node.Copy(Sql.SingleNameExpr("PARSE_JSON"), Sql.ArgumentList(observableArgs), ctx);

        if (hasWideNumberMode)
        {
            EwiProcessor.AddEwiDecoration(n, ctx, IssueName.ParseJsonWideNumberModeRemoved);
        }

        return n;
    }

    private static bool IsWideNumberModeArg(SqlArgumentBase arg)
    {
        // Only named arguments can match, so a positional string 'wide_number_mode' is kept.
        return arg is SqlNamedArgument namedArg &&
               namedArg.ParameterName.GetName(NameFormat.Simple)
                   .Equals(WideNumberMode, StringComparison.OrdinalIgnoreCase);
    }
}
