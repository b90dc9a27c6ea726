namespace Miberia.Snow.TSqlToSnow.Utils;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Recognizes loop bodies inside scripting procedures that start with a literal
/// <c>SET ROWCOUNT n</c>, and decorates or removes their statements so the loop can be
/// translated to Snowflake.
/// </summary>
/// <remarks>
/// Pick-next-row loop (<c>SET ROWCOUNT 1</c>, a <c>SELECT</c> assignment, an exit guard
/// on <c>@@ROWCOUNT</c> and <c>SET ROWCOUNT 0</c>): the <c>SELECT</c> and the
/// <c>@@ROWCOUNT</c> read share a generated row counter variable.
/// <para/>
/// Batch DML loop (<c>SET ROWCOUNT n</c>, a <c>DELETE</c> / <c>UPDATE</c> that runs
/// until it matches nothing, an optional exit guard and an optional
/// <c>SET ROWCOUNT 0</c>): the <c>SET ROWCOUNT</c> statements are removed.
/// </remarks>
public static class TSqlSetRowcountLoopUtils
{
    /// <summary>Prefix of the generated row counter variable name.</summary>
    private const string RowCounterPrefix = "ROWCOUNT_ROWS_";

    /// <summary>
    /// Recognizes and transforms the loop shapes that start with a literal
    /// <c>SET ROWCOUNT</c>. When this returns <see langword="false"/> the
    /// body statements are untouched.
    /// </summary>
    public static bool TryConvertLoop(
        IReadOnlyList<ICompound> statements,
        SqlBaseLoopBody loopBody,
        TSqlPreProcessContext ctx)
    {
        if (statements.Count < 2 || !TSqlSetRowcountUtils.IsInsideScriptingProcedure(ctx))
        {
            return false;
        }

        if (TSqlSetRowcountUtils.Unwrap(statements[0]) is not TSqlSimpleSetStatement open
            || !TSqlSetRowcountUtils.IsSetRowcount(open)
            || !TSqlSetRowcountUtils.TryGetLiteralLimit(open.Argument.GetExpr(), out int limit)
            || limit <= 0)
        {
            return false;
        }

        return TryConvertPickNextRowLoop(statements, open, limit, loopBody, ctx)
            || TryConvertBatchDmlLoop(statements, open, limit, loopBody, ctx);
    }

    /// <summary>
    /// Recognizes <c>SET ROWCOUNT 1</c>, a <c>SELECT @var = expr FROM source</c>
    /// assignment, an exit guard on <c>@@ROWCOUNT</c> with bound 1 and a trailing
    /// <c>SET ROWCOUNT 0</c>.
    /// </summary>
    private static bool TryConvertPickNextRowLoop(
        IReadOnlyList<ICompound> statements,
        TSqlSimpleSetStatement open,
        int limit,
        SqlBaseLoopBody loopBody,
        TSqlPreProcessContext ctx)
    {
        // Only a limit of 1 fits this shape: the SELECT assignment then picks a single row per
        // pass, and the guard, the SELECT and the cleanup need indexes 1 to 3.
        if (limit != 1 || statements.Count < 4)
        {
            return false;
        }

        SqlExpr limitExpr = open.Argument.GetExpr();

        if (TSqlSetRowcountUtils.Unwrap(statements[1]) is not SqlSelect select
            || select.SelectBody is not TSqlSelectBody selectBody
            || !TSqlRowDependentSelectAssignAnalysis.IsAssignmentFromSource(select)
            || !TSqlSetRowcountUtils.IsLimitableSelectBody(selectBody, limitExpr, ctx)
            || !TryGetRowCountExitGuard(statements[2], out TSqlAtNameExpr? rowCountRead, out int bound)
            || bound != 1
            || TSqlSetRowcountUtils.Unwrap(statements[3]) is not TSqlSimpleSetStatement cleanup
            || !IsZeroLimitStatement(cleanup)
            || statements.Skip(4).Any(ContainsSetRowcount)
            || !IsLimitLiftedAfterLoop(loopBody, ctx))
        {
            return false;
        }

        AstSourceBuilder builder = ctx.ItemInstance;
        // One counter name is shared by the opening statement, the SELECT and the @@ROWCOUNT read,
        // so the guard reads the rows counted by the SELECT rather than by the last statement.
        string rowCounter = TSqlSetRowcountUtils.NextVariableName(RowCounterPrefix, ctx);
        TSqlDecorations.SetRowcountRowCounter(open, rowCounter, builder);
        TSqlDecorations.SetRowcountLimit(selectBody, limitExpr, builder);
        TSqlDecorations.SetIsRowDependentSelectAssignment(select, builder);
        TSqlDecorations.SetRowcountRowCounter(select, rowCounter, builder);
        TSqlDecorations.SetRowcountRowCounter(rowCountRead, rowCounter, builder);
        // The SELECT itself now carries the limit, so the cleanup that lifts it has nothing left
        // to undo.
        Decorations.SetShouldBeRemoved(cleanup, builder);
        return true;
    }

    /// <summary>
    /// Recognizes the set-based batch DML idiom:
    /// <code>
    ///   SET ROWCOUNT n;
    ///   DELETE/UPDATE ...;
    ///   IF (@@ROWCOUNT = 0) BREAK;           -- optional exit guard
    ///   SET ROWCOUNT 0;                      -- optional cleanup
    /// </code>
    /// The DML must run until it matches nothing; the <c>SET ROWCOUNT</c> statements
    /// are removed.
    /// </summary>
    private static bool TryConvertBatchDmlLoop(
        IReadOnlyList<ICompound> statements,
        TSqlSimpleSetStatement open,
        int limit,
        SqlBaseLoopBody loopBody,
        TSqlPreProcessContext ctx)
    {
        ICompound dml = TSqlSetRowcountUtils.Unwrap(statements[1]);
        if (!IsSelfExhaustingDml(dml))
        {
            return false;
        }

        int index = 2;
        bool hasExit = false;
        if (index < statements.Count && TryGetRowCountExitGuard(statements[index], out _, out int exitBound))
        {
            if (exitBound > limit)
            {
                return false;
            }

            hasExit = true;
            index++;
        }

        if (!RunsUntilDmlMatchesNothing(loopBody, dml, hasExit, ctx))
        {
            return false;
        }

        TSqlSimpleSetStatement? cleanup = null;
        if (index < statements.Count
            && TSqlSetRowcountUtils.Unwrap(statements[index]) is TSqlSimpleSetStatement set
            && IsZeroLimitStatement(set))
        {
            cleanup = set;
            index++;
        }

        // Every statement of the body must be consumed by the pattern; anything after the cleanup
        // rejects the loop. Without a cleanup, or when the guard can leave the loop before the
        // cleanup runs, the limit must be lifted right after the loop instead.
        if (index != statements.Count
            || ((hasExit || cleanup is null) && !IsLimitLiftedAfterLoop(loopBody, ctx)))
        {
            return false;
        }

        AstSourceBuilder builder = ctx.ItemInstance;
        Decorations.SetShouldBeRemoved(open, builder);
        if (cleanup is not null)
        {
            Decorations.SetShouldBeRemoved(cleanup, builder);
        }

        return true;
    }

    /// <summary>
    /// Checks the condition of the surrounding <c>WHILE</c>: either an equality of two
    /// equal literals (an endless loop left through the exit guard), or an
    /// <c>EXISTS</c> over the rows a <c>DELETE</c> removes.
    /// </summary>
    private static bool RunsUntilDmlMatchesNothing(
        SqlBaseLoopBody loopBody,
        ICompound dml,
        bool hasExit,
        TSqlPreProcessContext ctx)
    {
        SqlExpr? condition = null;
        foreach (Compound parent in ctx.GetParents())
        {
            if (parent is SqlWhile loop && ReferenceEquals(loop.Body, loopBody))
            {
                condition = loop.Condition;
                break;
            }
        }

        // Two equal literals, such as 1 = 1, make an endless loop, so it is accepted only when an
        // exit guard exists to leave it.
        if (Unparenthesize(condition) is SqlEql equality)
        {
            return hasExit
                && TSqlSetRowcountUtils.TryGetLiteralLimit(Unparenthesize(equality.Left), out int lhs)
                && TSqlSetRowcountUtils.TryGetLiteralLimit(Unparenthesize(equality.Right), out int rhs)
                && lhs == rhs;
        }

        // An EXISTS condition can only be tied to a DELETE: an UPDATE leaves its rows in the
        // table, so the condition could stay true after the batches run out.
        if (Unparenthesize(condition) is SqlExistsPredicate exists && dml is TSqlDelete delete)
        {
            return IsExistsOverDeletedRows(exists, delete);
        }

        return false;
    }

    /// <summary>
    /// <c>EXISTS (SELECT ... FROM t WHERE criteria)</c> over a <c>DELETE</c> that reads
    /// the same table with the same filter, so once the <c>DELETE</c> has removed every
    /// matching row the condition no longer holds.
    /// </summary>
    private static bool IsExistsOverDeletedRows(SqlExistsPredicate exists, TSqlDelete delete)
    {
        if (exists.TableSubQuery.QueryExpression is not SqlSelect subSelect
            || subSelect.SelectBody is not TSqlSelectBody subBody
            || subBody.StartOptions.Any()
            || subBody.FromClause is not { } subFrom
            || subBody.SelectBodyClauses.Any(c => c is not SqlFromClause and not SqlWhereClause)
            || !ReadsDeletedTable(subFrom, delete))
        {
            return false;
        }

        // With no filter in the subquery the DELETE must also be unfiltered; otherwise rows the
        // DELETE never removes could keep EXISTS true forever.
        if (subBody.WhereClause is not { } subWhere)
        {
            return !delete.Where.HasValue;
        }

        return delete.Where.HasValue
            && subWhere.Condition.SEquals(delete.Where.Value.Condition);
    }

    /// <summary>
    /// The subquery reads the table <paramref name="delete"/> removes rows from: the
    /// same <c>FROM</c> list, or the default single target table.
    /// </summary>
    private static bool ReadsDeletedTable(SqlFromClause fromClause, TSqlDelete delete)
    {
        if (delete.FromClause.HasValue)
        {
            return fromClause.SEquals(delete.FromClause.Value);
        }

        // Without its own FROM list the DELETE targets a single table, so the subquery must read
        // exactly that one table, without hints or other options, for the two to see the same
        // rows.
        if (delete.TableName.HasValue
            && fromClause.Tables.Count == 1
            && fromClause.Tables[0] is SqlTableOrQueryFactor { TableOrQuery: var source, Options.Count: 0 }
            && TSqlGroupedCteQuery.IsSameName(
                source.GetName(NameFormat.Normalized),
                delete.TableName.Value.GetName(NameFormat.Normalized)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A <c>DELETE</c> / <c>UPDATE</c> over a single table whose deleted or updated
    /// rows can no longer match the filter, so repeating it changes nothing once an
    /// iteration finds no rows.
    /// </summary>
    private static bool IsSelfExhaustingDml(ICompound statement)
    {
        if (statement is TSqlDelete
            {
                // TOP would cap rows separately from ROWCOUNT, OUTPUT produces a result per batch,
                // and USING brings in a second source; each changes what repeating the statement
                // does.
                TopClause.HasValue: false, OutputClause.HasValue: false, Using.HasValue: false
            } delete
            && ((delete.FromClause.HasValue && IsSingleTable(delete.FromClause.Value))
                || !delete.FromClause.HasValue)
            && !ContainsQuery(delete))
        {
            return true;
        }

        if (statement is TSqlUpdateStatement
            {
                TopClause.HasValue: false,
                TargetTable: { Count: 1 },
                UpdateOptions: { } updateOptions
            } update
            && updateOptions.All(option => option is SqlUpdateWhereOption)
            && updateOptions.FirstOrDefault() is SqlUpdateWhereOption { WhereClause: var where }
            && !ContainsQuery(update)
            && SetsFilterColumnToRejectedValue(update.SetClause, where))
        {
            return true;
        }

        return false;
    }

    private static bool IsSingleTable(SqlFromClause fromClause)
    {
        return fromClause.Tables.Count == 1 && fromClause.Tables[0] is SqlTableOrQueryFactor;
    }

    /// <summary>
    /// True when the statement contains a query (a nested <c>SELECT</c>, subquery,
    /// set operation, ...), in which case its effect on its own target table is not
    /// self-contained.
    /// </summary>
    private static bool ContainsQuery(ICompound statement)
    {
        return statement.Descendants(false).Any(
            node => node
                is SqlSubQuery
                or SqlSelect
                or SqlNestedQuery
                or SqlSetOperation);
    }

    /// <summary>
    /// The <c>UPDATE</c> assigns a non-null literal to a column that the filter
    /// requires to be <c>NULL</c> or compares to a different numeric literal, so the
    /// updated rows no longer match the filter.
    /// </summary>
    private static bool SetsFilterColumnToRejectedValue(
        SqlUpdateSetClause setClause,
        SqlWhereClause whereClause)
    {
        var assignments = new Dictionary<string, SqlLiteralExpr>(
            TSqlSystemTablesUtilities.IdentifierComparer);
        foreach (SqlUpdateSetElement element in setClause.SetClauseList)
        {
            if (element is not TSqlUpdateSetExprElement assignment)
            {
                // Any other kind of set element cannot be checked, so the whole UPDATE is rejected
                // rather than partly examined.
                return false;
            }

            // Compound operators such as += give no fixed result and NULL assignments can still
            // satisfy an IS NULL filter, so only plain assignments of non-null literals are kept.
            if (assignment.AssignmentOperator.Kind == Miberia.Transact.Sql.Ast.Operator.Assignment
                && Unparenthesize(assignment.Expr) is SqlLiteralExpr { Literal.Kind: not Miberia.AnsiSql.AST.LiteralKind.Null } literal)
            {
                // A column assigned twice keeps its last literal.
                assignments[assignment.Name.GetName(NameFormat.Regular)] = literal;
            }
        }

        foreach (SqlExpr conjunct in Conjuncts(whereClause.Condition))
        {
            // IS NULL on an assigned column means every updated row stops matching, since it now
            // holds a non-null literal.
            if (conjunct is SqlNullPredicate
                {
                    RowValuePredicand: var predicand,
                    NullPredicateOption: not SqlNullPredicateIsNotNull
                }
                && TryGetColumnName(predicand, out string nullCheckedColumn)
                && assignments.ContainsKey(nullCheckedColumn))
            {
                return true;
            }

            if (conjunct is SqlEql { Left: var leftOperand, Right: var rightOperand }
                && TryGetColumnName(leftOperand, out string comparedColumn)
                && Unparenthesize(rightOperand) is SqlLiteralExpr rightLiteral
                && assignments.TryGetValue(comparedColumn, out SqlLiteralExpr? assignedLiteral)
                && TryGetNumber(rightLiteral, out decimal right)
                && TryGetNumber(assignedLiteral, out decimal assigned)
                && right != assigned)
            {
                return true;
            }
        }

        return false;
    }

    private static IEnumerable<SqlExpr> Conjuncts(SqlExpr predicate)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(predicate);
        while (pending.Count > 0)
        {
            SqlExpr? current = Unparenthesize(pending.Pop());
            if (current is SqlAnd conjunction)
            {
                // Right is pushed first so the left operand is popped and yielded first, keeping
                // source order; OR and other predicates are yielded whole.
                pending.Push(conjunction.Right);
                pending.Push(conjunction.Left);
            }
            else if (current is not null)
            {
                yield return current;
            }
        }
    }

    private static bool TryGetColumnName(
        SqlExpr expr,
        out string name)
    {
        name = string.Empty;
        if (Unparenthesize(expr) is not SqlExprName column
            || column is not ISqlSingleNameExpr)
        {
            return false;
        }

        name = column.GetName(NameFormat.Regular);
        return !string.IsNullOrEmpty(name);
    }

    private static bool TryGetNumber(SqlLiteralExpr literal, out decimal value)
    {
        value = 0m;
        // A signed literal is rejected, so a filter of -1 is never treated as a number here.
        if (literal is SqlSignedNumericLiteral { Sign.HasValue: true }
            || literal.Literal.Kind is not (Miberia.AnsiSql.AST.LiteralKind.Number or Miberia.AnsiSql.AST.LiteralKind.Integer
                                            or Miberia.AnsiSql.AST.LiteralKind.Decimal or Miberia.AnsiSql.AST.LiteralKind.Real))
        {
            return false;
        }

        return decimal.TryParse(
            literal.Literal.Text,
            NumberStyles.Number,
            CultureInfo.InvariantCulture,
            out value);
    }

    /// <summary>
    /// Recognizes <c>IF @@ROWCOUNT = 0 BREAK;</c> and <c>IF @@ROWCOUNT &lt; n BREAK;</c>
    /// and returns in <paramref name="bound"/> the smallest row count that keeps the
    /// loop running.
    /// </summary>
    private static bool TryGetRowCountExitGuard(
        ICompound statement,
        [NotNullWhen(true)] out TSqlAtNameExpr? rowCountRead,
        out int bound)
    {
        rowCountRead = null;
        bound = 0;
        if (TSqlSetRowcountUtils.Unwrap(statement) is not SqlBaseIf
            {
                ElseIf: { Count: 0 },
                Else.HasValue: false,
                Statements: { Count: 1 }
            } ifStatement
            || !IsUnlabeledBreak(ifStatement.Statements[0])
            || Unparenthesize(ifStatement.ConditionalExpression) is not SqlComparisonOperation
            {
                Alias.HasValue: false
            }
            comparison
            || Unparenthesize(comparison.Left) is not TSqlAtNameExpr
            {
                Name.Text: var rowCountName
            } atNameRead
            || !string.Equals(rowCountName, "@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)
            || !TSqlSetRowcountUtils.TryGetLiteralLimit(Unparenthesize(comparison.Right), out int guardBound))
        {
            return false;
        }

        switch (comparison)
        {
            // @@ROWCOUNT = 0 exits only on an empty pass, so any pass of 1 or more rows keeps
            // running.
            case SqlEql when guardBound == 0:
                bound = 1;
                break;
            // @@ROWCOUNT < n keeps running only while a pass touches at least n rows; a bound of 0
            // or less could never be met and is rejected.
            case SqlLt when guardBound > 0:
                bound = guardBound;
                break;
            default:
                return false;
        }

        rowCountRead = atNameRead;
        return true;
    }

    /// <summary>A <c>BREAK</c> without label or condition.</summary>
    private static bool IsUnlabeledBreak(ISqlStatement statement)
    {
        return statement is not null
            && TSqlSetRowcountUtils.Unwrap(statement) is SqlFlowInterruptionStatement
            {
                Action.Kind: Miberia.AnsiSql.AST.Keyword.Break, LabelName.HasValue: false, Condition.HasValue: false
            };
    }

    /// <summary>A <c>SET ROWCOUNT</c> that lifts the row limit.</summary>
    private static bool IsZeroLimitStatement(ICompound statement)
    {
        return TSqlSetRowcountUtils.Unwrap(statement) is TSqlSimpleSetStatement set
            && TSqlSetRowcountUtils.IsSetRowcount(set)
            && TSqlSetRowcountUtils.IsZeroLimit(set);
    }

    private static bool ContainsSetRowcount(ICompound statement)
    {
        return statement.Descendants(false).Prepend(statement).Any(
            node => node is TSqlSimpleSetStatement set && TSqlSetRowcountUtils.IsSetRowcount(set));
    }

    /// <summary>
    /// The statement that holds the loop is followed by a <c>SET ROWCOUNT</c> that
    /// lifts the limit, or is the last statement of the routine body.
    /// </summary>
    private static bool IsLimitLiftedAfterLoop(
        SqlBaseLoopBody loopBody,
        TSqlPreProcessContext ctx)
    {
        IAst chainChild = loopBody;
        foreach (Compound parent in ctx.GetParents())
        {
            // Parent lists may contain the current chain node itself; it is skipped so the search
            // continues from its real container.
            if (ReferenceEquals(parent, chainChild))
            {
                continue;
            }

            // The WHILE and any terminated wrapper around it are climbed through so the index
            // search happens in the list that holds the loop statement.
            if (parent is SqlWhile or ISqlStatementWithTermination)
            {
                chainChild = parent;
                continue;
            }

            if (!TSqlSetRowcountUtils.TryGetStatements(parent, out IReadOnlyList<ICompound>? statements))
            {
                return false;
            }

            int index = IndexOf(statements, chainChild);
            if (index < 0)
            {
                return false;
            }

            if (index + 1 < statements.Count)
            {
                // Only the statement directly after the loop counts; a later lift would leave the
                // limit active in between.
                return IsZeroLimitStatement(statements[index + 1]);
            }

            // At the end of a list only the routine body ends the limit's effect; inside an IF or
            // block the next statements outside could still run limited.
            return parent is TSqlRoutineBody;
        }

        return false;
    }

    private static int IndexOf(
        IReadOnlyList<ICompound> statements,
        IAst node)
    {
        for (int i = 0; i < statements.Count; i++)
        {
            // List entries may be wrappers around the statement, so both the entry and its
            // unwrapped form are compared.
            if (ReferenceEquals(statements[i], node)
                || ReferenceEquals(TSqlSetRowcountUtils.Unwrap(statements[i]), node))
            {
                return i;
            }
        }

        return -1;
    }

    private static SqlExpr? Unparenthesize(SqlExpr? expr)
    {
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            expr = parenthesized.Expr.First;
        }

        return expr;
    }
}
