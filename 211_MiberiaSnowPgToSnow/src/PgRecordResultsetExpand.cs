/*
 * Builds Snowflake scripting statements that bind a resultset name to a query, either from a
 * dynamic EXECUTE or from a static query, and also builds a Postgres assignment form for SELECT
 * INTO. The static path runs three rewrites in order: aliased JSON-parse calls become PARSE_JSON,
 * references to scripting variables become host parameters, and an OFFSET with no LIMIT or FETCH
 * gets a LIMIT NULL placed before it. The binding rewrite walks the query tree recursively through
 * set operations, clauses, joins, subqueries and expressions, sharing one name set across the
 * whole walk. The dynamic path first turns the EXECUTE into EXECUTE IMMEDIATE, rebuilding the
 * command from a dynamic-SQL block when one is present. Node kinds the walkers do not recognise
 * are returned unchanged, so names inside them stay unbound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow;

public static class PgRecordResultsetExpand
{
	/// <summary>
	/// Shared emitter singletons; every new ANSI, Snowflake or Postgres node in this class is built
	/// through these or through Copy on an existing node.
	/// </summary>
	private static readonly SqlEmit Sql = SqlEmit.Instance;

	private static readonly SfEmit Snowflake = SfEmit.Instance;

	private static readonly PgEmit Pg = PgEmit.Instance;

	/// <summary>
	/// Returns null when the EXECUTE has no usable command expression or its dynamic-SQL block
	/// cannot be rebuilt; otherwise returns a semicolon-terminated inline resultset declaration
	/// that assigns the nested EXECUTE IMMEDIATE to the name.
	/// </summary>
	public static SfStat? CreateResultsetLetFromExecute(
		string resultsetName,
		SqlExecute execute,
		PgToSnowContext ctx)
	{
		var normalized = EnsureExecuteImmediate(execute, ctx);
		if (normalized is null)
		{
			return null;
		}

		var declaration = Snowflake.ResultsetDeclaration(
			Sql.SimpleName(resultsetName),
			Snowflake.ColonAssign(),
			Sql.NestedQuery(normalized));
		return Snowflake.Stat(Snowflake.InlineDeclaration(declaration), semicolon: true);
	}

	/// <summary>
	/// The rewrites run in a fixed order: PARSE_JSON normalisation, then name binding, then LIMIT
	/// NULL insertion, so the inserted LIMIT NULL is never passed through the binder.
	/// </summary>
	public static SfStat CreateResultsetLetFromQuery(
		string resultsetName,
		ISqlQuery query,
		IReadOnlyCollection<string> scriptingBindableNames,
		PgToSnowContext ctx)
	{
		var normalized = NormalizeStaticQuery(query);
		normalized = BindScriptingNames(normalized, scriptingBindableNames, ctx);
		normalized = EnsureBareOffsetHasLimit(normalized, ctx);
		var declaration = Snowflake.ResultsetDeclaration(
			Sql.SimpleName(resultsetName),
			Snowflake.ColonAssign(),
			Sql.NestedQuery(normalized));
		return Snowflake.Stat(Snowflake.InlineDeclaration(declaration), semicolon: true);
	}

	/// <summary>
	/// Only plain SELECTs are rewritten; set operations and their parts are walked recursively.
	/// When nothing changes the same instance is returned, and callers compare references to decide
	/// whether the parent needs copying.
	/// </summary>
	private static ISqlQuery EnsureBareOffsetHasLimit(ISqlQuery query, PgToSnowContext ctx)
	{
		if (query is SqlSetOperation setOperation)
		{
			return EnsureSetOffsetHasLimit(setOperation, ctx);
		}

		if (query is SqlSetOperationPart part && part.Query is { } partQuery)
		{
			var normalized = EnsureBareOffsetHasLimit(partQuery, ctx);
			return ReferenceEquals(normalized, partQuery)
				? part
				: part.Copy(query: (ISqlSetQuery)normalized, trackerTokenSource: ctx);
		}

		return query is SqlSelect select
			? EnsureSelectOffsetHasLimit(select, ctx)
			: query;
	}

	private static ISqlQuery EnsureSetOffsetHasLimit(
		SqlSetOperation setOperation,
		PgToSnowContext ctx)
	{
		// The left side is rewritten only when it is a query; any other statement kind is kept as
		// is.
		ISqlStatement left = setOperation.Left;
		if (left is ISqlQuery leftQuery)
		{
			var normalizedLeft = EnsureBareOffsetHasLimit(leftQuery, ctx);
			if (!ReferenceEquals(normalizedLeft, leftQuery))
			{
				left = normalizedLeft;
			}
		}

		var partsChanged = false;
		// Select is lazy, so partsChanged is only accurate after ToArray has run; the reference
		// check below depends on that order.
		var normalizedParts = setOperation.Parts
			.Select(part =>
			{
				// Null parts pass through untouched and never count as a change.
				if (part is null)
				{
					return part;
				}

				var normalized = EnsureBareOffsetHasLimit(part, ctx);
				partsChanged |= !ReferenceEquals(normalized, part);
				return normalized;
			})
			.ToArray();

		// A copy is made only when the left side or at least one part changed.
		return ReferenceEquals(left, setOperation.Left) && !partsChanged
			? setOperation
			: setOperation.Copy(
				left,
				Sequence.Create(normalizedParts),
				trackerTokenSource: ctx);
	}

	/// <summary>
	/// Example: SELECT a FROM t OFFSET 10, with no LIMIT and no FETCH FIRST, becomes SELECT a FROM
	/// t LIMIT NULL OFFSET 10. A select that already has LIMIT or FETCH FIRST, or has no offset at
	/// all, is returned as the same instance.
	/// </summary>
	private static SqlSelect EnsureSelectOffsetHasLimit(SqlSelect select, PgToSnowContext ctx)
	{
		var body = select.SelectBody;
		var hasLimit = body.LimitClause is not null || select.FetchFirstClause.HasValue;
		if (hasLimit)
		{
			return select;
		}

		var hasBodyOffset = body.ResultOffsetClause is not null;
		var hasSelectOffset = select.ResultOffset.HasValue;
		if (!hasBodyOffset && !hasSelectOffset)
		{
			return select;
		}

		var clauses = new List<SqlSelectBodyClause>();
		var inserted = false;
		// LIMIT NULL goes immediately before the first body-level offset clause, and all clauses
		// keep their relative order; only one LIMIT is inserted even if several offset clauses
		// appear.
		foreach (var clause in body.SelectBodyClauses)
		{
			if (!inserted && clause is SqlResultOffsetClause)
			{
				clauses.Add(Sql.LimitClause(
					Sql.SingleNameExpr("NULL"),
					offsetWithin: null));
				inserted = true;
			}

			clauses.Add(clause);
		}

		// A select-level OFFSET lives outside the body clauses. It is appended to the clause list
		// after a new LIMIT NULL, and the select-level slot is cleared so the offset is not
		// emitted twice.
		if (!inserted && hasSelectOffset)
		{
			clauses.Add(Sql.LimitClause(Sql.SingleNameExpr("NULL"), offsetWithin: null));
			clauses.Add(select.ResultOffset.Value);
			var normalizedBody = body.Copy(
				body.StartOptions,
				body.Columns,
				Sequence.Create(clauses.ToArray()),
				ctx);
			return select.Copy(
				normalizedBody,
				orderBy: null,
				resultOffset: default(Option<SqlResultOffsetClause>),
				fetchFirstClause: null,
				ctx);
		}

		// Reached when the body reported an offset but none of its clauses is a
		// SqlResultOffsetClause; the select is then left unchanged.
		if (!inserted)
		{
			return select;
		}

		// Body-level case: the rebuilt clause list already holds LIMIT NULL ahead of the existing
		// offset clause.
		var copiedBody = body.Copy(
			body.StartOptions,
			body.Columns,
			Sequence.Create(clauses.ToArray()),
			ctx);
		return select.Copy(
			copiedBody,
			orderBy: null,
			resultOffset: null,
			fetchFirstClause: null,
			ctx);
	}

	/// <summary>
	/// Only a top-level SELECT's columns are inspected; other query kinds pass through. Example: a
	/// column f(x) AS r whose call the classifier accepts as a JSON parse becomes PARSE_JSON(x) AS
	/// r, keeping the same argument list and alias. Unaliased calls are not rewritten.
	/// </summary>
	private static ISqlQuery NormalizeStaticQuery(ISqlQuery query)
	{
		if (query is not SqlSelect select)
		{
			return query;
		}

		var body = select.SelectBody;
		var columns = body.Columns
			.Select(column => column is SqlExprAlias alias && alias.Expr is SqlFunctionExpr function && PgRecordUsageClassifier.IsJsonParseCall(function)
				? Sql.ExprAlias(
					Sql.FunctionExpr(Sql.SingleNameExpr("PARSE_JSON"), function.ArgumentList),
					alias.Alias.Value)
				: column);
		var normalizedBody = body.Copy(startOptions: null, Sequence.Create<SqlExpr, SqlComma>(columns.ToArray()), selectBodyClauses: null);
		return select.Copy(normalizedBody, orderBy: null, resultOffset: null, fetchFirstClause: null);
	}

	private static ISqlQuery BindScriptingNames(
		ISqlQuery query,
		IReadOnlyCollection<string> scriptingBindableNames,
		PgToSnowContext ctx)
	{
		// With nothing to bind, the query is returned unchanged and no set is built.
		if (scriptingBindableNames.Count == 0)
		{
			return query;
		}

		// A caller-supplied HashSet is reused with its own comparer; otherwise matching is
		// case-insensitive, so a reference V_Total matches an entry v_total. Subqueries re-enter
		// here with the already-built set, so it is built once per top-level call.
		var names =
			scriptingBindableNames as HashSet<string> ??
			new HashSet<string>(scriptingBindableNames, StringComparer.OrdinalIgnoreCase);
		return BindQuery(query, names, ctx);
	}

	/// <summary>
	/// Unlike the offset rewrite, a SELECT reaching this method is always copied, even when no name
	/// was bound.
	/// </summary>
	private static ISqlQuery BindQuery(
		ISqlQuery query,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		if (query is SqlSetOperation setOperation)
		{
			return BindSetOperation(setOperation, names, ctx);
		}

		if (query is SqlSetOperationPart part && part.Query is { } partQuery)
		{
			return part.Copy(query: (ISqlSetQuery)BindQuery(partQuery, names, ctx), trackerTokenSource: ctx);
		}

		if (query is not SqlSelect select)
		{
			return query;
		}

		// Columns, every body clause, and the select-level ORDER BY, OFFSET and FETCH FIRST are
		// each bound.
		var body = select.SelectBody;
		var columns = Sequence.Create<SqlExpr, SqlComma>(body.Columns
			.Select(column => BindExpr(column, names, ctx))
			.ToArray());
		var clauses = Sequence.Create(body.SelectBodyClauses
			.Select(clause => BindSelectBodyClause(clause, names, ctx))
			.ToArray());
		var copiedBody = body.Copy(startOptions: null, columns, clauses, ctx);
		return select.Copy(
			copiedBody,
			BindOptionalOrderBy(select.OrderBy, names, ctx),
			BindOptionalResultOffset(select.ResultOffset, names, ctx),
			BindOptionalFetchFirst(select.FetchFirstClause, names, ctx),
			ctx);
	}

	/// <summary>
	/// Besides its left side and parts, the set operation's own trailing ORDER BY, OFFSET and FETCH
	/// FIRST are bound as well.
	/// </summary>
	private static SqlSetOperation BindSetOperation(
		SqlSetOperation setOperation,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		ISqlStatement left = setOperation.Left;
		if (left is ISqlQuery leftQuery)
		{
			left = BindQuery(leftQuery, names, ctx);
		}

		var parts = setOperation.Parts
			.Select(part => BindQuery(part, names, ctx))
			.ToArray();

		return setOperation.Copy(
			left,
			Sequence.Create(parts),
			BindOptionalOrderBy(setOperation.OrderBy, names, ctx),
			BindOptionalResultOffset(setOperation.ResultOffset, names, ctx),
			BindOptionalFetchFirst(setOperation.FetchFirstClause, names, ctx),
			ctx);
	}

	/// <summary>
	/// An absent clause is returned as is; a present one goes through the same clause binder used
	/// for body clauses.
	/// </summary>
	private static Option<SqlOrderBy> BindOptionalOrderBy(
		Option<SqlOrderBy> orderBy,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		if (!orderBy.HasValue)
		{
			return orderBy;
		}

		return (SqlOrderBy)BindSelectBodyClause(orderBy.Value, names, ctx);
	}

	private static Option<SqlResultOffsetClause> BindOptionalResultOffset(
		Option<SqlResultOffsetClause> resultOffset,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		if (!resultOffset.HasValue)
		{
			return resultOffset;
		}

		// The type test keeps the original clause if the binder ever returns a different clause
		// kind.
		return BindSelectBodyClause(resultOffset.Value, names, ctx) is SqlResultOffsetClause bound
			? bound
			: resultOffset;
	}

	private static Option<SqlFetchFirstClause> BindOptionalFetchFirst(
		Option<SqlFetchFirstClause> fetchFirst,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		if (!fetchFirst.HasValue)
		{
			return fetchFirst;
		}

		return BindSelectBodyClause(fetchFirst.Value, names, ctx) is SqlFetchFirstClause bound
			? bound
			: fetchFirst;
	}

	/// <summary>
	/// Reaches these expression positions: the WHERE condition, each FROM element, ORDER BY items,
	/// HAVING conditions, GROUP BY elements, the LIMIT value and its optional inner offset, the
	/// OFFSET row count and the FETCH FIRST row count. FETCH FIRST without a quantity and any other
	/// clause kind pass through unchanged.
	/// </summary>
	private static SqlSelectBodyClause BindSelectBodyClause(
		SqlSelectBodyClause clause,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		return clause switch
		{
			SqlWhereClause where => where.Copy(BindExpr(where.Condition, names, ctx), ctx),
			SqlFromClause from => from.Copy(
				default(bool?),
				Sequence.Create<SqlFromElement, SqlComma>(from.Tables.Select(table => BindFromElement(table, names, ctx)).ToArray()),
				ctx),
			SqlOrderBy orderBy => orderBy.Copy(
				Sequence.Create<SqlOrderByValue, SqlComma>(orderBy.Columns.Select(column => BindOrderByValue(column, names, ctx)).ToArray()),
				ctx),
			SqlHavingClause having => having.Copy(
				Sequence.Create<SqlExpr, SqlComma>(having.Conditions.Select(condition => BindExpr(condition, names, ctx)).ToArray()),
				ctx),
			SqlGroupBy groupBy => groupBy.Copy(
				Sequence.Create<SqlGroupingElement, SqlComma>(groupBy.Columns
					.Select(column => BindGroupingElement(column, names, ctx))
					.ToArray()),
				null,
				ctx),
			SqlLimitClause limit => limit.Copy(
				limit.OffsetWithin.HasValue
					? limit.OffsetWithin.Value.Copy(BindExpr(limit.OffsetWithin.Value.OffsetValue, names, ctx), ctx)
					: default(Option<SqlOffsetWithinLimitClause>),
				BindExpr(limit.LimitValue, names, ctx),
				ctx),
			SqlResultOffsetClause resultOffset => resultOffset.Copy(BindExpr(resultOffset.OffsetRowCount, names, ctx), null, ctx),
			SqlFetchFirstClause fetchFirst => fetchFirst.Quantity.HasValue
				? fetchFirst.Copy(
					null,
					fetchFirst.Quantity.Value.Copy(BindExpr(fetchFirst.Quantity.Value.RowCount, names, ctx), null, ctx),
					null,
					default,
					ctx)
				: clause,
			_ => clause,
		};
	}

	/// <summary>
	/// Only table references are walked; other FROM element kinds stay unchanged.
	/// </summary>
	private static SqlFromElement BindFromElement(
		SqlFromElement element,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		return element is SqlTableReference tableReference
			? BindTableReference(tableReference, names, ctx)
			: element;
	}

	/// <summary>
	/// Joined tables recurse into their table reference and their join, and derived tables bind
	/// their subquery. A table-or-query expression is bound like any expression, so a bare table
	/// name matching a bindable name also becomes a host parameter.
	/// </summary>
	private static SqlTableReference BindTableReference(
		SqlTableReference tableReference,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		return tableReference switch
		{
			SqlJoinedTable joined => joined.Copy(
				BindTableReference(joined.TableReference, names, ctx),
				BindJoinElement(joined.Join, names, ctx),
				ctx),
			SqlDerivedTableFactor derived => BindDerivedTableFactor(derived, names, ctx),
			SqlTableOrQueryFactorExpression tableOrQuery => tableOrQuery.Copy(
				BindExpr(tableOrQuery.TableOrQuery, names, ctx),
				options: null,
				ctx),
			_ => tableReference,
		};
	}

	private static SqlDerivedTableFactor BindDerivedTableFactor(
		SqlDerivedTableFactor derived,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Derived tables that are not subqueries are left alone.
		return derived.DerivedTable is SqlSubQuery subQuery
			? derived.Copy(BindSubQuery(subQuery, names, ctx), options: null, ctx)
			: derived;
	}

	private static SqlJoinElement BindJoinElement(
		SqlJoinElement join,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Only the ON condition of this join kind is bound; other join specifications and join
		// kinds are returned as is.
		if (join is SqlNaturalQualifiedJoin qualified && qualified.Specification.HasValue && qualified.Specification.Value is SqlOnCondition on)
		{
			var boundOn = on.Copy(BindExpr(on.Condition, names, ctx), ctx);
			return qualified.Copy(
				null,
				null,
				null,
				null,
				null,
				(Option<SqlJoinSpecification>)boundOn,
				ctx);
		}

		return join;
	}

	private static SqlOrderByValue BindOrderByValue(
		SqlOrderByValue column,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Only direction-wrapped ORDER BY items are bound; other item kinds pass through.
		return column is SqlOrderDirection direction
			? direction.Copy(
				BindExpr(direction.Expr, names, ctx),
				direc: null,
				nullsDirec: null,
				trackerTokenSource: ctx)
			: column;
	}

	private static SqlGroupingElement BindGroupingElement(
		SqlGroupingElement element,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// GROUPING SETS recurse into each nested element, so names at any nesting depth are bound.
		return element switch
		{
			SqlGroupingExpr expr => expr.Copy(BindExpr(expr.Expr, names, ctx), ctx),
			SqlGroupingSets groupingSets => groupingSets.Copy(
				Sequence.Create<SqlGroupingElement, SqlComma>(groupingSets.GroupingList
					.Select(groupingElement => BindGroupingElement(groupingElement, names, ctx))
					.ToArray()),
				ctx),
			_ => element,
		};
	}

	/// <summary>
	/// Example: with the set {v_id}, the condition v_id = t.id becomes a binary operation whose
	/// left side is a host parameter for v_id, while t.id is not a single name and is returned
	/// unchanged.
	/// </summary>
	private static SqlExpr BindExpr(
		SqlExpr expr,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		switch (expr)
		{
			// Existing host parameters are returned first, so a second binding pass does not wrap
			// them again.
			case SqlHostParameterName:
				return expr;
			// Matching uses the simple name under the set's comparer; the host parameter is
			// spelled from the query's own name, not from the set entry.
			case SqlSingleNameExpr single when names.Contains(PgRecordUsageClassifier.SimpleNameOf(single)):
				return Sql.HostParameterName(Sql.SingleNameExpr(PgRecordUsageClassifier.SimpleNameOf(single)));
			case SqlExprAlias alias:
				return alias.Copy(BindExpr(alias.Expr, names, ctx), alias: null, ctx);
			case SqlExplicitCast cast:
				return cast.Copy(BindExpr(cast.Expr, names, ctx), dataType: null, ctx);
			case SqlCaseExpr caseExpr:
				return BindCaseExpr(caseExpr, names, ctx);
			case SqlBetweenPredicate between:
				return BindBetweenPredicate(between, names, ctx);
			case SqlInPredicate inPredicate:
				return BindInPredicate(inPredicate, names, ctx);
			case SqlExistsPredicate exists:
				return exists.Copy(BindSubQuery(exists.TableSubQuery, names, ctx), ctx);
			case SqlSubQuery subQuery:
				return BindSubQuery(subQuery, names, ctx);
			case SqlUnaryExpr unary:
				return unary.Copy(BindExpr(unary.Expr, names, ctx), ctx);
			case PgUnaryExpr pgUnary:
				return pgUnary.Copy(BindExpr(pgUnary.Expr, names, ctx), ctx);
			case SqlBinaryOperation binary:
				return binary.Copy(BindExpr(binary.Left, names, ctx), BindExpr(binary.Right, names, ctx), ctx);
			case SqlParenthesizedExpr parenthesized:
				var inner = parenthesized.Expr
					.Select(item => BindExpr(item, names, ctx))
					.ToArray();
				return parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(inner), ctx);
			case SqlFunctionExpr function:
				return BindFunction(function, names, ctx);
			// Literals, single names not in the set, and unlisted expression kinds come back
			// unchanged.
			default:
				return expr;
		}
	}

	private static SqlSubQuery BindSubQuery(
		SqlSubQuery subQuery,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Goes through BindScriptingNames so set operations inside the subquery are handled; the
		// HashSet passed along is reused there, not rebuilt.
		return subQuery.Copy(
			lpar: null,
			BindScriptingNames(subQuery.QueryExpression, names, ctx),
			rpar: null,
			trackerTokenSource: ctx);
	}

	private static SqlExpr BindCaseExpr(
		SqlCaseExpr caseExpr,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// The operand of a simple CASE is bound only when present; each WHEN condition and result
		// and the ELSE result are bound below.
		var expr = caseExpr.Expr.HasValue
			? (Option<SqlExpr>)BindExpr(caseExpr.Expr.Value, names, ctx)
			: default;
		var options = caseExpr.CaseOption
			.Select(option => BindCaseOption(option, names, ctx))
			.ToArray();
		return caseExpr.Copy(expr, Sequence.Create(options), ctx);
	}

	private static SqlCaseOption BindCaseOption(
		SqlCaseOption option,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		return option switch
		{
			SqlCaseWhen caseWhen => caseWhen.Copy(
				BindExpr(caseWhen.Condition, names, ctx),
				BindExpr(caseWhen.Expr, names, ctx),
				ctx),
			SqlCaseElse @else => @else.Copy(BindExpr(@else.Expr, names, ctx), ctx),
			_ => option,
		};
	}

	private static SqlExpr BindBetweenPredicate(
		SqlBetweenPredicate between,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		var part2 = between.BetweenPredicatePart2;
		// Binds the tested expression and both bounds, as in x BETWEEN lo AND hi.
		return between.Copy(
			BindExpr(between.LeftExpr, names, ctx),
			part2.Copy(
				null,
				BindExpr(part2.Expr, names, ctx),
				BindExpr(part2.Expr2, names, ctx),
				ctx),
			ctx);
	}

	private static SqlExpr BindInPredicate(
		SqlInPredicate inPredicate,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Binds the tested value and the IN operand, whether a value list or a subquery
		// expression.
		return inPredicate.Copy(
			BindExpr(inPredicate.RowValuePredicand, names, ctx),
			@not: null,
			BindExpr(inPredicate.InPredicateValue, names, ctx),
			trackerTokenSource: ctx);
	}

	private static SqlExpr BindFunction(
		SqlFunctionExpr function,
		HashSet<string> names,
		PgToSnowContext ctx)
	{
		// Only SqlArgument entries are bound; other argument kinds are added as they are. The
		// original function instance is returned when every bound argument is reference-equal to
		// its source.
		var changed = false;
		var arguments = new List<SqlArgumentBase>();
		foreach (var arg in function.ArgumentList.Arguments)
		{
			if (arg is SqlArgument namedArg)
			{
				var boundExpr = BindExpr(namedArg.Expr, names, ctx);
				if (!ReferenceEquals(boundExpr, namedArg.Expr))
				{
					changed = true;
				}

				arguments.Add(namedArg.Copy(colon: null, boundExpr, trackerTokenSource: ctx));
			}
			else
			{
				arguments.Add(arg);
			}
		}

		return changed
			? function.Copy(
				null,
				Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments.ToArray())),
				ctx)
			: function;
	}

	/// <summary>
	/// Removes each SqlInto from the start options and the body clauses, then wraps the SELECT in
	/// parentheses as the right side of a Postgres assignment. Example: SELECT a INTO r FROM t with
	/// resultset name rs yields rs := (SELECT a FROM t).
	/// </summary>
	public static PgAssignStat CreateSelectIntoAssignment(
		string resultsetName,
		SqlSelect select,
		PgToSnowContext ctx)
	{
		var body = select.SelectBody;
		var startOptions = body.StartOptions
			.Where(option => option is not SqlInto)
			.ToList();
		var clauses = body.SelectBodyClauses
			.Where(clause => clause is not SqlInto)
			.ToList();
		var normalizedBody = Sql.SelectBody(
			Sequence.Create(startOptions),
			body.Columns,
			Sequence.Create(clauses));
		var normalized = select.Copy(normalizedBody, orderBy: null, resultOffset: null, fetchFirstClause: null, ctx);
		return Pg.AssignStat(
			Sql.SingleNameExpr(resultsetName),
			Sql.AssignOperator(AssignOperators.ColonAssign),
			Sql.SubQuery(normalized, lpar: true, rpar: true));
	}

	private static SqlExecute? EnsureExecuteImmediate(
		SqlExecute execute,
		PgToSnowContext ctx)
	{
		// Returns null when no command expression can be read from the EXECUTE body.
		if (!TryGetCommandExpression(execute, out var commandExpression) ||
			commandExpression is null)
		{
			return null;
		}

		// When the raw EXEC argument carries a dynamic-SQL block wrapper,
		// reconstruct the original SQL command from the block and lift it
		// through the standard structural resultset path.
		if (commandExpression is SqlDynamicSqlBlockExpr block)
		{
			var reconstructed = ReconstructCommandFromBlock(block, ctx);
			if (reconstructed is null)
			{
				return null;
			}
			// Markers are marked consumed for the current item instance only after the rebuild
			// succeeded; a failed rebuild returns null and leaves the block unmarked.
			Decorations.SetDynamicSqlMarkersConsumed(
				block,
				ctx.ItemInstance);
			// The new statement is built fresh from just the IMMEDIATE start and the rebuilt
			// command.
			return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(reconstructed));
		}

		// An EXECUTE that is already immediate comes back as the same instance; otherwise only its
		// start is replaced.
		return execute.ExecuteStart is SqlExecuteImmediate
			? execute
			: execute.Copy(Sql.ExecuteImmediate(), executeBody: null, trackerTokenSource: ctx);
	}

	// Rebuild the original argument expression from a dynamic-SQL block.
	// Returns null when the block has no branches.
	private static SqlExpr? ReconstructCommandFromBlock(
		SqlDynamicSqlBlockExpr block,
		PgToSnowContext ctx)
	{
		if (block.Branches is not { Count: > 0 })
		{
			return null;
		}

		// The block is printed with its markers, so the assembler can parse the text back into the
		// original argument expression.
		var original = CommonUtils.PrettyPrint(
			block,
			ctx.CurrentFileLocator,
			decorated: ctx.ItemInstance);
		// The assembler parses the marker-bearing text printed above back into the argument
		// expression.
		return DynamicSqlBlockAssembler
			.From(original)
			.ComputeOriginalArg();
	}

	private static bool TryGetCommandExpression(
		SqlExecute execute,
		out SqlExpr? commandExpression)
	{
		// An expression body is used directly, as is a name body whose name is itself an
		// expression; a plain name becomes a host parameter spelled in simple and fully-qualified
		// format. Any other body kind yields null, and the method reports false.
		commandExpression = execute.ExecuteBody switch
		{
			SqlExecuteBodyExpr expr => expr.Expr,
			SqlExecuteBodyName name when name.Name is SqlExpr expr => expr,
			SqlExecuteBodyName name when name.Name is ISqlName nameValue =>
				Sql.HostParameterName(Sql.SingleNameExpr(nameValue.GetName(NameFormat.Simple | NameFormat.FullyQualified))),
			_ => null,
		};
		return commandExpression is not null;
	}
}
