/*
 * Both list methods hand IsNonExecutable to EmptyBranchGuard as their predicate. The block
 * overload first drops leading lone terminators, then either keeps the block or copies it with a
 * guarded statement list, tying the copy to the context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Keeps a block from lowering to an empty Snowflake block: a block holding only
/// non-executable statements is filled through the shared empty branch guard.
/// </summary>
public static class TSqlEmptyBlockGuard
{
    /// <summary>
    /// Error nodes, empty statements and empty queries never execute, and a compound is judged by
    /// the shared guard with the same decoration instance.
    /// </summary>
    public static bool IsNonExecutable(
        ISqlStatement statement,
        Zenletia.Common.AST.IDecorable instance)
        => statement.IsError || statement is TSqlEmptyStat or SfEmptyQuery
            || statement is ICompound copied && EmptyBranchGuard.IsNonExecutable(copied, instance);

    public static bool HasExecutableStatement(
        IEnumerable<ISqlStatement> statements,
        Zenletia.Common.AST.IDecorable instance)
    {
        return EmptyBranchGuard.HasExecutableStatement(statements, statement => IsNonExecutable(statement, instance));
    }

    public static List<ISqlStatement> EnsureNonEmpty(
        IEnumerable<ISqlStatement> statements,
        Zenletia.Common.AST.IDecorable instance)
    {
        return EmptyBranchGuard.EnsureNonEmpty(statements, statement => IsNonExecutable(statement, instance));
    }

    public static SqlCompoundStat EnsureNonEmpty(
        SqlCompoundStat block,
        TSqlToSnowContext ctx)
    {
        var statements = TSqlStatementTermination.WithoutLeadingLoneTerminators(
            block.Statements, ctx.ItemInstance, out var removed);
        // The original block is kept only when no lone terminator was stripped and a statement
        // still runs; otherwise a copy gets the trimmed list, which the guard fills if nothing in
        // it runs.
        if (!removed && HasExecutableStatement(statements, ctx.ItemInstance)) return block;
        return block.Copy(
            (Sequence<ISqlStatement>)EnsureNonEmpty(statements, ctx.ItemInstance), trackerTokenSource: ctx);
    }
}
