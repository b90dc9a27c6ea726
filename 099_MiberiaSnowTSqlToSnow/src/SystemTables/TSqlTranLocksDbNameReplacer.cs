/*
 * Replaces DB_NAME calls that an earlier pass decorated as tranLocks lock-database references with
 * an identifier from TSqlTranLocksSupport, for both TSql->Snow and Sy->Snow. IsApplicable checks
 * only for the decoration, and NewNode reads the qualifier stored with it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Replaces <c>DB_NAME(&lt;tranLocks_surrogate&gt;.database_id)</c> in rewritten
/// <c>tranLocks(&lt;dbId&gt;)</c> predicates with a database-name identifier already
/// normalized for Snowflake semantics.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTranLocksDbNameReplacer :
    TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Higher;

    protected override object SelectionKey => "DB_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return node.TryGetTranLocksLockDatabase(ctx.ItemInstance, out _);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The result is ignored because IsApplicable already found the decoration; a qualifier
        // marked as null arrives here as an empty string.
        node.TryGetTranLocksLockDatabase(ctx.ItemInstance, out var columnQualifier);
        return TSqlTranLocksSupport.BuildLockDatabaseIdentifier(columnQualifier);
    }
}
