using System;
using System.Collections.Frozen;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Reads off the shapes of a T-SQL variable-assignment <see cref="SqlSelect"/>
/// that yields at most one row.
/// </summary>
public static class TSqlSingleRowAssignmentQuery
{
    private const string StarProjection = "*";

    /// <summary>
    /// Set-function names that evaluate to exactly one row, also on empty
    /// input.
    /// </summary>
    private static readonly FrozenSet<string> PlainAggregates = new[]
    {
        "AVG",
        "COUNT",
        "COUNT_BIG",
        "MAX",
        "MIN",
        "SUM"
    }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Decides whether the expression is a call to one of the plain
    /// aggregates; composite functions never match.
    /// </summary>
    public static bool IsPlainAggregate(SqlExpr expression) =>
        expression switch
        {
            SqlCompositeFunction => false,
            SqlGeneralSetFunctionAnsi general => PlainAggregates.Contains(general.ComputationalOperation.Text),
            SqlFunctionExpr function => TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var name)
                                        && PlainAggregates.Contains(name),
            _ => false
        };

    /// <summary>
    /// True when the select always answers one row and its projection is a
    /// local-variable assignment, and either it has no <c>FROM</c> clause,
    /// it reads no local variable other than the assignment target, or its
    /// <c>FROM</c> clause holds exactly one table reference and the select
    /// has no nested query.
    /// </summary>
    public static bool IsSingleRow(SqlSelect select)
    {
        var body = select.SelectBody;
        if (!AlwaysAnswersOneRow(select)
            || body.Columns.First is not TSqlLocalVariableAssignExpression assignment)
            return false;

        // With no FROM clause AlwaysAnswersOneRow has already ruled out WHERE and nested selects
        // reading variables, so one row is certain.
        if (body.FromClause is null)
            return true;

        // A FROM clause here means the projection is a plain aggregate; it still counts when no
        // other variable is read, or when the source is one plain table with no subquery.
        return !ReadsRoutineVariable(select, assignment)
               || (HoldsExactlyOneTableReference(body.FromClause) && !HoldsNestedQuery(select));
    }

    /// <summary>
    /// True when the select always yields exactly one row: a single
    /// local-variable assignment projection with no start options and no
    /// <c>GROUP BY</c>, <c>HAVING</c>, <c>ORDER BY</c>, limit or
    /// <c>INTO</c> clause. Without a <c>FROM</c> clause there must be no
    /// <c>WHERE</c> clause and no nested select reading a local variable;
    /// with a <c>FROM</c> clause the projection must be a plain aggregate.
    /// </summary>
    public static bool AlwaysAnswersOneRow(SqlSelect select)
    {
        var body = select.SelectBody;
        // Exactly one column is required, so a select assigning two variables at once never
        // qualifies even when each part would.
        if (body.Columns.Count != 1
            || body.Columns.First is not TSqlLocalVariableAssignExpression assignment
            || body.StartOptions.Count > 0
            || body.GroupByClause is not null
            || body.HavingClause is not null
            || body.OrderByClause is not null
            || body.LimitClause is not null
            || body.IntoClause is not null)
            return false;

        // Without a source table the select evaluates its projection once, but a WHERE clause
        // could filter that row away, giving zero rows.
        if (body.FromClause is null)
            return body.WhereClause is null && !HoldsNestedQueryReadingRoutineVariable(select);

        // An aggregate without GROUP BY answers one row even on an empty table, which is why GROUP
        // BY and HAVING were rejected above.
        return IsPlainAggregate(assignment.Expression);
    }

    /// <summary>
    /// True when the select assigns a single named column (not <c>*</c>)
    /// to a local variable with <c>=</c>, has no start options and no
    /// <c>GROUP BY</c>, <c>HAVING</c>, <c>ORDER BY</c>, limit or
    /// <c>INTO</c> clause, and reads from exactly one <c>FROM</c> element
    /// that is a table or a chain of inner joins of tables on
    /// <c>ON</c> conditions. The <c>FROM</c> clause must reference no
    /// local variable and the select must hold no nested query.
    /// </summary>
    public static bool IsAnyValueLookup(SqlSelect select)
    {
        var body = select.SelectBody;
        if (body.Columns.Count != 1
            || body.Columns.First is not TSqlLocalVariableAssignExpression assignment
            || assignment.Expression is not SqlExprName column
            || assignment.Operator.Kind != Operator.Assignment
            || column.GetName(NameFormat.OriginalCaseName) == StarProjection
            || body.StartOptions.Count > 0
            || body.GroupByClause is not null
            || body.HavingClause is not null
            || body.OrderByClause is not null
            || body.LimitClause is not null
            || body.IntoClause is not null)
            return false;

        var fromClause = body.FromClause;
        if (fromClause is null || fromClause.Tables is not { Count: 1 } fromTables
            || !IsInnerJoinOfTables(fromTables[0])
            || fromClause.DescendentCompounds(false).OfType<TSqlAtNameExpr>().Any())
            return false;

        // Nested queries anywhere in the select, including the WHERE clause, disqualify the
        // lookup.
        return !HoldsNestedQuery(select);
    }

    /// <summary>
    /// True when the select contains a select body other than its own that
    /// references a local variable.
    /// </summary>
    private static bool HoldsNestedQueryReadingRoutineVariable(SqlSelect select) =>
        select.DescendentCompounds(false).OfType<SqlSelectBody>()
            .Any(body => !ReferenceEquals(body, select.SelectBody) &&
                         body.DescendentCompounds(false).OfType<TSqlAtNameExpr>().Any());

    /// <summary>
    /// True when some compound inside the select reads a local variable
    /// other than its own assignment target.
    /// </summary>
    public static bool ReadsRoutineVariable(SqlSelect select, TSqlLocalVariableAssignExpression assignment) =>
        select.DescendentCompounds(false).OfType<TSqlAtNameExpr>()
            .Any(read => !ReferenceEquals(read, assignment.Variable));

    /// <summary>
    /// True when the from clause holds exactly one from element and it is
    /// a table reference other than a derived table.
    /// </summary>
    private static bool HoldsExactlyOneTableReference(SqlFromClause from)
    {
        // Descendants are collected across the whole clause, so a join counts its nested tables
        // too and yields more than one element.
        var elements = from.DescendentCompounds(false).OfType<SqlFromElement>().ToList();
        return elements.Count == 1
               && elements[0] is ISqlTableReference reference
               && reference is not SqlDerivedTableFactor;
    }

    /// <summary>
    /// True when the element is a table reference or a join chain whose
    /// every step is a non-natural, non-partitioned inner join (or a join
    /// without type) with an <c>ON</c> condition on a table reference.
    /// </summary>
    private static bool IsInnerJoinOfTables(SqlFromElement element)
    {
        switch (element)
        {
            case SqlTableOrQueryFactor:
                return true;

            // Joins nest on the left: each step checks its right side here and recurses into the
            // left side until a plain table ends the chain.
            case SqlJoinedTable
            {
                Join: SqlNaturalQualifiedJoin
                {
                    // Natural and partitioned joins are rejected because their row pairing is not
                    // a plain ON match.
                    Natural.HasValue: false, PartitionBy.HasValue: false, PartitionBy2.HasValue: false,
                    Type: { HasValue: false } or { Value: SqlInner },
                    Specification: { HasValue: true, Value: SqlOnCondition },
                    TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor }
                } join
            } joined:
                return IsInnerJoinOfTables(joined.TableReference);

            // Outer or cross joins, joins with USING, and other from elements fall here and fail
            // the check.
            default:
                return false;
        }
    }

    /// <summary>
    /// True when the select contains another select besides its own body.
    /// </summary>
    public static bool HoldsNestedQuery(SqlSelect select) =>
        select.DescendentCompounds(false).OfType<SqlSelectBody>()
            .Any(body => !ReferenceEquals(body, select.SelectBody));
}
