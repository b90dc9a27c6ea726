/*
 * Replaces an IF statement with its single THEN statement when the condition is the
 * recovery-status accessibility EXISTS check. IsUnwrappable sets the conditions: no ElseIf
 * entries, exactly one body statement that is a SqlStat, and a condition that
 * TSqlDatabaseRecoveryStatusCatalog accepts. ReplaceTopLevel then pulls out that statement and,
 * when it is a TSqlStat, rebuilds it through TSqlEmit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabaseRecoveryStatusIfExistsReplacer
    : TopLevelUnitReplaceAstDelegate<SqlBaseIf, SqlStat, TSqlToSnowContext>
{
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseRecoveryStatusIfExistsReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.UltraHigh;

    protected override bool IsApplicable(SqlBaseIf node, TSqlToSnowContext context)
    {
        // Checks the context's original IF when it holds one, and the current node otherwise.
        var originalNode = context.OriginalNode as SqlBaseIf ?? node;
        return IsUnwrappable(
            originalNode,
            context.SymbolResolver,
            systemCatalogMapper);
    }

    protected override bool ReplaceTopLevel(SqlBaseIf node, TSqlToSnowContext ctx, out SqlStat result)
    {
        // The result starts as the unchanged IF. If no THEN statement is found, the method still
        // returns true and the node stays as it was.
        result = node;
        if (TryGetThenStatement(node, out var thenStatement))
        {
            result = NormalizeTopLevelStatement(thenStatement);
        }

        return true;
    }

    public static bool IsUnwrappable(
        SqlBaseIf node,
        IAnsiSymbolResolver symbolResolver,
        ISystemCatalogMapper systemCatalogMapper)
    {
        return node.ElseIf.Count == 0
               && TryGetThenStatement(node, out _)
               && TSqlDatabaseRecoveryStatusCatalog.IsAccessibilityExistsPredicate(
                   node.ConditionalExpression,
                   symbolResolver,
                   systemCatalogMapper);
    }

    private static SqlStat NormalizeTopLevelStatement(SqlStat statement)
    {
        // Only a TSqlStat is rebuilt, around its inner Stat with the second argument false; every
        // other statement kind passes through as is.
        if (statement is not TSqlStat stat)
        {
            return statement;
        }

        return TSql.Stat(stat.Stat, false);
    }

    private static bool TryGetThenStatement(SqlBaseIf node, out SqlStat statement)
    {
        // The out parameter must be assigned on every path, so it is set to the IF itself; callers
        // ignore it when the method returns false.
        statement = node;
        // An IF with two body statements, or with a body that is not a SqlStat, returns false, and
        // IsUnwrappable then rejects the IF.
        if (node.Statements.Count != 1 || node.Statements[0] is not SqlStat thenStatement)
        {
            return false;
        }

        statement = thenStatement;
        return true;
    }
}
