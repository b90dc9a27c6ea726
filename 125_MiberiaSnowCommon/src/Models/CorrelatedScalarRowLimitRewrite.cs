namespace Miberia.Snow.Common.Models;

/// <summary>
/// Rewrite applied when a MIN/MAX SELECT-list function spans a LIMIT 1 row-limited scalar subquery under ROW_NUMBER ORDER BY ordinal 1 and Microsoft SQL Server exposes no row order on the limited result (T-SQL Msg 1033 without TOP/FOR XML). Output column names always stay the original alias -- the pass targets only aliased/implicit scalar subqueries in SELECT lists, never data-modifying statements.
/// </summary>
public enum CorrelatedScalarRowLimitRewrite
{
    /// <summary>
    /// No rewrite needed.
    /// </summary>
    None,

    /// <summary>
    /// The T-SQL spellings of <see cref="None"/> (099): Unknown is what an undecorated subquery reads as
    /// (TSqlCorrelatedScalarRowLimitReplacer applies only to other values); ExactScalarAggregate is the
    /// analysis' verdict for a correlated scalar without TOP or grouping, which already yields one value.
    /// </summary>
    Unknown = None,
    ExactScalarAggregate = None,

    /// <summary>
    /// Uncorrelated group over a single table column with no non-constant predicates -- the group key sequence spans the whole base table -- the row LIMIT is dropped.
    /// </summary>
    /// <example>
    /// <para>Original:</para>
    /// <code>
    /// SELECT (SELECT MIN(name) FROM accounts LIMIT 1) AS result;
    /// </code>
    /// <para>Converted:</para>
    /// <code>
    /// SELECT (SELECT MIN(name) FROM accounts) AS result;
    /// </code>
    /// </example>
    DropRowLimit,

    /// <summary>
    /// The T-SQL spellings of <see cref="DropRowLimit"/> (099): an aggregate under TOP n (n &gt;= 1) without ORDER BY
    /// already yields one row, so the replacer keeps the projection and removes the TOP.
    /// </summary>
    LimitOne = DropRowLimit,
    AggregateCallRowRedundant = DropRowLimit,

    /// <summary>
    /// Non-aggregate function value (LOWER, ABS, ...) with neither a bare DISTINCT in the subquery nor a DISTINCT/GROUP BY at the enclosing SELECT -- the limited row is one arbitrary group member.
    /// </summary>
    ArbitraryRow,

    /// <summary>
    /// The T-SQL spellings of <see cref="ArbitraryRow"/> (099): TOP 1 without ORDER BY over a non-aggregate projection
    /// becomes ANY_VALUE of the projection.
    /// </summary>
    AnyValue = ArbitraryRow,
    ProjectionExpressionArbitraryRow = ArbitraryRow,

    /// <summary>
    /// Value function = MAX and no DESC key at ordinal 1 -- the greatest-value-of argument wins over author order.
    /// </summary>
    /// <example>
    /// <para>Original:</para>
    /// <code>
    /// SELECT (SELECT MAX(name) FROM accounts LIMIT 1) AS result;
    /// </code>
    /// <para>Converted:</para>
    /// <code>
    /// SELECT (SELECT MAX(name) FROM accounts) AS result;
    /// </code>
    /// </example>
    GreatestValue,

    /// <summary>
    /// The T-SQL spellings of <see cref="GreatestValue"/> (099): TOP 1 col ORDER BY col DESC becomes MAX(col)
    /// (SQL Server sorts NULLs last when descending).
    /// </summary>
    Max = GreatestValue,
    OrderedSingleRowDescendingClosure = GreatestValue,

    /// <summary>
    /// Value function = MIN and no ascending key at ordinal 1 -- the least-value-of argument wins over author order.
    /// </summary>
    /// <example>
    /// <para>Original:</para>
    /// <code>
    /// SELECT (SELECT MIN(name) FROM accounts LIMIT 1) AS result;
    /// </code>
    /// <para>Converted:</para>
    /// <code>
    /// SELECT (SELECT MIN(name) FROM accounts) AS result;
    /// </code>
    /// <para>Note: LEAST returns JSON null if any input is null, so the rewrite adds an IS NULL guard returning JSON null when the column and/or any virtual-predicate value expression is null.</para>
    /// </example>
    LeastValueWithNullGuard,

    /// <summary>
    /// The T-SQL spellings of <see cref="LeastValueWithNullGuard"/> (099): TOP 1 col ORDER BY col ASC becomes
    /// IFF(COUNT(*) &gt; COUNT(col), NULL, MIN(col)) (SQL Server sorts NULLs first when ascending).
    /// </summary>
    NullAwareLeast = LeastValueWithNullGuard,
    OrderedSingleRowClosure = LeastValueWithNullGuard,

    /// <summary>
    /// Empty-result guard form -- SELECT <f> FROM (SELECT <value> LIMIT 1) sub WHERE <original subquery predicates> -- because the group's subquery predicates may yield zero rows. The LIMIT operand is its own select item with a NULL guard, so DISTINCT is rejected unless DISTINCT is grouped at the guard level and GROUP BY, GROUPING SETS, cube, or rollup only at the empty-result guard.
    /// </summary>
    /// <example>
    /// <para>Original:</para>
    /// <code>
    /// SELECT (SELECT LOWER(name) FROM accounts WHERE is_active = 1 LIMIT 1) AS result;
    /// </code>
    /// <para>Converted:</para>
    /// <code>
    /// SELECT CASE WHEN sub.name IS NULL THEN NULL ELSE LOWER(sub.name) END AS result
    /// FROM (SELECT name FROM accounts WHERE is_active = 1 LIMIT 1) AS sub;
    /// </code>
    /// </example>
    EmptyResult,

    /// <summary>
    /// The T-SQL spellings of <see cref="EmptyResult"/> (099): TOP 0 yields no row, so the subquery becomes a NULL
    /// cast to the type TSqlSubqueryTypePreProcess records for this verdict.
    /// </summary>
    TypedNull = EmptyResult,
    EmptyResultRowRedundant = EmptyResult,

    /// <summary>
    /// Correlated (row-constructor SELECT <3 over a value expression) or correlated HAVING use, with no outer aggregate of the value function wrapping the expression and with at most one correlated column reference; the plain Pure pipeline's enclosing-level predicates, GROUP BY clause, DISTINCT keyword, and select-list ordering are bypassed, and predicates that do not reference the value function at all are lifted to the outer level. No non-correlated subquery predicate list or aggregate-HAVING only yet; the definitive assessment only reports scalar-subquery shapes.
    /// </summary>
    SingleCorrelatedGroup,

    /// <summary>
    /// The T-SQL spellings of <see cref="SingleCorrelatedGroup"/> (099): an aggregate grouped only on keys equated to
    /// outer columns yields one group per outer row or none, so the GROUP BY is removed and the value guarded by
    /// IFF(COUNT(*) = 0, NULL, value).
    /// </summary>
    NullWhenNoRows = SingleCorrelatedGroup,
    MultiRowCorrelatedReferenceUnawareAggregate = SingleCorrelatedGroup,

    /// <summary>
    /// Boolean combinations of EXISTS/ANY/ALL sub-predicates or multiple ANY/ALL, FROM joins (comma-separated), or any structural case not proven single-table correspondence.
    /// </summary>
    NotProvable,

    /// <summary>
    /// The T-SQL spelling of <see cref="NotProvable"/> (099): a row limit the analysis cannot filter away (PERCENT,
    /// WITH TIES, OFFSET, computed counts, other GROUP BY ...).
    /// </summary>
    Unfilterable = NotProvable,
}
