using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites a query that splits a comma separated value into positioned tokens into a Snowflake
    /// query over <c>SPLIT_TO_TABLE</c>. <c>LEVEL</c> maps to the split's <c>INDEX</c> position and the
    /// token to its <c>VALUE</c>; a NULL or empty source keeps its host row with a NULL token.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCommaListSplitReplacer : OraTopLevelQueryReplaceAstDelegate<SqlSelect, SqlQuery>
    {
        /// <summary>The trim function as written in the output.</summary>
        private const string TrimName = "TRIM";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context)
        {
            return OraDecorations.IsCommaListSplit(node.SelectBody, context.ItemInstance);
        }

        protected override bool ReplaceTopLevel(SqlSelect node, OraToSnowContext ctx, out SqlQuery result)
        {
            // The node is returned unchanged whenever the method returns false.
            result = node;
            var plan = OraDecorations.GetCommaListSplitPlan(node.SelectBody, ctx.ItemInstance);
            // With no plan there is nothing to rewrite, so the query is left as it is.
            if (plan == null)
                return false;

            var source = SplitSource(plan.Source);
            // The row generator's FROM is reused only when it carries the source. Otherwise the
            // source is selected with no FROM at all.
            var carried = OraDecorations.RowGeneratorCarriesSource(node.SelectBody, ctx.ItemInstance)
                ? node.SelectBody.FromClause
                : null;

            // Exactly one of the two forms is built. Both return a complete replacement for the
            // statement.
            result = plan.SeparatorBound
                ? SeparatorBoundQuery(node, source, carried, plan.Columns)
                : FilteredQuery(node, source, carried, plan.Columns);
            return true;
        }

        /// <summary>
        /// The default form: the prepared source joined to its split table, one row per non empty
        /// token. When a WHERE or GROUP BY refers to <c>LEVEL</c>, the split query becomes a FROM
        /// subselect aliased <c>split</c> that projects the position as <c>lvl</c>, and the WHERE,
        /// GROUP BY and ORDER BY move onto the outer query.
        /// </summary>
        private static SqlSelect FilteredQuery(SqlSelect node, SqlExpr source, SqlFromClause carried,
            IReadOnlyList<SqlExpr> planColumns)
        {
            // The token columns are wrapped before the position columns are appended, so the
            // synthesized lvl is never wrapped in the IFF.
            var columns = planColumns.Select(PreserveNullToken).ToList();
            var where = node.SelectBody.WhereClause;
            var group = node.SelectBody.GroupByClause;
            var order = BodyOrStatementOrder(node);
            var levelAlias = ProjectedLevelAlias(columns);
            // When a WHERE or GROUP BY mentions LEVEL, the position must already be a column
            // before those clauses run, so the split moves into a subselect and the filters,
            // grouping and ordering move to the outer query.
            var levelRefersToLvl = (where != null && OraCommaListSplitIdiom.ContainsLevel(where.Condition))
                || (group != null && GroupHasLevel(group));
            Func<SqlExpr> level;
            // A projected ordinal can be referenced by its own name. Otherwise the subselect falls
            // back to the synthesized lvl column. Without either, each LEVEL reference becomes a
            // fresh ROW_NUMBER over INDEX.
            if (levelRefersToLvl || levelAlias != null)
                level = () => Name(levelAlias ?? "lvl");
            else
                level = () => OraCommaListSplitIdiom.RowNumberOverIndex();

            // Only non empty tokens are kept.
            var condition = NotEmptyValue();
            // The user's predicate joins the non-empty filter only in the single-level form. In
            // the nested form it is applied on the outer query, where lvl already exists.
            if (where != null && !levelRefersToLvl)
                condition = Sql.And(condition, OraCommaListSplitIdiom.RewriteLevel(where.Condition, level));

            // The prepared source is listed first, because the split table reads its cleaned
            // column as a lateral reference.
            var prepared = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(
                    new List<SqlFromElement> { Prep(source, carried), SplitTable(Name("cleaned")) }))
            };
            prepared.Add(Sql.WhereClause(condition));
            // GROUP BY stays inside only when it does not need lvl. In the nested form it is
            // rewritten on the outer query instead.
            if (group != null && !levelRefersToLvl)
                prepared.Add(group);

            if (!levelRefersToLvl)
            {
                // ORDER BY is rewritten only when it sorts on LEVEL, so other sort keys pass
                // through untouched.
                if (order != null)
                    prepared.Add(OrderHasLevel(order) ? RewriteOrder(order, level) : order);

                return Sql.Select(Sql.SelectBody(node.SelectBody.StartOptions,
                    (Sequence<SqlExpr, SqlComma>)columns, (Sequence<SqlSelectBodyClause>)prepared));
            }

            // The position is projected as lvl when the selection list gives it no name.
            if (levelAlias == null)
                columns.Add(Sql.ExprAlias(OraCommaListSplitIdiom.RowNumberOverIndex(), AsName("lvl")));

            var select = Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns,
                (Sequence<SqlSelectBodyClause>)prepared));
            var outer = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(
                    new List<SqlFromElement> { Aliased(select, "split") }))
            };
            if (where != null)
                outer.Add(Sql.WhereClause(OraCommaListSplitIdiom.RewriteLevel(where.Condition, level)));
            if (group != null)
                outer.Add(RewriteGroup(group, level));
            if (order != null)
                outer.Add(OrderHasLevel(order) ? RewriteOrder(order, level) : order);

            // In the outer list, aliased columns are read back by their output names, because the
            // subselect has already computed them.
            return Sql.Select(Sql.SelectBody(node.SelectBody.StartOptions,
                (Sequence<SqlExpr, SqlComma>)columns.Where(column => !IsExtraLevel(column, levelAlias)).Select(OuterName).ToList(),
                (Sequence<SqlSelectBodyClause>)outer));
        }

        /// <summary>
        /// The separator bound form: a <c>slots</c> CTE holds every split position, left outer joined
        /// to the numbered non empty tokens on <c>lvl</c>; predicates, grouping and ordering on
        /// <c>LEVEL</c> are rewritten onto <c>lvl</c> of the outer query.
        /// </summary>
        private static SqlSelect SeparatorBoundQuery(SqlSelect node, SqlExpr source, SqlFromClause carried,
            IReadOnlyList<SqlExpr> planColumns)
        {
            // The slots CTE is defined once and read twice: joined here as s and read again as
            // slots inside TokenSide.
            var slots = Sql.CommonTableExpression(Sql.SimpleName("slots"), Slots(source, carried), false, null, true);
            // The left outer join keeps every slot row even when no token is numbered to it. Those
            // rows read t.token as NULL, which keeps a NULL or empty source as one row with a NULL
            // token.
            var tokenSide = Sql.JoinedTable(Table("slots", "s"),
                Sql.NaturalQualifiedJoin(null, null,
                    Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true),
                    Aliased(TokenSide(), "t"), null,
                    Sql.OnCondition(Sql.Eql(Member("t", "lvl"), Member("s", "lvl")))));
            Func<SqlExpr> level = () => Name("lvl");
            var where = node.SelectBody.WhereClause;
            var group = node.SelectBody.GroupByClause;
            var order = BodyOrStatementOrder(node);
            // The slot position is projected only if something reads it: a ROW_NUMBER column, or
            // LEVEL in WHERE, GROUP BY or ORDER BY. Otherwise the split subselect carries just the
            // token.
            var slotLevel = planColumns.Any(column => IsRowNumber(Unwrap(column)))
                || (where != null && OraCommaListSplitIdiom.ContainsLevel(where.Condition))
                || (group != null && GroupHasLevel(group))
                || (order != null && OrderHasLevel(order));
            var columns = new List<SqlExpr>();
            if (slotLevel)
                columns.Add(Sql.ExprAlias(Member("s", "lvl"), AsName("lvl")));
            columns.Add(Sql.ExprAlias(Member("t", "token"), AsName("token")));
            var splitClauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(new List<SqlFromElement> { tokenSide }))
            };
            var split = Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns,
                (Sequence<SqlSelectBodyClause>)splitClauses));
            // The CTE wraps the split select, so slots stays visible only inside the split
            // subselect.
            var cte = Sql.WithCte(split, null, (Sequence<SqlWithElement, SqlComma>)new List<SqlWithElement> { slots });

            var outer = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(
                    new List<SqlFromElement> { AliasedQuery(cte, "split") }))
            };
            if (where != null)
                outer.Add(Sql.WhereClause(OraCommaListSplitIdiom.RewriteLevel(where.Condition, level)));
            if (group != null)
                outer.Add(GroupHasLevel(group) ? RewriteGroup(group, level) : group);
            if (order != null)
                outer.Add(OrderHasLevel(order) ? RewriteOrder(order, level) : order);

            // Each selection list column is rebuilt against the split output columns lvl and
            // token.
            return Sql.Select(Sql.SelectBody(node.SelectBody.StartOptions,
                (Sequence<SqlExpr, SqlComma>)planColumns.Select(BoundOuterColumn).ToList(),
                (Sequence<SqlSelectBodyClause>)outer));
        }

        /// <summary>
        /// Every split position of the source as <c>lvl</c>, its <c>VALUE</c>, and whether the source
        /// is NULL as <c>injected</c>; a NULL source is split as <c>'x'</c> so it still yields a row.
        /// </summary>
        private static SqlSelect Slots(SqlExpr source, SqlFromClause carried)
        {
            var raw = RawSourceSelect(source, carried);
            var columns = new List<SqlExpr>
            {
                Sql.ExprAlias(Name("INDEX"), AsName("lvl")),
                Name("VALUE"),
                Sql.ExprAlias(SrcIsNull(), AsName("injected"))
            };
            var clauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(new List<SqlFromElement>
                {
                    Aliased(raw, "raw"),
                    SplitTable(Iff(SrcIsNull(), Sql.LiteralExpr(Sql.Literal("x")), Name("src")))
                }))
            };
            return Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns,
                (Sequence<SqlSelectBodyClause>)clauses));
        }

        /// <summary>
        /// The non empty tokens of the slot table, numbered in position order as <c>lvl</c>.
        /// </summary>
        private static SqlSelect TokenSide()
        {
            var columns = new List<SqlExpr>
            {
                Sql.ExprAlias(OraCommaListSplitIdiom.RowNumberOverColumn("lvl"), AsName("lvl")),
                Sql.ExprAlias(Name("VALUE"), AsName("token"))
            };
            var clauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(new List<SqlFromElement> { Table("slots") })),
                Sql.WhereClause(Sql.And(NotEmptyValue(), Sql.Not(Name("injected"))))
            };
            return Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns,
                (Sequence<SqlSelectBodyClause>)clauses));
        }

        /// <summary>
        /// A selection list column read against the separator bound split, keeping its alias unless
        /// the rewritten expression already carries that name.
        /// </summary>
        private static SqlExpr BoundOuterColumn(SqlExpr column)
        {
            // Only an alias that actually holds a name counts. Any other column is treated as
            // bare.
            var alias = column is SqlExprAlias aliased && aliased.Alias.HasValue ? aliased : null;
            var expr = BoundOuterExpr(alias == null ? column : alias.Expr);
            if (alias == null)
                return expr;

            // An alias that matches the rewritten name, ignoring case, is dropped. For example,
            // VALUE AS token becomes token, not token AS token.
            if (expr is SqlExprName name
                && string.Equals(name.GetName(), alias.GetAliasName(), StringComparison.OrdinalIgnoreCase))
                return expr;

            return Sql.ExprAlias(expr, alias.Alias.Value);
        }

        /// <summary>
        /// ROW_NUMBER reads <c>lvl</c>, <c>VALUE</c> reads <c>token</c>, and a plain trim is rebuilt
        /// over its rewritten operand.
        /// </summary>
        private static SqlExpr BoundOuterExpr(SqlExpr expr)
        {
            if (IsRowNumber(expr))
                return Name("lvl");

            if (expr is SqlExprName name
                && string.Equals(name.GetName(), "VALUE", StringComparison.OrdinalIgnoreCase))
                return Name("token");

            // Only a trim without a specification is rebuilt. A trim with LEADING, TRAILING or
            // characters is returned unchanged.
            if (expr is SqlTrimFunction trim && !trim.Operands.Specification.HasValue)
                return Call(TrimName, BoundOuterExpr(trim.Operands.Source));

            // A one-argument TRIM call is treated like a plain trim. Calls with other argument
            // counts are left as they are.
            if (expr is SqlFunctionExpr function
                && string.Equals(FunctionArgumentUtils.GetFunctionName(function), TrimName, StringComparison.OrdinalIgnoreCase)
                && function.ArgumentList.Arguments.Count == 1)
                return Call(TrimName, BoundOuterExpr(function.ArgumentList.Arguments[0].GetExpr()));

            return expr;
        }

        /// <summary>
        /// The body's ORDER BY, or else the statement's.
        /// </summary>
        private static SqlOrderBy BodyOrStatementOrder(SqlSelect node)
        {
            // Sort order can sit on the body or on the enclosing statement. The body's clause wins
            // when both are present.
            return node.SelectBody.OrderByClause ?? (SqlOrderBy)node.OrderBy;
        }

        /// <summary>
        /// Whether an ORDER clause sorts on the split's ordinal.
        /// </summary>
        private static bool OrderHasLevel(SqlOrderBy orderBy)
        {
            foreach (var value in orderBy.Columns)
                if (value is SqlOrderDirection direction && OraCommaListSplitIdiom.ContainsLevel(direction.Expr))
                    return true;
            return false;
        }

        /// <summary>
        /// Whether a GROUP BY groups on the split's ordinal.
        /// </summary>
        private static bool GroupHasLevel(SqlGroupBy groupBy)
        {
            foreach (var element in groupBy.Columns)
                if (element is SqlGroupingExpr expr && OraCommaListSplitIdiom.ContainsLevel(expr.Expr))
                    return true;
            return false;
        }

        /// <summary>
        /// The ORDER BY with <c>LEVEL</c> rewritten in every sort expression; other values are kept.
        /// </summary>
        private static SqlOrderBy RewriteOrder(SqlOrderBy orderBy, Func<SqlExpr> level)
        {
            var columns = new List<SqlOrderByValue>();
            foreach (var column in orderBy.Columns)
            {
                // Each direction is copied with its rewritten expression, so the sort direction
                // stays the same.
                columns.Add(column is SqlOrderDirection direction
                    ? direction.Copy(OraCommaListSplitIdiom.RewriteLevel(direction.Expr, level))
                    : column);
            }

            // A new sequence is built, so the input clause is never changed.
            return Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(columns, null, false));
        }

        /// <summary>
        /// The GROUP BY with <c>LEVEL</c> rewritten in every grouping expression.
        /// </summary>
        private static SqlGroupBy RewriteGroup(SqlGroupBy groupBy, Func<SqlExpr> level)
        {
            var elements = new List<SqlGroupingElement>();
            foreach (var element in groupBy.Columns)
            {
                // Non-expression grouping elements are kept as they are.
                elements.Add(element is SqlGroupingExpr expr
                    ? Sql.GroupingExpr(OraCommaListSplitIdiom.RewriteLevel(expr.Expr, level))
                    : element);
            }

            return Sql.GroupBy((Sequence<SqlGroupingElement, SqlComma>)elements);
        }

        /// <summary>
        /// The name the selection list gives the split's ordinal, when it gives one.
        /// </summary>
        private static string ProjectedLevelAlias(IReadOnlyList<SqlExpr> columns)
        {
            // The first aliased ROW_NUMBER column wins. An unaliased ROW_NUMBER yields no name.
            foreach (var column in columns)
                if (column is SqlExprAlias alias && IsRowNumber(Unwrap(column)))
                    return alias.GetAliasName();
            return null;
        }

        /// <summary>
        /// The synthesized <c>AS lvl</c>, dropped from the outer selection list.
        /// </summary>
        private static bool IsExtraLevel(SqlExpr column, string levelAlias)
        {
            // This matches only the synthesized column: lvl with no user alias, and a ROW_NUMBER
            // expression underneath.
            return levelAlias == null && column is SqlExprAlias alias
                && string.Equals(alias.GetAliasName(), "lvl", StringComparison.OrdinalIgnoreCase)
                && IsRowNumber(Unwrap(column));
        }

        /// <summary>
        /// The selection list named against the FROM subselect: an aliased column is read by its
        /// output name.
        /// </summary>
        private static SqlExpr OuterName(SqlExpr column)
        {
            return column is SqlExprAlias alias ? Name(alias.GetAliasName()) : column;
        }

        /// <summary>
        /// <c>VALUE != ''</c>.
        /// </summary>
        private static SqlExpr NotEmptyValue()
        {
            // Tokens are compared with the empty string, so adjacent delimiters produce no row.
            return Sql.NotEq(Name("VALUE"), Sql.LiteralExpr(Sql.Literal(string.Empty)));
        }

        /// <summary>
        /// <c>src IS NULL</c>.
        /// </summary>
        private static SqlExpr SrcIsNull()
        {
            return Sql.NullPredicate(Name("src"), Sql.NullPredicateIsNotNull());
        }

        /// <summary>
        /// <c>owner.name</c>.
        /// </summary>
        private static SqlExpr Member(string owner, string name)
        {
            return Sql.MemberAccessExpr(Sql.SingleNameExpr(owner), Sql.SimpleName(name));
        }

        /// <summary>
        /// <c>AS name</c>.
        /// </summary>
        private static SqlAsClause AsName(string name)
        {
            return Sql.AsClause(Sql.SimpleName(name), true);
        }

        /// <summary>
        /// The source projected as <c>src</c>, over the carried row generator's tables when there is one.
        /// </summary>
        private static SqlSelect RawSourceSelect(SqlExpr source, SqlFromClause carried)
        {
            var clauses = new List<SqlSelectBodyClause>();
            // When nothing is carried, the select has no FROM and yields exactly one row.
            if (carried != null)
                clauses.Add(Sql.FromClause(true, carried.Tables));

            return Sql.Select(Sql.SelectBody(null,
                (Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { Sql.ExprAlias(source, AsName("src")) },
                (Sequence<SqlSelectBodyClause>)clauses));
        }

        /// <summary>
        /// The prepared source <c>prep</c>: <c>src</c>, whether it holds no non empty token as
        /// <c>injected</c>, and the text to split as <c>cleaned</c>.
        /// </summary>
        private static SqlDerivedTableFactor Prep(SqlExpr source, SqlFromClause carried)
        {
            var raw = RawSourceSelect(source, carried);
            var columns = new List<SqlExpr>
            {
                Name("src"),
                Sql.ExprAlias(NoNonEmptyToken(), AsName("injected")),
                Sql.ExprAlias(Cleaned(), AsName("cleaned"))
            };
            var clauses = new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, SequenceExt.ToSeq<SqlFromElement, SqlComma>(new List<SqlFromElement> { Aliased(raw, "raw") }))
            };
            // The prepared select is aliased prep for the default form's FROM.
            return Aliased(Sql.Select(Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns,
                (Sequence<SqlSelectBodyClause>)clauses)), "prep");
        }

        /// <summary>
        /// True when the source is NULL or holds nothing but delimiters. <c>NULLIF</c> turns the
        /// empty remainder of <c>REPLACE</c> into NULL, and <c>OR</c> joins both checks.
        /// </summary>
        private static SqlExpr NoNonEmptyToken()
        {
            // Removing every comma leaves an empty string only when the source held nothing but
            // delimiters. For example, ',,' becomes ''.
            var removed = Call("REPLACE", Name("src"),
                Sql.LiteralExpr(Sql.Literal(",")), Sql.LiteralExpr(Sql.Literal(string.Empty)));
            var cleaned = Call("NULLIF", removed, Sql.LiteralExpr(Sql.Literal(string.Empty)));
            return Sql.Or(Sql.NullPredicate(Name("src"), Sql.NullPredicateIsNotNull()),
                Sql.NullPredicate(cleaned, Sql.NullPredicateIsNotNull()));
        }

        /// <summary>
        /// <c>TABLE(SPLIT_TO_TABLE(text, ','))</c>.
        /// </summary>
        private static SqlFromElement SplitTable(SqlExpr text)
        {
            // The separator is always a single comma, both here and in the REPLACE check.
            var split = Call("SPLIT_TO_TABLE", text, Sql.LiteralExpr(Sql.Literal(",")));
            return Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { Sql.Argument(split) }),
                null);
        }

        private static SqlTableOrQueryFactor Table(string name, string alias = null)
        {
            // A null alias emits the bare table name with no correlation name.
            return Sql.TableOrQueryFactor(Sql.SimpleName(name),
                alias == null ? null : TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(alias))));
        }

        private static SqlDerivedTableFactor AliasedQuery(SqlQuery query, string alias)
        {
            return Sql.DerivedTableFactor(Sql.SubQuery(query, true, true),
                TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(alias))));
        }

        private static SqlDerivedTableFactor Aliased(SqlSelect select, string alias)
        {
            return AliasedQuery(select, alias);
        }

        /// <summary>
        /// A token column becomes NULL when the source holds no non empty token; ROW_NUMBER is kept.
        /// </summary>
        private static SqlExpr PreserveNullToken(SqlExpr column)
        {
            // Position columns pass through unwrapped, so the ordinal is never replaced by NULL.
            if (IsRowNumber(Unwrap(column)))
                return column;

            // The injected flag comes from prep. A source with no real token therefore shows a
            // NULL token instead of the 'x' placeholder.
            var value = Iff(NoNonEmptyTokenRef(), NullLiteral(), Unwrap(column));
            // The original alias is carried over to the wrapped expression.
            return column is SqlExprAlias alias && alias.Alias.HasValue
                ? Sql.ExprAlias(value, alias.Alias.Value)
                : value;
        }

        private static bool IsRowNumber(SqlExpr expr)
        {
            return expr is SqlCompositeFunction composite
                && string.Equals(FunctionArgumentUtils.GetFunctionName(composite), "ROW_NUMBER", StringComparison.OrdinalIgnoreCase);
        }

        private static SqlExpr Unwrap(SqlExpr expr)
        {
            // Only aliases that hold a name are unwrapped. Other expressions are returned as they
            // are.
            return expr is SqlExprAlias alias && alias.Alias.HasValue ? alias.Expr : expr;
        }

        private static SqlExpr NoNonEmptyTokenRef()
        {
            return Name("injected");
        }

        /// <summary>
        /// The text to split: <c>'x'</c> when the source holds no non empty token, else the source.
        /// </summary>
        private static SqlExpr Cleaned()
        {
            // The placeholder 'x' gives a source with no real token one split row to hang on. Its
            // token is hidden by PreserveNullToken.
            return Iff(NoNonEmptyToken(), Sql.LiteralExpr(Sql.Literal("x")), Name("src"));
        }

        #region Small AST helpers

        private static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
        {
            return Call("IFF", condition, whenTrue, whenFalse);
        }

        private static SqlExpr Call(string name, params SqlExpr[] args)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr(name),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)args.Select<SqlExpr, SqlArgumentBase>(arg => Sql.Argument(arg)).ToList()));
        }

        private static SqlExprName Name(string name)
        {
            return Sql.SingleNameExpr(name);
        }

        private static SqlExpr NullLiteral()
        {
            return Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
        }

        /// <summary>
        /// A named host variable becomes a host parameter; every other source is kept.
        /// </summary>
        private static SqlExpr SplitSource(SqlExpr source)
        {
            if (source is Miberia.Ora.Sql.Ast.OraPlPlaceHolderExpr placeHolder)
            {
                var name = placeHolder.PlaceHolder.HostVariable.GetName(NameFormat.Default);
                // A host variable without a name is left as it was written.
                if (name != null && name.Length > 0)
                    return Sql.HostParameterName(Sql.SingleNameExpr(name));
            }

            return source;
        }

        #endregion
    }
}
