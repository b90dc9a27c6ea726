/*
 * Runs on each T-SQL statement wrapper. Inserts, merges, bulk inserts and select-into statements
 * are flagged as identity-generating together with their enclosing statements. The insert target
 * table name, taken from a plain insert or resolved from dynamic SQL, is added to each enclosing
 * statement. Both decorations are skipped when TSqlIdentityColumnHelper finds no containing scope
 * in the context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Flags every statement that may generate identity values and records each insert-target
///     table name on every statement enclosing it.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlIdentityInsertTargetPreprocess : BaseSearchAstDelegate<TSqlStat, TSqlPreProcessContext>
{
    /// <summary>
    /// A statement can be flagged and also record a table name; a merge or bulk insert is flagged
    /// but records no name, since only inserts and dynamic SQL yield one here.
    /// </summary>
    protected override void Visit(TSqlStat node, TSqlPreProcessContext ctx)
    {
        if (GeneratesIdentity(node))
        {
            FlagIdentityGeneratingStatement(node, ctx);
        }

        string tableName = null;
        switch (node.Stat)
        {
            case SqlInsertStatement insert:
                tableName = TSqlIdentityColumnHelper.TryExtractTableName(insert);
                break;
            case ISqlDynamicSqlExecution execution:
                // Dynamic SQL: resolve the insert target when possible and record it on the statement.
                tableName = TSqlIdentityRetrievalHelper.TryResolveDynamicInsertTargetTable(execution);
                // The resolved name is stored on the dynamic statement itself as well as being
                // passed to its enclosing statements below.
                if (!string.IsNullOrEmpty(tableName))
                {
                    TSqlDecorations.SetResolvedDynamicInsertTableName(node, ctx.ItemInstance, tableName);
                }

                break;
        }

        if (string.IsNullOrEmpty(tableName))
        {
            return;
        }

        RecordOnEnclosingStatements(tableName, ctx);
    }

    private static bool GeneratesIdentity(TSqlStat node)
    {
        // A data insertion query only counts when TryGetIntoClause finds an INTO clause; a plain
        // SELECT returns false.
        return node.Stat switch
        {
            SqlInsertStatement => true,
            SqlMergeStatement => true,
            TSqlBulkInsert => true,
            ISqlDataInsertionQuery selectInto => selectInto.TryGetIntoClause(out _),
            _ => false
        };
    }

    private static void FlagIdentityGeneratingStatement(TSqlStat node, TSqlPreProcessContext ctx)
    {
        // Without a containing scope nothing is decorated, not even this statement.
        if (TSqlIdentityColumnHelper.FindContainingScope(ctx) == null)
        {
            return;
        }

        TSqlDecorations.SetHoldsIdentityGeneratingStatement(node, ctx.ItemInstance);
        TSqlIdentityColumnHelper.DecorateEnclosingStatements(ctx, statement =>
        {
            TSqlDecorations.SetHoldsIdentityGeneratingStatement(statement, ctx.ItemInstance);
        });
    }

    private static void RecordOnEnclosingStatements(string tableName, TSqlPreProcessContext ctx)
    {
        if (TSqlIdentityColumnHelper.FindContainingScope(ctx) == null)
        {
            return;
        }

        TSqlIdentityColumnHelper.DecorateEnclosingStatements(ctx, statement =>
        {
            TSqlDecorations.AddNestedInsertTargetTable(statement, ctx.ItemInstance, tableName);
        });
    }
}
