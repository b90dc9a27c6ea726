/*
 * Builds SQL syntax-tree nodes through pairs of factory methods on the partial SqlEmit class. Each
 * public method creates the fixed tokens a node needs (keywords, punctuators, an operator) through
 * Instance, attaching the caller's Comments to every token it creates. It then passes them, with
 * the caller's child nodes, to an internal Create method that calls the node constructor. Nullable
 * bool flags fall back to per-node default-value fields to decide whether an optional token is
 * emitted. Null optional children are wrapped by Option.New, and null sequences become Empty.
 * Three Create methods use a constructor overload taking a default LocationInfo by reference when
 * the node's parts are all empty.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

   public partial class SqlEmit : Emit
   {
      #region Internal - Factory

      /// <summary>
      /// Only an internal Create form is shown for select bodies, so callers must supply all three
      /// sequences themselves; none is replaced by Empty here.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlSelectBody CreateSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses)
      {
         // A default LocationInfo is prepared so it can be passed by reference in the all-empty
         // branch below.
         var location = default(LocationInfo);
         // When the start options, columns and clauses are all empty, the overload taking the
         // default location by reference is used; a select body with, say, one column takes the
         // plain constructor on the next line.
         if (startOptions.IsEmpty && columns.IsEmpty && columns.IsEmpty && selectBodyClauses.IsEmpty) return new SqlSelectBody(startOptions, columns, selectBodyClauses, ref location);
         // Any non-empty sequence leads here, to the constructor overload that takes no location
         // argument.
         return new SqlSelectBody(startOptions, columns, selectBodyClauses);
      }

      /// <summary>
      /// Wraps a set query in parentheses; the same comments value is given to both the opening and
      /// the closing parenthesis token.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlSelectExpr SelectExpr(ISqlSetQuery select, Comments comments = default)
      {
         // The parentheses are always created, so SelectExpr(q) yields the token order "(", q, ")"
         // with no option to omit either.
         return CreateSelectExpr(Instance.Punctuator(AST.Punctuator.Lpar, comments), select, Instance.Punctuator(AST.Punctuator.Rpar, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlSelectExpr CreateSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar)
      {
          return new SqlSelectExpr(lpar, select, rpar);
      }

      /// <summary>
      /// Creates a node holding only the ALL keyword; the comments value is attached to that
      /// keyword.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlSetQuantifierAll SetQuantifierAll(Comments comments = default)
      {
         return CreateSetQuantifierAll(Instance.Keyword(AST.Keyword.All, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlSetQuantifierAll CreateSetQuantifierAll(SqlKeyword all)
      {
          return new SqlSetQuantifierAll(all);
      }

      /// <summary>
      /// Mirrors SetQuantifierAll but with the DISTINCT keyword; both quantifier nodes wrap one
      /// keyword and nothing else.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlSetQuantifierDistinct SetQuantifierDistinct(Comments comments = default)
      {
         return CreateSetQuantifierDistinct(Instance.Keyword(AST.Keyword.Distinct, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlSetQuantifierDistinct CreateSetQuantifierDistinct(SqlKeyword distinct)
      {
          return new SqlSetQuantifierDistinct(distinct);
      }

      /// <summary>
      /// Each parenthesis is decided on its own: an explicit true or false wins, and null falls
      /// back to the matching default-value field.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlSubQuery SubQuery(ISqlQuery queryExpression, bool? lpar = default, bool? rpar = default, Comments comments = default)
      {
         // Example: SubQuery(q, lpar: false) omits the opening parenthesis whatever
         // subQueryLparDefaultValue holds, while the closing one still follows
         // subQueryRparDefaultValue; a false result becomes Option<SqlPunctuator>.Empty.
         return CreateSubQuery((lpar ?? subQueryLparDefaultValue) ? Instance.Punctuator(AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, queryExpression, (rpar ?? subQueryRparDefaultValue) ? Instance.Punctuator(AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlSubQuery CreateSubQuery(Option<SqlPunctuator> lpar, ISqlQuery queryExpression, Option<SqlPunctuator> rpar)
      {
          return new SqlSubQuery(lpar, queryExpression, rpar);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlWhereClause WhereClause(SqlExpr condition, Comments comments = default)
      {
         // The WHERE keyword receives the comments; the condition expression is passed through
         // unchanged.
         return CreateWhereClause(Instance.Keyword(AST.Keyword.Where, comments), condition);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlWhereClause CreateWhereClause(SqlKeyword where, SqlExpr condition)
      {
          return new SqlWhereClause(where, condition);
      }

      /// <summary>
      /// Builds an "expression.*" reference from three parts: the caller's primary expression, a
      /// Dot operator and a Pointer punctuator, followed by an optional column-name list.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAllFieldsReference AllFieldsReference(SqlExpr valueExpressionPrimary, SqlAsAllFieldColumnNameList asAllFieldColumn = null, Comments comments = default)
      {
         // The optional column list is wrapped with Option.New whether or not the caller passed
         // one; both created tokens share the same comments value.
         return CreateAllFieldsReference(valueExpressionPrimary, Instance.Operator(AST.Operator.Dot, comments), Instance.Punctuator(AST.Punctuator.Pointer, comments), Option.New(asAllFieldColumn));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAllFieldsReference CreateAllFieldsReference(SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer, Option<SqlAsAllFieldColumnNameList> asAllFieldColumn)
      {
          return new SqlAllFieldsReference(valueExpressionPrimary, dot, pointer, asAllFieldColumn);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAlterRole AlterRole(ISqlName roleName, ISqlAlterRoleBody body, Comments comments = default)
      {
         // ALTER and ROLE are created in that order before the role name and body, matching the
         // constructor's parameter order.
         return CreateAlterRole(Instance.Keyword(AST.Keyword.Alter, comments), Instance.Keyword(AST.Keyword.Role, comments), roleName, body);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAlterRole CreateAlterRole(SqlKeyword alter, SqlKeyword role, ISqlName roleName, ISqlAlterRoleBody body)
      {
          return new SqlAlterRole(alter, role, roleName, body);
      }

      /// <summary>
      /// RESTART is always emitted; WITH depends on the flag or its default, and the restart value
      /// is optional.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAlterSequenceGeneratorRestartOption AlterSequenceGeneratorRestartOption(bool? with = default, SqlExpr restartValue = null, Comments comments = default)
      {
         // Example: AlterSequenceGeneratorRestartOption(with: true) yields RESTART, WITH and an
         // Option built from a null restart value; with: null defers to
         // alterSequenceGeneratorRestartOptionWithDefaultValue.
         return CreateAlterSequenceGeneratorRestartOption(Instance.Keyword(AST.Keyword.Restart, comments), (with ?? alterSequenceGeneratorRestartOptionWithDefaultValue) ? Instance.Keyword(AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, Option.New(restartValue));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAlterSequenceGeneratorRestartOption CreateAlterSequenceGeneratorRestartOption(SqlKeyword restart, Option<SqlKeyword> with, Option<SqlExpr> restartValue)
      {
          return new SqlAlterSequenceGeneratorRestartOption(restart, with, restartValue);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlArgument Argument(SqlExpr expr, bool? colon = default, Comments comments = default)
      {
         // The colon precedes the expression and is emitted only when the flag, or
         // argumentColonDefaultValue if the flag is null, is true.
         return CreateArgument((colon ?? argumentColonDefaultValue) ? Instance.Punctuator(AST.Punctuator.Colon, comments) : Option<SqlPunctuator>.Empty, expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlArgument CreateArgument(Option<SqlPunctuator> colon, SqlExpr expr)
      {
          return new SqlArgument(colon, expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlArgumentList ArgumentList(Sequence<SqlArgumentBase, SqlComma> arguments = null, Comments comments = default)
      {
         // A null argument sequence becomes Sequence.Empty, but both parentheses are still
         // created, so ArgumentList() yields an empty "()" list rather than no list.
         return CreateArgumentList(Instance.Punctuator(AST.Punctuator.Lpar, comments), arguments ?? Sequence<SqlArgumentBase, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlArgumentList CreateArgumentList(SqlPunctuator lpar, Sequence<SqlArgumentBase, SqlComma> arguments, SqlPunctuator rpar)
      {
          return new SqlArgumentList(lpar, arguments, rpar);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlArrayAccess ArrayAccess(SqlExpr expr, SqlDimsExpr dimsExpr)
      {
         // No tokens are created, so this factory takes no comments parameter and forwards both
         // children unchanged.
         return CreateArrayAccess(expr, dimsExpr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlArrayAccess CreateArrayAccess(SqlExpr expr, SqlDimsExpr dimsExpr)
      {
          return new SqlArrayAccess(expr, dimsExpr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlArrayAgg ArrayAgg(SqlExpr expr, SqlOrderBy orderBy = null, Comments comments = default)
      {
         // Token order is ARRAY_AGG, "(", expression, optional ORDER BY, ")"; the ORDER BY part
         // sits inside the parentheses.
         return CreateArrayAgg(Instance.Keyword(AST.Keyword.Array_Agg, comments), Instance.Punctuator(AST.Punctuator.Lpar, comments), expr, Option.New(orderBy), Instance.Punctuator(AST.Punctuator.Rpar, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlArrayAgg CreateArrayAgg(SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, Option<SqlOrderBy> orderBy, SqlPunctuator rpar)
      {
          return new SqlArrayAgg(array_Agg, lpar, expr, orderBy, rpar);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAsAllFieldColumnNameList AsAllFieldColumnNameList(SqlColumnNameList columnNameList = null, Comments comments = default)
      {
         // A null column list is replaced by Instance.ColumnNameList(), which creates "(" and ")"
         // around an empty sequence; that nested call gets no comments, so they attach only to the
         // AS keyword.
         return CreateAsAllFieldColumnNameList(Instance.Keyword(AST.Keyword.Aas, comments), columnNameList ?? Instance.ColumnNameList());
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAsAllFieldColumnNameList CreateAsAllFieldColumnNameList(SqlKeyword aas, SqlColumnNameList columnNameList)
      {
          return new SqlAsAllFieldColumnNameList(aas, columnNameList);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAscDescDirection AscDescDirection(SqlDirectionKeyword direction)
      {
         // Wraps an already-built direction keyword node; nothing is created here.
         return CreateAscDescDirection(direction);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAscDescDirection CreateAscDescDirection(SqlDirectionKeyword direction)
      {
          return new SqlAscDescDirection(direction);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAsClause AsClause(SqlName name, bool? aas = default, Comments comments = default)
      {
         // AS is optional and placed before the name; a null flag defers to
         // asClauseAasDefaultValue.
         return CreateAsClause((aas ?? asClauseAasDefaultValue) ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAsClause CreateAsClause(Option<SqlKeyword> aas, SqlName name)
      {
          return new SqlAsClause(aas, name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAsCorrelationName AsCorrelationName(bool? aas = default, SqlName correlationName = null, Comments comments = default)
      {
         // Both parts are optional here, unlike AsClause where the name is required; AS follows
         // its flag or asCorrelationNameAasDefaultValue.
         return CreateAsCorrelationName((aas ?? asCorrelationNameAasDefaultValue) ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Option.New(correlationName));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAsCorrelationName CreateAsCorrelationName(Option<SqlKeyword> aas, Option<SqlName> correlationName)
      {
          // A default LocationInfo is prepared for the branch below that passes it by reference.
          var location = default(LocationInfo);
          // Only when neither AS nor a correlation name is present is the by-reference location
          // overload used; a node with either part takes the plain constructor.
          if (!aas.HasValue && !correlationName.HasValue) return new SqlAsCorrelationName(aas, correlationName, ref location);
          return new SqlAsCorrelationName(aas, correlationName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAsteriskedIdentifier AsteriskedIdentifier(SqlIdent ident)
      {
         return CreateAsteriskedIdentifier(ident);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAsteriskedIdentifier CreateAsteriskedIdentifier(SqlIdent ident)
      {
          return new SqlAsteriskedIdentifier(ident);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlAsteriskedIdentifierChain AsteriskedIdentifierChain(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked = null)
      {
         // A null sequence of period-prefixed parts becomes Empty, so a chain may consist of the
         // first identifier alone.
         return CreateAsteriskedIdentifierChain(asteristkedIdentifier, periodAsterisked ?? Sequence<SqlPeriodAsteriskedIdentifier>.Empty);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlAsteriskedIdentifierChain CreateAsteriskedIdentifierChain(SqlAsteriskedIdentifier asteristkedIdentifier, Sequence<SqlPeriodAsteriskedIdentifier> periodAsterisked)
      {
          return new SqlAsteriskedIdentifierChain(asteristkedIdentifier, periodAsterisked);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlBeginTransaction BeginTransaction(SqlBeginStartKeyword beginStart, Sequence<SqlTransactionMode> transactionModes = null, Comments comments = default)
      {
         // The caller supplies the BEGIN/START keyword node; only TRANSACTION is created here, and
         // a null mode list becomes Empty.
         return CreateBeginTransaction(beginStart, Instance.Keyword(AST.Keyword.Transaction, comments), transactionModes ?? Sequence<SqlTransactionMode>.Empty);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlBeginTransaction CreateBeginTransaction(SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes)
      {
          return new SqlBeginTransaction(beginStart, transaction, transactionModes);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlByDefault ByDefault(Comments comments = default)
      {
         // BY and DEFAULT are two separate keyword tokens, each given the same comments value.
         return CreateByDefault(Instance.Keyword(AST.Keyword.By, comments), Instance.Keyword(AST.Keyword.Default, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlByDefault CreateByDefault(SqlKeyword by, SqlKeyword @default)
      {
          return new SqlByDefault(by, @default);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCastOperand CastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand)
      {
         // The operand is a Choice between a general expression and an implicitly typed value
         // specification, passed through without inspection.
         return CreateCastOperand(operand);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCastOperand CreateCastOperand(Choice<SqlExpr, SqlImplicitlyTypedValueSpecification> operand)
      {
          return new SqlCastOperand(operand);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCastTargetDomainName CastTargetDomainName(SqlName domainName)
      {
         // This and the next two cast-target factories each wrap a single child (a domain name, an
         // expression or a data type) and create no tokens.
         return CreateCastTargetDomainName(domainName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCastTargetDomainName CreateCastTargetDomainName(SqlName domainName)
      {
          return new SqlCastTargetDomainName(domainName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCastTargetExpr CastTargetExpr(SqlExpr target)
      {
         return CreateCastTargetExpr(target);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCastTargetExpr CreateCastTargetExpr(SqlExpr target)
      {
          return new SqlCastTargetExpr(target);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCastTargetType CastTargetType(SqlDataType typeTarget)
      {
         return CreateCastTargetType(typeTarget);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCastTargetType CreateCastTargetType(SqlDataType typeTarget)
      {
          return new SqlCastTargetType(typeTarget);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCharacterSet CharacterSet(SqlName name, Comments comments = default)
      {
         // CHARACTER and SET are created as two keywords ahead of the name.
         return CreateCharacterSet(Instance.Keyword(AST.Keyword.Character, comments), Instance.Keyword(AST.Keyword.Set, comments), name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCharacterSet CreateCharacterSet(SqlKeyword character, SqlKeyword @set, SqlName name)
      {
          return new SqlCharacterSet(character, @set, name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCheckBody CheckBody(SqlExpr seachCondition, Comments comments = default)
      {
         // Parentheses around the search condition are always emitted, both sharing the comments
         // value.
         return CreateCheckBody(Instance.Punctuator(AST.Punctuator.Lpar, comments), seachCondition, Instance.Punctuator(AST.Punctuator.Rpar, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCheckBody CreateCheckBody(SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar)
      {
          return new SqlCheckBody(lpar, seachCondition, rpar);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCloseStatement CloseStatement(SqlCloseStatementValue value, Comments comments = default)
      {
         // Creates the CLOSE keyword; the value after it is a caller-built SqlCloseStatementValue
         // node, such as the one CloseStatementName produces.
         return CreateCloseStatement(Instance.Keyword(AST.Keyword.Close, comments), value);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCloseStatement CreateCloseStatement(SqlKeyword close, SqlCloseStatementValue value)
      {
          return new SqlCloseStatement(close, value);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCloseStatementName CloseStatementName(SqlName name)
      {
         // Wraps a name as a close-statement value without adding tokens.
         return CreateCloseStatementName(name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCloseStatementName CreateCloseStatementName(SqlName name)
      {
          return new SqlCloseStatementName(name);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCollate Collate(SqlName collationName, Comments comments = default)
      {
         // COLLATE precedes the collation name and carries the comments.
         return CreateCollate(Instance.Keyword(AST.Keyword.Collate, comments), collationName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCollate CreateCollate(SqlKeyword collate, SqlName collationName)
      {
          return new SqlCollate(collate, collationName);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlColumnNameDataType ColumnNameDataType(SqlName columnName, SqlDataType dataType = null)
      {
         // The data type is optional; the column name is required and passed through as is.
         return CreateColumnNameDataType(columnName, Option.New(dataType));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlColumnNameDataType CreateColumnNameDataType(SqlName columnName, Option<SqlDataType> dataType)
      {
          return new SqlColumnNameDataType(columnName, dataType);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlColumnNameList ColumnNameList(Sequence<SqlName, SqlComma> columnNames = null, Comments comments = default)
      {
         // A null name sequence becomes Empty while both parentheses are still created;
         // AsAllFieldColumnNameList relies on this call for its default list.
         return CreateColumnNameList(Instance.Punctuator(AST.Punctuator.Lpar, comments), columnNames ?? Sequence<SqlName, SqlComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlColumnNameList CreateColumnNameList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
      {
          return new SqlColumnNameList(lpar, columnNames, rpar);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCommonTableExpression CommonTableExpression(SqlName queryName, ISqlDml query, bool? recursive = default, SqlColumnNameList withColumnNameList = null, bool? aas = default, SqlSearchClause search = null, SqlCycleClause cycle = null, Comments comments = default)
      {
         // Parts are passed in token order: optional RECURSIVE, name, optional column list,
         // optional AS, "(", query, ")", optional SEARCH and CYCLE clauses; RECURSIVE and AS each
         // use their own default-value field when their flag is null.
         return CreateCommonTableExpression((recursive ?? commonTableExpressionRecursiveDefaultValue) ? Instance.Keyword(AST.Keyword.Recursive, comments) : Option<SqlKeyword>.Empty, queryName, Option.New(withColumnNameList), (aas ?? commonTableExpressionAasDefaultValue) ? Instance.Keyword(AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, Instance.Punctuator(AST.Punctuator.Lpar, comments), query, Instance.Punctuator(AST.Punctuator.Rpar, comments), Option.New(search), Option.New(cycle));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCommonTableExpression CreateCommonTableExpression(Option<SqlKeyword> recursive, SqlName queryName, Option<SqlColumnNameList> withColumnNameList, Option<SqlKeyword> aas, SqlPunctuator lpar, ISqlDml query, SqlPunctuator rpar, Option<SqlSearchClause> search, Option<SqlCycleClause> cycle)
      {
          return new SqlCommonTableExpression(recursive, queryName, withColumnNameList, aas, lpar, query, rpar, search, cycle);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlCompilationUnit CompilationUnit(Sequence<ISqlTopLevelStatement> statements = null)
      {
         return CreateCompilationUnit(statements ?? Sequence<ISqlTopLevelStatement>.Empty);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlCompilationUnit CreateCompilationUnit(Sequence<ISqlTopLevelStatement> statements)
      {
         // A default LocationInfo is prepared for the empty-unit branch.
         var location = default(LocationInfo);
         // An empty statement sequence takes the overload with the default location by reference;
         // one or more statements take the plain constructor.
         if (statements.IsEmpty) return new SqlCompilationUnit(statements, ref location);
          return new SqlCompilationUnit(statements);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlConnect Connect(SqlToConnectionTarget toConectionTarget = null, SqlUsing @using = null, Comments comments = default)
      {
         // CONNECT is always emitted; both the connection target and the USING part are optional.
         return CreateConnect(Instance.Keyword(AST.Keyword.Connect, comments), Option.New(toConectionTarget), Option.New(@using));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlConnect CreateConnect(SqlKeyword connect, Option<SqlToConnectionTarget> toConectionTarget, Option<SqlUsing> @using)
      {
          return new SqlConnect(connect, toConectionTarget, @using);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlConnectToAlias ConnectToAlias(SqlExpr expr, Comments comments = default)
      {
         // The alias part is introduced by the Aas keyword, which receives the comments, followed
         // by the alias expression.
         return CreateConnectToAlias(Instance.Keyword(AST.Keyword.Aas, comments), expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlConnectToAlias CreateConnectToAlias(SqlKeyword aas, SqlExpr expr)
      {
          return new SqlConnectToAlias(aas, expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlConnectToServer ConnectToServer(SqlName serverName, SqlConnectToAlias @alias = null, SqlConnectToUser user = null)
      {
         // Only existing nodes are combined here, so no comments parameter is needed; the alias
         // and user parts are optional.
         return CreateConnectToServer(serverName, Option.New(@alias), Option.New(user));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlConnectToServer CreateConnectToServer(SqlName serverName, Option<SqlConnectToAlias> @alias, Option<SqlConnectToUser> user)
      {
          return new SqlConnectToServer(serverName, @alias, user);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlConnectToUser ConnectToUser(SqlExpr expr, Comments comments = default)
      {
         // The USER keyword precedes the expression and carries the comments.
         return CreateConnectToUser(Instance.Keyword(AST.Keyword.User, comments), expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlConnectToUser CreateConnectToUser(SqlKeyword user, SqlExpr expr)
      {
          return new SqlConnectToUser(user, expr);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public SqlContainsOrNoSQL ContainsOrNoSQL(SqlNoOrContainsKeyword noOrContains, Comments comments = default)
      {
         // The caller's NO/CONTAINS keyword node comes first, and the SQL keyword created here
         // follows it.
         return CreateContainsOrNoSQL(noOrContains, Instance.Keyword(AST.Keyword.Sql, comments));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal SqlContainsOrNoSQL CreateContainsOrNoSQL(SqlNoOrContainsKeyword noOrContains, SqlKeyword sql)
      {
          return new SqlContainsOrNoSQL(noOrContains, sql);
      }
      #endregion

   }   
}
