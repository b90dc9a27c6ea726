/*
 * Rewrites an NVP function call into a call to PUBLIC.NVP_UDF and registers NVP_UDF with the
 * context's UDF manager. The arguments are normalised so the name and value delimiters sit at
 * indexes 2 and 3 and an occurrence count comes last. A warning is attached when either delimiter
 * is not a literal.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNameValuePairReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string NameValuePairUdf = "NVP_UDF";
    private const string NameValuePairUdfWithSchema = "PUBLIC.NVP_UDF";
    /// <summary>
    /// These are positions in the list returned by ReplaceNameValuePairArguments, not in the source
    /// call.
    /// </summary>
    private const int IndexNameDelimiter = 2;
    private const int IndexValueDelimiter = 3;

    protected override object SelectionKey => "NVP";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // Extracts the arguments from the input node, adjusting defaults if necessary.
        var args = ReplaceNameValuePairArguments(node);
        ctx.UdfManager?.AddUDF(NameValuePairUdf, ctx);

        var nvpSqlFunctionNode = node.Copy(Sql.SingleNameExpr(NameValuePairUdfWithSchema), Sql.ArgumentList(args));

        // Adds a warning when the delimiter arguments are not literal/constant values.
        if (FunctionArgumentUtils.GetExpression(args[IndexNameDelimiter]) is not SqlLiteralExpr
            || FunctionArgumentUtils.GetExpression(args[IndexValueDelimiter]) is not SqlLiteralExpr)
        {
            EwiProcessor.AddEwiDecoration(
                nvpSqlFunctionNode,
                ctx,
                IssueName.NvpNonLiteralArguments,
                CommentPos.Before);
        }

        return nvpSqlFunctionNode;
    }

    private static List<SqlArgumentBase> ReplaceNameValuePairArguments(SqlFunctionExpr node)
    {
        var args = node.ArgumentList.Arguments.ToList();

        var delimiter = node.ArgumentList.Arguments.Last;
        var maxOccurrences = Sql.Argument(Sql.SingleNameExpr("1"));

        // With 3 or 5 arguments the last one is taken as the occurrence count and moved to the
        // end; e.g. (s, n, 2) becomes (s, n), then (s, n, '&', '=', 2).
        if (args.Count.Equals(3) || args.Count.Equals(5))
        {
            args.Remove(delimiter);
            maxOccurrences = delimiter as SqlArgument;
        }

        // Delimiters are defaulted only when fewer than three arguments remain; e.g. (s, n, ';',
        // ':') keeps its own delimiters and only gets 1 appended.
        if (args.Count < 3)
        {
            args.Add(Sql.Argument(Sql.LiteralExpr("&")));
            args.Add(Sql.Argument(Sql.LiteralExpr("=")));
        }

        args.Add(maxOccurrences);
        return args;
    }
}
