using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL admission checks for the session-option rewrite: which containers always run the
/// statements they hold, which statements jump or hide effects, and which <c>SET</c>
/// statements change an option again.
/// </summary>
public static class TSqlSessionOptionRewriteAdmission
{
    public const string NoExecOption = "NOEXEC";
    public const string FmtOnlyOption = "FMTONLY";
    public const string ParseOnlyOption = "PARSEONLY";
    public const string AnsiDefaultsOption = "ANSI_DEFAULTS";

    /// <summary>
    /// <see langword="true"/> for a container that runs every statement it holds: a
    /// <see cref="TSqlsUnit"/>, <see cref="TSqlsBatch"/>, <see cref="TSqlsStat"/>,
    /// <see cref="TSqlStat"/>, or <see cref="SqlCompoundStat"/>.  Every other node is
    /// declined.
    /// </summary>
    public static bool AlwaysRunsTheStatementsItHolds(Compound node)
    {
        return node is TSqlsUnit
            or TSqlsBatch
            or TSqlsStat
            or TSqlStat
            or SqlCompoundStat;
    }

    /// <summary>
    /// Returns the last entry of <paramref name="parents"/> when every parent is accepted by
    /// <see cref="AlwaysRunsTheStatementsItHolds"/>; <see langword="null"/> when there are no
    /// parents or any of them may not run the statement.
    /// </summary>
    public static Compound GetAlwaysReachedRoot(ArrayList<Compound>.Array parents)
    {
        if (parents.Count == 0)
        {
            return null;
        }
        // Any parent that is not accepted (a branch or a loop, for example) may skip the
        // statement, so one failure rejects the whole chain.
        for (var index = 0; index < parents.Count; index++)
        {
            if (!AlwaysRunsTheStatementsItHolds(parents[index]))
            {
                return null;
            }
        }
        // The last entry is taken as the root, so parents are expected to run from the inner
        // container to the outer one.
        return parents[parents.Count - 1];
    }

    /// <summary>
    /// <see langword="true"/> when the first <see cref="TSqlRoutineBody"/> among
    /// <paramref name="parents"/> is directly followed by a <see cref="SqlCreateProcedure"/>.
    /// The walk answers <see langword="false"/> as soon as it meets a
    /// <see cref="TSqlsBatch"/> or a <see cref="SqlDynamicSqlBlockExpr"/> before any routine
    /// body.
    /// </summary>
    public static bool IsInsideAProcedureBody(ArrayList<Compound>.Array parents)
    {
        for (var index = 0; index < parents.Count; index++)
        {
            var parent = parents[index];
            if (parent is TSqlRoutineBody)
            {
                // A routine body counts as a procedure body only when the very next parent is a
                // CREATE PROCEDURE; function bodies and other routine bodies do not.
                return index + 1 < parents.Count && parents[index + 1] is SqlCreateProcedure;
            }
            // A batch or a dynamic SQL block ends the search before any routine body is found.
            if (parent is TSqlsBatch or SqlDynamicSqlBlockExpr)
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// <c>GOTO</c>, a label, and a labeled statement.
    /// </summary>
    public static bool JumpsOverStatements(Compound node)
    {
        return node is SqlGoto or SqlBaseLabel or SqlBaseLabeledStat;
    }

    /// <summary>
    /// An opaque execution (such as <c>EXEC('...')</c>), a <c>CREATE VIEW</c>, a
    /// <c>CREATE TRIGGER</c>, or a routine body: statements whose effects the converter
    /// does not model.
    /// </summary>
    public static bool HidesAnUnconvertedEffect(Compound node)
    {
        return TSqlOpaqueExecutionUtils.IsOpaqueExecution(node)
            || node is SqlCreateView
            || node is SqlCreateTrigger
            || node is TSqlRoutineBody;
    }

    /// <summary>
    /// <c>NOEXEC</c>, <c>FMTONLY</c>, <c>PARSEONLY</c>, or <c>ANSI_DEFAULTS</c>.
    /// </summary>
    public static bool SuppressesOrGroupsAnsiOptions(TSqlSimpleSetStatement node)
    {
        return node.IsOption(NoExecOption)
            || node.IsOption(FmtOnlyOption)
            || node.IsOption(ParseOnlyOption)
            || node.IsOption(AnsiDefaultsOption);
    }

    /// <summary>
    /// <see langword="true"/> when the statement sets <paramref name="option"/> again or is
    /// one of the statements <see cref="SuppressesOrGroupsAnsiOptions"/> matches.
    /// </summary>
    public static bool ChangesTheOptionAgain(TSqlSimpleSetStatement node, string option)
    {
        // The option, NOEXEC, FMTONLY, PARSEONLY and ANSI_DEFAULTS all end the range in which an
        // earlier SET of the option holds.
        return node.IsOption(option) || SuppressesOrGroupsAnsiOptions(node);
    }

    /// <summary>
    /// <see langword="true"/> when the identifier text is at least two characters long and
    /// starts and ends with a double quote.
    /// </summary>
    public static bool IsDoubleQuotedIdent(SqlIdent ident)
    {
        // The length check keeps a lone quote character from passing as both opener and closer.
        return ident.Text.Length >= 2 && CommonUtils.StartsAndEndsWithDoubleQuotes(ident.Text);
    }

    /// <summary>
    /// The unquoted form of a double-quoted identifier: the <c>"</c> delimiters are removed
    /// and every <c>""</c> escape collapses to one <c>"</c>.
    /// </summary>
    public static string UnquoteDoubleQuotedIdent(SqlIdent ident)
    {
        var text = ident.Text;
        // This expects IsDoubleQuotedIdent to hold; shorter text would make Substring throw. For
        // example, "a""b" becomes a"b.
        return text.Substring(1, text.Length - 1 - 1).Replace("\"\"", "\"", StringComparison.Ordinal);
    }

    /// <summary>
    /// <see langword="true"/> when the text holds no backslash, which Snowflake would read as
    /// an escape inside a string literal.
    /// </summary>
    public static bool IsRenderableAsSnowflakeStringLiteral(string text)
    {
        return !text.Contains('\\', StringComparison.Ordinal);
    }

    /// <summary>
    /// Strips any run of <see cref="SqlParenthesizedExpr"/> wrappers that hold a single
    /// expression.
    /// </summary>
    public static SqlExpr Unparenthesize(SqlExpr expr)
    {
        // A parenthesized node holding more than one expression is returned unchanged.
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            expr = parenthesized.Expr.First;
        }
        return expr;
    }

    /// <summary>
    /// Every node nested inside a <see cref="TSqlSimpleSetStatement"/> reachable from
    /// <paramref name="root"/>, not counting the set statements themselves, compared by
    /// reference.
    /// </summary>
    public static HashSet<object> CollectSetStatementInteriors(Compound root)
    {
        // Reference equality is used so that nodes that compare equal but are distinct stay
        // separate entries.
        var shieldedNodes = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (var node in root.DescendentCompounds(false))
        {
            if (node is not TSqlSimpleSetStatement setStatement)
            {
                continue;
            }
            foreach (var nested in setStatement.DescendentCompounds(false))
            {
                // The set statement itself is left out, so only its interior counts as shielded.
                if (!ReferenceEquals(nested, setStatement))
                {
                    shieldedNodes.Add(nested);
                }
            }
        }
        return shieldedNodes;
    }
}
