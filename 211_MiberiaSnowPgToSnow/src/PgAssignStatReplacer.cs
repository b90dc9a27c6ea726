/*
 * Rewrites PL assignments to use the ColonAssign operator. When the context names an elided
 * write-only OUT parameter and this is the terminal assignment to it within the nearest enclosing
 * compound statement, the assigned value becomes a return statement. In every other case the
 * copied assignment is returned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAssignStatReplacer : SingleReplaceAstDelegate<PgAssignStat, ISqlStatement, PgToSnowContext>
    {
        protected override ISqlStatement NewNode(PgAssignStat node, PgToSnowContext ctx)
        {
            PgAssignStat newAssignStat = node.Copy(null, Sql.AssignOperator(AssignOperators.ColonAssign), null, ctx);
            string paramName = ctx.ElidedWriteOnlyOutParameter;
            if (string.IsNullOrEmpty(paramName))
                return newAssignStat;

            // The nearest SqlCompoundStat ancestor is the body that is searched for the terminal
            // assignment.
            SqlCompoundStat body = ctx.GetParents().FirstOfType<SqlCompoundStat>(ctx);
            if (!PgWriteOnlyOutResult.IsTerminalAssignment(node, paramName, body))
                return newAssignStat;

            // Falls back to the rewritten copy when the original yields no value. If both give
            // null, the plain assignment is kept.
            SqlExpr returnedValue = PgWriteOnlyOutResult.ReturnedValue(node) ?? PgWriteOnlyOutResult.ReturnedValue(newAssignStat);
            if (returnedValue is null)
                return newAssignStat;

            return Sql.ReturnStatement(returnedValue);
        }
    }
}
