using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        #region OraModelRulesElement
        /// <summary>
        /// Public factories fill in the fixed keywords and punctuation with the given comments, and
        /// the internal builders take every token explicitly so each one can carry its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModelRulesElement ModelRulesElement(
            OraCellAssignment cellAssignment,
            SqlExpr expr,
            OraUpdateUpsertAll updateUpsert = null,
            SqlOrderBy orderByClause = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The assignment operator is an equals sign carrying the caller's comments; the update
            // or upsert part and the ordering are optional and wrapped so null becomes an empty
            // option.
            return CreateModelRulesElement(
                Option.New(updateUpsert),
                cellAssignment,
                Option.New(orderByClause),
                SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equals, comments),
                expr);
        }
        [ExcludeFromCodeCoverage]
        internal OraModelRulesElement CreateModelRulesElement(
            Option<OraUpdateUpsertAll> updateUpsert,
            OraCellAssignment cellAssignment,
            Option<SqlOrderBy> orderByClause,
            SqlOperator assign,
            SqlExpr expr)
        {
            return new OraModelRulesElement(
                updateUpsert,
                cellAssignment,
                orderByClause,
                assign,
                expr);
        }
        #endregion

        #region OraMultiColumnForLoop
        [ExcludeFromCodeCoverage]
        public OraMultiColumnForLoop MultiColumnForLoop(
            SqlExpr multiColumnExpr,
            SqlColumnNameList dimensionColumns = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // A null dimension column list is replaced by an empty list rather than left null; FOR
            // and IN both carry the same comments.
            return CreateMultiColumnForLoop(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                dimensionColumns ?? SqlEmit.Instance.ColumnNameList(),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
                multiColumnExpr);
        }
        [ExcludeFromCodeCoverage]
        internal OraMultiColumnForLoop CreateMultiColumnForLoop(
            SqlKeyword @for,
            SqlColumnNameList dimensionColumns,
            SqlKeyword @in,
            SqlExpr multiColumnExpr)
        {
            return new OraMultiColumnForLoop(
                @for,
                dimensionColumns,
                @in,
                multiColumnExpr);
        }
        #endregion

        #region OraPartitionByExpression
        [ExcludeFromCodeCoverage]
        public OraPartitionByExpression PartitionByExpression(
            SqlExpr parenthesizedExpr,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            return CreatePartitionByExpression(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                parenthesizedExpr);
        }
        [ExcludeFromCodeCoverage]
        internal OraPartitionByExpression CreatePartitionByExpression(
            SqlKeyword partition,
            SqlKeyword by,
            SqlExpr parenthesizedExpr)
        {
            return new OraPartitionByExpression(
                partition,
                by,
                parenthesizedExpr);
        }
        #endregion

        #region OraReferenceModel
        [ExcludeFromCodeCoverage]
        public OraReferenceModel ReferenceModel(
            SqlName referenceModelName,
            SqlSubQuery subQuery,
            OraModelColumnClauses modelColumnClauses,
            OraCellReferenceOptions cellReferenceOptions = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // REFERENCE comes from the Oracle keyword set while ON and the parentheses come from
            // the ANSI factory; the subquery is always parenthesized and the cell reference
            // options are optional.
            return CreateReferenceModel(
                Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Reference, comments),
                referenceModelName,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                subQuery,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                modelColumnClauses,
                Option.New(cellReferenceOptions));
        }
        [ExcludeFromCodeCoverage]
        internal OraReferenceModel CreateReferenceModel(
            OraKeyword reference,
            SqlName referenceModelName,
            SqlKeyword on,
            SqlPunctuator lpar,
            SqlSubQuery subQuery,
            SqlPunctuator rpar,
            OraModelColumnClauses modelColumnClauses,
            Option<OraCellReferenceOptions> cellReferenceOptions)
        {
            return new OraReferenceModel(
                reference,
                referenceModelName,
                on,
                lpar,
                subQuery,
                rpar,
                modelColumnClauses,
                cellReferenceOptions);
        }
        #endregion

        #region OraReturnRowClause
        [ExcludeFromCodeCoverage]
        public OraReturnRowClause ReturnRowClause(
            OraUpdatedAllKeyword updatedAll,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The updated-all keyword is supplied by the caller and sits between RETURN and ROWS.
            return CreateReturnRowClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments),
                updatedAll,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraReturnRowClause CreateReturnRowClause(
            SqlKeyword @return,
            OraUpdatedAllKeyword updatedAll,
            SqlKeyword rows)
        {
            return new OraReturnRowClause(
                @return,
                updatedAll,
                rows);
        }
        #endregion

        #region OraSingleColumnForLoop
        [ExcludeFromCodeCoverage]
        public OraSingleColumnForLoop SingleColumnForLoop(
            SqlName dimensionColumn,
            IOraSingleColumnValue value,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Only FOR is filled in here; the value part decides what follows the dimension
            // column.
            return CreateSingleColumnForLoop(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                dimensionColumn,
                value);
        }
        [ExcludeFromCodeCoverage]
        internal OraSingleColumnForLoop CreateSingleColumnForLoop(
            SqlKeyword @for,
            SqlName dimensionColumn,
            IOraSingleColumnValue value)
        {
            return new OraSingleColumnForLoop(
                @for,
                dimensionColumn,
                value);
        }
        #endregion

        #region OraSingleColumnIn
        [ExcludeFromCodeCoverage]
        public OraSingleColumnIn SingleColumnIn(
            SqlExpr expressionValue,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            return CreateSingleColumnIn(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
                expressionValue);
        }
        [ExcludeFromCodeCoverage]
        internal OraSingleColumnIn CreateSingleColumnIn(
            SqlKeyword @in,
            SqlExpr expressionValue)
        {
            return new OraSingleColumnIn(
                @in,
                expressionValue);
        }
        #endregion

        #region OraSingleColumnLike
        [ExcludeFromCodeCoverage]
        public OraSingleColumnLike SingleColumnLike(
            SqlExpr literal1,
            SqlExpr literal2,
            OraIncrementDecrementKeyword incDecKeyword,
            SqlExpr literal3,
            bool? like = null,
            SqlExpr pattern = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Whether LIKE is emitted follows the caller's flag when given and the class default
            // otherwise; when it is off the keyword slot is empty while the pattern is still
            // wrapped as given, so a pattern can be present without a LIKE keyword.
            return CreateSingleColumnLike(
            ((like != null ? (bool)like : singleColumnLikeLikeDefaultValue)
                ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Like, comments)
                : Option<SqlKeyword>.Empty),
            Option.New(pattern),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments),
            literal1,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
            literal2,
            incDecKeyword,
            literal3);
        }
        [ExcludeFromCodeCoverage]
        internal OraSingleColumnLike CreateSingleColumnLike(
            Option<SqlKeyword> like,
            Option<SqlExpr> pattern,
            SqlKeyword from,
            SqlExpr literal1,
            SqlKeyword to,
            SqlExpr literal2,
            OraIncrementDecrementKeyword incDecKeyword,
            SqlExpr literal3)
        {
            return new OraSingleColumnLike(
                like,
                pattern,
                from,
                literal1,
                to,
                literal2,
                incDecKeyword,
                literal3);
        }
        #endregion

        #region OraUntilCondition
        [ExcludeFromCodeCoverage]
        public OraUntilCondition UntilCondition(
            SqlExpr condition,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The condition is always wrapped in parentheses after UNTIL.
            return CreateUntilCondition(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Until, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                condition,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraUntilCondition CreateUntilCondition(
            SqlKeyword until,
            SqlPunctuator lpar,
            SqlExpr condition,
            SqlPunctuator rpar)
        {
            return new OraUntilCondition(
                until,
                lpar,
                condition,
                rpar);
        }
        #endregion
        #region OraAnalyticClause
        [ExcludeFromCodeCoverage]
        public OraAnalyticClause AnalyticClause(
            Sequence<OraWindowNameOrPartition, SqlComma> windowClause = null,
            OraOrderByClauseWithWindowingClause orderWindowingClauseStatement = null)
        {
            // A null window list is replaced by the empty sequence so the internal builder can
            // test emptiness without a null check.
            return CreateAnalyticClause(
            (windowClause == null) ? Sequence<OraWindowNameOrPartition, SqlComma>.Empty : windowClause,
            Option.New(orderWindowingClauseStatement));
        }
        [ExcludeFromCodeCoverage]
        internal OraAnalyticClause CreateAnalyticClause(
            Sequence<OraWindowNameOrPartition, SqlComma> windowClause,
            Option<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement)
        {
            // The empty case is checked before building so that a clause with no window items and
            // no ordering gets a default location instead of one taken from its children; the
            // window emptiness test appears twice and is the same test both times.
            if ((windowClause.IsEmpty) &&
                (windowClause.IsEmpty) &&
                !(orderWindowingClauseStatement.HasValue))
            {
                LocationInfo location = default(LocationInfo);
                return new OraAnalyticClause(
                    windowClause,
                    orderWindowingClauseStatement,
                ref location);
            }
            return new OraAnalyticClause(
                windowClause,
                orderWindowingClauseStatement);
        }
        #endregion

        #region OraConnectBy
        [ExcludeFromCodeCoverage]
        public OraConnectBy ConnectBy(
            SqlExpr condition,
            bool? nocycle = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            return CreateConnectBy(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Connect, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                ((nocycle != null ? (bool)nocycle : connectByNocycleDefaultValue)
                    ? Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Nocycle, comments)
                : Option<OraKeyword>.Empty),
                condition);
        }
        [ExcludeFromCodeCoverage]
        internal OraConnectBy CreateConnectBy(
            SqlKeyword connect,
            SqlKeyword by,
            Option<OraKeyword> nocycle,
            SqlExpr condition)
        {
            return new OraConnectBy(
                connect,
                by,
                nocycle,
                condition);
        }
        #endregion

        #region OraNestedQuery
        [ExcludeFromCodeCoverage]
        public OraNestedQuery NestedQuery(
            ISqlQuery select,
            SqlOrderBy orderBy = null,
            SqlResultOffsetClause resultOffset = null,
            SqlFetchFirstClause fetchFirstClause = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The query is always parenthesized; the ordering, offset and fetch-first parts follow
            // the closing parenthesis and each is optional.
            return CreateNestedQuery(
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                select,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                Option.New(orderBy),
                Option.New(resultOffset),
                Option.New(fetchFirstClause));
        }
        [ExcludeFromCodeCoverage]
        internal OraNestedQuery CreateNestedQuery(
            SqlPunctuator lpar,
            ISqlQuery select,
            SqlPunctuator rpar,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause)
        {
            return new OraNestedQuery(
                lpar,
                select,
                rpar,
                orderBy,
                resultOffset,
                fetchFirstClause);
        }
        #endregion
        #region OraOnConditionOrUsing
        [ExcludeFromCodeCoverage]
        public OraOnConditionOrUsing OnConditionOrUsing(
            Choice<SqlOnCondition, SqlUsing> item)
        {
            // The choice already holds either an ON condition or a USING list, so no keyword is
            // added here.
            return CreateOnConditionOrUsing(
                item);
        }
        [ExcludeFromCodeCoverage]
        internal OraOnConditionOrUsing CreateOnConditionOrUsing(
            Choice<SqlOnCondition, SqlUsing> item)
        {
            return new OraOnConditionOrUsing(
                item);
        }
        #endregion

        #region OraOrderBy
        [ExcludeFromCodeCoverage]
        public OraOrderBy OrderBy(
            bool? siblings = null,
            Sequence<SqlOrderByValue, SqlComma> columns = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            return CreateOrderBy(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments),
                ((siblings != null ? (bool)siblings : orderBySiblingsDefaultValue)
                    ? Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Siblings, comments)
                    : Option<OraKeyword>.Empty),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                (columns == null)
                    ? Sequence<SqlOrderByValue, SqlComma>.Empty
                    : columns);
        }
        [ExcludeFromCodeCoverage]
        internal OraOrderBy CreateOrderBy(
            SqlKeyword order,
            Option<OraKeyword> siblings,
            SqlKeyword by,
            Sequence<SqlOrderByValue, SqlComma> columns)
        {
            return new OraOrderBy(
                order,
                siblings,
                by,
                columns);
        }
        #endregion

        #region OraOrderByClauseWithWindowingClause
        [ExcludeFromCodeCoverage]
        public OraOrderByClauseWithWindowingClause OrderByClauseWithWindowingClause(
            SqlOrderBy orderByClause = null,
            SqlWindowFrameClause windowingClause = null)
        {
            // A missing ORDER BY is filled with an empty one from the ANSI factory, so this node
            // always has an ordering part; the windowing frame stays optional.
            return CreateOrderByClauseWithWindowingClause(
            orderByClause ?? SqlEmit.Instance.OrderBy(),
            Option.New(windowingClause));
        }
        [ExcludeFromCodeCoverage]
        internal OraOrderByClauseWithWindowingClause CreateOrderByClauseWithWindowingClause(
            SqlOrderBy orderByClause,
            Option<SqlWindowFrameClause> windowingClause)
        {
            return new OraOrderByClauseWithWindowingClause(
                orderByClause,
                windowingClause);
        }
        #endregion

        #region OraOverAnalyticClause
        [ExcludeFromCodeCoverage]
        public OraOverAnalyticClause OverAnalyticClause(
            OraAnalyticClause analaytiClause = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The analytic clause is optional, so OVER with empty parentheses is a valid result;
            // the parentheses are always emitted.
            return CreateOverAnalyticClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Over, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                Option.New(analaytiClause),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraOverAnalyticClause CreateOverAnalyticClause(
            SqlKeyword over,
            SqlPunctuator lpar,
            Option<OraAnalyticClause> analaytiClause,
            SqlPunctuator rpar)
        {
            return new OraOverAnalyticClause(
                over,
                lpar,
                analaytiClause,
                rpar);
        }
        #endregion

        #region OraOverAnalyticClauseExpr
        [ExcludeFromCodeCoverage]
        public OraOverAnalyticClauseExpr OverAnalyticClauseExpr(
            OraOverAnalyticClause overAnalyticClause = null)
        {
            // With no clause given, an OVER with empty parentheses is built through the public
            // factory so its keyword and punctuation get the usual defaults.
            return CreateOverAnalyticClauseExpr(
            overAnalyticClause ?? Instance.OverAnalyticClause());
        }
        [ExcludeFromCodeCoverage]
        internal OraOverAnalyticClauseExpr CreateOverAnalyticClauseExpr(
            OraOverAnalyticClause overAnalyticClause)
        {
            return new OraOverAnalyticClauseExpr(
                overAnalyticClause);
        }
        #endregion

        #region OraOverWindowPartitionClause
        [ExcludeFromCodeCoverage]
        public OraOverWindowPartitionClause OverWindowPartitionClause(
            SqlWindowPartitionClause windowPartitionClause = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The parentheses are always emitted around the optional partition clause, so leaving
            // it null gives OVER with nothing between them.
            return CreateOverWindowPartitionClause(
                            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Over, comments),
                            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                            Option.New(windowPartitionClause),
                            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraOverWindowPartitionClause CreateOverWindowPartitionClause(
            SqlKeyword over,
            SqlPunctuator lpar,
            Option<SqlWindowPartitionClause> windowPartitionClause,
            SqlPunctuator rpar)
        {
            return new OraOverWindowPartitionClause(
                over,
                lpar,
                windowPartitionClause,
                rpar);
        }
        #endregion

        #region OraQueryPartitionClause
        [ExcludeFromCodeCoverage]
        public OraQueryPartitionClause QueryPartitionClause(
            bool? lpar = null,
            Sequence<SqlExpr, SqlComma> items = null,
            bool? rpar = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The opening and closing parentheses are controlled by separate flags, each falling
            // back to its own class default, so a caller can get one without the other; a null
            // item list becomes an empty sequence.
            return CreateQueryPartitionClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
                ((lpar != null ? (bool)lpar : queryPartitionClauseLparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    : Option<SqlPunctuator>.Empty),
                (items == null)
                    ? Sequence<SqlExpr, SqlComma>.Empty
                    : items,
                ((rpar != null ? (bool)rpar : queryPartitionClauseRparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    : Option<SqlPunctuator>.Empty));
        }
        [ExcludeFromCodeCoverage]
        internal OraQueryPartitionClause CreateQueryPartitionClause(
            SqlKeyword partition,
            SqlKeyword by,
            Option<SqlPunctuator> lpar,
            Sequence<SqlExpr, SqlComma> items,
            Option<SqlPunctuator> rpar)
        {
            return new OraQueryPartitionClause(
                partition,
                by,
                lpar,
                items,
                rpar);
        }
        #endregion

        #region OraRowLimitingClause
        [ExcludeFromCodeCoverage]
        public OraRowLimitingClause RowLimitingClause(
            SqlResultOffsetClause resultOffset = null,
            SqlFetchFirstClause fetchFirst = null)
        {
            // Both parts are optional; null arguments become empty options, which is what selects
            // the default-location path below.
            return CreateRowLimitingClause(
                Option.New(resultOffset),
                Option.New(fetchFirst));
        }
        [ExcludeFromCodeCoverage]
        internal OraRowLimitingClause CreateRowLimitingClause(
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirst)
        {
            // With neither an offset nor a fetch-first part the clause has no children to take a
            // position from, so it is built with a default location; any present part lets the
            // node take its location from its children.
            if ((!resultOffset.HasValue) &&
                (!fetchFirst.HasValue))
            {
                LocationInfo location = default(LocationInfo);
                return new OraRowLimitingClause(
                    resultOffset,
                    fetchFirst,
                ref location);
            }
            return new OraRowLimitingClause(
                resultOffset,
                fetchFirst);
        }
        #endregion
        #region OraSelect
        [ExcludeFromCodeCoverage]
        public OraSelect Select(
            SqlSelectBody selectBody = null,
            SqlOrderBy orderBy = null,
            SqlResultOffsetClause resultOffset = null,
            SqlFetchFirstClause fetchFirstClause = null,
            SqlForUpdate forUpdateClause = null,
            Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // A null select body is replaced by an empty body from the ANSI factory, so a select
            // always has a body; the trailing clauses are optional and kept in the order given.
            return CreateSelect(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments),
            selectBody ?? SqlEmit.Instance.SelectBody(),
                Option.New(orderBy),
                Option.New(resultOffset),
                Option.New(fetchFirstClause),
                Option.New(forUpdateClause));
        }
        [ExcludeFromCodeCoverage]
        internal OraSelect CreateSelect(
            SqlKeyword select,
            SqlSelectBody selectBody,
            Option<SqlOrderBy> orderBy,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause,
            Option<SqlForUpdate> forUpdateClause)
        {
            return new OraSelect(
                select,
                selectBody,
                orderBy,
                resultOffset,
                fetchFirstClause,
                forUpdateClause);
        }
        #endregion
    }
}
