/*
 * Gives wrapped statements a semicolon terminator at the highest priority through
 * TSqlStatementTermination, for both TSql and Sy sources.
 */
namespace Miberia.Snow.TSqlToSnow;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// SnowScript statement terminator. A missing terminator is
/// corrected to <c>;</c>.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlToSSStatWithoutSemicolonReplacer : TSqlSingleReplaceAstDelegate<Transact.Sql.Ast.TSqlStat, Transact.Sql.Ast.TSqlStat, TSqlToSnowContext>
{
    /// <summary>
    /// Terminator fix must run before other replacers rewrite the tree.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(Transact.Sql.Ast.TSqlStat node, TSqlToSnowContext context)
    {
        // Covers unterminated statements during a Snow Script migration. GRANT, REVOKE and DENY
        // that already carry a semicolon are also passed on, whatever the migration flag, so
        // EnsureSemicolon sees them too.
        return
            (context.ShouldMigrateToSnowScript && !node.Semicolon.HasValue)
            || (node.Semicolon.HasValue && node.Stat is SqlGrantStatement or SqlRevokeStatement or Transact.Sql.Ast.TSqlDenyStatement);
    }

    protected override Transact.Sql.Ast.TSqlStat NewNode(Transact.Sql.Ast.TSqlStat node, TSqlToSnowContext ctx)
    {
        // TSqlStatementTermination decides the terminator, using the item instance.
        return TSqlStatementTermination.EnsureSemicolon(node, ctx.ItemInstance);
    }
}
