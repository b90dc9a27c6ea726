/*
 * Builds T-SQL syntax-tree nodes from the parts a caller supplies. Each public method creates the
 * fixed tokens itself (keywords from the T-SQL or ANSI emitters, plus punctuators and operators)
 * and attaches the same comments to each of them. It turns null optional arguments into empty
 * Option or Sequence values, then hands everything to an internal Create method that only calls
 * the node constructor. When a nullable bool is null, a class-level default flag decides whether
 * that keyword is included.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlEmit : Emit
{

    /// <summary>
    /// Produces the parts CHANGETABLE keyword, left paren, arguments, right paren and options, in
    /// that order. The keyword comes from the T-SQL emitter and the parens from the ANSI emitter. A
    /// null options value becomes an empty sequence, so the node never holds null there.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlChangeTableFunctionCall ChangeTableFunctionCall(Choice<TSqlChangeTableChangesArguments,TSqlChangeTableVersionArguments> arguments, Sequence<ISqlTableFactorOption> options = null, Comments comments = default) => CreateChangeTableFunctionCall(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Changetable, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), arguments, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), options == null ? Sequence<ISqlTableFactorOption>.Empty : options);

    /// <summary>
    /// Passes its parts straight to the constructor without creating tokens or replacing nulls, so
    /// callers must supply every token and use empty sequences themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlChangeTableFunctionCall CreateChangeTableFunctionCall(TSqlKeyword changetable, SqlPunctuator lpar, Choice<TSqlChangeTableChangesArguments,TSqlChangeTableVersionArguments> arguments, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) => new TSqlChangeTableFunctionCall(changetable, lpar, arguments, rpar, options);

    /// <summary>
    /// Creates ten parts in this order: VERSION, tableName, comma, left paren, columns, right
    /// paren, comma, left paren, values, right paren. For example, table T with columns [c1] and
    /// values [1] gives VERSION T , ( c1 ) , ( 1 ). Each comma and paren is a separate token built
    /// here. A null list becomes an empty sequence, but its surrounding parens are still created.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlChangeTableVersionArguments ChangeTableVersionArguments(SqlName tableName, Sequence<SqlName,SqlComma> columns = null, Sequence<SqlExpr,SqlComma> values = null, Comments comments = default) => CreateChangeTableVersionArguments(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Version, comments), tableName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columns == null ? Sequence<SqlName,SqlComma>.Empty : columns, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), values == null ? Sequence<SqlExpr,SqlComma>.Empty : values, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

    /// <summary>
    /// The second comma and paren set are separate parameters (comma2, lpar2, rpar2), so each token
    /// keeps its own position and comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlChangeTableVersionArguments CreateChangeTableVersionArguments(TSqlKeyword version, SqlName tableName, SqlPunctuator comma, SqlPunctuator lpar, Sequence<SqlName,SqlComma> columns, SqlPunctuator rpar, SqlPunctuator comma2, SqlPunctuator lpar2, Sequence<SqlExpr,SqlComma> values, SqlPunctuator rpar2) => new TSqlChangeTableVersionArguments(version, tableName, comma, lpar, columns, rpar, comma2, lpar2, values, rpar2);

    /// <summary>
    /// The CHECK keyword and both parentheses are always created, even when searchCondition is
    /// null. The replication option, condition and enable-no-validate part each become an empty
    /// Option when null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCheckConstraintDefinition CheckConstraintDefinition(TSqlNotForReplicationOption notforReplication = null, SqlSearchCondition searchCondition = null, TSqlCheckEnableNoValidate enableNoValidate = null, Comments comments = default) => CreateCheckConstraintDefinition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments), Option.New<TSqlNotForReplicationOption>(notforReplication), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Option.New<SqlSearchCondition>(searchCondition), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New<TSqlCheckEnableNoValidate>(enableNoValidate));

    /// <summary>
    /// Takes the Option values as they are, so an empty Option here means that part is absent from
    /// the node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCheckConstraintDefinition CreateCheckConstraintDefinition(SqlKeyword check, Option<TSqlNotForReplicationOption> notforReplication, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, SqlPunctuator rpar, Option<TSqlCheckEnableNoValidate> enableNoValidate) => new TSqlCheckConstraintDefinition(check, notforReplication, lpar, searchCondition, rpar, enableNoValidate);

    /// <summary>
    /// Only the ENABLE keyword, taken from the ANSI keyword set, receives the comments; the
    /// noValidate identifier is stored as passed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCheckEnableNoValidate CheckEnableNoValidate(SqlIdent noValidate, Comments comments = default) => CreateCheckEnableNoValidate(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Enable, comments), noValidate);

    /// <summary>
    /// Pairs the ENABLE keyword with the identifier that follows it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCheckEnableNoValidate CreateCheckEnableNoValidate(SqlKeyword enable, SqlIdent noValidate) => new TSqlCheckEnableNoValidate(enable, noValidate);

    /// <summary>
    /// Creates CHECKPOINT with the T-SQL emitter. A null duration gives an empty Option, so the
    /// statement has no argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCheckpointStat CheckpointStat(SqlExpr duration = null, Comments comments = default) => CreateCheckpointStat(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Checkpoint, comments), Option.New<SqlExpr>(duration));

    /// <summary>
    /// Stores the keyword and the optional duration expression in that order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCheckpointStat CreateCheckpointStat(TSqlKeyword checkpoint, Option<SqlExpr> duration) => new TSqlCheckpointStat(checkpoint, duration);

    /// <summary>
    /// Wraps the given enum value directly. This method takes no comments parameter and creates no
    /// tokens.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlClusteredNonClusteredKeyword ClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeywords keyword) => CreateClusteredNonClusteredKeyword(keyword);

    /// <summary>
    /// Constructs the node from the enum value alone.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlClusteredNonClusteredKeyword CreateClusteredNonClusteredKeyword(TSqlClusteredNonClusteredKeywords keyword) => new TSqlClusteredNonClusteredKeyword(keyword);

    /// <summary>
    /// No fixed tokens are created; only a null options sequence is replaced with an empty one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlColumnDefinitionTableHint ColumnDefinitionTableHint(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options = null) => CreateColumnDefinitionTableHint(columnName, dataType, options == null ? Sequence<ISqlColumnDefinitionOption>.Empty : options);

    /// <summary>
    /// Keeps name, type and options in that order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlColumnDefinitionTableHint CreateColumnDefinitionTableHint(SqlName columnName, SqlDataType dataType, Sequence<ISqlColumnDefinitionOption> options) => new TSqlColumnDefinitionTableHint(columnName, dataType, options);

    /// <summary>
    /// Each nullable flag falls back to its class default when null; true adds the keyword and
    /// false leaves it out. For example, aas: true and json: false always give an AS keyword and no
    /// JSON keyword, whatever the defaults are. No token is created between columnName and
    /// columnType.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlColumnJsonPathHint ColumnJsonPathHint(SqlExpr columnName, SqlDataType columnType, SqlExpr path = null, bool? aas = default, bool? json = default, Comments comments = default) => CreateColumnJsonPathHint(columnName, columnType, Option.New<SqlExpr>(path), (aas ?? columnJsonPathHintAasDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, (json ?? columnJsonPathHintJsonDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json, comments) : Option<SqlKeyword>.Empty);

    /// <summary>
    /// The aas and json Options are present or empty on their own; this method does not check how
    /// they relate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlColumnJsonPathHint CreateColumnJsonPathHint(SqlExpr columnName, SqlDataType columnType, Option<SqlExpr> path, Option<SqlKeyword> aas, Option<SqlKeyword> json) => new TSqlColumnJsonPathHint(columnName, columnType, path, aas, json);

    /// <summary>
    /// Stores the two names with no separator token.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlColumnPointer ColumnPointer(SqlName columnName, SqlName pointer) => CreateColumnPointer(columnName, pointer);

    /// <summary>
    /// Builds the node from the column name and the pointer name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlColumnPointer CreateColumnPointer(SqlName columnName, SqlName pointer) => new TSqlColumnPointer(columnName, pointer);

    /// <summary>
    /// Each flag is resolved on its own: WITH, DELAYED_DURABILITY and = come from bool flags with
    /// class defaults, and ON/OFF comes from a nullable enum that is empty when null. For example,
    /// setting all three flags to true with onOff On gives COMMIT WITH DELAYED_DURABILITY = ON. The
    /// method does not check that these parts are consistent, so the caller must set them together.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCommitTransaction CommitTransaction(SqlWorkTransactionKeyword transaction = null, SqlName transactionName = null, bool? with = default, bool? delayed_Durability = default, bool? equal = default, OnOffKeyword? onOff = default, Comments comments = default) => CreateCommitTransaction(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments), Option.New<SqlWorkTransactionKeyword>(transaction), Option.New<SqlName>(transactionName), (with ?? commitTransactionWithDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, (delayed_Durability ?? commitTransactionDelayed_DurabilityDefaultValue) ? (Option<TSqlKeyword>)Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Delayed_Durability, comments) : Option<TSqlKeyword>.Empty, (equal ?? commitTransactionEqualDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments) : Option<SqlOperator>.Empty, !onOff.HasValue ? Option<SqlOnOffKeyword>.Empty : (Option<SqlOnOffKeyword>)SqlEmit.Instance.OnOffKeyword(onOff.Value, comments));

    /// <summary>
    /// Keeps the order commit, transaction, name, with, delayed durability, equal, on/off, which is
    /// the order of the generated tokens.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCommitTransaction CreateCommitTransaction(SqlKeyword commit, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> with, Option<TSqlKeyword> delayed_Durability, Option<SqlOperator> equal, Option<SqlOnOffKeyword> onOff) => new TSqlCommitTransaction(commit, transaction, transactionName, with, delayed_Durability, equal, onOff);

    /// <summary>
    /// The argument comes first among the parameters, but in the node it is placed after the SET
    /// keyword and the values list. A null values list becomes empty.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCompoundSetStatement CompoundSetStatement(SqlExpr argument, Sequence<SqlName,SqlComma> values = null, Comments comments = default) => CreateCompoundSetStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), values == null ? Sequence<SqlName,SqlComma>.Empty : values, argument);

    /// <summary>
    /// Stores set, values and argument in node order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCompoundSetStatement CreateCompoundSetStatement(SqlKeyword set, Sequence<SqlName,SqlComma> values, SqlExpr argument) => new TSqlCompoundSetStatement(set, values, argument);

    /// <summary>
    /// Unlike most optional parts here, a null columnNameList is replaced by a default list from
    /// the ANSI emitter's ColumnNameList, not by an empty Option. The where and update-with parts
    /// become empty Options. CREATE, STATISTICS and ON are all created here with the shared
    /// comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCreateStatisticsStatement CreateStatisticsStatement(SqlName statisticsName, SqlName tableName, SqlColumnNameList columnNameList = null, SqlWhereClause whereFileterPredicate = null, TSqlUpdateStatisticsWith updateStatisticsWith = null, Comments comments = default) => CreateCreateStatisticsStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments), statisticsName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), tableName, columnNameList ?? SqlEmit.Instance.ColumnNameList(), Option.New<SqlWhereClause>(whereFileterPredicate), Option.New<TSqlUpdateStatisticsWith>(updateStatisticsWith));

    /// <summary>
    /// Order is create, statistics, name, on, table, columns, where, update-with; the columns part
    /// is required here, not optional.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCreateStatisticsStatement CreateCreateStatisticsStatement(SqlKeyword create, SqlKeyword statistics, SqlName statisticsName, SqlKeyword on, SqlName tableName, SqlColumnNameList columnNameList, Option<SqlWhereClause> whereFileterPredicate, Option<TSqlUpdateStatisticsWith> updateStatisticsWith) => new TSqlCreateStatisticsStatement(create, statistics, statisticsName, on, tableName, columnNameList, whereFileterPredicate, updateStatisticsWith);

    /// <summary>
    /// The caller supplies the CROSS or OUTER keyword node, and only APPLY is created here. The
    /// table reference and the right expression are independent Options, so either, both or neither
    /// can be present.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCrossOuterApplyClause CrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlTableReference tableReference2 = null, SqlExpr rightNode = null, SqlAsCorrelationName asReferenceClause = null, Comments comments = default) => CreateCrossOuterApplyClause(crossOuter, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Apply, comments), Option.New<SqlTableReference>(tableReference2), Option.New<SqlExpr>(rightNode), Option.New<SqlAsCorrelationName>(asReferenceClause));

    /// <summary>
    /// Keeps the caller's cross/outer keyword first, followed by APPLY and the three optional
    /// parts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCrossOuterApplyClause CreateCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, Option<SqlAsCorrelationName> asReferenceClause) => new TSqlCrossOuterApplyClause(crossOuter, apply, tableReference2, rightNode, asReferenceClause);

    /// <summary>
    /// Sensitivity and scrollability come before the CURSOR keyword and the options come after it.
    /// TYPE_WARNING follows the same nullable-flag rule as the other keywords.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCursorProperties CursorProperties(SqlCursorSensitivity sensitivity = null, SqlCursorScrollability scrollability = null, Sequence<SqlCursorOption> cursorOptions = null, bool? type_Warning = default, Comments comments = default) => CreateCursorProperties(Option.New<SqlCursorSensitivity>(sensitivity), Option.New<SqlCursorScrollability>(scrollability), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cursor, comments), cursorOptions == null ? Sequence<SqlCursorOption>.Empty : cursorOptions, (type_Warning ?? cursorPropertiesType_WarningDefaultValue) ? (Option<TSqlKeyword>)Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Type_Warning, comments) : Option<TSqlKeyword>.Empty);

    /// <summary>
    /// Builds the node in the order sensitivity, scrollability, cursor, options, type warning.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCursorProperties CreateCursorProperties(Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, Option<TSqlKeyword> type_Warning) => new TSqlCursorProperties(sensitivity, scrollability, cursor, cursorOptions, type_Warning);

    /// <summary>
    /// Wraps a data type so it can be used as an argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlDataTypeArgument DataTypeArgument(SqlDataType dataType) => CreateDataTypeArgument(dataType);

    /// <summary>
    /// Constructs the node from the data type alone.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlDataTypeArgument CreateDataTypeArgument(SqlDataType dataType) => new TSqlDataTypeArgument(dataType);

    /// <summary>
    /// Only DELETE is always created. The from flag adds the FROM keyword between DELETE and the
    /// target; it is separate from fromClause, which is a full clause placed later. Every other
    /// part becomes an empty Option when null, so a call with no arguments gives a node holding
    /// just DELETE.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlDelete Delete(TSqlTopClause topClause = null, bool? from = default, SqlName tableName = null, TSqlWithTableHintLimitedClause withHint = null, SqlOutputClause outputClause = null, SqlFromClause fromClause = null, SqlWhereClause where = null, TSqlOptionClause optionClause = null, SqlUsing @using = null, Comments comments = default) => CreateDelete(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments), Option.New<TSqlTopClause>(topClause), (from ?? deleteFromDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments) : Option<SqlKeyword>.Empty, Option.New<SqlName>(tableName), Option.New<TSqlWithTableHintLimitedClause>(withHint), Option.New<SqlOutputClause>(outputClause), Option.New<SqlFromClause>(fromClause), Option.New<SqlWhereClause>(where), Option.New<TSqlOptionClause>(optionClause), Option.New<SqlUsing>(@using));

    /// <summary>
    /// Keeps ten parts in statement order, from delete through using.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlDelete CreateDelete(SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from, Option<SqlName> tableName, Option<TSqlWithTableHintLimitedClause> withHint, Option<SqlOutputClause> outputClause, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<TSqlOptionClause> optionClause, Option<SqlUsing> @using) => new TSqlDelete(delete, topClause, from, tableName, withHint, outputClause, fromClause, where, optionClause, @using);

    /// <summary>
    /// The table-valued function call is the required target and is placed after the optional TOP
    /// and FROM parts. The where and using parts are optional.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlDeleteTableValuedFunctionCall DeleteTableValuedFunctionCall(SqlTableValuedFunctionCall tableValued, TSqlTopClause topClause = null, bool? from = default, SqlWhereClause where = null, SqlUsing @using = null, Comments comments = default) => CreateDeleteTableValuedFunctionCall(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments), Option.New<TSqlTopClause>(topClause), (from ?? deleteTableValuedFunctionCallFromDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments) : Option<SqlKeyword>.Empty, tableValued, Option.New<SqlWhereClause>(where), Option.New<SqlUsing>(@using));

    /// <summary>
    /// Stores the parts in order: delete, top, from, target, where, using.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlDeleteTableValuedFunctionCall CreateDeleteTableValuedFunctionCall(SqlKeyword delete, Option<TSqlTopClause> topClause, Option<SqlKeyword> from, SqlTableValuedFunctionCall tableValued, Option<SqlWhereClause> where, Option<SqlUsing> @using) => new TSqlDeleteTableValuedFunctionCall(delete, topClause, from, tableValued, where, @using);

    /// <summary>
    /// Although right is the first parameter, the node is built in the order left, dot, right, with
    /// a single Dot operator token. A null left gives an empty Option, so a call with only right x
    /// yields empty, dot, x.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlDoubleDotIdentifier DoubleDotIdentifier(SqlSimpleName right, SqlSimpleName left = null, Comments comments = default) => CreateDoubleDotIdentifier(Option.New<SqlSimpleName>(left), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), right);
}
