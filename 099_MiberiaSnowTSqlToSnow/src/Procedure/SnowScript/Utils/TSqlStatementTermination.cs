using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Adds and removes the terminating semicolon of T-SQL statements: a statement gets one
/// unless it is commented out, and a lone terminator ahead of the first statement that runs
/// code is dropped.
/// </summary>
public static class TSqlStatementTermination
{
    /// <summary>
    /// Gives the statement a terminating semicolon; a commented-out statement loses its
    /// semicolon instead. A statement in error stays as it is.
    /// </summary>
    public static TSqlStat EnsureSemicolon(TSqlStat node, IDecorable instance)
    {
        // Errors are checked first so a broken statement is never rebuilt, whether or not it is
        // commented out.
        if (node.Stat.IsError)
        {
            return node;
        }
        if (Decorations.IsCommented(node.Stat, instance) || Decorations.IsCommented(node, instance))
        {
            // A commented-out statement prints without a semicolon, so one is removed rather than
            // left behind.
            return !node.Semicolon.HasValue
                ? node
                : TSqlEmit.Instance.Stat(node.Stat, false);
        }
        // Only rebuilt when the semicolon is missing; an existing node is returned unchanged so
        // callers can compare by reference.
        return node.Semicolon.HasValue
            ? node
            : TSqlEmit.Instance.Stat(node.Stat, true);
    }

    /// <summary>
    /// Drops the statements marked removed and rebuilds the statements that print a lone
    /// terminator without their semicolon, up to the first statement that runs code; the rest
    /// stay as they are.
    /// </summary>
    public static List<ISqlStatement> WithoutLeadingLoneTerminators(IEnumerable<ISqlStatement> statements, IDecorable instance, out bool changed)
    {
        changed = false;
        var refreshed = new List<ISqlStatement>();
        // Set by the first statement that runs code; after that no lone terminator is removed even
        // if it prints nothing.
        var empty = false;
        foreach (var child in statements)
        {
            // A statement marked removed (or whose terminated body is) is dropped with its terminator.
            if (Decorations.GetShouldNodeBeRemoved(child, instance)
                || child is ISqlStatementWithTermination terminated && Decorations.GetShouldNodeBeRemoved(terminated.GetStatement(), instance))
            {
                changed = true;
                continue;
            }
            if (!empty && PrintsLoneTerminator(child, instance))
            {
                refreshed.Add(RemoveLoneTerminator(child));
                changed = true;
                continue;
            }
            // A lone terminator is handled before this check, so it never sets the flag itself.
            if (!TSqlEmptyBlockGuard.IsNonExecutable(child, instance))
            {
                empty = true;
            }
            refreshed.Add(child);
        }
        return refreshed;
    }

    /// <summary>
    /// Applies the semicolon rule to a T-SQL statement; any other statement is returned as is.
    /// </summary>
    public static ISqlStatement EnsureSemicolon(ISqlStatement statement, IDecorable instance)
    {
        if (statement is TSqlStat node)
        {
            return EnsureSemicolon(node, instance);
        }
        return statement;
    }

    /// <summary>
    /// Whether the statement is a terminated statement, neither commented out nor removed,
    /// whose body is free of errors and runs no code.
    /// </summary>
    private static bool PrintsLoneTerminator(ISqlStatement statement, IDecorable instance)
    {
        // A commented-out or removed statement prints nothing, so it has no lone terminator to
        // drop.
        if (Decorations.IsCommented(statement, instance)
            || Decorations.HasCommentOutMarker(statement, instance)
            || Decorations.GetShouldNodeBeRemoved(statement, instance))
        {
            return false;
        }
        ICompound? body = statement is TSqlStat terminated && terminated.Semicolon.HasValue
            ? terminated.Stat
            : statement is SfStat openWorld && openWorld.Semicolon.HasValue
                ? openWorld.Stat
                : null;
        // A body in error is left alone even when it runs no code, matching the rule in
        // EnsureSemicolon.
        return body is not null && !body.IsError && EmptyBranchGuard.IsNonExecutable(body, instance);
    }

    /// <summary>
    /// Rebuilds the statement without its semicolon.
    /// </summary>
    private static ISqlStatement RemoveLoneTerminator(ISqlStatement statement) => statement switch
    {
        TSqlStat node => TSqlEmit.Instance.Stat(node.Stat, false),
        SfStat node => SfEmit.Instance.Stat(node.Stat, false),
        _ => statement,
    };
}
