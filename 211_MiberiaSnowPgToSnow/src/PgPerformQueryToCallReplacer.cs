/*
 * Turns a PERFORM of a user-defined procedure into a CALL statement. During the visit of the
 * node's children, a context flag marks that the call is already handled. This replacer is
 * exported only for Pg->Snow and GP->Snow.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgPerformQueryToCallReplacer : SingleReplaceAstDelegate<PgPerformQuery, ISqlStatement, PgToSnowContext>
    {
        /// <summary>
        /// Sets this replacer's priority to Medium.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override void BeforeChildren(PgPerformQuery node, PgToSnowContext ctx)
        {
            // The flag is raised before the children are visited and cleared after them, so it is
            // true only while nodes under this PERFORM are processed.
            ctx.IsHandledFunctionProcedureCall = true;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(PgPerformQuery node, PgToSnowContext ctx)
        {
            ctx.IsHandledFunctionProcedureCall = false;
            base.AfterChildren(node, ctx);
        }

        protected override bool IsApplicable(PgPerformQuery node, PgToSnowContext context)
        {
            // Only a function expression that the resolver finds as a user-defined procedure
            // qualifies. Functions and unresolved names stay PERFORM.
            return node.PerformValue.Value is SqlFunctionExpr { Name: ISqlName name }
                && context.SymbolResolver.GetSymbol<IProcedureSymbol>(name, true) is not null;
        }

        protected override ISqlStatement NewNode(PgPerformQuery node, PgToSnowContext ctx)
        {
            var sqlFunctionExpr = (SqlFunctionExpr)node.PerformValue.Value;
            // The CALL uses the fully qualified routine name and reuses the original argument
            // list. For example, PERFORM s.p(1) becomes CALL s.p(1).
            string qualifiedName = ((ISqlName)sqlFunctionExpr.Name).GetName(NameFormat.FullyQualified);
            return Sql.Call(Sql.RoutineInvocation(Sql.SimpleName(qualifiedName), sqlFunctionExpr.ArgumentList));
        }
    }
}
