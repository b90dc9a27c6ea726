using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Detects Oracle autonomous transaction scopes so scaffolding difference detectors do not
/// double count an original procedure body and its generated Snowflake AUTOCOMMIT wrapper body.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraAutonomousTransactionPreProcess : Common.BaseSearchAstDelegate<Compound, OraPreprocessContext>
{
    protected override void BeforeChildren(Compound node, OraPreprocessContext ctx)
    {
        if (!ctx.ShouldMigrateToSnowScript)
        {
            return;
        }

        var routineBody = GetRoutineBody(node, ctx);
        if (routineBody != null)
        {
            ctx.AutonomousTransactionScopes.Push(
                new OraAutonomousTransactionScopeState(node, routineBody));
        }
    }

    protected override void Visit(Compound node, OraPreprocessContext ctx)
    {
        if (!ctx.ShouldMigrateToSnowScript || !ctx.AutonomousTransactionScopes.Any())
        {
            return;
        }

        // Peek gives the innermost scope, so a COMMIT inside a nested procedure counts there and
        // not toward the enclosing one.
        var currentScope = ctx.AutonomousTransactionScopes.Peek();

        if (node is OraPlPragmaAutonomousTransaction)
        {
            currentScope.HasAutonomousTransactionPragma = true;
        }

        if (node is OraCommit or SqlRollback)
        {
            currentScope.TransactionCloseCount++;
        }
    }

    protected override void AfterChildren(Compound node, OraPreprocessContext ctx)
    {
        if (!ctx.ShouldMigrateToSnowScript || !ctx.AutonomousTransactionScopes.Any())
        {
            return;
        }

        var currentScope = ctx.AutonomousTransactionScopes.Peek();
        // Only the node that opened the scope closes it; other compounds pass through.
        if (!ReferenceEquals(currentScope.Scope, node))
        {
            return;
        }

        ctx.AutonomousTransactionScopes.Pop();

        if (currentScope.HasAutonomousTransactionPragma &&
            currentScope.TransactionCloseCount > 0)
        {
            currentScope.Scope.SetIsPairableAutonomousTransaction(ctx.ItemInstance);
            currentScope.Body.SetIsPairableAutonomousTransaction(ctx.ItemInstance);
        }
    }

    private static OraPlBody? GetRoutineBody(Compound node, OraPreprocessContext ctx)
    {
        if (node is OraPlProcedureDeclareSectionBody procedureBody)
        {
            return procedureBody.Body;
        }

        // A plain block opens a scope only at the outermost level. Inside an open scope, its
        // statements count toward that scope.
        if (node is OraPlSqlBlock plSqlBlock &&
            !ctx.AutonomousTransactionScopes.Any())
        {
            return plSqlBlock.Body;
        }

        return null;
    }
}
