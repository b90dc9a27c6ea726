/*
 * Records on the shared Snow context what a procedure's EXECUTE AS option says, so that later
 * steps can read the flags.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlExecuteOptionReplacer : TSqlSingleReplaceAstDelegate<TSqlExecuteOption, TSqlExecuteOption, TSqlToSnowContext>
{
    protected override void EnterNode(TSqlExecuteOption node, TSqlToSnowContext ctx)
    {
        // This is set before the name check, so a clause that is not recognized still counts as
        // present.
        ctx.ProcedureHasExecuteAsClause = true;

        // Only a clause naming a single execution context is recognized.
        if (node.Clause is not TSqlSingleNameExpr single) return;

        var name = single.GetName(Miberia.AnsiSql.AST.NameFormat.AsRegularId);
        // Names are matched case-insensitively, so OWNER or caller also match; any other name sets
        // neither flag.
        if (name.Equals("Owner", StringComparison.OrdinalIgnoreCase))
            ctx.ProcedureExecutedAsOwner = true;
        else if (name.Equals("Caller", StringComparison.OrdinalIgnoreCase))
            ctx.ProcedureExecutedAsCaller = true;
    }
}
