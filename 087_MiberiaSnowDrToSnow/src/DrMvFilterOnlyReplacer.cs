using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Rewrites Druid's MV_FILTER_ONLY(mvExpr, values) as Snowflake's
///   ARRAY_INTERSECTION(mvExpr, values), keeping the original arguments, and
///   attaches an EWI marker because the order of the resulting elements may
///   differ from Druid's.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrMvFilterOnlyReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object SelectionKey => "MV_FILTER_ONLY";

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // Passing null for the argument list keeps the original arguments in their order.
        var replacement = node.Copy(Sql.SingleNameExpr("ARRAY_INTERSECTION"), null, ctx);
        // Element order of the intersection may differ, so every rewritten call is marked.
        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.implicit_sorting,
            CommentPos.Right);

        return replacement;
    }
}
