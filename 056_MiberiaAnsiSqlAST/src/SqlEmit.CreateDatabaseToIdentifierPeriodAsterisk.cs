/*
 * Builds SQL syntax-tree nodes, from CREATE DATABASE through identifier-period-asterisk, as part
 * of the partial SqlEmit class. Each public method turns plain arguments into the node's tokens
 * and child options, then passes them to an internal Create method that only calls the node
 * constructor. Keyword, operator and punctuator tokens come from the shared Instance factory, and
 * the one comments value given to a public method goes to every token that method builds. Null
 * optional children are wrapped with Option.New, and null sequences become the matching Empty
 * sequence. Nullable bool flags fall back to per-node default fields before deciding whether a
 * keyword token is included.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;

public partial class SqlEmit: Zenletia.Common.AST.Emit
{
  /// <summary>
  /// Every method in this class carries this attribute, which keeps these one-step builders out of
  /// code-coverage measurement. CreateDatabase builds the CREATE and DATABASE keywords and gives
  /// both the same comments value. A null options argument becomes an empty sequence, so the node
  /// never holds a null options list.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCreateDatabase CreateDatabase(SqlName name, SqlIfNotExists ifNotExists = null,
    Zenletia.Common.AST.Sequence<ISqlDdlOption> options = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    // The keyword order here (CREATE, DATABASE, optional IF NOT EXISTS, name, options) is the
    // argument order CreateCreateDatabase and the node constructor expect. Keep it in step with
    // that signature when changing either one.
    return CreateCreateDatabase(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
      Zenletia.Common.AST.Option.New<SqlIfNotExists>(ifNotExists), name,
      options ?? Zenletia.Common.AST.Sequence<ISqlDdlOption>.Empty);
  }

  /// <summary>
  /// Internal counterpart that takes ready-made tokens and options and passes them straight to the
  /// SqlCreateDatabase constructor, with no defaulting. Callers must already have turned nulls into
  /// Option or Empty values.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCreateDatabase CreateCreateDatabase(SqlKeyword create, SqlKeyword database,
    Zenletia.Common.AST.Option<SqlIfNotExists> ifNotExists, SqlName name,
    Zenletia.Common.AST.Sequence<ISqlDdlOption> options)
  {
    return new SqlCreateDatabase(create, database, ifNotExists, name, options);
  }

  /// <summary>
  /// Builds a CREATE ROLE node from a role name and an optional list of role options. A null
  /// options argument becomes an empty sequence before the internal builder is called.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCreateRole CreateRole(SqlName roleName,
    Zenletia.Common.AST.Sequence<ISqlCreateRoleOption> options = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateCreateRole(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments), roleName, options ?? Zenletia.Common.AST.Sequence<ISqlCreateRoleOption>.Empty);
  }

  /// <summary>
  /// Passes already-built CREATE and ROLE keywords, the name and the options to the SqlCreateRole
  /// constructor unchanged.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCreateRole CreateCreateRole(SqlKeyword create, SqlKeyword role, SqlName roleName,
    Zenletia.Common.AST.Sequence<ISqlCreateRoleOption> options)
  {
    return new SqlCreateRole(create, role, roleName, options);
  }

  /// <summary>
  /// All inputs are optional here, unlike CreateDatabase, where the name is required. IF NOT EXISTS
  /// is wrapped as an Option and a null options list becomes an empty sequence.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCreateSchema CreateSchema(SqlIfNotExists ifNotExists = null,
    SqlSchemaNameClause name = null, Zenletia.Common.AST.Sequence<ISqlDdlOption> options = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    // A null name is replaced by a SchemaNameClause built from a null argument, so the node always
    // gets a clause object in the name slot. It never gets a null name.
    return CreateCreateSchema(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments),
      Zenletia.Common.AST.Option.New<SqlIfNotExists>(ifNotExists),
      name ?? Instance.SchemaNameClause(null), options ?? Zenletia.Common.AST.Sequence<ISqlDdlOption>.Empty);
  }

  /// <summary>
  /// Internal builder that hands the CREATE and SCHEMA keywords, the optional IF NOT EXISTS, the
  /// name clause and the options to the SqlCreateSchema constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCreateSchema CreateCreateSchema(SqlKeyword create, SqlKeyword schema,
    Zenletia.Common.AST.Option<SqlIfNotExists> ifNotExists, SqlSchemaNameClause name,
    Zenletia.Common.AST.Sequence<ISqlDdlOption> options)
  {
    return new SqlCreateSchema(create, schema, ifNotExists, name, options);
  }

  /// <summary>
  /// Builds a CURRENT OF node around the given expression. The expression itself takes no comments;
  /// only the two keywords built here receive the comments value.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCurrentOf CurrentOf(SqlExpr expr, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateCurrentOf(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Current, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), expr);
  }

  /// <summary>
  /// Passes the CURRENT and OF keywords and the expression to the SqlCurrentOf constructor in that
  /// order.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCurrentOf CreateCurrentOf(SqlKeyword current, SqlKeyword of, SqlExpr expr)
  {
    return new SqlCurrentOf(current, of, expr);
  }

  /// <summary>
  /// Builds a CYCLE clause. The column list, mark values and path column are optional, and three
  /// nullable flags control the TO, DEFAULT and USING keywords. The required cycleMarkColumn comes
  /// after SET in the token order, even though it is the first parameter.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlCycleClause CycleClause(SqlName cycleMarkColumn,
    Zenletia.Common.AST.Sequence<SqlName, SqlComma> columnNames = null, bool? to = default,
    SqlExpr cycleMarkValue = null, bool? @default = default, SqlExpr nonCycleMarkValue = null,
    bool? @using = default, SqlExpr pathColumn = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    // Each keyword flag resolves as flag ?? field. For example, to: null uses
    // cycleClauseToDefaultValue, to: true adds a TO keyword cast to Option<SqlKeyword>, and to:
    // false gives Option.Empty whatever the default is. DEFAULT and USING follow the same rule
    // with their own default fields. The keyword flags and their matching values (cycleMarkValue,
    // nonCycleMarkValue, pathColumn) are separate inputs, so each value option is set
    // independently of its keyword.
    return CreateCycleClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cycle, comments),
      columnNames ?? Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Empty,
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), cycleMarkColumn,
      (to ?? cycleClauseToDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Zenletia.Common.AST.Option.New<SqlExpr>(cycleMarkValue),
      (@default ?? cycleClauseDefaultDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Zenletia.Common.AST.Option.New<SqlExpr>(nonCycleMarkValue),
      (@using ?? cycleClauseUsingDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Zenletia.Common.AST.Option.New<SqlExpr>(pathColumn));
  }

  /// <summary>
  /// Takes the ten parts of a cycle clause in token order, with the flags already resolved into
  /// optional keywords, and passes them to the SqlCycleClause constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlCycleClause CreateCycleClause(SqlKeyword cycle,
    Zenletia.Common.AST.Sequence<SqlName, SqlComma> columnNames, SqlKeyword set,
    SqlName cycleMarkColumn, Zenletia.Common.AST.Option<SqlKeyword> to,
    Zenletia.Common.AST.Option<SqlExpr> cycleMarkValue,
    Zenletia.Common.AST.Option<SqlKeyword> @default, Zenletia.Common.AST.Option<SqlExpr> nonCycleMarkValue,
    Zenletia.Common.AST.Option<SqlKeyword> @using, Zenletia.Common.AST.Option<SqlExpr> pathColumn)
  {
    return new SqlCycleClause(cycle, columnNames, set, cycleMarkColumn, to, cycleMarkValue, @default,
      nonCycleMarkValue, @using, pathColumn);
  }

  /// <summary>
  /// Wraps a data type in an attribute node. It takes no comments, because no token is built here.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDataTypeAttribute DataTypeAttribute(SqlDataType dataType)
  {
    return CreateDataTypeAttribute(dataType);
  }

  /// <summary>
  /// Direct call of the SqlDataTypeAttribute constructor with the given data type.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDataTypeAttribute CreateDataTypeAttribute(SqlDataType dataType)
  {
    return new SqlDataTypeAttribute(dataType);
  }

  /// <summary>
  /// Builds an expression node made of the single DEFAULT keyword, which carries the given
  /// comments.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDefaultKeywordExpr DefaultKeywordExpr(Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDefaultKeywordExpr(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments));
  }

  /// <summary>
  /// Passes the DEFAULT keyword token to the SqlDefaultKeywordExpr constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDefaultKeywordExpr CreateDefaultKeywordExpr(SqlKeyword @default)
  {
    return new SqlDefaultKeywordExpr(@default);
  }

  /// <summary>
  /// Unlike DeterministicCharacteristic, which takes a bool, the NOT part here is a caller-supplied
  /// node of type SqlNotKeywordBase. It is wrapped as an Option, and the comments go only to the
  /// DEFERRABLE keyword.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDeferrable Deferrable(SqlNotKeywordBase @not = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDeferrable(Zenletia.Common.AST.Option.New<SqlNotKeywordBase>(@not),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deferrable, comments));
  }

  /// <summary>
  /// Passes the optional NOT node and the DEFERRABLE keyword, in that order, to the SqlDeferrable
  /// constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDeferrable CreateDeferrable(Zenletia.Common.AST.Option<SqlNotKeywordBase> @not,
    SqlKeyword deferrable)
  {
    return new SqlDeferrable(@not, deferrable);
  }

  /// <summary>
  /// Builds the DELETE ROWS commit action from two keywords that share the comments value. It takes
  /// no other input.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDeleteCommitAction DeleteCommitAction(Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDeleteCommitAction(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments));
  }

  /// <summary>
  /// Passes the DELETE and ROWS keywords to the SqlDeleteCommitAction constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDeleteCommitAction CreateDeleteCommitAction(SqlKeyword delete, SqlKeyword rows)
  {
    return new SqlDeleteCommitAction(delete, rows);
  }

  /// <summary>
  /// Builds DESCRIBE name0 INTO name1. Both names are required, and the INTO keyword between them
  /// is built here.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDescribe Describe(SqlName name0, SqlName name1,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDescribe(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Describe, comments), name0,
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments), name1);
  }

  /// <summary>
  /// Passes the DESCRIBE keyword, the first name, the INTO keyword and the second name to the
  /// SqlDescribe constructor in that order.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDescribe CreateDescribe(SqlKeyword describe, SqlName name0, SqlKeyword into,
    SqlName name1)
  {
    return new SqlDescribe(describe, name0, into, name1);
  }

  /// <summary>
  /// The leading descKey node is supplied by the caller, so the comments reach only the SQL and
  /// DESCRIPTOR keywords built here. The optional SQL keyword follows the nullable-flag rule, with
  /// descriptorSqlDefaultValue used when sql is null.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDescriptor Descriptor(SqlDescriptorKeyword descKey, SqlStatementName descriptorName,
    bool? sql = default, Zenletia.Common.AST.Comments comments = default)
  {
    // With sql: true the arguments become descKey, SQL, DESCRIPTOR, name; with sql: false the SQL
    // slot is Option.Empty.
    return CreateDescriptor(descKey,
      (sql ?? descriptorSqlDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sql, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Descriptor, comments), descriptorName);
  }

  /// <summary>
  /// Passes the descriptor keyword node, the optional SQL keyword, the DESCRIPTOR keyword and the
  /// statement name to the SqlDescriptor constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDescriptor CreateDescriptor(SqlDescriptorKeyword descKey,
    Zenletia.Common.AST.Option<SqlKeyword> sql, SqlKeyword descriptor, SqlStatementName descriptorName)
  {
    return new SqlDescriptor(descKey, sql, descriptor, descriptorName);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDeterministicCharacteristic DeterministicCharacteristic(bool? @not = default,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDeterministicCharacteristic((@not ?? deterministicCharacteristicNotDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deterministic, comments));
  }

  /// <summary>
  /// Passes the optional NOT keyword and the DETERMINISTIC keyword to the
  /// SqlDeterministicCharacteristic constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDeterministicCharacteristic CreateDeterministicCharacteristic(Zenletia.Common.AST.Option<SqlKeyword> @not,
    SqlKeyword deterministic)
  {
    return new SqlDeterministicCharacteristic(@not, deterministic);
  }

  /// <summary>
  /// Builds value.method(args): a Dot operator is placed between the primary expression and the
  /// method name, and the argument list is optional. The comments go only to the Dot token.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDirectInvocation DirectInvocation(SqlExpr valueExpressionPrimary, SqlName methodName,
    SqlArgumentList argumentList = null, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDirectInvocation(valueExpressionPrimary,
      Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), methodName,
      Zenletia.Common.AST.Option.New<SqlArgumentList>(argumentList));
  }

  /// <summary>
  /// Passes the primary expression, the Dot operator, the method name and the optional argument
  /// list to the SqlDirectInvocation constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDirectInvocation CreateDirectInvocation(SqlExpr valueExpressionPrimary, SqlOperator dot,
    SqlName methodName, Zenletia.Common.AST.Option<SqlArgumentList> argumentList)
  {
    return new SqlDirectInvocation(valueExpressionPrimary, dot, methodName, argumentList);
  }

  /// <summary>
  /// Builds DISCONNECT with an optional object and an optional USING part, each wrapped as an
  /// Option. With both null, the node holds only the keyword and two Option values.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDisconnect Disconnect(SqlDisconnectObject disconnectObject = null, SqlUsing @using = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDisconnect(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Disconnect, comments),
      Zenletia.Common.AST.Option.New<SqlDisconnectObject>(disconnectObject),
      Zenletia.Common.AST.Option.New<SqlUsing>(@using));
  }

  /// <summary>
  /// Passes the DISCONNECT keyword and the two optional parts to the SqlDisconnect constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDisconnect CreateDisconnect(SqlKeyword disconnect,
    Zenletia.Common.AST.Option<SqlDisconnectObject> disconnectObject,
    Zenletia.Common.AST.Option<SqlUsing> @using)
  {
    return new SqlDisconnect(disconnect, disconnectObject, @using);
  }

  /// <summary>
  /// The caller chooses whether the object is an expression or a keyword through the Choice value.
  /// This method adds nothing to it and takes no comments.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDisconnectObject DisconnectObject(
    Zenletia.Common.AST.Choice<SqlExpr, SqlKeyword> disconnectObject)
  {
    return CreateDisconnectObject(disconnectObject);
  }

  /// <summary>
  /// Passes the Choice straight to the SqlDisconnectObject constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDisconnectObject CreateDisconnectObject(
    Zenletia.Common.AST.Choice<SqlExpr, SqlKeyword> disconnectObject)
  {
    return new SqlDisconnectObject(disconnectObject);
  }

  /// <summary>
  /// Builds a dynamic parameter as a lone QuestionMark punctuator that carries the given comments.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDynamicParameterSpecification DynamicParameterSpecification(
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDynamicParameterSpecification(
      Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.QuestionMark, comments));
  }

  /// <summary>
  /// Passes the question-mark punctuator to the SqlDynamicParameterSpecification constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDynamicParameterSpecification CreateDynamicParameterSpecification(
    SqlPunctuator questionMark)
  {
    return new SqlDynamicParameterSpecification(questionMark);
  }

  /// <summary>
  /// Builds [DYNAMIC] RESULT SETS n. The DYNAMIC keyword follows the nullable-flag rule with
  /// dynamicResultSetRoutineCharacteristicDynamicDefaultValue, while RESULT and SETS are always
  /// built.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlDynamicResultSetRoutineCharacteristic DynamicResultSetRoutineCharacteristic(
    SqlLiteral maximumReturnedResultSet, bool? @dynamic = default,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateDynamicResultSetRoutineCharacteristic((@dynamic ?? dynamicResultSetRoutineCharacteristicDynamicDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Dynamic, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Result, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sets, comments), maximumReturnedResultSet);
  }

  /// <summary>
  /// Passes the optional DYNAMIC keyword, RESULT, SETS and the literal count to the
  /// SqlDynamicResultSetRoutineCharacteristic constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlDynamicResultSetRoutineCharacteristic CreateDynamicResultSetRoutineCharacteristic(
    Zenletia.Common.AST.Option<SqlKeyword> @dynamic, SqlKeyword result, SqlKeyword sets,
    SqlLiteral maximumReturnedResultSet)
  {
    return new SqlDynamicResultSetRoutineCharacteristic(@dynamic, result, sets,
      maximumReturnedResultSet);
  }

  /// <summary>
  /// Builds ARRAY followed by caller-supplied left and right bracket nodes. Only the ARRAY keyword
  /// receives the comments, because the brackets arrive already built.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlEmptyArray EmptyArray(SqlLbOrLbT leftPunctuator, SqlRbOrRbT rightPunctuator,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateEmptyArray(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments),
      leftPunctuator, rightPunctuator);
  }

  /// <summary>
  /// Passes the ARRAY keyword and the two bracket nodes to the SqlEmptyArray constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlEmptyArray CreateEmptyArray(SqlKeyword array, SqlLbOrLbT leftPunctuator,
    SqlRbOrRbT rightPunctuator)
  {
    return new SqlEmptyArray(array, leftPunctuator, rightPunctuator);
  }

  /// <summary>
  /// Same shape as EmptyArray, but with the MULTISET keyword in front of the caller's brackets.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlEmptyMultiset EmptyMultiset(SqlLbOrLbT leftPunctuator, SqlRbOrRbT rightPunctuator,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateEmptyMultiset(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Multiset, comments),
      leftPunctuator, rightPunctuator);
  }

  /// <summary>
  /// Passes the MULTISET keyword and the bracket nodes to the SqlEmptyMultiset constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlEmptyMultiset CreateEmptyMultiset(SqlKeyword multiset, SqlLbOrLbT leftPunctuator,
    SqlRbOrRbT rightPunctuator)
  {
    return new SqlEmptyMultiset(multiset, leftPunctuator, rightPunctuator);
  }

  /// <summary>
  /// Wraps an already-built empty array or empty multiset, chosen through the Choice value, in a
  /// specification node.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlEmptySpecification EmptySpecification(
    Zenletia.Common.AST.Choice<SqlEmptyArray, SqlEmptyMultiset> specification)
  {
    return CreateEmptySpecification(specification);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlEmptySpecification CreateEmptySpecification(
    Zenletia.Common.AST.Choice<SqlEmptyArray, SqlEmptyMultiset> specification)
  {
    return new SqlEmptySpecification(specification);
  }

  /// <summary>
  /// Builds an empty statement made of one Semicolon punctuator that carries the comments.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlEmptyStat EmptyStat(Zenletia.Common.AST.Comments comments = default)
  {
    return CreateEmptyStat(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlEmptyStat CreateEmptyStat(SqlPunctuator semicolon)
  {
    return new SqlEmptyStat(semicolon);
  }

  /// <summary>
  /// Builds END TRANSACTION. The enum member End_ is used for the END keyword, and both keywords
  /// share the comments value.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlEndTransaction EndTransaction(Zenletia.Common.AST.Comments comments = default)
  {
    return CreateEndTransaction(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
      Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transaction, comments));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlEndTransaction CreateEndTransaction(SqlKeyword end_, SqlKeyword transaction)
  {
    return new SqlEndTransaction(end_, transaction);
  }

  /// <summary>
  /// Puts an EXPLAIN keyword in front of any statement node. The inner statement is stored as
  /// given.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlExplain Explain(ISqlStatement statement,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateExplain(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Explain, comments), statement);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlExplain CreateExplain(SqlKeyword explain, ISqlStatement statement)
  {
    return new SqlExplain(explain, statement);
  }

  /// <summary>
  /// The public parameters put valueSpecification first, but the internal builder and constructor
  /// take the optional scope option first. Keep this swap in mind when reordering either signature.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlExtendedStatementName ExtendedStatementName(
    SqlSimpleValueSpecification valueSpecification, SqlScopeOptionKeyword scopeOption = null)
  {
    return CreateExtendedStatementName(
      Zenletia.Common.AST.Option.New<SqlScopeOptionKeyword>(scopeOption), valueSpecification);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlExtendedStatementName CreateExtendedStatementName(
    Zenletia.Common.AST.Option<SqlScopeOptionKeyword> scopeOption,
    SqlSimpleValueSpecification valueSpecification)
  {
    return new SqlExtendedStatementName(scopeOption, valueSpecification);
  }

  /// <summary>
  /// Builds FETCH {FIRST|NEXT} [quantity] {ROW|ROWS} followed by the only argument. The
  /// firstNextKeyword and rowRowsKeyword arguments are turned into token nodes through Instance
  /// with the shared comments. The quantity is optional and sits between them in token order,
  /// although it comes after them in the parameter list.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlFetchFirstClause FetchFirstClause(FirstNextKeyword firstNextKeyword,
    RowRowsKeyword rowRowsKeyword, Zenletia.Common.AST.Choice<SqlKeyword, SqlWithTies> only,
    SqlFetchFirstQuantity quantity = null, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateFetchFirstClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Fetch, comments),
      Instance.FirstNextKeyword(firstNextKeyword, comments),
      Zenletia.Common.AST.Option.New<SqlFetchFirstQuantity>(quantity),
      Instance.RowRowsKeyword(rowRowsKeyword, comments), only);
  }

  /// <summary>
  /// Passes the parts in token order (FETCH, first/next, optional quantity, row/rows, the only
  /// choice) to the SqlFetchFirstClause constructor.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlFetchFirstClause CreateFetchFirstClause(SqlKeyword fetch,
    SqlFirstNextKeyword firstNextKeyword, Zenletia.Common.AST.Option<SqlFetchFirstQuantity> quantity,
    SqlRowRowsKeyword rowRowsKeyword, Zenletia.Common.AST.Choice<SqlKeyword, SqlWithTies> only)
  {
    return new SqlFetchFirstClause(fetch, firstNextKeyword, quantity, rowRowsKeyword, only);
  }

  /// <summary>
  /// Builds a row count with an optional PERCENT keyword after it. A null percent uses
  /// fetchFirstQuantityPercentDefaultValue, so percent: true gives count PERCENT and percent: false
  /// gives the bare count.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlFetchFirstQuantity FetchFirstQuantity(SqlExpr rowCount, bool? percent = default,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateFetchFirstQuantity(rowCount, (percent ?? fetchFirstQuantityPercentDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Percent, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlFetchFirstQuantity CreateFetchFirstQuantity(SqlExpr rowCount,
    Zenletia.Common.AST.Option<SqlKeyword> percent)
  {
    return new SqlFetchFirstQuantity(rowCount, percent);
  }

  /// <summary>
  /// Builds FILTER ( where-clause ). The FILTER keyword and both parentheses are built here and
  /// share the comments value.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlFilterClause FilterClause(SqlWhereClause @where,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateFilterClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Filter, comments),
      Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), @where,
      Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlFilterClause CreateFilterClause(SqlKeyword filter, SqlPunctuator lpar,
    SqlWhereClause @where, SqlPunctuator rpar)
  {
    return new SqlFilterClause(filter, lpar, @where, rpar);
  }

  /// <summary>
  /// The action argument is converted to a token through Instance.FlowInterruptionAction. The label
  /// and condition are optional, and the WHEN keyword follows the nullable-flag rule with
  /// flowInterruptionStatementWhenDefaultValue. The WHEN flag and the condition are separate
  /// inputs.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlFlowInterruptionStatement FlowInterruptionStatement(FlowInterruptionAction action,
    SqlName labelName = null, bool? @when = default, SqlExpr condition = null,
    Zenletia.Common.AST.Comments comments = default)
  {
    return CreateFlowInterruptionStatement(Instance.FlowInterruptionAction(action, comments),
      Zenletia.Common.AST.Option.New<SqlName>(labelName),
      (@when ?? flowInterruptionStatementWhenDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Zenletia.Common.AST.Option.New<SqlExpr>(condition));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlFlowInterruptionStatement CreateFlowInterruptionStatement(SqlFlowInterruptionAction action,
    Zenletia.Common.AST.Option<SqlName> labelName, Zenletia.Common.AST.Option<SqlKeyword> @when,
    Zenletia.Common.AST.Option<SqlExpr> condition)
  {
    return new SqlFlowInterruptionStatement(action, labelName, @when, condition);
  }

  /// <summary>
  /// Builds FOR lock-strength [OF] [expr]. The OF keyword comes from the flag or
  /// forUpdateOfDefaultValue, and the expression is wrapped as an Option independently of that
  /// flag.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlForUpdate ForUpdate(SqlLockStrengthBase lockStrength, bool? of = default,
    SqlExpr expr = null, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateForUpdate(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), lockStrength,
      (of ?? forUpdateOfDefaultValue) ? (Zenletia.Common.AST.Option<SqlKeyword>)Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty,
      Zenletia.Common.AST.Option.New<SqlExpr>(expr));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlForUpdate CreateForUpdate(SqlKeyword @for, SqlLockStrengthBase lockStrength, Zenletia.Common.AST.Option<SqlKeyword> of, Zenletia.Common.AST.Option<SqlExpr> expr)
  {
    return new SqlForUpdate(@for, lockStrength, of, expr);
  }

  /// <summary>
  /// Builds GOTO label, with the comments on the GOTO keyword only.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlGoto Goto(SqlName label, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateGoto(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Goto, comments), label);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlGoto CreateGoto(SqlKeyword @goto, SqlName label)
  {
    return new SqlGoto(@goto, label);
  }

  /// <summary>
  /// Builds GROUP BY with comma-separated grouping elements and an optional WITH strategy. A null
  /// column list becomes an empty sequence, so GROUP BY with no elements can be built.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlGroupBy GroupBy(Zenletia.Common.AST.Sequence<SqlGroupingElement, SqlComma> columns = null, SqlGroupByWithStrategy strategy = null, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateGroupBy(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Group, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), columns ?? Zenletia.Common.AST.Sequence<SqlGroupingElement, SqlComma>.Empty, Zenletia.Common.AST.Option.New<SqlGroupByWithStrategy>(strategy));
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlGroupBy CreateGroupBy(SqlKeyword group, SqlKeyword by, Zenletia.Common.AST.Sequence<SqlGroupingElement, SqlComma> columns, Zenletia.Common.AST.Option<SqlGroupByWithStrategy> strategy)
  {
    return new SqlGroupBy(group, by, columns, strategy);
  }

  /// <summary>
  /// Builds WITH followed by a caller-supplied ROLLUP or CUBE keyword node. Only WITH receives the
  /// comments.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlGroupByWithStrategy GroupByWithStrategy(SqlRollUpCubeKeyword keyword, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateGroupByWithStrategy(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), keyword);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlGroupByWithStrategy CreateGroupByWithStrategy(SqlKeyword @with, SqlRollUpCubeKeyword keyword)
  {
    return new SqlGroupByWithStrategy(@with, keyword);
  }

  /// <summary>
  /// Builds HAVING with a comma-separated list of conditions. A null list becomes an empty
  /// sequence.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlHavingClause HavingClause(Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> conditions = null, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateHavingClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Having, comments), conditions ?? Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>.Empty);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlHavingClause CreateHavingClause(SqlKeyword having, Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> conditions)
  {
    return new SqlHavingClause(having, conditions);
  }

  /// <summary>
  /// Builds :identifier by putting a Colon punctuator, which carries the comments, in front of the
  /// identifier expression.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlHostParameterName HostParameterName(SqlExpr identifier, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateHostParameterName(Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments), identifier);
  }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal SqlHostParameterName CreateHostParameterName(SqlPunctuator colon, SqlExpr identifier)
  {
    return new SqlHostParameterName(colon, identifier);
  }

  /// <summary>
  /// Builds an asterisked identifier chain followed by a Dot operator and a Pointer punctuator,
  /// both carrying the comments. The three parts are passed in that order to
  /// CreateIdentifierPeriodAsterisk.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public SqlIdentifierPeriodAsterisk IdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain asteriskedIdent, Zenletia.Common.AST.Comments comments = default)
  {
    return CreateIdentifierPeriodAsterisk(asteriskedIdent, Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Pointer, comments));
  }
}
