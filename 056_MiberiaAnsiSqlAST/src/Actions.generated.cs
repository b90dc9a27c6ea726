/*
 * Builds SQL syntax-tree nodes as part of the SqlEmit class, which derives from Emit. Most node
 * kinds get a pair of methods. The public method makes the fixed keyword and punctuator tokens
 * through Instance, attaching the caller's Comments to each of them. It also wraps optional node
 * arguments with Option.New, swaps null sequences for the matching Empty sequence, and turns bool?
 * flags into either a keyword token or Option<SqlKeyword>.Empty. It then hands the parts, in
 * syntax order, to an internal Create method, which only calls the node's constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {

  public partial class SqlEmit : Emit {

    /// <summary>
    /// Passes every part to the constructor unchanged and in the same order: left operand, optional
    /// NOT, the SIMILAR operator token, the TO keyword, right operand, then the optional escape
    /// specifier.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlSimilarExpression CreateSimilarExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator similar, SqlKeyword to, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier) {
      return new SqlSimilarExpression(left, not, similar, to, right, escapeSpecifier);
    }

    [ExcludeFromCodeCoverage]
    public SqlSubmultisetExpression SubmultisetExpression(SqlExpr left, SqlExpr right, SqlNotKeywordBase not = null, Comments comments = default) {
      // The tokens are laid out as left, optional NOT, SUBMULTISET operator, OF keyword, right.
      // The same comments value is given to both the operator token and the OF token. not defaults
      // to null in the signature and is wrapped with Option.New before it reaches the constructor.
      return CreateSubmultisetExpression(left, Option.New(not), Instance.Operator(Miberia.AnsiSql.AST.Operator.Submultiset, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), right);
    }

    [ExcludeFromCodeCoverage]
    internal SqlSubmultisetExpression CreateSubmultisetExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator submultiset, SqlKeyword of, SqlExpr right) {
      return new SqlSubmultisetExpression(left, not, submultiset, of, right);
    }

    [ExcludeFromCodeCoverage]
    public SqlTypeExpression TypeExpression(SqlExpr expr, SqlNotKeywordBase not = null, SqlTypeList typeList = null, Comments comments = default) {
        // The Create call puts the IS keyword before the optional NOT, although the public
        // signature lists not first: expr, IS, [NOT], OF, type list. A null typeList is replaced
        // by Instance.TypeList() called with no arguments, so that list's parentheses get the
        // default comments, not the ones passed here.
        return CreateTypeExpression(expr, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), Option.New(not), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), typeList ?? Instance.TypeList());
    }

    [ExcludeFromCodeCoverage]
    internal SqlTypeExpression CreateTypeExpression(SqlExpr expr, SqlKeyword is_, Option<SqlNotKeywordBase> not, SqlKeyword of, SqlTypeList typeList) {
      return new SqlTypeExpression(expr, is_, not, of, typeList);
    }

    [ExcludeFromCodeCoverage]
    public SqlTypeList TypeList(Sequence<SqlTypeListItem, SqlComma> typeList = null, Comments comments = default) {
      // The item sequence sits between a left and a right parenthesis token, and both tokens get
      // the same comments. A null sequence becomes Sequence<SqlTypeListItem, SqlComma>.Empty, so
      // the node still has both parentheses around zero items.
      return CreateTypeList(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), typeList ?? Sequence<SqlTypeListItem, SqlComma>.Empty, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlTypeList CreateTypeList(SqlPunctuator lpar, Sequence<SqlTypeListItem, SqlComma> typeList, SqlPunctuator rpar) {
      return new SqlTypeList(lpar, typeList, rpar);
    }

    [ExcludeFromCodeCoverage]
    public SqlTypeListItem TypeListItem(SqlName userDefinedTypeName, bool? only = default, Comments comments = default) {
        // The flag is resolved in two steps. A non-null only is used as given; a null only falls
        // back to the typeListItemOnlyDefaultValue field. Example: only: true yields an ONLY
        // keyword, and only: false yields Option<SqlKeyword>.Empty. The ONLY option goes before
        // the type name in the Create call, although it comes second in this signature.
        return CreateTypeListItem(((only ?? typeListItemOnlyDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments) : Option<SqlKeyword>.Empty, userDefinedTypeName);
    }

    [ExcludeFromCodeCoverage]
    internal SqlTypeListItem CreateTypeListItem(Option<SqlKeyword> only, SqlName userDefinedTypeName) {
      return new SqlTypeListItem(only, userDefinedTypeName);
    }

    [ExcludeFromCodeCoverage]
    public SqlUniquePredicate UniquePredicate(SqlExpr tableSubquery, Comments comments = default) {
      // Puts the UNIQUE keyword before the subquery. tableSubquery is typed only as SqlExpr, so
      // nothing here requires it to be a subquery node.
      return CreateUniquePredicate(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments), tableSubquery);
    }

    [ExcludeFromCodeCoverage]
    internal SqlUniquePredicate CreateUniquePredicate(SqlKeyword unique, SqlExpr tableSubquery) {
      return new SqlUniquePredicate(unique, tableSubquery);
    }

    [ExcludeFromCodeCoverage]
    public SqlConditionHandlerValue ConditionHandlerValue(SqlConditionHandlerValueKeyword conditionValue) {
      // Creates no tokens, which is why there is no Comments parameter; the caller supplies the
      // already-built keyword node.
      return CreateConditionHandlerValue(conditionValue);
    }

    [ExcludeFromCodeCoverage]
    internal SqlConditionHandlerValue CreateConditionHandlerValue(SqlConditionHandlerValueKeyword conditionValue) {
      return new SqlConditionHandlerValue(conditionValue);
    }

    [ExcludeFromCodeCoverage]
    public SqlContinueOrExitWithHandler ContinueOrExitWithHandler(SqlConditionHandlerKeyword continueOrExit, bool? handler = default, Comments comments = default) {
        // continueOrExit arrives as a finished keyword node, so comments reach only the optional
        // HANDLER keyword. That keyword is present when handler is true, or when handler is null
        // and continueOrExitWithHandlerHandlerDefaultValue is true.
        return CreateContinueOrExitWithHandler(continueOrExit, ((handler ?? continueOrExitWithHandlerHandlerDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Handler, comments) : Option<SqlKeyword>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlContinueOrExitWithHandler CreateContinueOrExitWithHandler(SqlConditionHandlerKeyword continueOrExit, Option<SqlKeyword> handler) {
      return new SqlContinueOrExitWithHandler(continueOrExit, handler);
    }

    [ExcludeFromCodeCoverage]
    public SqlErrorStateCondition ErrorStateCondition(SqlExpr stateCode, bool? sqlState = default, SqlErrorStateOptionsKeyword value = null, Comments comments = default) {
        // stateCode comes first in this signature but last in the node, after the optional
        // SQLSTATE keyword and the optional options keyword. A null sqlState flag falls back to
        // errorStateConditionSqlStateDefaultValue.
        return CreateErrorStateCondition(((sqlState ?? errorStateConditionSqlStateDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SqlState, comments) : Option<SqlKeyword>.Empty, Option.New(value), stateCode);
    }

    [ExcludeFromCodeCoverage]
    internal SqlErrorStateCondition CreateErrorStateCondition(Option<SqlKeyword> sqlState, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode) {
      return new SqlErrorStateCondition(sqlState, value, stateCode);
    }

    [ExcludeFromCodeCoverage]
    public SqlExceptionHandler ExceptionHandler(bool? when = default, Sequence<SqlExceptionCondition, SqlComma> condition = null, bool? then = default, Sequence<ISqlStatement> statements = null, Comments comments = default) {
        // Every part is optional. The WHEN and THEN flags each fall back to their own
        // default-value field when null. Null condition and statement sequences become their Empty
        // sequences, so CreateExceptionHandler always receives non-null sequences.
        return CreateExceptionHandler(((when ?? exceptionHandlerWhenDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments) : Option<SqlKeyword>.Empty, condition ?? Sequence<SqlExceptionCondition, SqlComma>.Empty, ((then ?? exceptionHandlerThenDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments) : Option<SqlKeyword>.Empty, statements ?? Sequence<ISqlStatement>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlExceptionHandler CreateExceptionHandler(Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<SqlKeyword> then, Sequence<ISqlStatement> statements) {
      // Selects a constructor overload. When WHEN and THEN are both absent and both sequences are
      // empty, the overload that takes a LocationInfo by reference is called with a default value;
      // if any part is present, the overload without it is used. Example: ExceptionHandler() with
      // both default-value fields false reaches this branch, but with either field true a keyword
      // is present and the second constructor runs.
      if (!when.HasValue && condition.IsEmpty && condition.IsEmpty && !then.HasValue && statements.IsEmpty) {
        // A local is needed because a ref argument must be a variable, not a default expression.
        var locationInfo = default(LocationInfo);
        return new SqlExceptionHandler(when, condition, then, statements, ref locationInfo);
      }
      return new SqlExceptionHandler(when, condition, then, statements);
    }

    [ExcludeFromCodeCoverage]
    public SqlExceptionHandlerSection ExceptionHandlerSection(DeclareOrExceptionKeyword declareOrException, ISqlExceptionActionHandler exceptionActionHandler = null, bool? @for = default, Sequence<SqlExceptionHandler> exceptionHandlers = null, Comments comments = default) {
        // declareOrException is a plain DeclareOrExceptionKeyword value.
        // Instance.DeclareOrExceptionKeyword turns it into the SqlDeclareOrExceptionKeyword token,
        // carrying the comments. A null @for falls back to exceptionHandlerSectionForDefaultValue,
        // and a null handler list becomes Sequence<SqlExceptionHandler>.Empty.
        return CreateExceptionHandlerSection(Instance.DeclareOrExceptionKeyword(declareOrException, comments), Option.New(exceptionActionHandler), ((@for ?? exceptionHandlerSectionForDefaultValue) == true) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Option<SqlKeyword>.Empty, exceptionHandlers ?? Sequence<SqlExceptionHandler>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlExceptionHandlerSection CreateExceptionHandlerSection(SqlDeclareOrExceptionKeyword declareOrException, Option<ISqlExceptionActionHandler> exceptionActionHandler, Option<SqlKeyword> for_, Sequence<SqlExceptionHandler> exceptionHandlers) {
      return new SqlExceptionHandlerSection(declareOrException, exceptionActionHandler, for_, exceptionHandlers);
    }

    [ExcludeFromCodeCoverage]
    public SqlExceptionNotFound ExceptionNotFound(Comments comments = default) {
      // Two fixed keywords, NOT then FOUND, both carrying the same comments; the caller supplies
      // no other parts.
      return CreateExceptionNotFound(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Found, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlExceptionNotFound CreateExceptionNotFound(SqlKeyword not, SqlKeyword found) {
      return new SqlExceptionNotFound(not, found);
    }

    [ExcludeFromCodeCoverage]
    public SqlExceptionOrSequence ExceptionOrSequence(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions = null) {
      // Holds the first exception value plus any further values, each of which is a SqlOrException
      // with its own OR keyword. That is why this method takes no comments and creates no tokens
      // itself. A null list becomes an empty sequence.
      return CreateExceptionOrSequence(exception, additionalExceptions ?? Sequence<SqlOrException>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlExceptionOrSequence CreateExceptionOrSequence(ISqlExceptionValue exception, Sequence<SqlOrException> additionalExceptions) {
      return new SqlExceptionOrSequence(exception, additionalExceptions);
    }

    [ExcludeFromCodeCoverage]
    public SqlOrException OrException(ISqlExceptionValue exception, Comments comments = default) {
      // Puts the OR keyword, carrying the comments, in front of the single exception value;
      // ExceptionOrSequence collects these nodes after its first value.
      return CreateOrException(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Or, comments), exception);
    }

    [ExcludeFromCodeCoverage]
    internal SqlOrException CreateOrException(SqlKeyword or, ISqlExceptionValue exception) {
      return new SqlOrException(or, exception);
    }

    [ExcludeFromCodeCoverage]
    public SqlScalarSubqueryUnionScalarSubquery ScalarSubqueryUnionScalarSubquery(SqlSubQuery subquery1, SqlSubQuery subquery2, Comments comments = default) {
      // Places a bare UNION keyword between two subqueries. Unlike the Union method, this takes no
      // set quantifier.
      return CreateScalarSubqueryUnionScalarSubquery(subquery1, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Union, comments), subquery2);
    }

    [ExcludeFromCodeCoverage]
    internal SqlScalarSubqueryUnionScalarSubquery CreateScalarSubqueryUnionScalarSubquery(SqlSubQuery subquery1, SqlKeyword union, SqlSubQuery subquery2) {
      return new SqlScalarSubqueryUnionScalarSubquery(subquery1, union, subquery2);
    }

    [ExcludeFromCodeCoverage]
    public SqlRaise Raise(Sequence<ISqlRaiseOption, SqlComma> options = null, Comments comments = default) {
      // The RAISE keyword is followed by a comma-separated option sequence; a null sequence
      // becomes Empty, so RAISE alone is a valid node here.
      return CreateRaise(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Raise, comments), options ?? Sequence<ISqlRaiseOption, SqlComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRaise CreateRaise(SqlKeyword raise, Sequence<ISqlRaiseOption, SqlComma> options) {
      return new SqlRaise(raise, options);
    }

    [ExcludeFromCodeCoverage]
    public SqlAbsoluteReference AbsoluteReference(Comments comments = default) {
      // A single ABSOLUTE keyword node; comments attach to that keyword.
      return CreateAbsoluteReference(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Absolute, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlAbsoluteReference CreateAbsoluteReference(SqlKeyword absolute) {
      return new SqlAbsoluteReference(absolute);
    }

    [ExcludeFromCodeCoverage]
    public SqlRelativeReference RelativeReference(Comments comments = default) {
      // A single RELATIVE keyword node, built the same way as AbsoluteReference.
      return CreateRelativeReference(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Relative, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlRelativeReference CreateRelativeReference(SqlKeyword relative) {
      return new SqlRelativeReference(relative);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValueConstructorPredicandBooleanPredicand RowValueConstructorPredicandBooleanPredicand(SqlExpr booleanPredicand) {
      // This wrapper and the next several ones up to RowValueSpecialCase only pass one ready-made
      // child to its node's constructor. They create no tokens and take no comments.
      return CreateRowValueConstructorPredicandBooleanPredicand(booleanPredicand);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValueConstructorPredicandBooleanPredicand CreateRowValueConstructorPredicandBooleanPredicand(SqlExpr booleanPredicand) {
      return new SqlRowValueConstructorPredicandBooleanPredicand(booleanPredicand);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValueConstructorPredicandExplicitRowValueConstructor RowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor explicitRowValueConstructor) {
      // Wraps an explicit row value constructor node in the predicand node; no tokens are added.
      return CreateRowValueConstructorPredicandExplicitRowValueConstructor(explicitRowValueConstructor);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValueConstructorPredicandExplicitRowValueConstructor CreateRowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor explicitRowValueConstructor) {
      return new SqlRowValueConstructorPredicandExplicitRowValueConstructor(explicitRowValueConstructor);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValueConstructorPredicandValueExpression RowValueConstructorPredicandValueExpression(SqlExpr commonValueExpression) {
      // Wraps a common value expression, typed only as SqlExpr, in the predicand node.
      return CreateRowValueConstructorPredicandValueExpression(commonValueExpression);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValueConstructorPredicandValueExpression CreateRowValueConstructorPredicandValueExpression(SqlExpr commonValueExpression) {
      return new SqlRowValueConstructorPredicandValueExpression(commonValueExpression);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValuePredicandName RowValuePredicandName(SqlName name) {
      // Wraps a name in a row value predicand node with no extra tokens.
      return CreateRowValuePredicandName(name);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValuePredicandName CreateRowValuePredicandName(SqlName name) {
      return new SqlRowValuePredicandName(name);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValueExpressionSpecialCase RowValueExpressionSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase) {
      // The expression form wraps a SqlRowValueSpecialCase; RowValuePredicandSpecialCase below
      // wraps the same child type in a different node.
      return CreateRowValueExpressionSpecialCase(rowValueSpecialCase);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValueExpressionSpecialCase CreateRowValueExpressionSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase) {
      return new SqlRowValueExpressionSpecialCase(rowValueSpecialCase);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValuePredicandSpecialCase RowValuePredicandSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase) {
      // Same child type as RowValueExpressionSpecialCase, wrapped in the predicand node.
      return CreateRowValuePredicandSpecialCase(rowValueSpecialCase);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValuePredicandSpecialCase CreateRowValuePredicandSpecialCase(SqlRowValueSpecialCase rowValueSpecialCase) {
      return new SqlRowValuePredicandSpecialCase(rowValueSpecialCase);
    }

    [ExcludeFromCodeCoverage]
    public SqlRowValueSpecialCase RowValueSpecialCase(SqlExpr nonParenthesizedValueExpressionPrimary) {
      // Builds the SqlRowValueSpecialCase that the two wrappers above take, from any expression
      // passed as its non-parenthesized primary.
      return CreateRowValueSpecialCase(nonParenthesizedValueExpressionPrimary);
    }

    [ExcludeFromCodeCoverage]
    internal SqlRowValueSpecialCase CreateRowValueSpecialCase(SqlExpr nonParenthesizedValueExpressionPrimary) {
      return new SqlRowValueSpecialCase(nonParenthesizedValueExpressionPrimary);
    }

    [ExcludeFromCodeCoverage]
    public SqlExcept Except(SqlSetQuantifier quantifier = null, Comments comments = default) {
      // Except, Intersect, MinusSet and Union share one shape: the operator keyword, carrying the
      // comments, followed by an optional set quantifier wrapped with Option.New.
      return CreateExcept(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Except, comments), Option.New(quantifier));
    }

    [ExcludeFromCodeCoverage]
    internal SqlExcept CreateExcept(SqlKeyword except, Option<SqlSetQuantifier> quantifier) {
      return new SqlExcept(except, quantifier);
    }

    [ExcludeFromCodeCoverage]
    public SqlIntersect Intersect(SqlSetQuantifier quantifier = null, Comments comments = default) {
      // Same shape as Except, with the INTERSECT keyword.
      return CreateIntersect(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Intersect, comments), Option.New(quantifier));
    }

    [ExcludeFromCodeCoverage]
    internal SqlIntersect CreateIntersect(SqlKeyword intersect, Option<SqlSetQuantifier> quantifier) {
      return new SqlIntersect(intersect, quantifier);
    }

    [ExcludeFromCodeCoverage]
    public SqlMinusSet MinusSet(SqlSetQuantifier quantifier = null, Comments comments = default) {
      // Same shape as Except, using Keyword.MinusSet as the operator keyword.
      return CreateMinusSet(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.MinusSet, comments), Option.New(quantifier));
    }

    [ExcludeFromCodeCoverage]
    internal SqlMinusSet CreateMinusSet(SqlKeyword minusSet, Option<SqlSetQuantifier> quantifier) {
      return new SqlMinusSet(minusSet, quantifier);
    }

    [ExcludeFromCodeCoverage]
    public SqlUnion Union(SqlSetQuantifier quantifier = null, Comments comments = default) {
      // Same shape as Except, with the UNION keyword.
      return CreateUnion(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Union, comments), Option.New(quantifier));
    }

    [ExcludeFromCodeCoverage]
    internal SqlUnion CreateUnion(SqlKeyword union, Option<SqlSetQuantifier> quantifier) {
      return new SqlUnion(union, quantifier);
    }

    [ExcludeFromCodeCoverage]
    public SqlLimitClause LimitClause(SqlExpr limitValue, SqlOffsetWithinLimitClause offsetWithin = null, Comments comments = default) {
      // The Create call puts the optional offset part between the LIMIT keyword and the limit
      // value. Example: an offset of 10 and a limit value of 20 give the parts LIMIT, 10 and a
      // comma, then 20, in constructor order.
      return CreateLimitClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments), Option.New(offsetWithin), limitValue);
    }

    [ExcludeFromCodeCoverage]
    internal SqlLimitClause CreateLimitClause(SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue) {
      return new SqlLimitClause(limit, offsetWithin, limitValue);
    }

    [ExcludeFromCodeCoverage]
    public SqlNestedQuery NestedQuery(ISqlQuery select, SqlOrderBy orderBy = null, SqlResultOffsetClause resultOffset = null, SqlFetchFirstClause fetchFirstClause = null, Comments comments = default) {
      // The left and right parenthesis tokens enclose the query together with its optional ORDER
      // BY, result offset and fetch-first clauses. Both parentheses get the same comments.
      return CreateNestedQuery(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), select, Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlNestedQuery CreateNestedQuery(SqlPunctuator lpar, ISqlQuery select, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, SqlPunctuator rpar) {
      return new SqlNestedQuery(lpar, select, orderBy, resultOffset, fetchFirstClause, rpar);
    }

    [ExcludeFromCodeCoverage]
    public SqlOffsetWithinLimitClause OffsetWithinLimitClause(SqlExpr offsetValue, Comments comments = default) {
      // The comma token goes after the offset value, which lets it sit directly before the limit
      // value inside SqlLimitClause.
      return CreateOffsetWithinLimitClause(offsetValue, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlOffsetWithinLimitClause CreateOffsetWithinLimitClause(SqlExpr offsetValue, SqlPunctuator comma) {
      return new SqlOffsetWithinLimitClause(offsetValue, comma);
    }

    [ExcludeFromCodeCoverage]
    public SqlOrderBy OrderBy(Sequence<SqlOrderByValue, SqlComma> columns = null, Comments comments = default) {
      // Two separate keyword tokens, ORDER and BY, each get the same comments. A null column list
      // becomes an empty sequence, so the node can hold ORDER BY with no columns.
      return CreateOrderBy(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), columns ?? Sequence<SqlOrderByValue, SqlComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlOrderBy CreateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) {
      return new SqlOrderBy(order, by, columns);
    }

    [ExcludeFromCodeCoverage]
    public SqlOrderDirection OrderDirection(SqlExpr expr, SqlDirection direc = null, SqlNullsFirstLast nullsDirec = null) {
      // Creates no tokens and takes no comments. The sort direction and nulls ordering arrive as
      // finished nodes and are only wrapped with Option.New.
      return CreateOrderDirection(expr, Option.New(direc), Option.New(nullsDirec));
    }

    [ExcludeFromCodeCoverage]
    internal SqlOrderDirection CreateOrderDirection(SqlExpr expr, Option<SqlDirection> direc, Option<SqlNullsFirstLast> nullsDirec) {
      return new SqlOrderDirection(expr, direc, nullsDirec);
    }

    [ExcludeFromCodeCoverage]
    public SqlQualify Qualify(SqlExpr booleanExpression, Comments comments = default) {
      // Puts the QUALIFY keyword before the boolean expression.
      return CreateQualify(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Qualify, comments), booleanExpression);
    }

    [ExcludeFromCodeCoverage]
    internal SqlQualify CreateQualify(SqlKeyword qualify, SqlExpr booleanExpression) {
      return new SqlQualify(qualify, booleanExpression);
    }

    [ExcludeFromCodeCoverage]
    public SqlSelect Select(SqlSelectBody selectBody = null, SqlOrderBy orderBy = null, SqlResultOffsetClause resultOffset = null, SqlFetchFirstClause fetchFirstClause = null, Comments comments = default) {
      // Comments reach only the SELECT keyword. A null selectBody is replaced by
      // Instance.SelectBody() called with no arguments, which gives empty start options, columns
      // and clauses when it is the SelectBody method below. The trailing ORDER BY, offset and
      // fetch-first parts are optional.
      return CreateSelect(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Select, comments), selectBody ?? Instance.SelectBody(), Option.New(orderBy), Option.New(resultOffset), Option.New(fetchFirstClause));
    }

    [ExcludeFromCodeCoverage]
    internal SqlSelect CreateSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) {
      return new SqlSelect(select, selectBody, orderBy, resultOffset, fetchFirstClause);
    }

    [ExcludeFromCodeCoverage]
    public SqlSelectBody SelectBody(Sequence<ISqlSelectBodyStartOption> startOptions = null, Sequence<SqlExpr, SqlComma> columns = null, Sequence<SqlSelectBodyClause> selectBodyClauses = null) {
      // All three sequences are optional and default to their Empty forms, so CreateSelectBody
      // never receives null. No tokens are created here, so there is no Comments parameter.
      return CreateSelectBody(startOptions ?? Sequence<ISqlSelectBodyStartOption>.Empty, columns ?? Sequence<SqlExpr, SqlComma>.Empty, selectBodyClauses ?? Sequence<SqlSelectBodyClause>.Empty);
    }

  }

}
