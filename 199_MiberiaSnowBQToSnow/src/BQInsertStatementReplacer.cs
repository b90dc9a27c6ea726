/*
 * Sets the shared InsideArrayInsert flag while an INSERT's children are visited. The flag is true
 * when the INSERT has an INTO body that is decorated as inserting values into a table with an
 * array column. Other replacers read this flag, and the statement itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQInsertStatementReplacer : BQTopLevelQueryReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement>
{
    protected override void BeforeChildren(SqlInsertStatement node, BQToSnowContext ctx)
    {
        ctx.InsideArrayInsert = node.Body is SqlInsertIntoBody body
                                && BQDecorations.GetDecorationInsertValuesIntoTableWithArrayColumn(body, ctx.ItemInstance);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlInsertStatement node, BQToSnowContext ctx)
    {
        // The flag is cleared before base runs, so later statements don't see a stale value.
        ctx.InsideArrayInsert = false;
        base.AfterChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(SqlInsertStatement node, BQToSnowContext ctx,
        out SqlInsertStatement result)
    {
        result = node;
        return true;
    }
}
