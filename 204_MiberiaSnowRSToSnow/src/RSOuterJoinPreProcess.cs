/*
 * Finds SELECT bodies whose WHERE clause uses outer-join markers in a shape that can be converted,
 * and decorates the matching predicates and marker expressions for a later step. Visit passes each
 * select body to AdmitOuterJoins. AdmitOuterJoins checks the FROM list and turns each marked
 * conjunct into a candidate through TryGetCandidate and TryGetTableName. It decorates nothing
 * unless every check passes for the whole statement.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSOuterJoinPreProcess : BaseSearchAstDelegate<SqlSelectBody, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlSelectBody node, RSToSnowPreProcessContext ctx)
    {
        AdmitOuterJoins(node, ctx.ItemInstance);
    }

    private static void AdmitOuterJoins(SqlSelectBody node, IDecorable itemInstance)
    {
        // ContainsOuterJoin looks only at each conjunct and its direct operands, so a marker
        // nested deeper is not collected.
        var outerJoinPredicates = RSSqlExpr
            .SplitConjuncts(node.WhereClause?.Condition)
            .Where(ContainsOuterJoin)
            .ToList();
        if (outerJoinPredicates.Count == 0 || node.FromClause == null)
        {
            return;
        }

        var fromElements = node.FromClause.Tables.ToList();
        // Every FROM element must be a table or query factor with a non-empty reference name, and
        // names must be distinct ignoring case. A non-factor element, an unnamed element or a
        // repeated alias makes the counts differ and leaves the statement untouched.
        var tableNames = fromElements
            .OfType<SqlTableOrQueryFactor>()
            .Select(RSTableReference.GetReferenceName)
            .Where(name => !string.IsNullOrEmpty(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (tableNames.Count != fromElements.Count)
        {
            return;
        }

        var candidates = new List<(SqlEql Predicate, SqlExprOuterJoin Expression, string TableName, string OtherTableName)>();
        foreach (var outerJoinPredicate in outerJoinPredicates)
        {
            // One marked conjunct that cannot be converted abandons the whole statement, so
            // predicates are never decorated piecemeal.
            if (!TryGetCandidate(outerJoinPredicate, tableNames, out var candidate))
            {
                return;
            }

            candidates.Add(candidate);
        }

        var optionalTableRefs = candidates
            .Select(candidate => candidate.Item4)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var optionalTables = candidates
            .Select(candidate => candidate.Item3)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var preservedTables = tableNames
            .Where(tableName => !optionalTables.Contains(tableName))
            .ToList();
        // The accepted shape is a star: every marked predicate compares against the same single
        // table, and that table is the only FROM table never marked. Example: FROM a, b, c with
        // a.id = b.id and a.x = c.x, where b.id and c.x carry the marker, gives refs {a}, optional
        // {b, c} and preserved [a], so it passes. Adding a marked b.y = c.y makes refs {a, b}, and
        // the statement is rejected.
        if (optionalTableRefs.Count != 1 || preservedTables.Count != 1 || !optionalTableRefs.Contains(preservedTables[0]))
        {
            return;
        }

        foreach (var candidate in candidates)
        {
            // The predicate is stored together with the name of its marked table.
            RSDecorations.SetConvertibleOuterJoinPredicate(candidate.Predicate, itemInstance, candidate.TableName);
            RSDecorations.SetConvertibleOuterJoinExpression(candidate.Expression, itemInstance);
        }
    }

    private static bool ContainsOuterJoin(SqlExpr expression)
    {
        // A bare marker counts, and so does a marker that is a direct operand of an equality or
        // another binary operation. Non-equality matches are collected only so that
        // TryGetCandidate rejects them and stops the conversion.
        return expression is SqlExprOuterJoin
            || expression is SqlEql comparison && (comparison.Left is SqlExprOuterJoin || comparison.Right is SqlExprOuterJoin)
            || expression is SqlBinaryOperation binaryOperation && (binaryOperation.Left is SqlExprOuterJoin || binaryOperation.Right is SqlExprOuterJoin);
    }

    private static bool TryGetCandidate(
        SqlExpr expression,
        ISet<string> tableNames,
        out (SqlEql Predicate, SqlExprOuterJoin Expression, string TableName, string OtherTableName) candidate)
    {
        candidate = default;
        if (expression is not SqlEql predicate)
        {
            return false;
        }

        SqlExprOuterJoin outerJoinExpression;
        SqlExpr otherExpression;
        // Exactly one side of the equality may carry the marker. Markers on both sides or on
        // neither side fail.
        if (predicate.Left is SqlExprOuterJoin leftOuterJoin)
        {
            if (predicate.Right is SqlExprOuterJoin)
            {
                return false;
            }

            outerJoinExpression = leftOuterJoin;
            otherExpression = predicate.Right;
        }
        else if (predicate.Right is SqlExprOuterJoin rightOuterJoin)
        {
            outerJoinExpression = rightOuterJoin;
            otherExpression = predicate.Left;
        }
        else
        {
            return false;
        }

        // Both sides must be qualified column references that name two different tables, both
        // present in FROM. A marked a.id = a.ref, for example, is rejected as a self-comparison.
        if (!TryGetTableName(outerJoinExpression.Expression, out var tableName)
            || !TryGetTableName(otherExpression, out var otherTableName)
            || tableName.Equals(otherTableName, StringComparison.OrdinalIgnoreCase)
            || !tableNames.Contains(tableName)
            || !tableNames.Contains(otherTableName))
        {
            return false;
        }

        candidate = (predicate, outerJoinExpression, tableName, otherTableName);
        return true;
    }

    private static bool TryGetTableName(SqlExpr expression, out string tableName)
    {
        // For a member access such as a.id, the qualifier is every part except the last. An
        // unqualified column yields no table and fails.
        if (expression is SqlMemberAccessExpr memberAccess)
        {
            tableName = memberAccess.NameSkipLast();
            return !string.IsNullOrEmpty(tableName);
        }

        if (expression is SqlQualifiedNameExpr qualifiedName)
        {
            tableName = qualifiedName.Left.GetName(NameFormat.SimpleQualified);
            return !string.IsNullOrEmpty(tableName);
        }

        tableName = string.Empty;
        return false;
    }
}
