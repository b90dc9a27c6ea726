using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes a tally: a single, non-recursive common table expression that
/// numbers the rows of catalog sources with an unpartitioned ROW_NUMBER().
/// The statement reads it through a filter that caps the number. Such a tally
/// can be replaced by a generator of exactly that many rows.
/// </summary>
public static class
	TSqlAccumulatorTally
{
	/// <summary>
	/// The largest declared parameter length that is accepted as a bound.
	/// </summary>
	private const int
		MaximumBoundingLength = 8000;

	private static readonly SqlEmit
		Sql = SqlEmit.Instance;

	/// <summary>
	/// The smallest upper bound the filter puts on the numbered column when the
	/// statement is a read of the tally; null when it is not, or when no
	/// conjunct of the filter gives a usable bound.
	/// </summary>
	public static int?
		RowCount(
			SqlWithCte with,
			SqlSelect select,
			SqlCreateFunction function)
	{
		if (
			!ReferenceEquals(with.Statement, select)
			|| with.CTEs is not { Count: 1 } cte
			|| cte[0] is not SqlCommonTableExpression definition
			|| definition.Recursive.HasValue
			|| definition.Search.HasValue
			|| definition.Cycle.HasValue
			|| NumberedColumn(definition) is not { } column
			|| TallyReference(
			select,
			TSqlParameterNameUtils.Normalize(definition.QueryName))
			is not { } reference
			|| select.SelectBody.SelectBodyClauses.OfType<SqlWhereClause>().
			FirstOrDefault()
			is not { } filter)
		{
			return null;
		}

		var
			qualifier = Qualifier(reference);
		int?
			rows = null;
		foreach (var conjunct in Conjuncts(filter.Condition))
		{
			SqlExpr?
				bound;
			switch (conjunct)
			{
				// Only the column on the open side counts: "n <= x" and "x >= n" both cap n at x,
				// while "x <= n" is a lower bound and is skipped.
				case SqlLtEq ltEq:
					bound = IsColumn(ltEq.Left, column, qualifier)
						? ltEq.Right
						: null;
					break;
				// A strict bound is taken at its literal value as well, so "n < 50" yields 50
				// rows, one more than the filter lets through; the filter still applies over the
				// generated rows.
				case SqlLt lt:
					bound = IsColumn(lt.Left, column, qualifier)
						? lt.Right
						: null;
					break;
				case SqlGtEq gtEq:
					bound = IsColumn(gtEq.Right, column, qualifier)
						? gtEq.Left
						: null;
					break;
				case SqlGt gt:
					bound = IsColumn(gt.Right, column, qualifier)
						? gt.Left
						: null;
					break;
				default:
					bound = null;
					break;
			}

			// Several conjuncts can bound the column; the smallest wins, so "n <= 100 AND n < 50"
			// gives 50. A bound whose value cannot be worked out is passed over and does not void
			// the others.
			if (
				bound is not null
				&& LargestValue(bound, function) is { } value
				&& (
					rows is not { } chosen
					|| value < chosen))
			{
				rows = value;
			}
		}

		return rows;
	}

	/// <summary>
	/// The clauses of the outer SELECT with the one reference to the tally in its
	/// FROM clause replaced by a generated series of the given rows; null when
	/// the statement does not have that shape or not exactly one table refers to
	/// the tally.
	/// </summary>
	public static System.Collections.Generic.List<SqlSelectBodyClause>?
		Inline(SqlWithCte with, int rows)
	{
		if (
			with is not null && with.Statement is SqlSelect select
			&& with.CTEs is { Count: 1 } cte
			&& cte[0] is SqlCommonTableExpression definition
			&& definition.WithColumnNameList.HasValue == false
			&& definition.Query is SqlSelect query
			&& query.SelectBody is
			{
			} body
			&& body.Columns is { Count: 1 } columns
			&& columns[0] is SqlExprAlias target
			&& target.Alias.HasValue
			&& select.SelectBody.FromClause is
			{
			} list
		)
		{
			var
				name = TSqlParameterNameUtils.Normalize(definition.QueryName);
			var
				generated = Generated(target.Alias.Value, rows);
			var
				count = 0;
			var
				tables = new List<SqlFromElement>();
			foreach (var table in list.Tables)
			{
				var
					inlined = Inline(table, name, generated);
				if (inlined is not null)
				{
					tables.Add(inlined);
					++count;
				}
				else
				{
					tables.Add(table);
				}
			}

			// Zero matches means the tally is not read in the FROM clause; more than one means a
			// single generated series cannot stand for all reads, so both give up.
			if (count != 1)
			{
				return null;
			}

			var
				rewrite = list.Copy(
					null,
					Sequence.Create<SqlFromElement, SqlComma>(tables));
			var
				clauses = new List<SqlSelectBodyClause>();
			foreach (var clause in select.SelectBody.SelectBodyClauses)
			{
#pragma warning disable AST1100
				// The clause is matched by identity, so only the FROM clause found above is
				// swapped, and the other clauses keep their order.
				if (ReferenceEquals(clause, list))
#pragma warning restore AST1100
				{
					clauses.Add(rewrite);
				}
				else
				{
					clauses.Add(clause);
				}
			}

			return
				clauses;
		}

		return null;
	}

	/// <summary>
	/// The table element with its reference to the tally replaced by the
	/// generated series, kept under the reference's correlation name or its own
	/// name. A joined table is rewritten at its leading table, its joins kept as
	/// they are. Null for any other element.
	/// </summary>
	private static SqlTableReference?
		Inline(SqlFromElement element, string name, SqlSelect generated)
	{
		switch (element)
		{
			case
			SqlTableOrQueryFactor
			{
			} reference
			when
			Names(reference, name):
				var
					options = reference.Options.OfType<SqlAsCorrelationName>().
					ToList<ISqlTableFactorOption>();
				// A reference with no correlation name keeps its own name as one, so columns
				// qualified by the tally's name still resolve against the derived table.
				if (options.Count == 0)
				{
					options.Add(
						Sql.AsCorrelationName(
							true,
							Sql.SimpleName(
								reference.TableOrQuery.GetName(
									NameFormat.Representation))));
				}

				return
					Sql.DerivedTableFactor(
						Sql.SubQuery(generated, true, true),
						Sequence.Create(options));
			case
			SqlJoinedTable
			{
			} joined:
			{
				var
					inlined = Inline(joined.TableReference, name, generated);
				// Only the leading table of a join is rewritten; the joined tables and join
				// conditions are carried over unchanged.
				return inlined is null ? null : joined.Copy(inlined);
			}
			default:
				return null;
		}
	}

	private static bool
		Names(SqlTableOrQueryFactor factor, string name) =>
		factor.TableOrQuery.Names.Count() == 1 &&
		TSqlParameterNameUtils.Normalize(factor.TableOrQuery) == name;

	/// <summary>
	/// SELECT ROW_NUMBER() OVER (ORDER BY SEQ4()) AS alias FROM
	/// TABLE(GENERATOR(ROWCOUNT => rows)): the numbers one to rows, with none
	/// after.
	/// </summary>
	private static SqlSelect
		Generated(SqlAsClause alias, int rows)
	{
		var
			number = Sql.FunctionExpr(
				Sql.SingleNameExpr("SEQ4"),
				Sql.ArgumentList());
		SqlExpr
			value = Sql.CompositeFunction(
				Sql.SingleNameExpr("ROW_NUMBER"),
				Sql.ArgumentList(),
				Sequence.Create<
					ISqlPostFunction>(
					Sql.OverExpression(
						Sql.WindowNameOrSpecification(
							Sql.WindowSpecification(
								orderByClause: Sql.OrderBy(
									Sequence.Create<SqlOrderByValue, SqlComma>(
										Sql.OrderDirection(number)))))))
			);
		var
			generator = Sql.FunctionExpr(
				Sql.SingleNameExpr("GENERATOR"),
				Sql.ArgumentList(
					Sql.NamedArgument(
						Sql.SimpleName("ROWCOUNT"),
						Sql.SignedNumericLiteral(rows))));
		return
			Sql.Select(
				Sql.SelectBody(
					null,
					Sequence.Create<
						SqlExpr, SqlComma>(
						Sql.ExprAlias(value,
							alias)),
					Sequence.Create<
						SqlSelectBodyClause>(
						Sql.FromClause(
							true,
							Sequence.Create<
								SqlFromElement, SqlComma>(
								Sql.TableValuedFunctionCall(
									Sql.SimpleName("TABLE"),
									Sql.ArgumentList(
										Sql.Argument(generator))))))));
	}

	/// <summary>
	/// The name of the numbered column when the common table expression has no
	/// column list and its query is a single SELECT with no ordering, offset or
	/// fetch, no start options and only a FROM clause over catalog sources. It
	/// projects one aliased, unpartitioned ROW_NUMBER(). Null otherwise.
	/// </summary>
	private static string?
		NumberedColumn(SqlCommonTableExpression cte)
	{
		if (
			cte.WithColumnNameList is { HasValue: false }
			&& cte.Query is SqlSelect query
			&& query.OrderBy is { HasValue: false }
			&& query.ResultOffset is { HasValue: false }
			&& query.FetchFirstClause is { HasValue: false }
			&&
			query.SelectBody is
			{
			} body
			&& body.StartOptions is { Count: 0 }
			&& body.Columns is { Count: 1 } columns
			&& body.SelectBodyClauses is { Count: 1 }
			&& body.FromClause is
			{
			} list
			&& list.Tables.All(
				TSqlCatalogTallySource.IsCatalogSource)
			&& columns[0]
			is
			SqlExprAlias
			{
				Expr: SqlCompositeFunction
				{
				} composite
			} alias
			&& alias.Alias.HasValue
			&& IsUnpartitionedRowNumber(composite)
		)
		{
			return
				TSqlParameterNameUtils.Normalize(alias.Alias.Value.Name);
		}

		return null;
	}

	/// <summary>
	/// ROW_NUMBER() with no arguments and a single OVER clause whose one window
	/// specification names no existing window and has no partition or frame
	/// clause.
	/// </summary>
	private static bool
		IsUnpartitionedRowNumber(SqlCompositeFunction function)
	{
		if (!"ROW_NUMBER".Equals(
                function.GetName()?.GetName(
					NameFormat.Representation),
				StringComparison.OrdinalIgnoreCase)
			|| function.ArgumentList.Arguments
				.Count != 0
			|| function.PostFunctions
				is not { Count: 1 } post
			|| post[0]
			is not SqlOverExpression
			{
			} over)
		{
			return false;
		}

		var
			generated =
				over.DescendentCompounds(false).OfType<SqlWindowSpecification>().
					ToList();
		if (generated is not { Count: 1 }
			|| generated[0]
			is not
			{
				ExistingWindowName: { HasValue: false },
				PartitionClause: { HasValue: false },
				FrameClause: { HasValue: false }
			})
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The one reference to the tally in the statement, provided it is the
	/// leading table of one element of the FROM clause.
	/// </summary>
	private static SqlTableOrQueryFactor?
		TallyReference(SqlSelect select, string name)
	{
		// The search covers the whole statement, including subqueries, so a second read of the
		// tally anywhere makes the count differ from one and stops the rewrite.
		if (
			select.DescendentCompounds(false).OfType<SqlTableOrQueryFactor>().
				Where(factor => Names(factor, name)).ToList()
			is { Count: 1 } matching
			&& matching[0] is var
				reference
			&& select.SelectBody.FromClause is
				{
				} list
			&& list.Tables.Any(
				table => ReferenceEquals(
					Leading(table),
					reference))
		)
		{
			return reference;
		}

		return null;
	}

	/// <summary>
	/// The table a reference joins its others onto: the reference itself, or the
	/// leading table of a chain that reaches left.
	/// </summary>
	private static SqlFromElement
		Leading(SqlFromElement element)
	{
		var
			current = element;
		// Joins nest to the left, so following the left side ends at the first table of the chain.
		while (current is SqlJoinedTable joined)
		{
			current = joined.TableReference;
		}

		return current;
	}

	/// <summary>
	/// The name the references spell out as: the correlation name when one follows,
	/// the written name otherwise.
	/// </summary>
	private static string
		Qualifier(SqlTableOrQueryFactor reference)
	{
		foreach (var option in reference.Options)
		{
			if (option
				is
				SqlAsCorrelationName
				{
					CorrelationName: { HasValue: true } correlation
				})
			{
				return
					TSqlParameterNameUtils.Normalize(correlation.Value);
			}
		}

		return
			TSqlParameterNameUtils.Normalize(reference.TableOrQuery);
	}

	/// <summary>
	/// The rows a bound grants: a positive integer literal as it stands, or
	/// LEN() of a parameter of the function, optionally divided by a positive
	/// integer literal, as the parameter's declared length over that divisor.
	/// Null for anything else.
	/// </summary>
	private static int?
		LargestValue(SqlExpr bound, SqlCreateFunction function)
	{
		var
			expression = bound.UnwrapParentheses();
		if (
			PositiveInteger(expression) is { } whole)
		{
			return whole;
		}

		var
			rowLength = 1;
		if (expression is SqlDiv
			{
				Left: var dividend,
				Right: var divisor
			}
			&& PositiveInteger(divisor.UnwrapParentheses())
			is { } count)
		{
			expression = dividend.UnwrapParentheses();
			rowLength = count;
		}

		if (
			expression is SqlFunctionExpr
			{
				ArgumentList.Arguments.Count: 1
			} call
			&& "LEN".Equals(
				call.GetName()?.GetName(NameFormat.Representation),
				StringComparison.OrdinalIgnoreCase)
			&& call.ArgumentList.Arguments[0].ToRegularArgument() is
			{
				Expr: TSqlAtNameExpr read
			}
			&& DeclaredLength(function, read) is { } length
		)
		{
			// Integer division rounds down, so a parameter declared as VARCHAR(100) read as
			// LEN(@p) / 3 gives 33.
			return
				length / rowLength;
		}

		return null;
	}

	/// <summary>
	/// The declared length of the function's parameter the read names, when it
	/// is of a character type with a length from 1 to the maximum bounding
	/// length; null otherwise.
	/// </summary>
	private static int?
		DeclaredLength(SqlCreateFunction function, TSqlAtNameExpr read)
	{
		if (
			function.ParameterList is not { HasValue: true }
			|| function.ParameterList.Value.ParametersDeclarionList.OfType<
				TSqlProcedureParameter>().FirstOrDefault(
					parameter => parameter.GetParameterName().
						Equals(
							read.GetName(NameFormat.Representation),
							StringComparison.OrdinalIgnoreCase))
			is not
			{
				DataType: { } type
			}
			|| type.Value
			is not (
			SqlType.Char
			or SqlType.Varchar
			or SqlType.NChar
			or SqlType.NVarchar
			or SqlType.NationalCharacter
			or SqlType.NationalCharacterVarying)
			|| !TSqlDataTypeSizeUtils.TryGetDeclaredLength(type, 1, out var length)
			|| length is < 1 or > MaximumBoundingLength)
		{
			return null;
		}

		// CreateChecked throws rather than wrapping if the length does not fit an int; the range
		// check above already keeps it small.
		return int.CreateChecked(length);
	}

	/// <summary>
	/// A positive integer literal written with no sign, parsed as digits only.
	/// </summary>
	private static int?
		PositiveInteger(SqlExpr expression)
	{
		if (
			expression is SqlLiteralExpr
			{
				Literal.Kind: LiteralKind.Integer
					or LiteralKind.Real
			} literal
			&& literal is not SqlSignedNumericLiteral
			{
				Sign.HasValue: true
			}
			&& int.TryParse(
				literal.Literal.Text,
				NumberStyles.None,
				CultureInfo.InvariantCulture,
				out var value)
			&& value > 0)
		{
			return value;
		}

		return null;
	}

	/// <summary>
	/// The operands of the ANDs in the condition, read left to right at any
	/// depth, with parentheses removed.
	/// </summary>
	private static IEnumerable<SqlExpr>
		Conjuncts(SqlExpr condition)
	{
		var
			pending =
				new Stack<SqlExpr>();
		pending.Push(condition);

		while (pending.Count > 0)
		{
			var
				current = pending.Pop().UnwrapParentheses();

			if (current is SqlAnd
				{
					Left: var left,
					Right: var right
				})
			{
				// Right is pushed before left so left is popped first, keeping conjuncts in
				// written order.
				pending.Push(right);
				pending.Push(left);
			}
			else
			{
				yield return
					current;
			}
		}
	}

	/// <summary>
	/// Whether the expression is that column, bare or under the qualifier the
	/// statement gave it: parentheses around the reference are granted, nothing
	/// else around it.
	/// </summary>
	private static bool
		IsColumn(
			SqlExpr expression,
			string column,
			string qualifier)
	{
		var
			unwrapped = expression.UnwrapParentheses();
		switch (unwrapped)
		{
			// A variable is rejected first, so a parameter whose name matches the column is not
			// taken for it.
			case
			TSqlAtNameExpr
			:
				// a variable holds no column
				return
					false;
			case
			TSqlQualifiedNameExpr
			{
				Left: { } left
			} dotted
			when
			left
			is
			not
			TSqlAtNameExpr:
				return
					TSqlParameterNameUtils.Normalize(left) == qualifier
					&& TSqlParameterNameUtils.Normalize(dotted.GetRightPart()) == column;
			case
			TSqlSingleNameExpr
			or
			SqlSingleNameExpr:
				return
					TSqlParameterNameUtils.Normalize((ISqlName)unwrapped) == column;
		}

		return
			false;
	}
}
