/*
 * Keeps the statement lists of CASE arms from having nothing executable left in the emitted code.
 * A statement counts as non-executable when it is not an ICompound, is an SfEmptyQuery, bears a
 * comment-out marker, is already commented or is flagged for removal, and this is also checked
 * through a terminating wrapper. EnsureNonEmpty first unwraps live labels and terminators around
 * such bodies with WithoutLiveLabel, then appends a null statement when nothing executable
 * remains. GuardWhenArm and GuardElseArm copy a CASE arm with its statements passed through
 * EnsureNonEmpty.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

public static class EmptyBranchGuard
{
    public static bool HasExecutableStatement(IEnumerable<ISqlStatement> statements, IDecorable instance) =>
        HasExecutableStatement(
            statements,
            statement => IsNonExecutableStatement(statement, instance));

    public static bool HasExecutableStatement(IEnumerable<ISqlStatement> statements, Func<ISqlStatement, bool> isNonExecutable) =>
        statements.Any(statement => !isNonExecutable(statement));

    public static bool IsNonExecutable(ICompound statement, IDecorable instance)
    {
        return IsRemoved(statement, instance);
    }

    public static List<ISqlStatement> EnsureNonEmpty(IEnumerable<ISqlStatement> statements, IDecorable instance)
    {
        // Strip a live label whose body is already commented out or removed.
        var sanitized = new List<ISqlStatement>();
        foreach (var statement in statements)
        {
            // Unwrapping comes first because a live label around a removed body is not itself
            // removed, so it would count as executable and hold back the null statement.
            sanitized.Add(WithoutLiveLabel(statement, instance));
        }

        return EnsureNonEmpty(sanitized, statement => IsNonExecutableStatement(statement, instance));
    }

    public static List<ISqlStatement> EnsureNonEmpty(IEnumerable<ISqlStatement> statements, Func<ISqlStatement, bool> isNonExecutable)
    {
        var result = statements.ToList();
        if (!HasExecutableStatement(result, isNonExecutable))
        {
            // An empty input list also reaches this branch, leaving a single null statement.
            result.Add(SfEmit.Instance.Stat(SqlEmit.Instance.NullStatement(), true));
        }

        return result;
    }

    public static SqlCaseWhenStatement GuardWhenArm(SqlCaseWhenStatement when, IDecorable instance, ToSnowContext ctx) =>
        when.Copy(
            null,
            Sequence.Create(EnsureNonEmpty(when.Stats, instance)),
            ctx);

    public static SqlCaseElseStatement GuardElseArm(SqlCaseElseStatement elseCase, IDecorable instance, ToSnowContext ctx) =>
        elseCase.Copy(
            Sequence.Create(EnsureNonEmpty(elseCase.Stats, instance)),
            ctx);

    /// <summary>
    /// Statements that are not ICompound are always treated as non-executable, so they never keep a
    /// branch from being guarded.
    /// </summary>
    private static bool IsNonExecutableStatement(ISqlStatement statement, IDecorable instance) =>
        statement is not ICompound compound || IsRemoved(compound, instance);

    public static ISqlStatement WithoutLiveLabel(ISqlStatement statement, IDecorable instance)
    {
        // A live terminated statement whose inner statement is gone is replaced by that inner
        // statement, so the label check below works on the bare node.
        if (statement is ISqlStatementWithTermination terminated
            && !IsCommentedOrRemoved(statement, instance)
            && terminated.GetStatement() is { } terminatedInner
            && IsNonExecutable(terminatedInner, instance))
        {
            statement = terminatedInner;
        }

        var labeled = LabeledNode(statement);
        if (labeled is null)
        {
            return statement;
        }

        var body = LabeledBody(labeled);
        // The body is returned only when it is gone but the labeled node is not; a labeled node
        // that is itself commented or removed is returned unchanged and still counts as
        // non-executable.
        if (body is ICompound innerStatement
            && IsNonExecutable(innerStatement, instance)
            && !IsNonExecutable(labeled, instance))
        {
            return body;
        }

        return statement;
    }

    /// <summary>
    /// The SqlLabeledStat/SqlEndLabeledStat reached from a statement: directly,
    /// or through the SqlStatement a terminating `;` wraps it in.
    /// </summary>
    private static SqlBaseLabeledStat? LabeledNode(ISqlStatement? statement)
    {
        if (statement is SqlBaseLabeledStat direct)
        {
            return direct;
        }

        if (statement is ISqlStatementWithTermination { } terminated
            && terminated.GetStatement() is SqlBaseLabeledStat wrapped)
        {
            return wrapped;
        }

        return null;
    }

    private static ISqlStatement? LabeledBody(SqlBaseLabeledStat labeled) => labeled switch
    {
        SqlLabeledStat start => start.Statement,
        SqlEndLabeledStat end => end.Statement,
        _ => null,
    };

    private static bool IsRemoved(ICompound statement, IDecorable instance)
    {
        if (statement is SfEmptyQuery)
        {
            return true;
        }

        if (IsCommentedOrRemoved(statement, instance))
        {
            return true;
        }

        // Recursing through the terminator makes a `;`-wrapped SfEmptyQuery or removed statement
        // count as removed even when the wrapper has no marker of its own.
        if (statement is ISqlStatementWithTermination statementWithTermination)
        {
            var inner = statementWithTermination.GetStatement();
            if (inner is not null && IsRemoved(inner, instance))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A node is gone from the emitted code when it bears a comment-out marker,
    /// is already commented, or is flagged to be removed.
    /// </summary>
    private static bool IsCommentedOrRemoved(ICompound node, IDecorable instance) =>
        Decorations.HasCommentOutMarker(node, instance)
        || Decorations.IsCommented(node, instance)
        || Decorations.GetShouldNodeBeRemoved(node, instance);
}
