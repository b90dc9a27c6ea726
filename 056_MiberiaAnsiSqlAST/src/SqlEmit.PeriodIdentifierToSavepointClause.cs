/*
 * Builds SQL syntax-tree nodes for many clauses, from period identifiers and pivot/unpivot
 * operations through RETURNS, ROLLBACK, routine bodies and savepoint clauses. Each node has a
 * public method and an internal Create method. The public method makes the fixed keyword,
 * punctuator and operator tokens through Instance, attaching the caller's comments value. It also
 * turns null optional arguments into Option values through Option.New, or into empty sequences. It
 * then calls the Create method, which only hands its arguments to the node's constructor in the
 * constructor's own order. All of these methods are marked to be left out of code coverage.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.AnsiSql.AST
{
	public partial class SqlEmit : Emit
	{
		#region public factory methods

		/// <summary>
		/// The PERIOD and FOR keywords are made in that order, and both receive the same comments
		/// value, so a single comments argument is attached to each of the two tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPeriodIdentifier PeriodIdentifier(SqlName ident, Comments comments = default) =>
			CreatePeriodIdentifier(Instance.Keyword(AST.Keyword.Period, comments), Instance.Keyword(AST.Keyword.For, comments), ident);

		[ExcludeFromCodeCoverage]
		internal SqlPeriodIdentifier CreatePeriodIdentifier(SqlKeyword period, SqlKeyword @for, SqlName ident) =>
			new SqlPeriodIdentifier(period, @for, ident);

		/// <summary>
		/// The optional AS clause is wrapped by Option.New, so passing null is how a caller leaves
		/// the alias out.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlAggregateExpressionAs AggregateExpressionAs(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, SqlAsClause aas = null) =>
			CreateAggregateExpressionAs(function, Option.New(aas));

		[ExcludeFromCodeCoverage]
		internal SqlAggregateExpressionAs CreateAggregateExpressionAs(Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<SqlAsClause> aas) =>
			new SqlAggregateExpressionAs(function, aas);

		/// <summary>
		/// Wraps the target in LPAR and RPAR tokens made here. Unlike most optional clauses in this
		/// file, asAggrAlias is passed on as it is rather than wrapped in an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlAliasedAggregateFunction AliasedAggregateFunction(SqlName aggrFunctionName, Choice<SqlOperator, SqlNameList> aggrFunctionTarget, SqlAsClause asAggrAlias, Comments comments = default) =>
			CreateAliasedAggregateFunction(aggrFunctionName, Instance.Punctuator(AST.Punctuator.Lpar, comments), aggrFunctionTarget, Instance.Punctuator(AST.Punctuator.Rpar, comments), asAggrAlias);

		[ExcludeFromCodeCoverage]
		internal SqlAliasedAggregateFunction CreateAliasedAggregateFunction(SqlName aggrFunctionName, SqlPunctuator lpar, Choice<SqlOperator, SqlNameList> aggrFunctionTarget, SqlPunctuator rpar, SqlAsClause asAggrAlias) =>
			new SqlAliasedAggregateFunction(aggrFunctionName, lpar, aggrFunctionTarget, rpar, asAggrAlias);

		/// <summary>
		/// The FOR keyword is made here and placed before the pivot columns and the IN clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotForClause PivotForClause(ISqlPivotColumn columns, SqlPivotInClause inClause, Comments comments = default) =>
			CreatePivotForClause(Instance.Keyword(AST.Keyword.For, comments), columns, inClause);

		[ExcludeFromCodeCoverage]
		internal SqlPivotForClause CreatePivotForClause(SqlKeyword @for, ISqlPivotColumn columns, SqlPivotInClause inClause) =>
			new SqlPivotForClause(@for, columns, inClause);

		/// <summary>
		/// Builds IN ( ... ) around either an item list or a subquery; all three tokens share one
		/// comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotInClause PivotInClause(Choice<SqlPivotInItemSequence, SqlQuery> itemsOrSubquery, Comments comments = default) =>
			CreatePivotInClause(Instance.Keyword(AST.Keyword.In, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), itemsOrSubquery, Instance.Punctuator(AST.Punctuator.Rpar, comments));

		[ExcludeFromCodeCoverage]
		internal SqlPivotInClause CreatePivotInClause(SqlKeyword @in, SqlPunctuator lpar, Choice<SqlPivotInItemSequence, SqlQuery> itemsOrSubquery, SqlPunctuator rpar) =>
			new SqlPivotInClause(@in, lpar, itemsOrSubquery, rpar);

		/// <summary>
		/// A null aas becomes the Option passed to the item, leaving the item without an alias.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotInItem PivotInItem(SqlExpr expr, SqlAsClause aas = null) =>
			CreatePivotInItem(expr, Option.New(aas));

		[ExcludeFromCodeCoverage]
		internal SqlPivotInItem CreatePivotInItem(SqlExpr expr, Option<SqlAsClause> aas) =>
			new SqlPivotInItem(expr, aas);

		/// <summary>
		/// A null list is replaced by Sequence.Empty, so CreatePivotInItemSequence receives a
		/// sequence object on this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotInItemSequence PivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma> items = null) =>
			CreatePivotInItemSequence(items is null ? Sequence<ISqlPivotInItem, SqlComma>.Empty : items);

		/// <summary>
		/// Picks the constructor overload by whether the sequence has items.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlPivotInItemSequence CreatePivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma> items) {
			// For an empty sequence, this branch supplies an explicit default LocationInfo through
			// the ref overload. A non-empty sequence uses the overload without a location.
			if (items.IsEmpty && items.IsEmpty)
			{
				var location = default(LocationInfo);
				// The location has to be held in a local variable because this overload takes it
				// by ref.
				return new SqlPivotInItemSequence(items, ref location);
			}
			else
			{
				// Non-empty sequences go to the overload that takes only the items.
				return new SqlPivotInItemSequence(items);
			}
		}

		/// <summary>
		/// A null columns argument is replaced by a new list from Instance.ColumnNameList() called
		/// with no arguments, not by an Option, so the node is given a list object in both cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotNameColumnList PivotNameColumnList(SqlColumnNameList columns = null) =>
			CreatePivotNameColumnList(columns ?? Instance.ColumnNameList());

		[ExcludeFromCodeCoverage]
		internal SqlPivotNameColumnList CreatePivotNameColumnList(SqlColumnNameList columns) =>
			new SqlPivotNameColumnList(columns);

		/// <summary>
		/// The parameter order here differs from the node's order. The node receives pivotUnpivot,
		/// LPAR, the aggregate list, FOR, the optional WITH list, RPAR, then the alias and the
		/// derived column list. Example: PivotOperation(k, f) gives k, (, an empty list, f, an
		/// empty WITH option, ), and two empty options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotOperation PivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = null, SqlWithAggregateFunctionList withAggregateFunctionList = null, SqlAsClause asDerivedTableName = null, SqlColumnNameList derivedColumnList = null, Comments comments = default) =>
			CreatePivotOperation(pivotUnpivot, Instance.Punctuator(AST.Punctuator.Lpar, comments), aggregateFunctionList is null ? Sequence<SqlAggregateExpressionAs, SqlComma>.Empty : aggregateFunctionList, @for, Option.New(withAggregateFunctionList), Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(asDerivedTableName), Option.New(derivedColumnList));

		[ExcludeFromCodeCoverage]
		internal SqlPivotOperation CreatePivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) =>
			new SqlPivotOperation(pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList);

		/// <summary>
		/// Wraps a single column name; no tokens are added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotSingleColumn PivotSingleColumn(SqlName column) =>
			CreatePivotSingleColumn(column);

		[ExcludeFromCodeCoverage]
		internal SqlPivotSingleColumn CreatePivotSingleColumn(SqlName column) =>
			new SqlPivotSingleColumn(column);

		/// <summary>
		/// Pairs a table reference with its pivot or unpivot clause; both are passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotUnpivotTableReference PivotUnpivotTableReference(SqlTableReference tableReference, SqlPivotUnpivotClause pivotUnpivot) =>
			CreatePivotUnpivotTableReference(tableReference, pivotUnpivot);

		[ExcludeFromCodeCoverage]
		internal SqlPivotUnpivotTableReference CreatePivotUnpivotTableReference(SqlTableReference tableReference, SqlPivotUnpivotClause pivotUnpivot) =>
			new SqlPivotUnpivotTableReference(tableReference, pivotUnpivot);

		/// <summary>
		/// includeExclude is a late parameter here, but the node receives it right after the
		/// keyword and before LPAR. The unpivoted columns are either one name or a column name
		/// list, carried by the Choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnpivotOperation UnpivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Choice<SqlName, SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlIncludeExcludeNulls includeExclude = null, SqlAsClause asDerivedTableName = null, SqlColumnNameList derivedColumnList = null, Comments comments = default) =>
			CreateUnpivotOperation(pivotUnpivot, Option.New(includeExclude), Instance.Punctuator(AST.Punctuator.Lpar, comments), unpivotedColumns, @for, Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(asDerivedTableName), Option.New(derivedColumnList));

		[ExcludeFromCodeCoverage]
		internal SqlUnpivotOperation CreateUnpivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> includeExclude, SqlPunctuator lpar, Choice<SqlName, SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) =>
			new SqlUnpivotOperation(pivotUnpivot, includeExclude, lpar, unpivotedColumns, @for, rpar, asDerivedTableName, derivedColumnList);

		/// <summary>
		/// Places the WITH keyword before the list; a null list becomes an empty comma-separated
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlWithAggregateFunctionList WithAggregateFunctionList(Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList = null, Comments comments = default) =>
			CreateWithAggregateFunctionList(Instance.Keyword(AST.Keyword.With, comments), aggrFunctionList is null ? Sequence<SqlAliasedAggregateFunction, SqlComma>.Empty : aggrFunctionList);

		[ExcludeFromCodeCoverage]
		internal SqlWithAggregateFunctionList CreateWithAggregateFunctionList(SqlKeyword with, Sequence<SqlAliasedAggregateFunction, SqlComma> aggrFunctionList) =>
			new SqlWithAggregateFunctionList(with, aggrFunctionList);

		/// <summary>
		/// Makes PRESERVE and ROWS as two tokens that share the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPreserveCommitAction PreserveCommitAction(Comments comments = default) =>
			CreatePreserveCommitAction(Instance.Keyword(AST.Keyword.Preserve, comments), Instance.Keyword(AST.Keyword.Rows, comments));

		[ExcludeFromCodeCoverage]
		internal SqlPreserveCommitAction CreatePreserveCommitAction(SqlKeyword preserve, SqlKeyword rows) =>
			new SqlPreserveCommitAction(preserve, rows);

		/// <summary>
		/// Makes PRIMARY and KEY as two tokens that share the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPrimaryKey PrimaryKey(Comments comments = default) =>
			CreatePrimaryKey(Instance.Keyword(AST.Keyword.Primary, comments), Instance.Keyword(AST.Keyword.Key, comments));

		[ExcludeFromCodeCoverage]
		internal SqlPrimaryKey CreatePrimaryKey(SqlKeyword primary, SqlKeyword key) =>
			new SqlPrimaryKey(primary, key);

		/// <summary>
		/// No tokens are made; the Choice already holds either the identifier-period-asterisk form
		/// or the all-fields form.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlQualifiedAsterisk QualifiedAsterisk(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk) =>
			CreateQualifiedAsterisk(qualifiedAsterisk);

		[ExcludeFromCodeCoverage]
		internal SqlQualifiedAsterisk CreateQualifiedAsterisk(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk) =>
			new SqlQualifiedAsterisk(qualifiedAsterisk);

		/// <summary>
		/// Joins owner and member with a Dot token. This token is made through Instance.Operator,
		/// not Instance.Punctuator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlQualifiedExpression QualifiedExpression(SqlExpr owner, SqlExpr member, Comments comments = default) =>
			CreateQualifiedExpression(owner, Instance.Operator(AST.Operator.Dot, comments), member);

		[ExcludeFromCodeCoverage]
		internal SqlQualifiedExpression CreateQualifiedExpression(SqlExpr owner, SqlOperator dot, SqlExpr member) =>
			new SqlQualifiedExpression(owner, dot, member);

		/// <summary>
		/// The node holds only an Rbracket punctuator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRb Rb(Comments comments = default) =>
			CreateRb(Instance.Punctuator(AST.Punctuator.Rbracket, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRb CreateRb(SqlPunctuator rbracket) =>
			new SqlRb(rbracket);

		/// <summary>
		/// The node holds only an RbracketTri punctuator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRbt Rbt(Comments comments = default) =>
			CreateRbt(Instance.Punctuator(AST.Punctuator.RbracketTri, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRbt CreateRbt(SqlPunctuator rbracketTri) =>
			new SqlRbt(rbracketTri);

		/// <summary>
		/// Makes READ and ONLY as two tokens that share the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReadOnly ReadOnly(Comments comments = default) =>
			CreateReadOnly(Instance.Keyword(AST.Keyword.Read, comments), Instance.Keyword(AST.Keyword.Only, comments));

		[ExcludeFromCodeCoverage]
		internal SqlReadOnly CreateReadOnly(SqlKeyword read, SqlKeyword only) =>
			new SqlReadOnly(read, only);

		/// <summary>
		/// The node holds only the RECURSIVE keyword token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRecursive Recursive(Comments comments = default) =>
			CreateRecursive(Instance.Keyword(AST.Keyword.Recursive, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRecursive CreateRecursive(SqlKeyword recursive) =>
			new SqlRecursive(recursive);

		/// <summary>
		/// The depth/breadth choice arrives as a plain value and becomes a token through
		/// Instance.DepthBreadthKeyword, ahead of FIRST and BY. A null column list becomes an empty
		/// sequence. Example: RecursiveSearchOrder(k) yields the k token, FIRST, BY and no names.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRecursiveSearchOrder RecursiveSearchOrder(DepthBreadthKeyword keyword, Sequence<SqlSearchOderName, SqlComma> columnNames = null, Comments comments = default) =>
			CreateRecursiveSearchOrder(Instance.DepthBreadthKeyword(keyword, comments), Instance.Keyword(AST.Keyword.First, comments), Instance.Keyword(AST.Keyword.By, comments), columnNames is null ? Sequence<SqlSearchOderName, SqlComma>.Empty : columnNames);

		[ExcludeFromCodeCoverage]
		internal SqlRecursiveSearchOrder CreateRecursiveSearchOrder(SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames) =>
			new SqlRecursiveSearchOrder(keyword, first, by, columnNames);

		/// <summary>
		/// Wraps one column name; no tokens are added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSearchOderName SearchOderName(SqlName columnName) =>
			CreateSearchOderName(columnName);

		[ExcludeFromCodeCoverage]
		internal SqlSearchOderName CreateSearchOderName(SqlName columnName) =>
			new SqlSearchOderName(columnName);

		/// <summary>
		/// Builds REPEATABLE ( argument ), with the keyword and both parentheses sharing the
		/// comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRepeatableClause RepeatableClause(SqlExpr argument, Comments comments = default) =>
			CreateRepeatableClause(Instance.Keyword(AST.Keyword.Repeatable, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), argument, Instance.Punctuator(AST.Punctuator.Rpar, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRepeatableClause CreateRepeatableClause(SqlKeyword repeatable, SqlPunctuator lpar, SqlExpr argument, SqlPunctuator rpar) =>
			new SqlRepeatableClause(repeatable, lpar, argument, rpar);

		/// <summary>
		/// The node holds only the RESTRICT keyword token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRestrictOption RestrictOption(Comments comments = default) =>
			CreateRestrictOption(Instance.Keyword(AST.Keyword.Restrict, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRestrictOption CreateRestrictOption(SqlKeyword restrict) =>
			new SqlRestrictOption(restrict);

		/// <summary>
		/// keyword is a nullable enum. With no value, the ROW/ROWS part is Option.Empty. Otherwise
		/// Instance.RowRowsKeyword makes the token, which converts to the Option type of the other
		/// branch. Example: ResultOffsetClause(n) gives OFFSET n with no ROW/ROWS token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlResultOffsetClause ResultOffsetClause(SqlExpr offsetRowCount, RowRowsKeyword? keyword = default, Comments comments = default) =>
			CreateResultOffsetClause(Instance.Keyword(AST.Keyword.Offset, comments), offsetRowCount, !keyword.HasValue ? Option<SqlRowRowsKeyword>.Empty : Instance.RowRowsKeyword(keyword.Value, comments));

		[ExcludeFromCodeCoverage]
		internal SqlResultOffsetClause CreateResultOffsetClause(SqlKeyword offset, SqlExpr offsetRowCount, Option<SqlRowRowsKeyword> keyword) =>
			new SqlResultOffsetClause(offset, offsetRowCount, keyword);

		/// <summary>
		/// The enum value becomes a token through Instance.ReturnBehaviorKeyword, which receives
		/// the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnBehaviorClause ReturnBehaviorClause(ReturnBehaviorKeyword returnBehaviorKeyword, Comments comments = default) =>
			CreateReturnBehaviorClause(Instance.ReturnBehaviorKeyword(returnBehaviorKeyword, comments));

		[ExcludeFromCodeCoverage]
		internal SqlReturnBehaviorClause CreateReturnBehaviorClause(SqlReturnBehaviorKeyword returnBehaviorKeyword) =>
			new SqlReturnBehaviorClause(returnBehaviorKeyword);

		/// <summary>
		/// Makes RETURNING and CONTENT as two tokens that share the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturningContent ReturningContent(Comments comments = default) =>
			CreateReturningContent(Instance.Keyword(AST.Keyword.Returning, comments), Instance.Keyword(AST.Keyword.Content, comments));

		[ExcludeFromCodeCoverage]
		internal SqlReturningContent CreateReturningContent(SqlKeyword returning, SqlKeyword content) =>
			new SqlReturningContent(returning, content);

		/// <summary>
		/// Places the RETURNS keyword before the given returns type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnsClause ReturnsClause(SqlReturnsType returnsType, Comments comments = default) =>
			CreateReturnsClause(Instance.Keyword(AST.Keyword.Returns, comments), returnsType);

		[ExcludeFromCodeCoverage]
		internal SqlReturnsClause CreateReturnsClause(SqlKeyword returns, SqlReturnsType returnsType) =>
			new SqlReturnsClause(returns, returnsType);

		/// <summary>
		/// The locator indication is optional and is wrapped by Option.New; the data type is passed
		/// on as it is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnsDataType ReturnsDataType(SqlDataType dataType, SqlLocatorIndication locatorIndication = null) =>
			CreateReturnsDataType(dataType, Option.New(locatorIndication));

		[ExcludeFromCodeCoverage]
		internal SqlReturnsDataType CreateReturnsDataType(SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication) =>
			new SqlReturnsDataType(dataType, locatorIndication);

		/// <summary>
		/// Makes RETURNS and NULL as two tokens that share the comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnsNull ReturnsNull(Comments comments = default) =>
			CreateReturnsNull(Instance.Keyword(AST.Keyword.Returns, comments), Instance.Keyword(AST.Keyword.Null, comments));

		[ExcludeFromCodeCoverage]
		internal SqlReturnsNull CreateReturnsNull(SqlKeyword returns, SqlKeyword @null) =>
			new SqlReturnsNull(returns, @null);

		/// <summary>
		/// A null WORK/TRANSACTION keyword is wrapped by Option.New, and a null options sequence
		/// becomes Sequence.Empty. This sequence type has no separator parameter, unlike the
		/// comma-separated lists elsewhere in this file.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRollback Rollback(SqlWorkTransactionKeyword workOrTransaction = null, Sequence<ISqlRollbackOption> options = null, Comments comments = default) =>
			CreateRollback(Instance.Keyword(AST.Keyword.Rollback, comments), Option.New(workOrTransaction), options is null ? Sequence<ISqlRollbackOption>.Empty : options);

		[ExcludeFromCodeCoverage]
		internal SqlRollback CreateRollback(SqlKeyword rollback, Option<SqlWorkTransactionKeyword> workOrTransaction, Sequence<ISqlRollbackOption> options) =>
			new SqlRollback(rollback, workOrTransaction, options);

		/// <summary>
		/// The optional start is the second parameter here but the first constructor argument, so
		/// the Create call swaps the two.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineBodyDefinition RoutineBodyDefinition(SqlRoutineBodyOptions routineOptions, SqlRoutineBodyStart routineStart = null) =>
			CreateRoutineBodyDefinition(Option.New(routineStart), routineOptions);

		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyDefinition CreateRoutineBodyDefinition(Option<SqlRoutineBodyStart> routineStart, SqlRoutineBodyOptions routineOptions) =>
			new SqlRoutineBodyDefinition(routineStart, routineOptions);

		/// <summary>
		/// Two separate DoubleDollarSign tokens are made, one opening and one closing the
		/// statements, both with the same comments. Null statements become an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineBodyDollarQuote RoutineBodyDollarQuote(Sequence<ISqlStatement> statements = null, Comments comments = default) =>
			CreateRoutineBodyDollarQuote(Instance.Punctuator(AST.Punctuator.DoubleDollarSign, comments), statements is null ? Sequence<ISqlStatement>.Empty : statements, Instance.Punctuator(AST.Punctuator.DoubleDollarSign, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyDollarQuote CreateRoutineBodyDollarQuote(SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2) =>
			new SqlRoutineBodyDollarQuote(doubleDollarSign, statements, doubleDollarSign2);

		/// <summary>
		/// A null literal list becomes an empty comma-separated sequence before the Create call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineBodyLiteral RoutineBodyLiteral(Sequence<SqlExpr, SqlComma> literals = null) =>
			CreateRoutineBodyLiteral(literals is null ? Sequence<SqlExpr, SqlComma>.Empty : literals);

		/// <summary>
		/// Chooses the constructor overload by emptiness, in the same way as
		/// CreatePivotInItemSequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyLiteral CreateRoutineBodyLiteral(Sequence<SqlExpr, SqlComma> literals) {
			// An empty literal list gets an explicit default LocationInfo passed by reference.
			if (literals.IsEmpty && literals.IsEmpty)
			{
				var location = default(LocationInfo);
				// The location is a local variable because the overload takes it by ref.
				return new SqlRoutineBodyLiteral(literals, ref location);
			}
			else
			{
				// A non-empty list uses the overload without a location.
				return new SqlRoutineBodyLiteral(literals);
			}
		}

		/// <summary>
		/// The AS keyword is requested as Keyword.Aas.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineBodyStartAs RoutineBodyStartAs(Comments comments = default) =>
			CreateRoutineBodyStartAs(Instance.Keyword(AST.Keyword.Aas, comments));

		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyStartAs CreateRoutineBodyStartAs(SqlKeyword aas) =>
			new SqlRoutineBodyStartAs(aas);

		/// <summary>
		/// The argument list is optional and is wrapped by Option.New, so a routine name can appear
		/// without one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineInvocation RoutineInvocation(SqlName routineName, SqlArgumentList argumentList = null) =>
			CreateRoutineInvocation(routineName, Option.New(argumentList));

		[ExcludeFromCodeCoverage]
		internal SqlRoutineInvocation CreateRoutineInvocation(SqlName routineName, Option<SqlArgumentList> argumentList) =>
			new SqlRoutineInvocation(routineName, argumentList);

		/// <summary>
		/// Wraps the given top-level statement as is; no tokens are added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineSpec RoutineSpec(ISqlTopLevelStatement procedureStatement) =>
			CreateRoutineSpec(procedureStatement);

		[ExcludeFromCodeCoverage]
		internal SqlRoutineSpec CreateRoutineSpec(ISqlTopLevelStatement procedureStatement) =>
			new SqlRoutineSpec(procedureStatement);

		/// <summary>
		/// The TO keyword is always made. SAVEPOINT is included when savepoint is true, or when it
		/// is null and savepointClauseSavepointDefaultValue is true; otherwise the slot is
		/// Option.Empty. Example: SavepointClause(n, false) gives TO n, and SavepointClause(n,
		/// true) gives TO SAVEPOINT n.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSavepointClause SavepointClause(SqlName savePointSpecifier, bool? savepoint = default, Comments comments = default) =>
			CreateSavepointClause(Instance.Keyword(AST.Keyword.To, comments), (savepoint ?? savepointClauseSavepointDefaultValue) ? Instance.Keyword(AST.Keyword.Savepoint, comments) : Option<SqlKeyword>.Empty, savePointSpecifier);

		/// <summary>
		/// The argument order to, savepoint, savePointSpecifier matches the constructor, with the
		/// optional SAVEPOINT token between TO and the name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlSavepointClause CreateSavepointClause(SqlKeyword to, Option<SqlKeyword> savepoint, SqlName savePointSpecifier) =>
			new SqlSavepointClause(to, savepoint, savePointSpecifier);


		#endregion
	}
}
