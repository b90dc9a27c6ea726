/*
 * Makes null placement explicit on ORDER BY keys that have an ASC or DESC direction but no NULLS
 * clause. DESC becomes DESC NULLS LAST, and any other direction text becomes ASC NULLS FIRST. The
 * direction text is lowercased before comparison, so desc, Desc and DESC are all treated the same.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdOrderDirectionReplacer : TdSingleReplaceAstDelegate<SqlOrderDirection, SqlOrderDirection, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlOrderDirection node, T12ToSnowReplacerContext context) =>
        node.Direc.HasValue && !node.NullsDirec.HasValue && node.Direc.Value is SqlAscDescDirection;

    protected override SqlOrderDirection NewNode(SqlOrderDirection node, T12ToSnowReplacerContext ctx) =>
        ((SqlAscDescDirection)node.Direc!.Value).Direction.Text.ToLower() == "desc"
            ? Sql.OrderDirection(node.Expr, Sql.AscDescDirection(Direction.Desc), Sql.NullsFirstLast(NullDirection.Last))
            : Sql.OrderDirection(node.Expr, Sql.AscDescDirection(Direction.Asc), Sql.NullsFirstLast(NullDirection.First));
}
