/*
 * Turns a two-argument BigQuery FORMAT call whose format is '%t' into Snowflake TO_CHAR of the
 * value alone, dropping the format string. Calls with any other format or argument count are not
 * rewritten here.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFormatReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    /// <summary>
    /// Holds the only format string accepted, compared after its surrounding quotes are stripped.
    /// </summary>
    private static readonly HashSet<string> SupportedFormats = ["%t"];

    protected override object SelectionKey => "FORMAT";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // Quotes are removed so that the literal '%t' compares equal to the set entry.
        var format = LiteralEmitterUtils.RemoveQuotes(node.ArgumentList.Arguments[0].GetValue());
        return node.ArgumentList.Arguments.Count == 2 && SupportedFormats.Contains(format);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // Only the second argument survives, so FORMAT('%t', x) becomes TO_CHAR(x).
        var newArguments = new List<SqlArgumentBase>
        {
            node.ArgumentList.Arguments[1]
        };

        var newArgumentList = Miberia.Snow.Common.BaseReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>.Sql.ArgumentList(newArguments);
        
        // The copy swaps in the TO_CHAR name and the one-argument list, tracked against the
        // context.
        return node.Copy(
            Miberia.Snow.Common.BaseReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>.Sql.SingleNameExpr("TO_CHAR"),
            newArgumentList,
            ctx
        );
    }
}
