/*
 * Registers under both export keys a delegate keyed on OBJECT_NAME. It passes each matched call to
 * the inherited Replace helper with PROC_NAME as the replacement name, returning that helper's
 * result and output expression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replace OBJECT_NAME with a bound PROC_NAME expression.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectNameFuntionReplacer : TSqlFunctionToBindedExprName
{
    private const string OBJECTNAME = "OBJECT_NAME";
    private const string PROCNAME = "PROC_NAME";

    protected override object SelectionKey => OBJECTNAME;

    protected override bool ReplaceNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx, out SqlExprName result)
    {
        return Replace(node, ctx, PROCNAME, out result);
    }
}
