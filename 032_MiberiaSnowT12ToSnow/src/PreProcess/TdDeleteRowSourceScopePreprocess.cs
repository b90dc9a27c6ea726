/*
 * Applies only to a DELETE that has a WHERE clause. It collects row-source table names from the
 * target table and the FROM clause, then marks the column-reference positions in the WHERE
 * condition that belong to those sources.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdDeleteRowSourceScopePreProcess : BaseSearchAstDelegate<SqlDelete, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlDelete node, T12PreProcessContext ctx)
    {
        return node.Where.HasValue;
    }

    protected override void EnterNodeLogic(SqlDelete node, T12PreProcessContext ctx)
    {
        // The target table and the FROM clause are the row sources of the WHERE condition.
        var rowSourceTables = TdSqlNameResolution.CollectRowSourceTableNames(node.GetTableName() as Compound, node.GetFromClause());
        TdSqlNameResolution.MarkRowSourceColumnReferencePositions(node.Where.Value?.Condition, rowSourceTables, ctx.ItemInstance);
        // The base logic still runs after the marking.
        base.EnterNodeLogic(node, ctx);
    }
}
