using System.Data;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base translator for lookup transformations.
/// </summary>
/// <remarks>
/// This class contains shared logic for building SQL lookup queries.
/// Subclasses implement specific join policies by overriding certain methods.
/// </remarks>
public abstract class LookupTranslatorBase<T> : BaseGenericTransformationTranslator<T>
    where T : LookupTransformation
{
    protected readonly IEtlSqlProcessor sqlProcessor;

    internal const string LookupCteAliasName = "lookup_reference";
    protected const string InputCteAliasName = "input_data";
    protected const string PolicyUseFirstValue = "Use First Value";
    protected const string PolicyUseLastValue = "Use Last Value";
    protected const string PolicyUseAnyValue = "Use Any Value";
    protected const string PolicyReportError = "Report Error";
    protected const string EqualityOperator = "=";

    /// <summary>
    /// Initializes the translator with the SQL processor used by derived translators.
    /// </summary>
    /// <param name="sqlProcessor">The SQL processor</param>
    protected LookupTranslatorBase(IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    /// <summary>
    /// Builds the JOIN clause for the lookup transformation.
    /// </summary>
    protected abstract SqlJoinedTable BuildJoinedTableReference(SqlExpr joinCondition);

    /// <summary>
    /// Builds the lookup CTE query (MAIN_QUERY).
    /// Each policy has different query structure:
    /// - Use First Value / Use Any Value: SQLSERVER_MODEL pattern (window function + QUALIFY RN = 1)
    /// - Use Last Value: MAX_MODEL pattern (GROUP BY + aggregation)
    /// - Report Error: SQLSERVER_ERRORS pattern (window function with COUNT(*) > 1 for detection)
    /// </summary>
    protected abstract (SqlSelect lookupCteQuery, IReadOnlySet<string> lookupColumns)
        BuildLookupCteQuery(
            IEnumerable<SqlExpr> inputColumnProjections,
            SqlWindowFunctionExpr windowFunction,
            T transformation,
            IEtlIrToDbtContext ctx);

    /// <summary>
    /// Builds a window function expression with ROW_NUMBER() OVER (PARTITION BY ... ORDER BY ...)
    /// </summary>
    protected static SqlWindowFunctionExpr BuildWindowFunction(
        List<SqlExpr> partitionExpressions,
        IEtlIrToDbtContext context,
        IssueName issueName,
        string policy,
        AstSourceBuilder? sqlQuery = null
    )
    {
        // This NULL is the placeholder used when no ORDER BY is found in sqlQuery; without an
        // order, which row ranks first is undefined.
        SqlLiteralExpr nullLiteral = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        SqlOrderBy orderByOrNullString = GetOrCreateOrderByClause(
            sqlQuery,
            nullLiteral,
            context,
            issueName,
            policy
        );
        // The ORDER BY here is either the user's clause or the NULL placeholder, never empty.
        return AssembleRowNumberWindow(partitionExpressions, orderByOrNullString);
    }

    /// <summary>
    /// Creates an ORDER BY clause that doesn't depend on any column.
    /// </summary>
    protected static SqlOrderBy BuildArbitraryOrderBy()
    {
        // No issue is attached here, unlike the fallback in BuildWindowFunction.
        return WrapNullAsSubqueryOrderBy(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)));
    }

    /// <summary>
    /// Wraps NULL expression in nested SELECT NULL → ORDER BY null (guaranteeing only a placeholder order item).
    /// </summary>
    private static SqlOrderBy WrapNullAsSubqueryOrderBy(SqlExpr nullExpression)
    {
        // ORDER BY (SELECT NULL) is used instead of a bare NULL literal so the window still has an
        // ORDER BY item while imposing no real order.
        var innerSelectBody = Sql.SelectBody(startOptions: null, columns: [nullExpression], selectBodyClauses: null);
        var innerSelect = Sql.Select(selectBody: innerSelectBody);
        var subQuery = Sql.SubQuery(queryExpression: innerSelect, lpar: true, rpar: true);
        SqlOrderDirection nullSubQueryOrderDirection = Sql.OrderDirection(
            expr: subQuery,
            direc: null,
            nullsDirec: null
        );
        return Sql.OrderBy(columns: [nullSubQueryOrderDirection]);
    }

    /// <summary>
    /// Gets or tries to extract an ORDER BY clause from a SQL query.
    /// </summary>
    /// <remarks>
    /// If the user has provided an actual ORDER BY clause in the SQL query (via SSIS SQLCommand),
    /// that is what we'll be using. Otherwise, we fall back to an ORDER BY NULL LiteralExpression.
    /// Policy description is used to add context to issue registration.
    /// </remarks>
    private static SqlOrderBy GetOrCreateOrderByClause(
        AstSourceBuilder? sqlQuery,
        SqlExpr nullExpression,
        IEtlIrToDbtContext context,
        IssueName issueName,
        string policy
    )
    {
        SqlOrderBy? possibleOrderByClauseInSqlQuery =
            sqlQuery != null ? TryRetrieveOrderByClause(sqlQuery) : null;
        // A user-supplied ORDER BY always wins, and in that case no issue is attached even for the
        // first/last/any policies.
        if (possibleOrderByClauseInSqlQuery != null)
        {
            return possibleOrderByClauseInSqlQuery;
        }

        // add issue warning for incomplete convertion with policy
        if (
            policy == PolicyUseFirstValue
            || policy == PolicyUseLastValue
            || policy == PolicyUseAnyValue
        )
        {
            // For policies outside first, last and any (such as Report Error) no issue is added,
            // since row choice there does not decide which value is returned.
            object issueMessage = policy;
            // InfPcLookupMultiMatchPolicyIssue uses a cref to InfPcLookupMultiMatchPolicyMessages
            // and expects message arguments to contain the description string.
            if (issueName == IssueName.InfPcLookupMultiMatchPolicyIssue)
            {
                issueMessage = InfPcLookupMultiMatchPolicyMessages.FormatDescription(
                    policy
                );
            }

            // The issue is attached to the NULL expression so it surfaces on the emitted ORDER BY
            // placeholder.
            nullExpression = context.AddIssueToElement(
                nullExpression,
                issueName,
                issueMessage
            );
        }

        // return https://docs.snowflake.com/en/sql-reference/constructs/order-by.html#null-sorting-errors-order-by-requires-order
        return WrapNullAsSubqueryOrderBy(nullExpression);
    }

    /// <summary>
    /// Builds the select columns for the input CTE (unqualified).
    /// </summary>
    protected static IEnumerable<SqlExpr> BuildInputColumnProjections(
        T transformation,
        IEtlIrContext ctx,
        Transformation? incomingEntity
    )
    {
        // One projection per input column, in InputColumns order; the result is lazy and
        // re-evaluated each time it is enumerated.
        return transformation.InputColumns.Select<Column, SqlExprAlias>(column =>
        {
            // resolve origin column name from incoming entity (handles pipeline aliases)
            string originName =
                incomingEntity != null
                    ? ctx.GetOriginColumnName(incomingEntity, transformation, column.Name)
                        ?? column.Name
                    : column.Name;
            var selectedColumn = Sql.SingleNameExpr(Sql.Ident(originName));

            // only add AS clause if output column name differs from resolved source column name
            if (originName.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
            {
                return Sql.ExprAlias(expr: selectedColumn, alias: null);
            }

            SqlAsClause outputColumnName = Sql.AsClause(Sql.SimpleName(column.Name));
            return Sql.ExprAlias(expr: selectedColumn, alias: outputColumnName);
        });
    }

    /// <summary>
    /// Builds the select columns from the lookup (reference) table.
    /// </summary>
    protected IEnumerable<SqlExpr> BuildLookupInputColumnProjections(T transformation)
    {
        // Lookup columns are selected by their own names with no renaming, so the names must match
        // the reference table.
        return transformation.LookupColumns.Select<Column, SqlExprAlias>(column =>
            Sql.ExprAlias(expr: Sql.SingleNameExpr(Sql.Ident(column.Name)), alias: null)
        );
    }

    /// <summary>
    /// Builds qualified input columns with input_data prefix and AS clause for name matching.
    /// This ensures columns match the expected schema when selected from input_data.
    ///
    /// Example: input_data.col1 AS col1, input_data.col2 AS col2, ...
    /// </summary>
    protected virtual IEnumerable<SqlExpr> BuildQualifiedInputColumns(T transformation)
    {
        return transformation.InputColumns.Select<Column, SqlExpr>(column =>
        {
            // use lineage to find the actual table.column reference, fall back to column name
            string columnReference = column.TableColumnReference ?? column.Name;

            // qualified column reference with input_data prefix
            var qualifiedRef = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(InputCteAliasName)),
                Sql.SingleNameExpr(Sql.Ident(columnReference))
            );

            // only add AS clause if column name differs from the lineage reference
            if (columnReference.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
            {
                return qualifiedRef;
            }

            SqlAsClause outputColumnName = Sql.AsClause(Sql.SimpleName(column.Name));
            return Sql.ExprAlias(expr: qualifiedRef, alias: outputColumnName);
        });
    }

    /// <summary>
    /// Builds qualified output columns with lookup_reference prefix and AS clause for name matching.
    /// This ensures columns match the expected schema when selected from lookup_reference.
    ///
    /// Example: lookup_reference."REFTABLECOL1" AS "REFTABLECOL1", ...
    /// </summary>
    protected virtual IEnumerable<SqlExpr> BuildQualifiedOutputColumns(
        T transformation,
        Transformation incomingEntity,
        IEtlIrToDbtContext ctx,
        Func<Column, string> getColumnReference
    )
    {
        return transformation.OutputColumns.Select<Column, SqlExpr>(column =>
        {
            // The caller decides which name is resolved through lineage; when lineage has no
            // origin, the output column name is used as is.
            string originName =
                ctx.GetOriginColumnName(incomingEntity, transformation, getColumnReference(column))
                ?? column.Name;

            var qualifiedRef = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(LookupCteAliasName)),
                Sql.SingleNameExpr(Sql.Ident(originName))
            );

            // only add AS clause if output column name differs from resolved source column name
            if (originName.Equals(column.Name, StringComparison.OrdinalIgnoreCase))
            {
                return qualifiedRef;
            }

            SqlAsClause outputColumnName = Sql.AsClause(Sql.SimpleName(column.Name));
            return Sql.ExprAlias(expr: qualifiedRef, alias: outputColumnName);
        });
    }

    /// <summary>
    /// Builds the input CTE query (CompOperator_1) that references the current model.
    /// Used for joining in all three policies.
    /// </summary>
    protected static SqlSelect BuildInputCteQuery(
        T transformation,
        IEtlIrToDbtContext ctx,
        IEnumerable<SqlExpr> columns,
        string incomingModelName
    )
    {
        // The model kind decides how CreateTableRef renders the reference to the incoming model.
        ReferencedModelKind inputCteKind = ctx.GetIncomingModelKind(transformation);
        return Sql.Select(
            selectBody: Sql.SelectBody(
                columns: columns.ToList(),
                selectBodyClauses:
                [
                    Sql.FromClause(from: true, tables:
                        [
                            CreateTableRef(incomingModelName, inputCteKind, ctx, aliasName: null),
                        ]
                    ),
                ]
            )
        );
    }

    /// <summary>
    /// Builds the JOIN condition from lookup conditions.
    /// </summary>
    protected virtual SqlExpr BuildJoinCondition(
        T transformation,
        List<SqlExpr> partitionExpressions
    )
    {
        // Stays null only if Conditions is empty.
        SqlExpr? joinCondition = null;

        // columns available from the source (input_data)
        HashSet<string> inputColumnNames = new HashSet<string>(
            transformation.InputColumns.Select(c => c.Name),
            StringComparer.OrdinalIgnoreCase
        );

        // columns available from the lookup table (lookup_reference)
        HashSet<string> lookupColumnNames = new HashSet<string>(
            transformation.LookupColumns.Select(c => c.Name),
            StringComparer.OrdinalIgnoreCase
        );

        foreach (Condition condition in transformation.Conditions)
        {
            // determine which side of the condition is the source column vs lookup column
            bool leftIsSource = inputColumnNames.Contains(condition.Left);
            bool leftIsLookup = lookupColumnNames.Contains(condition.Left);

            // treat as lookup side when column name exists in both (shadowing detection)
            bool leftIsSourceSide = leftIsSource && !leftIsLookup;

            string leftAlias = leftIsSourceSide ? InputCteAliasName : LookupCteAliasName;
            string rightAlias = leftIsSourceSide ? LookupCteAliasName : InputCteAliasName;

            var leftColumnRef = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(leftAlias)),
                Sql.SingleNameExpr(Sql.Ident(condition.Left))
            );
            var rightColumnRef = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(rightAlias)),
                Sql.SingleNameExpr(Sql.Ident(condition.Right))
            );

            // Any operator outside this set throws, so a single unsupported condition fails the
            // whole translation.
            SqlExpr conditionExpr = condition.Operator switch
            {
                "=" => Sql.Eql(leftColumnRef, rightColumnRef),
                "!=" => Sql.NotEq(leftColumnRef, rightColumnRef),
                "<>" => Sql.Different(leftColumnRef, rightColumnRef),
                ">" => Sql.Gt(leftColumnRef, rightColumnRef),
                ">=" => Sql.GtEq(leftColumnRef, rightColumnRef),
                "<" => Sql.Lt(leftColumnRef, rightColumnRef),
                "<=" => Sql.LtEq(leftColumnRef, rightColumnRef),
                _ => throw new ArgumentOutOfRangeException(
                    nameof(condition.Operator),
                    condition.Operator,
                    "Unsupported lookup condition operator"
                ),
            };

            // add the lookup-side column to partition expressions for window function
            if (condition.Operator == EqualityOperator)
            {
                // Only equality conditions define the match key; for range or inequality operators
                // the lookup column is not a partition key, so ROW_NUMBER ranks all such
                // candidates together.
                string lookupColumnName = leftIsSourceSide ? condition.Right : condition.Left;
                // The caller's list is mutated here; passing a reused list would duplicate
                // partition keys across calls.
                partitionExpressions.Add(Sql.SingleNameExpr(Sql.Ident(lookupColumnName)));
            }

            // Conditions are AND-ed left to right in the order given, e.g. a = x, b > y gives (a =
            // x) AND (b > y).
            joinCondition =
                joinCondition == null ? conditionExpr : Sql.And(joinCondition, conditionExpr);
        }

        // Empty Conditions leaves joinCondition null, and this throws rather than producing a
        // cross join.
        return joinCondition
            ?? throw new InvalidOperationException(
                "No join conditions found for lookup transformation."
            );
    }

    /// <summary>
    /// Builds the final combined query: WITH MAIN_QUERY AS (...), ... SELECT ... FROM input_data JOIN lookup_reference ON ...
    /// </summary>
    /// <param name="postJoinQualify">Optional QUALIFY clause to apply AFTER joining (for "Report Error" policy error detection)</param>
    protected SqlWithCte BuildFinalQuery(
        List<SqlExpr> allSelectColumns,
        SqlJoinedTable joinedTableReference,
        SqlSelect lookupCteQuery,
        SqlSelect inputCteQuery,
        SqlQualify? postJoinQualify = null
    )
    {
        SqlSimpleName lookupCteName = Sql.SimpleName(LookupCteAliasName);
        SqlSimpleName inputCteName = Sql.SimpleName(InputCteAliasName);

        SqlSelectBodyClause[] finalQueryClauses =
        [
            Sql.FromClause(from: true, tables: [joinedTableReference]),
        ];
        // The QUALIFY must follow the FROM clause, so the clause array is rebuilt with it appended
        // rather than prepended.
        if (postJoinQualify != null)
        {
            // Add QUALIFY clause after FROM/JOIN to filter rows based on error detection
            finalQueryClauses =
            [
                Sql.FromClause(from: true, tables: [joinedTableReference]),
                postJoinQualify,
            ];
        }

        SqlSelect finalQuery = Sql.Select(
            selectBody: Sql.SelectBody(columns: allSelectColumns, selectBodyClauses: finalQueryClauses)
        );

        SqlCommonTableExpression lookupCte = Sql.CommonTableExpression(
            queryName: lookupCteName,
            query: lookupCteQuery,
            aas: true
        );
        SqlCommonTableExpression inputCte = Sql.CommonTableExpression(
            queryName: inputCteName,
            query: inputCteQuery,
            aas: true
        );

        // lookup_reference is emitted before input_data; both names are fixed, so the join and
        // qualified column references rely on these exact aliases.
        var cteList = new List<SqlWithElement> { lookupCte, inputCte };

        return Sql.WithCte(
            statement: finalQuery,
            lpar: null,
            cTEs: cteList.ToSeq<SqlWithElement, SqlComma>()
        );
    }

    /// <summary>
    /// Attempts to retrieve an ORDER BY clause from a SQL query.
    /// </summary>
    protected static SqlOrderBy? TryRetrieveOrderByClause(AstSourceBuilder sqlQuery)
    {
        // If the query has several ORDER BY clauses, each match overwrites the previous one, so
        // the last one visited by the search is returned.
        SqlOrderBy? orderByClause = null;
        _ = new Searcher().Also(s => s.Spec = Spec.New<SqlOrderBy>(orderBy => orderByClause = orderBy))
            .Execute(sqlQuery.Root, Zenletia.Common.Visitor.Traversal.Default);
        return orderByClause;
    }
}
