/*
 * Marks each GRANT statement found outside a procedure as a top-level code unit of the current
 * item during preprocessing, and leaves grants inside procedures unmarked.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlGrantStatementPreprocess
    : BaseSearchAstDelegate<SqlGrantStatement, TSqlPreProcessContext>
{
    protected override void Visit(SqlGrantStatement node, TSqlPreProcessContext ctx)
    {
        if (!ctx.IsInsideProcedure)
        {
            node.SetIsTopLevelCodeUnit(ctx.ItemInstance);
        }
    }
}
