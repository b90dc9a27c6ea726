using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Reads the catalog column that splits the user sessions out of the system
/// ones as a constant.
/// </summary>
public static class SystemCatalogUserSessionColumn
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private const string SessionsObjectName = "SYS.DM_EXEC_SESSIONS";
    private const string UserProcessColumnName = "IS_USER_PROCESS";

    /// <summary>
    /// The boolean literal the column is answered with.
    /// </summary>
    private const string TrueText = "TRUE";

    /// <summary>
    /// The numeric literals compared with: = 1 or &lt;&gt; 0 keep the user sessions.
    /// </summary>
    private const string ZeroText = "0";
    private const string OneText = "1";

    /// <summary>
    /// Answers a reference to the IS_USER_PROCESS column of
    /// SYS.DM_EXEC_SESSIONS with the constant TRUE, when the reference only
    /// keeps the user sessions of a query that keeps every session row.
    /// </summary>
    /// <returns>
    /// Whether the reference was replaced by the constant.
    /// </returns>
    public static bool TryBuild(string sourceObjectName, string sourceColumnName, SqlExpr reference, TSqlToSnowContext ctx, out SqlExpr? constant)
    {
        constant = null;
        // All four tests must hold; the parent walks run only for IS_USER_PROCESS of
        // SYS.DM_EXEC_SESSIONS.
        if (!SessionsObjectName.Equals(sourceObjectName, StringComparison.OrdinalIgnoreCase)
            || !UserProcessColumnName.Equals(CommonUtils.StripIdentifierDelimiters(sourceColumnName), StringComparison.OrdinalIgnoreCase)
            || !KeepsSourceAnswer(reference, ctx)
            || !EnclosingQueriesKeepEverySession(ctx))
        {
            return false;
        }

        // Every session row kept is taken as a user session, so the column answers TRUE.
        var asBoolean = Sql.LiteralExpr(Sql.Literal(TrueText, LiteralKind.Boolean));
        constant = SystemColumnProjectedName.KeepWhenProjected(asBoolean, sourceColumnName, ctx);
        return true;
    }

    /// <summary>
    /// Whether every expression between the reference and the row filter or
    /// query result it belongs to keeps its answer.
    /// </summary>
    static bool KeepsSourceAnswer(SqlExpr reference, TSqlToSnowContext ctx)
    {
        var parents = ctx.GetParents();
        // The node just below the current parent, tracked so the comparison can find the side the
        // column is not on.
        Compound path = reference;
        for (var index = 0; index < parents.Count; index++)
        {
            var parent = parents[index];
            switch (parent)
            {
                // Single-term parentheses, cast operands, exact-number casts and aliases pass the
                // answer through unchanged.
                case SqlParenthesizedExpr parenthesized
                    when parenthesized.Expr is { Count: 1 }:
                case SqlCastOperand:
                case SqlCastSpecification cast when SystemColumnResultConsumer.CastsToExactNumber(cast):
                case SqlExprAliasBase:
                    path = parent;
                    break;
                // A comparison to something other than a user-session test falls to the default
                // and denies the rewrite.
                case SqlComparisonOperation comparison when KeepsUserSessions(comparison, path):
                    // Only a comparison that is a conjunct of the WHERE clause
                    // filters the rows.
                    return IsWhereConjunct(parents, index + 1);
                case SqlSelectBody body:
                    return SystemColumnResultConsumer.IsStatementResult(body, parents, ctx);
                default:
                    return false;
            }
        }

        // A reference with no comparison or select body above it is not rewritten.
        return false;
    }

    /// <summary>
    /// Whether every query the column's rows pass through keeps every row of
    /// every one of its sources: only inner, cross joins and cross applies
    /// are allowed.
    /// </summary>
    private static bool EnclosingQueriesKeepEverySession(TSqlToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            // Any outer join in any enclosing query could add rows with NULL session columns, so
            // it denies the rewrite.
            if (parent is SqlSelectBody body && body.FromClause is { } from && !JoinsOnlyInner(from))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Whether every leaf of the FROM clause is joined, at every level, by an
    /// inner or a cross join.
    /// </summary>
    /// <remarks>
    /// A SqlJoinedTable with no join is denied with the rest, exactly like an
    /// outer one.
    /// </remarks>
    private static bool JoinsOnlyInner(SqlFromClause from)
    {
        var pending = new Stack<SqlFromElement>(from.Tables);
        while (pending.Count > 0)
        {
            switch (pending.Pop())
            {
                case SqlParenthesizedJoinedTable parenthesized:
                    pending.Push(parenthesized.Element);
                    break;
                case SqlTableFactor:
                    break;
                // A joined table with no join element falls to the default and is denied.
                case SqlJoinedTable { Join: { } join } joined when IsInnerJoin(join):
                    pending.Push(joined.TableReference);
                    if (join.TableReference2.HasValue)
                    {
                        pending.Push(join.TableReference2.Value);
                    }

                    break;
                default:
                    return false;
            }
        }

        return true;
    }

    private static bool IsInnerJoin(SqlJoinElement join)
        => join switch
        {
            SqlCrossJoin => true,
            SqlNaturalQualifiedJoin natural => !natural.Type.HasValue || natural.Type.Value is SqlInner,
            SqlCrossOuterApplyClause { CrossOuter: { } crossOuter } => string.Equals(
                crossOuter.Text, "Cross", StringComparison.OrdinalIgnoreCase),
            _ => false
        };

    /// <summary>
    /// Whether the comparison is the user-session test, whichever of its
    /// sides this column occupies.
    /// </summary>
    private static bool KeepsUserSessions(SqlComparisonOperation comparison, Compound pathChild)
    {
        // The path child is compared by reference, so the column may sit on either side.
        var measured = comparison.Left == pathChild ? comparison.Right : comparison.Left;
        // Only a numeric literal on the other side can make this a user-session test.
        if (measured.GetExpr() is not SqlLiteralExpr { Literal.Kind: LiteralKind.NumericLiteral } literal)
        {
            return false;
        }

        // Values are compared as their text, so 1.0 or 01 is not recognised.
        return comparison switch
        {
            SqlEql => literal.GetValue() == OneText,
            SqlNotEq or SqlDifferent => literal.GetValue() == ZeroText,
            _ => false
        };
    }

    /// <summary>
    /// Whether the tail of the path, starting after the comparison, crosses
    /// single-term parentheses and ANDs alone on its way to the WHERE clause.
    /// </summary>
    private static bool IsWhereConjunct(ArrayList<Compound>.Array parents, int start)
    {
        for (var index = start; index < parents.Count; index++)
        {
            switch (parents[index])
            {
                // Parentheses holding more than one term fall to the default and end the walk.
                case SqlParenthesizedExpr { Expr.Count: 1 }:
                    continue;
                case SqlAnd:
                    continue;
                case SqlWhereClause:
                    return true;
                default:
                    return false;
            }
        }

        // A path that runs out before reaching a WHERE clause does not filter rows.
        return false;
    }
}
