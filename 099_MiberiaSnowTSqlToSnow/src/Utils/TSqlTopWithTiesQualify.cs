/*
 * Decides whether a T-SQL TOP n WITH TIES select can become a QUALIFY filter on RANK() OVER (ORDER
 * BY ...) <= n, and builds that filter. IsRewritable is the gate: it checks the TOP clause and the
 * body shape, proves every sort key and projected value through literal-sourced derived tables,
 * VALUES constructors or a single base table, and walks ctx's ancestor list to confirm the rows
 * reach the statement level unchanged. A caller then uses TryTakeOwnRowCount to pop the pending
 * row count from ctx.TopToLimitExpressions, but only when it belongs to this body's own TOP.
 * TryRewrite replaces the ORDER BY with the QUALIFY plus a presentation ORDER BY and drops the
 * TOP. Queries matching the row-number idiom of TSqlRowNumberTiesQualify take that class's path in
 * both the gate and the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Rewrites T-SQL TOP n WITH TIES over an ordered SELECT into a QUALIFY filter on
/// RANK() OVER (ORDER BY ...) &lt;= n, when the position of the query and its sort keys
/// are proven safe to rewrite.
/// </summary>
internal static class TSqlTopWithTiesQualify
{
    /// <summary>
    /// Shared emitter that builds the QUALIFY, RANK, OVER, comparison and NULLS FIRST/LAST nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Compared case-insensitively with the text of an ASC/DESC token to detect descending order.
    /// </summary>
    private const string DescKeyword = "DESC";
    /// <summary>
    /// Ancestor entries consumed by a pass-through derived table: SqlSubQuery,
    /// SqlDerivedTableFactor, SqlFromClause, SqlSelectBody, SqlSelect.
    /// </summary>
    private const int DerivedTableHops = 5;
    /// <summary>
    /// Ancestor entries consumed by a plain INSERT source: SqlInsertValuesSubQuery,
    /// TSqlInsertIntoBodyStatement, TSqlInsertBodyStatement, SqlInsertStatement.
    /// </summary>
    private const int InsertSourceHops = 4;
    /// <summary>
    /// Ancestor entries consumed by a CTE member: SqlCommonTableExpression followed by its
    /// SqlWithCte.
    /// </summary>
    private const int CteMemberHops = 2;
    /// <summary>
    /// Ancestor entries for an inline function return: SqlSubQuery, SqlReturnStatement, TSqlStat,
    /// TSqlRoutineBody, SqlCreateFunction.
    /// </summary>
    private const int InlineFunctionReturnHops = 5;

    /// <summary>
    /// Types classified as the Numeric family; keys of these types go into RANK's ORDER BY as they
    /// are, with no collation wrapper.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> ExactNumericValueTypes =
        new HashSet<SqlType>
        {
            SqlType.Bit, SqlType.Tinyint, SqlType.Byteint, SqlType.Smallint, SqlType.Int,
            SqlType.Integer, SqlType.Bigint, SqlType.Int8, SqlType.Decimal, SqlType.Dec,
            SqlType.Numeric, SqlType.Number, SqlType.Money, SqlType.SmallMoney,
        };

    /// <summary>
    /// The only types classified as Character; any other type, fixed-length CHAR included, leaves
    /// TryClassify false and the key unproven.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> VariableLengthCharacterValueTypes =
        new HashSet<SqlType> { SqlType.Varchar, SqlType.NVarchar };

    /// <summary>
    /// Records what last consumed the rows during the ancestor scan, and so which ancestors may
    /// still follow.
    /// </summary>
    private enum RowPosition
    {
        /// <summary>
        /// Still a plain select; only in this state may a view or inline function definition accept
        /// the rows.
        /// </summary>
        Select,
        /// <summary>
        /// Rows feed a set operation; after this only set operation nodes, WITH statements or
        /// statement containers may follow.
        /// </summary>
        SetOperation,
        /// <summary>
        /// Rows have become a statement's result (WITH body, INSERT source or CTE consumer); only
        /// containers or another WITH step may follow.
        /// </summary>
        Statement,
    }

    /// <summary>
    /// Value family proven for a sort key or projected value; None means unproven or only NULL.
    /// </summary>
    private enum SortKeyFamily
    {
        None,
        Numeric,
        Character,
    }

    /// <summary>
    /// Gate used before translation; returns true only when the TOP, the body shape, every sort
    /// key, every projected value and the query's position all pass.
    /// </summary>
    internal static bool IsRewritable(
        TSqlTopClause top,
        SqlSelectBody body,
        TSqlToSnowContext ctx)
    {
        // RANK() <= n compares against a row count, so PERCENT cannot be expressed, and without
        // WITH TIES this rewrite has nothing to do.
        if (!top.WithTies.HasValue || top.Percent.HasValue)
        {
            return false;
        }

        if (body?.OrderByClause == null)
        {
            return false;
        }

        // The row-number idiom has its own body-shape rule and may also sit directly in a view or
        // inline table-valued function.
        if (TSqlRowNumberTiesQualify.IsIdiom(top.Expression, body.OrderByClause))
        {
            return TSqlRowNumberTiesQualify.HasAdmittedBodyShape(body)
                && IsPositionAdmitted(body, ctx, admitsRowsetDefinition: true);
        }

        if (!HasProvenBodyShape(body))
        {
            return false;
        }

        // Run only to prove each key can be ranked; the columns are rebuilt later in
        // TryBuildQualify. The same body serves as translated and source body here.
        if (!TryBuildWindowOrderColumns(body.OrderByClause, body, body, ctx, out _))
        {
            return false;
        }

        if (ProjectsUnprovenValue(body, ctx))
        {
            // Every projected value must be proven through the same lineage as the sort keys.
            return false;
        }

        // The general path does not admit view or inline function definitions as the final
        // consumer.
        return IsPositionAdmitted(body, ctx, admitsRowsetDefinition: false);
    }

    /// <summary>
    /// Requires the unchanged path to the statement and rejects the position when ctx's parents
    /// report a CROSS/OUTER APPLY clause.
    /// </summary>
    private static bool IsPositionAdmitted(
        SqlSelectBody body, TSqlToSnowContext ctx, bool admitsRowsetDefinition)
    {
        if (!ReachesStatementUnchanged(body, ctx, admitsRowsetDefinition))
        {
            return false;
        }

        return !ctx.GetParents().HasOfType<TSqlCrossOuterApplyClause>(ctx);
    }

    /// <summary>
    /// Walks ctx.GetParents outward from the body. Entries after the body's index are its
    /// ancestors, nearest first. For a standalone SELECT TOP 2 WITH TIES ..., the entry after the
    /// SqlSelect is a TSqlStat, so the rest must all be containers. The scan returns true when it
    /// runs out of ancestors.
    /// </summary>
    private static bool ReachesStatementUnchanged(
        SqlSelectBody body, TSqlToSnowContext ctx, bool admitsRowsetDefinition)
    {
        var parents = ctx.GetParents();
        int body_index = 0;
        // When the body is not found, body_index ends at parents.Count and the next check rejects.
        while (body_index < parents.Count && !ReferenceEquals(parents[body_index], body))
        {
            body_index++;
        }

        // The body must be owned directly by a SqlSelect; the scan starts at the ancestor above
        // that select.
        if (body_index + 1 >= parents.Count || parents[body_index + 1] is not SqlSelect)
        {
            return false;
        }

        // Body whose projected names later derived-table or CTE consumers are checked against; it
        // moves outward at each pass-through.
        var rows = body;
        // Stays true until a pass-through derived table has wrapped the rows, so a set operation
        // cannot consume the TOP body directly.
        bool can_reach_rowset = true;
        var position = RowPosition.Select;

        int above = body_index + 2;
        while (above < parents.Count)
        {
            var parent = parents[above];

            // Script, batch, block, routine and create-procedure wrappers are
            // harmless containers for a finished query expression.
            if (IsStatementContainer(parent))
            {
                // Once a container is reached, every remaining ancestor must also be a container.
                return AreStatementContainers(parents, above);
            }

            // A view definition or an inline table-valued function return carries the rows unchanged.
            if (admitsRowsetDefinition
                && position == RowPosition.Select
                && IsRowsetDefinitionQuery(parents, above, ctx))
            {
                return true;
            }

            // Matches only when the rows are the WITH clause's main statement, not one of its CTE
            // definitions.
            if (parent is SqlWithCte cte
                && ReferenceEquals(cte.Statement, parents[above - 1]))
            {
                // The rows are the statement of a WITH clause.
                position = RowPosition.Statement;
                above++;
                continue;
            }

            // After a statement position, anything other than containers or another WITH step
            // would change the rows.
            if (position == RowPosition.Statement)
            {
                return false;
            }

            // A set operation may consume the rows only after a pass-through derived table.
            if (parent is SqlSetOperation or SqlSetOperationPart)
            {
                if (can_reach_rowset)
                {
                    // Set operations are rejected while the rows still come straight from the TOP
                    // body.
                    return false;
                }

                position = RowPosition.SetOperation;
                above++;
                continue;
            }

            // Past a set operation only further set operation nodes, WITH statements or containers
            // are allowed.
            if (position == RowPosition.SetOperation)
            {
                return false;
            }

            // A pure derived table whose outputs name the consumer's sole FROM source is a
            // transparent form of the outer select list. Keep scanning outward at the new body.
            if (TryPassThroughDerivedTable(
                    parents, above, rows, out var pass_through_consumer))
            {
                rows = pass_through_consumer;
                can_reach_rowset = false;
                // Skips the five matched entries; from here on, names are checked against the
                // outer consumer's projection.
                above += DerivedTableHops;
                continue;
            }

            // INSERT ... SELECT with a plain named target passes the rows to the table unchanged.
            if (IsPlainInsertSource(parents, above))
            {
                position = RowPosition.Statement;
                above += InsertSourceHops;
                continue;
            }

            // A plain, singly referenced CTE may carry the rows to its consuming statement.
            if (IsCteMemberPassedThrough(parents, above, rows, ctx))
            {
                position = RowPosition.Statement;
                above += CteMemberHops;
                continue;
            }

            return false;
        }

        // No disqualifying ancestor was found before the list ended.
        return true;
    }

    /// <summary>
    /// Recognizes two shapes. One is a CREATE VIEW whose query expression is exactly these rows.
    /// The other, only inside a table-valued function, is a RETURN of a subquery that is the
    /// function body's statement. Each shape must have only containers above it.
    /// </summary>
    private static bool IsRowsetDefinitionQuery(
        ArrayList<Compound>.Array parents, int above, TSqlToSnowContext ctx)
    {
        if (above + 1 < parents.Count
            && parents[above] is SqlViewQueryExpression view
            && ReferenceEquals(view.QueryExpression, parents[above - 1])
            && parents[above + 1] is SqlCreateView { QueryExpression.HasValue: true }
                view_definition
            && ReferenceEquals(view_definition.QueryExpression.Value, view))
        {
            return AreStatementContainers(parents, above + 2);
        }

        // The bounds check guarantees that the five entries above+0 through above+4 exist before
        // they are indexed.
        return ctx.IsInTableValuedFunction
            && above + InlineFunctionReturnHops - 1 < parents.Count
            && parents[above] is SqlSubQuery sub_query
            && parents[above + 1] is SqlReturnStatement
            {
                ReturnValue.HasValue: true,
            } ret
            && ReferenceEquals(ret.ReturnValue.Value, sub_query)
            && parents[above + 2] is TSqlStat
            && parents[above + 3] is TSqlRoutineBody
            && parents[above + 4] is SqlCreateFunction
            && AreStatementContainers(parents, above + InlineFunctionReturnHops);
    }

    /// <summary>
    /// Matches the chain from a derived table's subquery up to the outer SqlSelect, then requires
    /// the outer body to be a plain rename-free projection of the inner rows.
    /// </summary>
    private static bool TryPassThroughDerivedTable(
        ArrayList<Compound>.Array parents,
        int above,
        SqlSelectBody rows,
        out SqlSelectBody consumer)
    {
        // Left null whenever the match fails, so callers use it only on a true result.
        consumer = null;
        if (above + DerivedTableHops - 1 >= parents.Count
            || parents[above] is not SqlSubQuery
            || parents[above + 1] is not SqlDerivedTableFactor derived
            || parents[above + 2] is not SqlFromClause
            || parents[above + 3] is not SqlSelectBody candidate
            || parents[above + 4] is not SqlSelect
            || !PassesRowsThroughByName(candidate, derived, rows))
        {
            return false;
        }

        consumer = candidate;
        return true;
    }

    /// <summary>
    /// Requires the rows to be the exact query of an INSERT source with no OVERRIDE or USING
    /// clause, a plain named target, and no TOP or OUTPUT on the insert body.
    /// </summary>
    private static bool IsPlainInsertSource(ArrayList<Compound>.Array parents, int above)
    {
        return above + InsertSourceHops - 1 < parents.Count
            && parents[above] is SqlInsertValuesSubQuery source
            && CarriesQueryUnchanged(source, parents[above - 1])
            && parents[above + 1] is TSqlInsertIntoBodyStatement into
            && ReferenceEquals(into.InsertBody.Value, source)
            && IsPlainInsertInto(into)
            && parents[above + 2] is TSqlInsertBodyStatement insert_body
            && !insert_body.Top.HasValue
            && !insert_body.OutputClause.HasValue
            && parents[above + 3] is SqlInsertStatement;
    }

    /// <summary>
    /// The source must hold this exact query object, with neither an override clause nor a using
    /// clause.
    /// </summary>
    private static bool CarriesQueryUnchanged(SqlInsertValuesSubQuery source, object query)
    {
        return ReferenceEquals(source.QueryExpression, query)
            && !source.OverrideClause.HasValue
            && !source.UsingClause.HasValue;
    }

    private static bool IsPlainInsertInto(TSqlInsertIntoBodyStatement into)
    {
        // Only a named target without table hints, OUTPUT or DEFAULT VALUES.
        return into.InsertionTarget is SqlInsertionTargetName
            && !into.WithTableHint.HasValue
            && !into.OutputClause.HasValue
            && !into.DefaultValues.HasValue;
    }

    /// <summary>
    /// Accepts a non-recursive CTE with no column list and no SEARCH or CYCLE clause whose query is
    /// these rows. Its WITH statement (a SELECT or plain INSERT ... SELECT) must read only that
    /// CTE, and read it once. Every output it projects must be a bare name the rows already
    /// project.
    /// </summary>
    private static bool IsCteMemberPassedThrough(
        ArrayList<Compound>.Array parents,
        int above,
        SqlSelectBody rows,
        TSqlToSnowContext ctx)
    {
        return above + CteMemberHops - 1 < parents.Count
            && parents[above] is SqlCommonTableExpression
            {
                Recursive.HasValue: false,
                WithColumnNameList.HasValue: false,
                Search.HasValue: false,
                Cycle.HasValue: false,
            } cte
            && ReferenceEquals(cte.Query, parents[above - 1])
            && parents[above + 1] is SqlWithCte parent
            && TSqlCommonTableExpressionNames.GetKey(cte, ctx.SymbolResolver.KeyFactory)
                    is { } cte_key
            && TryGetStatementSelectBody(parent.Statement, out var consumer)
            && consumer.FromClause?.Tables is { Count: 1 } consumer_tables
            && consumer_tables[0] is SqlTableOrQueryFactor factor
            // The CTE must be referenced exactly once, by the consuming statement.
            && TSqlCommonTableExpressionNames.Names(
                   factor, cte_key, ctx.SymbolResolver.KeyFactory)
            && TSqlCommonTableExpressionDecorations.GetReferenceCount(cte, ctx.ItemInstance) == 1
            && PassesRowsThroughByName(consumer, factor, rows);
    }

    /// <summary>
    /// Returns the select body of a SELECT statement, or the source body of a plain INSERT ...
    /// SELECT; any other statement gives false.
    /// </summary>
    private static bool TryGetStatementSelectBody(ISqlStatement statement,
                                                  out SqlSelectBody body)
    {
        body = null;
        if (statement is SqlSelect select)
        {
            body = select.SelectBody;
            // A SELECT without a body is treated as a failure.
            return body != null;
        }

        // A plain INSERT ... SELECT exposes its source body.
        if (statement is SqlInsertStatement
            {
                Body: TSqlInsertBodyStatement
                {
                    Top.HasValue: false,
                    OutputClause.HasValue: false,
                    IntoBody: TSqlInsertIntoBodyStatement into
                } insert_body
            } insert_statement
            && IsPlainInsertInto(into)
            && into.InsertBody.Value is SqlInsertValuesSubQuery source
            && source.QueryExpression is SqlSelect source_query
            && CarriesQueryUnchanged(source, source_query))
        {
            body = source_query.SelectBody;
        }

        return body != null;
    }

    /// <summary>
    /// The consumer must have no start options, a single clause whose FROM lists only this source,
    /// only an alias option on the source and at least one column. It need not project every inner
    /// column. For example, SELECT t.a FROM (...) t passes when the inner rows project a, while
    /// SELECT t.a + 1 fails.
    /// </summary>
    private static bool PassesRowsThroughByName(
        SqlSelectBody consumer,
        SqlTableFactor source,
        SqlSelectBody rows)
    {
        // The consumer must be a plain projection over the single source.
        if (consumer.StartOptions.Count != 0
            || consumer.SelectBodyClauses.Count != 1
            || consumer.FromClause?.Tables is not { Count: 1 } tables
            || !ReferenceEquals(tables[0], source)
            || !HasOnlyCorrelationOption(source)
            || consumer.Columns.Count == 0)
        {
            return false;
        }

        foreach (var item in consumer.Columns)
        {
            // Unwrap strips an alias, so SELECT t.a AS x still counts as passing a through.
            var unwrapped = Unwrap(item);
            if (unwrapped is not SqlExprName output
                || !TryGetSourceColumnName(output, source, out var column_name)
                || IndexOfProjectedName(rows, column_name) < 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Resolves the column name by factor kind; only derived tables and named tables or queries are
    /// supported.
    /// </summary>
    private static bool TryGetSourceColumnName(SqlExprName name, SqlTableFactor source,
                                               out string columnName)
    {
        columnName = null;
        return source switch
        {
            SqlDerivedTableFactor derived => TryGetDerivedTableColumnName(name, derived,
                out columnName),
            SqlTableOrQueryFactor table_name => TryGetTableColumnName(name, table_name,
                out columnName),
            _ => false,
        };
    }

    /// <summary>
    /// True when every entry from the index onward is a container, and also for an empty range.
    /// </summary>
    private static bool AreStatementContainers(ArrayList<Compound>.Array parents, int from)
    {
        for (int i = from; i < parents.Count; i++)
        {
            if (!IsStatementContainer(parents[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Script, batch, unit, statement, compound block, routine body and CREATE PROCEDURE nodes do
    /// not change a query's rows.
    /// </summary>
    private static bool IsStatementContainer(Compound node)
    {
        return node is TSqlsStat or TSqlsBatch or TSqlsUnit
            or TSqlStat or SqlCompoundStat or TSqlRoutineBody or SqlCreateProcedure;
    }

    /// <summary>
    /// Claims the pending TOP expression for this body. It takes the first TOP start option,
    /// requires WITH TIES, and peeks the shared stack without removing anything until the match is
    /// confirmed.
    /// </summary>
    internal static bool TryTakeOwnRowCount(
        TSqlSelectBody result,
        TSqlToSnowContext ctx,
        out SqlExpr rowCount,
        out TSqlTopClause topClause)
    {
        rowCount = null;
        topClause = null;

        var candidateTopClause = result.StartOptions
            .OfType<TSqlTopClause>()
            .FirstOrDefault();
        if (candidateTopClause == null
            || !candidateTopClause.WithTies.HasValue
            || !ctx.TopToLimitExpressions.TryPeek(out var candidate))
        {
            return false;
        }

        // The pending row count must be this body's own TOP expression, possibly parenthesized.
        if (!ReferenceEquals(candidate, candidateTopClause.Expression)
            && !(candidate is SqlParenthesizedExpr parenthesized_top
                 && ReferenceEquals(parenthesized_top.Expr.First, candidateTopClause.Expression)))
        {
            return false;
        }

        // Popped only after the match, so a failed check leaves the stack as it was.
        rowCount = ctx.TopToLimitExpressions.Pop();
        topClause = candidateTopClause;
        return true;
    }

    /// <summary>
    /// Rebuilds the translated body with QUALIFY in place of its ORDER BY. On failure, rewritten
    /// stays the original result.
    /// </summary>
    internal static bool TryRewrite(
        TSqlSelectBody result,
        SqlExpr rowCount,
        TSqlToSnowContext ctx,
        out TSqlSelectBody rewritten)
    {
        rewritten = result;
        if (!TryBuildQualify(rowCount, result, ctx, out var qualify, out var presentationOrderBy))
        {
            return false;
        }

        // The ORDER BY clause is replaced by QUALIFY followed by the presentation order.
        var clauses = new List<SqlSelectBodyClause>();
        foreach (var clause in result.SelectBodyClauses)
        {
            if (clause is SqlOrderBy)
            {
                clauses.Add(qualify);
                if (presentationOrderBy != null)
                {
                    clauses.Add(presentationOrderBy);
                }
                continue;
            }

            clauses.Add(clause);
        }

        // The predicate accepts every TSqlTopClause passed to it, because QUALIFY now bounds the
        // rows.
        var startOptions = CommonUtils.RemoveElementsFromSequence<ISqlSelectBodyStartOption, TSqlTopClause>(
            result.StartOptions,
            _ => true);
        rewritten = result.Copy(
            startOptions,
            null,
            clauses,
            ctx);
        return true;
    }

    /// <summary>
    /// Uses ctx.OriginalNode, when it is a select body, as the source for the idiom check,
    /// collation proof and type proof. It emits the translated body's expressions. RANK gives tied
    /// rows equal ranks, so for sort values 10, 20, 20, 30 and n = 2 the ranks 1, 2, 2, 4 keep
    /// three rows, the same as TOP 2 WITH TIES.
    /// </summary>
    private static bool TryBuildQualify(
        SqlExpr rowCount,
        SqlSelectBody body,
        TSqlToSnowContext ctx,
        out SqlQualify qualify,
        out SqlOrderBy presentationOrderBy)
    {
        qualify = null;
        presentationOrderBy = null;

        var orderBy = body?.OrderByClause;
        var sourceBody = ctx.OriginalNode as SqlSelectBody ?? body;
        // The idiom is detected on the source ORDER BY, but its filter is built from the
        // translated ORDER BY.
        if (sourceBody != null
            && TSqlRowNumberTiesQualify.IsIdiom(rowCount, sourceBody.OrderByClause))
        {
            return TSqlRowNumberTiesQualify.TryBuildQualify(
                orderBy, rowCount, out qualify);
        }

        if (orderBy == null
            || !TryBuildWindowOrderColumns(orderBy, body, sourceBody, ctx, out var windowOrderColumns))
        {
            return false;
        }

        var windowOrdering = Sql.OrderBy(
            Sequence.Create<SqlOrderByValue, SqlComma>(windowOrderColumns, null, false),
            new Comments());
        var windowSpec = Sql.WindowSpecification(
            null,
            null,
            windowOrdering,
            null,
            new Comments());
        var rankCall = BuildRankCall(windowSpec);
        // The filter compares the rank with the popped row count expression as given,
        // parenthesized or not.
        qualify = Sql.Qualify(Sql.LtEq(rankCall, rowCount, null, new Comments()), new Comments());

        // Keep the translated ORDER BY as the presentation order after QUALIFY.
        presentationOrderBy = BuildPresentationOrderBy(
            orderBy, sourceBody, ctx);
        return true;
    }

    /// <summary>
    /// Rebuilds the final ORDER BY, pairing translated column i with source column i. Keys with a
    /// provable UTF-8 binary collation are replaced by their binary key with explicit NULL order,
    /// as in the RANK terms. Other columns are kept exactly as translated. The column counts match,
    /// because TryBuildWindowOrderColumns checked them first.
    /// </summary>
    private static SqlOrderBy BuildPresentationOrderBy(
        SqlOrderBy orderBy, SqlSelectBody sourceBody, TSqlToSnowContext ctx)
    {
        var sourceOrderBy = sourceBody.OrderByClause;
        var columns = new List<SqlOrderByValue>();
        for (int i = 0; i < orderBy.Columns.Count; i++)
        {
            var column = orderBy.Columns[i];
            if (column is SqlOrderDirection direction
                && sourceOrderBy.Columns[i] is SqlOrderDirection sourceDirection
                && TSqlUtf8BinaryCollationKey.IsProvableKey(
                    sourceDirection.Expr, sourceBody.FromClause, ctx.SymbolResolver)
                && TSqlUtf8BinaryCollationKey.TryBuildKeyAt(
                    sourceOrderBy, orderBy, i, out var bytes))
            {
                column = WithExplicitNullOrdering(direction, bytes, ctx);
            }

            columns.Add(column);
        }

        return orderBy.Copy(
            Sequence.Create<SqlOrderByValue, SqlComma>(columns, null, false),
            ctx);
    }

    /// <summary>
    /// Builds RANK's ORDER BY terms one per column. Every column must be a direction over a
    /// non-literal key with at most ASC/DESC. The key must be either a provable UTF-8 binary
    /// collation key or a value of a proven family. The first column that fails makes the whole
    /// call fail.
    /// </summary>
    private static bool TryBuildWindowOrderColumns(SqlOrderBy orderBy, SqlSelectBody body,
                                                   SqlSelectBody sourceBody,
                                                   TSqlToSnowContext ctx,
                                                   out List<SqlOrderByValue> columns)
    {
        columns = new List<SqlOrderByValue>();
        var sourceOrderBy = sourceBody?.OrderByClause;
        // Translated and source clauses are paired by index, so their lengths must agree.
        if (sourceOrderBy == null || sourceOrderBy.Columns.Count != orderBy.Columns.Count)
        {
            return false;
        }

        for (int i = 0; i < orderBy.Columns.Count; i++)
        {
            if (orderBy.Columns[i] is not SqlOrderDirection direction
                || sourceOrderBy.Columns[i] is not SqlOrderDirection sourceDirection)
            {
                return false;
            }

            // Only ASC/DESC directions and non-literal keys can be ranked.
            if (direction.Direc.HasValue
                && direction.Direc.Value is not SqlAscDescDirection)
            {
                return false;
            }

            if (Unwrap(direction.Expr) is SqlLiteralExpr)
            {
                return false;
            }

            // The collation proof uses the source expression and source FROM, while the binary key
            // is built for position i of the translated clause.
            if (TSqlUtf8BinaryCollationKey.IsProvableKey(
                    sourceDirection.Expr, sourceBody.FromClause, ctx.SymbolResolver))
            {
                // A key with a provable UTF-8 binary collation is ranked by its binary key.
                if (!TSqlUtf8BinaryCollationKey.TryBuildKeyAt(
                        sourceOrderBy, orderBy, i, out var bytes))
                {
                    return false;
                }

                columns.Add(WithExplicitNullOrdering(direction, bytes, ctx));
                continue;
            }

            if (!TryBuildWindowOrderColumn(direction, body, ctx, out var column))
            {
                return false;
            }

            columns.Add(column);
        }

        // An empty ORDER BY gives no ranking and is rejected.
        return columns.Count > 0;
    }

    /// <summary>
    /// Numeric keys keep their expression, and character keys are wrapped by
    /// CaseSensitivityUtils.ApplyCollate. Both get an explicit NULL order.
    /// </summary>
    private static bool TryBuildWindowOrderColumn(SqlOrderDirection direction,
                                                  SqlSelectBody body,
                                                  TSqlToSnowContext ctx,
                                                  out SqlOrderByValue column)
    {
        column = null;
        if (!TryResolveSortKeyFamily(direction.Expr, body, ctx, out var family))
        {
            return false;
        }

        if (family == SortKeyFamily.Numeric)
        {
            // Preserve numeric values, including large precision. Applying the character
            // case-sensitivity wrapper here would turn the exact key into an untyped text term.
            column = WithExplicitNullOrdering(direction, direction.Expr, ctx);
            return true;
        }

        // Character keys get an explicit collation on the RANK order term.
        column = WithExplicitNullOrdering(
            direction,
            CaseSensitivityUtils.ApplyCollate(direction.Expr, false),
            ctx);
        return true;
    }

    /// <summary>
    /// TryProveValue can succeed with None for a NULL literal, which is rejected here. Character
    /// keys must also come only from literals, so a base-table VARCHAR column fails unless the
    /// UTF-8 binary path accepted it earlier.
    /// </summary>
    private static bool TryResolveSortKeyFamily(SqlExpr key, SqlSelectBody body,
                                                TSqlToSnowContext ctx,
                                                out SortKeyFamily family)
    {
        // The key must have a proven numeric or character family.
        if (!TryProveValue(key, body, ctx, out family) || family == SortKeyFamily.None)
        {
            return false;
        }

        if (family == SortKeyFamily.Character
            && !IsCharacterLiteralSourcedKey(key, body))
        {
            family = SortKeyFamily.None;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Every item feeding the key must be a literal, NULL literals included, with at least one
    /// character literal. For example, 'a' and NULL pass; NULL and NULL fail; 'a' and 1 fail.
    /// </summary>
    private static bool IsCharacterLiteralSourcedKey(SqlExpr key, SqlSelectBody body)
    {
        // String comparison still belongs only to explicitly literal-sourced keys.
        if (!TryGetLiteralShowingItems(key, body, out var items))
        {
            return false;
        }

        bool has_character_literal = false;
        foreach (var item in items)
        {
            if (item is not SqlLiteralExpr literal)
            {
                return false;
            }

            var kind = literal.Literal.Kind;
            if (kind != LiteralKind.Null)
            {
                if (kind is not (LiteralKind.CharacterString
                                 or LiteralKind.NLiteral
                                 or LiteralKind.NlString
                                 or LiteralKind.Char))
                {
                    return false;
                }

                has_character_literal = true;
            }
        }

        return has_character_literal;
    }

    /// <summary>
    /// Only a bare or qualified name can be traced; derived-table branches are tried before a
    /// VALUES constructor.
    /// </summary>
    private static bool TryGetLiteralShowingItems(SqlExpr key, SqlSelectBody body,
                                                  out List<SqlExpr> items)
    {
        items = null;
        if (Unwrap(key) is not SqlExprName name)
        {
            return false;
        }

        return TryGetKeyBranchItems(name, body, out items)
            || TryGetRowConstructorItems(name, body, out items);
    }

    /// <summary>
    /// Proves one value's family. A literal is typed directly, and a name is traced to the first
    /// producer that matches: derived table branches, then VALUES rows, then a single base table.
    /// Other expressions such as function calls or arithmetic are unproven. Sort keys and each
    /// projected column both use this.
    /// </summary>
    private static bool TryProveValue(SqlExpr expr, SqlSelectBody body,
                                      TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        var unwrapped = Unwrap(expr);
        if (unwrapped is SqlLiteralExpr literal)
        {
            return TryProveLiteralValue(literal, ctx, out family);
        }

        if (unwrapped is not SqlExprName name)
        {
            return false;
        }

        // Stop at the first value producer.
        return TryProveDerivedTableValue(name, body, ctx, out family)
            || TryProveRowConstructorValue(name, body, ctx, out family)
            || TryProveBaseTableValue(name, body, ctx, out family);
    }

    private static bool TryProveLiteralValue(
        SqlLiteralExpr literal, TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        if (literal.Literal.Kind == LiteralKind.Null)
        {
            // Callers reject all-NULL lineage before using `family`; do not invent a term type.
            return true;
        }

        // The resolver callback lets the type solver look up any symbols the expression names.
        var type = TSqlTypeSolver.Instance.GetType(
            literal,
            resolved => ctx.SymbolResolver.GetSymbol(resolved, null, default),
            null,
            false);
        return type != null && TryClassify(type.Value, out family);
    }

    /// <summary>
    /// Requires a single named table with only an alias, a one- or two-part name that fits it, a
    /// table symbol that CTEs in scope cannot shadow, an existing column symbol and a Numeric or
    /// Character type.
    /// </summary>
    private static bool TryProveBaseTableValue(
        SqlExprName name, SqlSelectBody body, TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        if (body?.FromClause?.Tables is not { Count: 1 } tables
            || tables[0] is not SqlTableOrQueryFactor factor
            || !HasOnlyCorrelationOption(factor)
            || !TryGetTableColumnName(name, factor, out var column_name))
        {
            return false;
        }

        var table_name = factor.TableOrQuery?.GetName(NameFormat.Full);
        // A name that a CTE in scope may bind is not taken as a base table.
        if (string.IsNullOrEmpty(table_name) || !BindsToTable(table_name, ctx))
        {
            return false;
        }

        var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(table_name);
        if (table?.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(column_name))
            is not IColumnSymbol)
        {
            return false;
        }

        var type = TSqlTypeSolver.Instance.GetType(
            name,
            resolved => ctx.SymbolResolver.GetSymbol(resolved, null, default),
            null,
            false);
        return type != null && TryClassify(type.Value, out family);
    }

    /// <summary>
    /// Walks every WITH ancestor and gives false if any CTE could bind the name. A CTE element of
    /// another kind, a CTE without a key, or a key equal to the table's key gives false. Both keys
    /// come from the same key factory and are compared ordinally.
    /// </summary>
    private static bool BindsToTable(string tableName, TSqlToSnowContext ctx)
    {
        var factory = ctx.SymbolResolver.KeyFactory;
        var table_key = factory.CreateKey(tableName)?.Key;
        if (string.IsNullOrEmpty(table_key))
        {
            return false;
        }

        foreach (var parent in ctx.GetParents())
        {
            if (parent is not SqlWithCte cte)
            {
                continue;
            }

            foreach (var element in cte.CTEs)
            {
                if (element is not SqlCommonTableExpression definition)
                {
                    return false;
                }

                var cte_key = TSqlCommonTableExpressionNames.GetKey(definition, factory);
                if (cte_key == null || string.Equals(cte_key, table_key, StringComparison.Ordinal))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts col or qual.col, where qual must name the factor. A three-part name such as
    /// dbo.t.col is rejected.
    /// </summary>
    private static bool TryGetTableColumnName(
        SqlExprName name, SqlTableOrQueryFactor factor, out string columnName)
    {
        columnName = null;
        var names = new List<string>(name.Names);
        if (names.Count > 2 || (names.Count == 2 && !QualifiesTable(Unquote(names[0]), factor)))
        {
            return false;
        }

        // The simple name is the final part, with brackets or quotes trimmed.
        columnName = Unquote(name.GetName(NameFormat.Simple));
        return columnName != null;
    }

    /// <summary>
    /// An alias, when present, is the only accepted qualifier. For example, FROM Orders o accepts
    /// o.Id but rejects Orders.Id. Without an alias, the table's simple name is compared
    /// case-insensitively.
    /// </summary>
    private static bool QualifiesTable(string qualifier, SqlTableOrQueryFactor factor)
    {
        if (qualifier == null)
        {
            return false;
        }

        var alias = Unquote(factor.GetTableAlias()?.GetName(NameFormat.Simple));
        if (alias != null)
        {
            return string.Equals(qualifier, alias, StringComparison.OrdinalIgnoreCase);
        }

        var table_name = Unquote(factor.TableOrQuery?.GetName(NameFormat.Simple));
        return table_name != null && string.Equals(qualifier, table_name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A factor with no options passes.
    /// </summary>
    private static bool HasOnlyCorrelationOption(SqlTableFactor factor)
    {
        // Only an alias is allowed; other options can alter columns or rows.
        foreach (var option in factor.Options)
        {
            if (option is not SqlAsCorrelationName)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Maps a type to its family; any type outside both sets leaves None and returns false.
    /// </summary>
    private static bool TryClassify(SqlType type, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        if (ExactNumericValueTypes.Contains(type))
        {
            family = SortKeyFamily.Numeric;
            return true;
        }

        if (VariableLengthCharacterValueTypes.Contains(type))
        {
            family = SortKeyFamily.Character;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Traces the name into a single derived table of literal-only branches and proves the family
    /// of the values at its ordinal.
    /// </summary>
    private static bool TryProveDerivedTableValue(
        SqlExprName name, SqlSelectBody body, TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        return TryGetKeyBranchItems(name, body, out var items)
            && TryProveLiteralSourcedItems(items, ctx, out family);
    }

    /// <summary>
    /// Every item must be a literal or a CAST of one. Typed items must share one family: items
    /// typed Int and Bigint both give Numeric and pass, while Int next to Varchar fails. Untyped
    /// NULLs are skipped, and at least one typed item is required.
    /// </summary>
    private static bool TryProveLiteralSourcedItems(
        List<SqlExpr> items, TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        bool has_term_type = false;
        foreach (var item in items)
        {
            if (!IsLiteralSourcedItem(item))
            {
                family = SortKeyFamily.None;
                return false;
            }

            var type = TSqlTypeSolver.Instance.GetType(
                item,
                resolved => ctx.SymbolResolver.GetSymbol(resolved, null, default),
                null,
                false);
            if (type == null)
            {
                // An untyped NULL leaves the family to its siblings; all-NULL items are rejected below.
                if (ExpressionUtils.IsNullExpression(item))
                {
                    continue;
                }

                family = SortKeyFamily.None;
                return false;
            }

            if (!TryClassify(type.Value, out var item_family)
                || (has_term_type && item_family != family))
            {
                family = SortKeyFamily.None;
                return false;
            }

            family = item_family;
            has_term_type = true;
        }

        // Only NULLs were seen, so no family is proven.
        if (!has_term_type)
        {
            family = SortKeyFamily.None;
        }

        return has_term_type;
    }

    /// <summary>
    /// Traces the name into a VALUES constructor and proves the family of the values in that
    /// column.
    /// </summary>
    private static bool TryProveRowConstructorValue(
        SqlExprName name, SqlSelectBody body, TSqlToSnowContext ctx, out SortKeyFamily family)
    {
        family = SortKeyFamily.None;
        return TryGetRowConstructorItems(name, body, out var items)
            && TryProveLiteralSourcedItems(items, ctx, out family);
    }

    /// <summary>
    /// Collects, from each VALUES row, the item at the name's column position. A row too short for
    /// that position rejects the key.
    /// </summary>
    private static bool TryGetRowConstructorItems(SqlExprName name, SqlSelectBody body,
                                                  out List<SqlExpr> items)
    {
        items = null;
        if (body?.FromClause?.Tables is not { Count: 1 } tables
            || tables[0] is not SqlTableFactor factor
            || !TryGetRowConstructor(factor, out var values)
            || !TryGetRowConstructorOrdinal(name, factor, out var ordinal))
        {
            return false;
        }

        items = new List<SqlExpr>();
        foreach (SqlParenthesizedExpr row in values.ExpressionList)
        {
            if (row.Expr.Count <= ordinal)
            {
                items = null;
                return false;
            }

            items.Add(Unwrap(row.Expr[ordinal]));
        }

        return items.Count > 0;
    }

    /// <summary>
    /// Accepts a VALUES constructor used directly, or wrapped in parentheses with no options on the
    /// inner factor.
    /// </summary>
    private static bool TryGetRowConstructor(
        SqlTableFactor factor, out TSqlTableValueConstructor values)
    {
        values = null;
        if (factor is TSqlTableValueConstructorTableFactor direct)
        {
            values = direct.TableValueConstructor;
        }
        else if (factor is SqlParenthesizedJoinedTable
                 {
                     Element: TSqlTableValueConstructorTableFactor
                     {
                         Options.Count: 0
                     } wrapped
                 })
        {
            values = wrapped.TableValueConstructor;
        }

        if (values == null)
        {
            return false;
        }

        // Alias/list are positional naming only. Any other option may add, replace, or transform
        // rows around the Value Table Constructor.
        foreach (var option in factor.Options)
        {
            if (option is not SqlAsCorrelationName and not SqlColumnNameList)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Requires a column name list and finds the name in it case-insensitively. For (VALUES (1,
    /// 'a')) v(id, name), v.name gives ordinal 1. A two-part name must use the alias.
    /// </summary>
    private static bool TryGetRowConstructorOrdinal(
        SqlExprName name, SqlTableFactor factor, out int ordinal)
    {
        ordinal = -1;
        var column_list = factor.GetOption<SqlColumnNameList>();
        var names = new List<string>(name.Names);
        if (column_list == null
            || names.Count > 2
            || (names.Count == 2 && !QualifiesRowConstructor(Unquote(names[0]), factor)))
        {
            return false;
        }

        var column_name = Unquote(name.GetName(NameFormat.Simple));
        if (column_name == null)
        {
            return false;
        }

        for (int i = 0; i < column_list.ColumnNames.Count; i++)
        {
            if (string.Equals(Unquote(column_list.ColumnNames[i].GetName(NameFormat.Simple)),
                              column_name,
                              StringComparison.OrdinalIgnoreCase))
            {
                ordinal = i;
                return true;
            }
        }

        return false;
    }

    private static bool QualifiesRowConstructor(string qualifier, SqlTableFactor factor)
    {
        // A row constructor qualifier must match its alias; without an alias, no qualified name is
        // accepted.
        var alias = Unquote(factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.Simple));
        return qualifier != null
            && alias != null
            && string.Equals(qualifier, alias, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Accepts a literal or one level of CAST around a literal, looking through parentheses and
    /// aliases.
    /// </summary>
    private static bool IsLiteralSourcedItem(SqlExpr item)
    {
        var unwrapped = Unwrap(item);
        if (unwrapped is SqlCastSpecification cast
            && cast.CastOperand?.Operand is { } operand
            && operand.HasValue1)
        {
            unwrapped = Unwrap(operand.Value1);
        }

        return unwrapped is SqlLiteralExpr;
    }

    /// <summary>
    /// Resolves the key in a derived table built from literal-only selects. The ordinal comes from
    /// the first branch's projected names, because set operations match columns by position. For
    /// (SELECT 1 AS k, 'x' AS v UNION ALL SELECT 2, 'y') d and key d.v, the ordinal is 1 and the
    /// items are 'x' and 'y'.
    /// </summary>
    private static bool TryGetKeyBranchItems(SqlExpr key, SqlSelectBody body,
                                             out List<SqlExpr> items)
    {
        items = null;
        if (Unwrap(key) is not SqlExprName name
            || body?.FromClause?.Tables is not { Count: 1 } tables
            || tables[0] is not SqlDerivedTableFactor derived
            || !HasOnlyCorrelationOption(derived)
            || derived.DerivedTable is not SqlSubQuery { QueryExpression: { } query }
            || !TryGetBranchBodies(query, out var branches)
            || !TryGetDerivedTableColumnName(name, derived, out var key_name))
        {
            return false;
        }

        int ordinal = IndexOfProjectedName(branches[0], key_name);
        if (ordinal < 0)
        {
            return false;
        }

        items = new List<SqlExpr>();
        foreach (var branch in branches)
        {
            if (branch.Columns.Count <= ordinal)
            {
                items = null;
                return false;
            }

            // Each branch produces its own value at the key's ordinal.
            items.Add(Unwrap(branch.Columns[ordinal]));
        }

        return true;
    }

    /// <summary>
    /// A one-part name is accepted as it is; a two-part name must be qualified by the derived
    /// table's alias.
    /// </summary>
    private static bool TryGetDerivedTableColumnName(SqlExprName keyName, SqlDerivedTableFactor factor,
                                                     out string name)
    {
        name = null;
        var key_names = new List<string>(keyName.Names);
        if (key_names.Count == 1)
        {
            name = Unquote(keyName.GetName(NameFormat.Simple));
            return name != null;
        }

        if (key_names.Count != 2)
        {
            return false;
        }

        var alias = Unquote(factor.GetName()?.GetName(NameFormat.Simple));
        if (alias == null || !string.Equals(Unquote(key_names[0]), alias, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        name = Unquote(keyName.GetName(NameFormat.Simple));
        return name != null;
    }

    /// <summary>
    /// Accepts a single select or a set operation whose left side and every part are plain selects.
    /// A nested set operation or subquery part is rejected. Every branch must be values-only.
    /// </summary>
    private static bool TryGetBranchBodies(ISqlQuery query, out List<SqlSelectBody> branches)
    {
        branches = new List<SqlSelectBody>();
        if (query is SqlSelect select)
        {
            branches.Add(select.SelectBody);
            return IsValuesOnlyBranch(select.SelectBody);
        }

        if (query is not SqlSetOperation set_operation || set_operation.Left is not SqlSelect first)
        {
            return false;
        }

        branches.Add(first.SelectBody);
        foreach (var part in set_operation.Parts)
        {
            if (part is not SqlSetOperationPart { Query: SqlSelect sibling })
            {
                return false;
            }

            branches.Add(sibling.SelectBody);
        }

        foreach (var branch in branches)
        {
            if (!IsValuesOnlyBranch(branch))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A branch with no clauses has no FROM either, so its columns can only be computed from
    /// constants.
    /// </summary>
    private static bool IsValuesOnlyBranch(SqlSelectBody body)
    {
        // A branch with clauses or start options does not project plain values.
        return body != null
            && body.SelectBodyClauses.Count == 0
            && body.StartOptions.Count == 0;
    }

    /// <summary>
    /// Returns the first position whose projected name matches case-insensitively, or -1.
    /// </summary>
    private static int IndexOfProjectedName(SqlSelectBody body, string name)
    {
        for (int i = 0; i < body.Columns.Count; i++)
        {
            if (string.Equals(GetProjectedName(body.Columns[i]), name, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A non-empty alias wins. Otherwise a bare column reference gives its simple name. An
    /// unaliased computed column gives null and matches nothing.
    /// </summary>
    private static string GetProjectedName(SqlExpr item)
    {
        if (item is SqlExprAliasBase alias
            && !string.IsNullOrEmpty(alias.GetAliasName()))
        {
            return Unquote(alias.GetAliasName());
        }

        var value = Unwrap(item) as SqlExprName;
        return value != null ? Unquote(value.GetName(NameFormat.Simple)) : null;
    }

    /// <summary>
    /// Strips bracket and double-quote characters from both ends, so [a] and "a" both become a.
    /// Null stays null.
    /// </summary>
    private static string Unquote(string name)
    {
        return name?.Trim('[', ']', '"');
    }

    /// <summary>
    /// A single unproven column, even one not used in ORDER BY, blocks the rewrite.
    /// </summary>
    private static bool ProjectsUnprovenValue(SqlSelectBody body, TSqlToSnowContext ctx)
    {
        foreach (var item in body.Columns)
        {
            if (!TryProveValue(item, body, ctx, out _))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recurses through nested parentheses and aliases, so ((x)) AS y yields x.
    /// </summary>
    private static SqlExpr Unwrap(SqlExpr expr)
    {
        if (expr is SqlParenthesizedExpr parenthesized)
        {
            return Unwrap(parenthesized.Expr.First);
        }
        if (expr is SqlExprAliasBase alias)
        {
            return Unwrap(alias.Expr);
        }
        return expr;
    }

    /// <summary>
    /// Only TOP may appear among start options, and only FROM and ORDER BY among clauses.
    /// </summary>
    private static bool HasProvenBodyShape(SqlSelectBody body)
    {
        foreach (var option in body.StartOptions)
        {
            if (option is not TSqlTopClause)
            {
                return false;
            }
        }

        foreach (var clause in body.SelectBodyClauses)
        {
            if (clause is not SqlFromClause and not SqlOrderBy)
            {
                // WHERE, GROUP BY, HAVING and other clauses would be lost by the rebuild.
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Makes NULL order explicit. DESC gives NULLS LAST, and ASC or no direction gives NULLS FIRST,
    /// treating NULL as the lowest value. For example, x DESC becomes x DESC NULLS LAST. When the
    /// source already states a NULL order, the copy is built without adding one.
    /// </summary>
    private static SqlOrderByValue WithExplicitNullOrdering(
        SqlOrderDirection direction, SqlExpr expr, TSqlToSnowContext ctx)
    {
        if (direction.NullsDirec.HasValue)
        {
            return direction.Copy(
                expr,
                null,
                null,
                ctx);
        }

        bool is_descending = direction.Direc.HasValue
            && direction.Direc.Value is SqlAscDescDirection { Direction: { } desc }
            && string.Equals(desc.Text, DescKeyword, StringComparison.OrdinalIgnoreCase);
        var null_direction = is_descending
            ? NullDirection.Last
            : NullDirection.First;

        // RANK cannot safely inherit an environment ordering for TOP n WITH TIES. Make
        // T-SQL's NULL-low default explicit at the rewritten OVER term.
        return direction.Copy(
            expr,
            null,
            Sql.NullsFirstLast(null_direction, new Comments()),
            ctx);
    }

    /// <summary>
    /// Builds RANK() with an empty argument list and an OVER clause holding the given window
    /// specification.
    /// </summary>
    private static SqlExpr BuildRankCall(SqlWindowSpecification windowSpec)
    {
        var overExpr = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec), new Comments());
        // RANK() with an empty argument list and the OVER specification.
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("RANK"),
            Sql.ArgumentList(null, new Comments()),
            new System.Collections.Generic.List<ISqlPostFunction> { overExpr });
    }
}
