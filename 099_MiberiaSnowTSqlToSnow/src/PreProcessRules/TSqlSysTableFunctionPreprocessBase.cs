/*
 * Base for rules that decorate each function call visited while the subclass reports, from its
 * context state, that traversal is inside a system-table query; subclasses choose both that test
 * and the decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public abstract class TSqlSysTableFunctionPreprocessBase : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        if (IsInsideSysTableQuery(ctx))
        {
            SetDecoration(node, ctx.ItemInstance);
        }
    }

    protected abstract bool IsInsideSysTableQuery(TSqlPreProcessContext ctx);
    protected abstract void SetDecoration(ICompound node, IDecorable instance);
}
