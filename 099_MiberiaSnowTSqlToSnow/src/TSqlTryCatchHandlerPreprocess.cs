/*
 * Pushes the CATCH statements of each TRY/CATCH onto ctx.TryCatchCatchBodies while that statement
 * is walked and pops them on exit, which gives TSqlTryCatchCatchBodyScopePreprocess the innermost
 * handler's statements. It applies only when migrating to SnowScript and when the CATCH block has
 * statements.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using T_Ast = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlTryCatchHandlerPreprocess : BaseSearchAstDelegate<T_Ast.TSqlTryCatchStatement, TSqlPreProcessContext>
    {
        protected override bool IsApplicable(T_Ast.TSqlTryCatchStatement node, TSqlPreProcessContext ctx)
        {
            return ctx.ShouldMigrateToSnowScript
                && node.CatchStatement.Any();
        }

        protected override void EnterNodeLogic(T_Ast.TSqlTryCatchStatement node, TSqlPreProcessContext ctx)
        {
            // Reference equality makes only these statement instances match, not equal-looking
            // statements elsewhere.
            ctx.TryCatchCatchBodies.Push(
                new HashSet<ISqlStatement>(node.CatchStatement, ReferenceEqualityComparer.Instance));
        }

        protected override void ExitNode(T_Ast.TSqlTryCatchStatement node, TSqlPreProcessContext ctx)
        {
            // The same test guards the pop, so an empty CATCH, which pushed nothing, pops nothing.
            if (!IsApplicable(node, ctx))
            {
                return;
            }

            ctx.TryCatchCatchBodies.Pop();
        }
    }
}
