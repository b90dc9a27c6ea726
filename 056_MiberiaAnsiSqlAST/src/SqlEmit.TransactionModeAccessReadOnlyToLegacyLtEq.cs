/*
 * Builds SQL syntax tree nodes for transaction modes, MERGE statements and their clauses, OUTPUT
 * clauses, names, and binary and comparison expressions. Each public method creates the fixed
 * tokens the node needs by calling Instance.Keyword, Instance.Operator or Instance.Punctuator,
 * passing its comments argument to every token it creates. It wraps nullable optional arguments
 * with Option.New, replaces null sequences with an empty sequence, and turns bool? flags into
 * either a keyword or Option<SqlKeyword>.Empty. It then hands the parts to an internal Create
 * method, which only calls the node constructor, so node arguments always arrive in token order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Sequence198Comma = Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, 
  Miberia.AnsiSql.AST.SqlComma>;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
  public partial class SqlEmit : Emit
  {
    /// <summary>
    /// Builds the read-only access mode as two keyword tokens, Read then Only, each made by
    /// Instance.Keyword with the same comments value. The argument order to
    /// CreateTransactionModeAccessReadOnly is the token order stored in the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTransactionModeAccessReadOnly TransactionModeAccessReadOnly(Comments comments = null) => CreateTransactionModeAccessReadOnly(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments));

    /// <summary>
    /// Takes tokens that are already built and only calls the constructor, so a caller using it
    /// directly must supply the correct keywords itself; nothing here checks which keyword fills
    /// which slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlTransactionModeAccessReadOnly CreateTransactionModeAccessReadOnly(SqlKeyword read, SqlKeyword only) => new (read, only);

    /// <summary>
    /// Same shape as the read-only variant; only the second keyword differs, Write instead of Only,
    /// and it receives the same comments value as Read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTransactionModeAccessReadWrite TransactionModeAccessReadWrite(Comments comments = null) => CreateTransactionModeAccessReadWrite(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Write, comments));

    [ExcludeFromCodeCoverage]
    internal SqlTransactionModeAccessReadWrite CreateTransactionModeAccessReadWrite(SqlKeyword read, SqlKeyword write) => new (read, write);

    /// <summary>
    /// Emits the Diagnostics and Size keywords followed by the caller's value specification, which
    /// is stored as given; comments are attached only to the two keywords, not to the value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTransactionModeDiagnosticsSize TransactionModeDiagnosticsSize(SqlSimpleValueSpecification simpleValueSpecification, Comments comments = null) => CreateTransactionModeDiagnosticsSize(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Diagnostics, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Size, comments), simpleValueSpecification);

    [ExcludeFromCodeCoverage]
    internal SqlTransactionModeDiagnosticsSize CreateTransactionModeDiagnosticsSize(SqlKeyword diagnostics, SqlKeyword size, SqlSimpleValueSpecification simpleValueSpecification) => new (diagnostics, size, simpleValueSpecification);

    /// <summary>
    /// The Isolation and Level keyword tokens come first, then the caller's isolation level node;
    /// the comments go to both keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlTransactionModeIsolationLevel TransactionModeIsolationLevel(SqlIsolationLevel isolationLevel, Comments comments = null) => CreateTransactionModeIsolationLevel(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Isolation, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments), isolationLevel);

    [ExcludeFromCodeCoverage]
    internal SqlTransactionModeIsolationLevel CreateTransactionModeIsolationLevel(SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel) => new (isolation, level, isolationLevel);

    /// <summary>
    /// Unlike the pure keyword builders, the second token comes from Instance.TargetSourceKeyword,
    /// built from the enum value passed in. The By keyword and that token both get the same
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlByTargetSource ByTargetSource(TargetSourceKeyword targetSource, Comments comments = null) => CreateByTargetSource(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), Instance.TargetSourceKeyword(targetSource, comments));

    [ExcludeFromCodeCoverage]
    internal SqlByTargetSource CreateByTargetSource(SqlKeyword by, SqlTargetSourceKeyword targetSource) => new (by, targetSource);

    /// <summary>
    /// A delete action in a MERGE is a single Delete keyword, so this node holds one token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeDeleteSpecification MergeDeleteSpecification(Comments comments = null) => CreateMergeDeleteSpecification(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments));

    [ExcludeFromCodeCoverage]
    internal SqlMergeDeleteSpecification CreateMergeDeleteSpecification(SqlKeyword delete) => new (delete);

    /// <summary>
    /// When defaultValues is null, a new node is made by Instance.InsertValuesDefaultValues() with
    /// no arguments. No comments parameter exists here, so the node built this way carries no
    /// caller comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeInsertDefaultValuesBody MergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues = null) => CreateMergeInsertDefaultValuesBody(defaultValues ?? Instance.InsertValuesDefaultValues());

    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertDefaultValuesBody CreateMergeInsertDefaultValuesBody(SqlInsertValuesDefaultValues defaultValues) => new (defaultValues);

    /// <summary>
    /// The body is required, so it comes first in the public signature, but in the node it sits
    /// after the optional column list and override clause and before the optional where clause.
    /// Only the Insert keyword receives the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeInsertSpecification MergeInsertSpecification(SqlMergeInsertBaseBody body, SqlInsertColumnList columns = null, SqlOverrideClause overrideClause = null, SqlWhereClause whereClause = null, Comments comments = null) => CreateMergeInsertSpecification(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments), Option.New(columns), Option.New(overrideClause), body, Option.New(whereClause));

    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertSpecification CreateMergeInsertSpecification(SqlKeyword insert, Option<SqlInsertColumnList> columns, Option<SqlOverrideClause> overrideClause, SqlMergeInsertBaseBody body, Option<SqlWhereClause> whereClause) => new (insert, columns, overrideClause, body, whereClause);

    /// <summary>
    /// A null values flag falls back to mergeInsertValuesBodyValuesDefaultValue. True adds a Values
    /// keyword; false stores Option&lt;SqlKeyword&gt;.Empty. The parentheses are always created,
    /// and a null arguments list becomes Sequence198Comma.Empty. For example,
    /// MergeInsertValuesBody(values: false) yields no keyword, Lpar, an empty sequence and Rpar.
    /// The same comments value goes to the keyword and to both punctuators.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeInsertValuesBody MergeInsertValuesBody(bool? values = null, Sequence198Comma arguments = null, Comments comments = null) => CreateMergeInsertValuesBody((values ?? mergeInsertValuesBodyValuesDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments) : Option<SqlKeyword>.Empty, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), arguments ?? Sequence198Comma.Empty, Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

    /// <summary>
    /// Values is an Option so the node can hold the parenthesised list with or without its leading
    /// keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlMergeInsertValuesBody CreateMergeInsertValuesBody(Option<SqlKeyword> values, SqlPunctuator lpar, Sequence198Comma arguments, SqlPunctuator rpar) => new (values, lpar, arguments, rpar);

    /// <summary>
    /// Tokens are laid out as Merge, optional Into, target, optional correlation name, Using,
    /// source, On, condition, then the match operations. A null into flag falls back to
    /// mergeStatementIntoDefaultValue, and a null mergeOperation becomes an empty Sequence. For
    /// example, MergeStatement(t, u, c, into: true) produces Merge, Into, t, Using, u, On, c and no
    /// operations.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeStatement MergeStatement(SqlMergeTarget target, SqlMergeUsing mergeUsing, SqlExpr searchCondition, bool? into = null, SqlAsCorrelationName asCorrelationName = null, Sequence<ISqlMergeMatchOperation> mergeOperation = null, Comments comments = null) => CreateMergeStatement(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Merge, comments), (into ?? mergeStatementIntoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, target, Option.New(asCorrelationName), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), mergeUsing, Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), searchCondition, mergeOperation ?? Sequence<ISqlMergeMatchOperation>.Empty);

    [ExcludeFromCodeCoverage]
    internal SqlMergeStatement CreateMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation) => new (merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation);

    /// <summary>
    /// One of two target forms: this one wraps a name, while MergeTargetQuery below wraps a
    /// subquery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeTargetName MergeTargetName(SqlName name) => CreateMergeTargetName(name);

    [ExcludeFromCodeCoverage]
    internal SqlMergeTargetName CreateMergeTargetName(SqlName name) => new (name);

    [ExcludeFromCodeCoverage]
    public SqlMergeTargetQuery MergeTargetQuery(SqlSubQuery targetQuery) => CreateMergeTargetQuery(targetQuery);

    [ExcludeFromCodeCoverage]
    internal SqlMergeTargetQuery CreateMergeTargetQuery(SqlSubQuery targetQuery) => new (targetQuery);

    /// <summary>
    /// The Update and Set keywords share the comments value. A null setClauseList becomes an empty
    /// Sequence198Comma, a comma-separated sequence of SqlExpr items, so each assignment is held as
    /// an expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeUpdateSpecification MergeUpdateSpecification(Sequence198Comma setClauseList = null, Comments comments = null) => CreateMergeUpdateSpecification(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), setClauseList ?? Sequence198Comma.Empty);

    [ExcludeFromCodeCoverage]
    internal SqlMergeUpdateSpecification CreateMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Sequence198Comma setClauseList) => new (update, @set, setClauseList);

    /// <summary>
    /// Wraps a table reference as the USING source without adding tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeUsingTableReference MergeUsingTableReference(SqlTableReference tableReference) => CreateMergeUsingTableReference(tableReference);

    [ExcludeFromCodeCoverage]
    internal SqlMergeUsingTableReference CreateMergeUsingTableReference(SqlTableReference tableReference) => new (tableReference);

    /// <summary>
    /// Tokens run When, optional not keyword, Matched, optional by-target/source part, optional And
    /// keyword, optional search condition, Then, and the specification. A null and flag falls back
    /// to mergeWhenMatchedClauseAndDefaultValue. The flag and searchCondition are set independently
    /// here; supplying one does not produce the other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlMergeWhenMatchedClause MergeWhenMatchedClause(SqlMergeQuerySpecification mergeQuerySpecification, SqlNotKeywordBase not = null, SqlByTargetSource byTargetSource = null, bool? and = null, SqlExpr searchCondition = null, Comments comments = null) => CreateMergeWhenMatchedClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments), Option.New(not), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Matched, comments), Option.New(byTargetSource), (and ?? mergeWhenMatchedClauseAndDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Option<SqlKeyword>.Empty, Option.New(searchCondition), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments), mergeQuerySpecification);

    /// <summary>
    /// Every optional part arrives as an Option, so the public overload alone decides which tokens
    /// are present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlMergeWhenMatchedClause CreateMergeWhenMatchedClause(SqlKeyword when, Option<SqlNotKeywordBase> not, SqlKeyword matched, Option<SqlByTargetSource> byTargetSource, Option<SqlKeyword> and, Option<SqlExpr> searchCondition, SqlKeyword then, SqlMergeQuerySpecification mergeQuerySpecification) => new (when, not, matched, byTargetSource, and, searchCondition, then, mergeQuerySpecification);

    /// <summary>
    /// The Output keyword is always created; a null columnList becomes an empty sequence. A null
    /// into flag falls back to outputClauseIntoDefaultValue, and tableVariable and columnNameList
    /// are wrapped with Option.New regardless of that flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlOutputClause OutputClause(Sequence198Comma columnList = null, bool? into = null, SqlExpr tableVariable = null, SqlColumnNameList columnNameList = null, Comments comments = null) => CreateOutputClause(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Output, comments), columnList ?? Sequence198Comma.Empty, (into ?? outputClauseIntoDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, Option.New(tableVariable), Option.New(columnNameList));

    [ExcludeFromCodeCoverage]
    internal SqlOutputClause CreateOutputClause(SqlKeyword output, Sequence198Comma columnList, Option<SqlKeyword> into, Option<SqlExpr> tableVariable, Option<SqlColumnNameList> columnNameList) => new (output, columnList, into, tableVariable, columnNameList);

    /// <summary>
    /// Places a Dot operator token, made with the given comments, between the two names in left,
    /// dot, right order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDotName DotName(SqlName left, SqlName right, Comments comments = null) => CreateDotName(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlDotName CreateDotName(SqlName left, SqlOperator dot, SqlName right) => new (left, dot, right);

    /// <summary>
    /// Wraps an identifier without adding any tokens, like the other single-argument name builders
    /// that follow.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlNameReplacement NameReplacement(SqlIdent name) => CreateNameReplacement(name);

    [ExcludeFromCodeCoverage]
    internal SqlNameReplacement CreateNameReplacement(SqlIdent name) => new (name);

    [ExcludeFromCodeCoverage]
    public SqlReferencedName ReferencedName(SqlName name) => CreateReferencedName(name);

    [ExcludeFromCodeCoverage]
    internal SqlReferencedName CreateReferencedName(SqlName name) => new (name);

    [ExcludeFromCodeCoverage]
    public SqlSimpleName SimpleName(SqlIdent name) => CreateSimpleName(name);

    [ExcludeFromCodeCoverage]
    internal SqlSimpleName CreateSimpleName(SqlIdent name) => new (name);

    /// <summary>
    /// Each binary expression builder from here on creates one operator token from
    /// Instance.Operator with the given comments and stores it between left and right; the internal
    /// Create method receives that token ready made.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlConcatenation Concatenation(SqlExpr left, SqlExpr right, Comments comments = null) => CreateConcatenation(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Concatenation, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlConcatenation CreateConcatenation(SqlExpr left, SqlOperator concatenation, SqlExpr right) => new (left, concatenation, right);

    /// <summary>
    /// Uses the Deference operator; the name is used as it stands in the Operator set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDeference Deference(SqlExpr left, SqlExpr right, Comments comments = null) => CreateDeference(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Deference, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlDeference CreateDeference(SqlExpr left, SqlOperator deference, SqlExpr right) => new (left, deference, right);

    [ExcludeFromCodeCoverage]
    public SqlDiv Div(SqlExpr left, SqlExpr right, Comments comments = null) => CreateDiv(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Divide, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlDiv CreateDiv(SqlExpr left, SqlOperator divide, SqlExpr right) => new (left, divide, right);

    [ExcludeFromCodeCoverage]
    public SqlLogicalAnd LogicalAnd(SqlExpr left, SqlExpr right, Comments comments = null) => CreateLogicalAnd(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.LogicalAnd, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlLogicalAnd CreateLogicalAnd(SqlExpr left, SqlOperator logicalAnd, SqlExpr right) => new (left, logicalAnd, right);

    [ExcludeFromCodeCoverage]
    public SqlLogicalOr LogicalOr(SqlExpr left, SqlExpr right, Comments comments = null) => CreateLogicalOr(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.LogicalOr, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlLogicalOr CreateLogicalOr(SqlExpr left, SqlOperator logicalOr, SqlExpr right) => new (left, logicalOr, right);

    /// <summary>
    /// Left shift is stored as the single DoubleLT operator token, not as two less-than tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLShift LShift(SqlExpr left, SqlExpr right, Comments comments = null) => CreateLShift(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.DoubleLT, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlLShift CreateLShift(SqlExpr left, SqlOperator doubleLT, SqlExpr right) => new (left, doubleLT, right);

    [ExcludeFromCodeCoverage]
    public SqlMinus Minus(SqlExpr left, SqlExpr right, Comments comments = null) => CreateMinus(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Minus, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlMinus CreateMinus(SqlExpr left, SqlOperator minus, SqlExpr right) => new (left, minus, right);

    [ExcludeFromCodeCoverage]
    public SqlMod Mod(SqlExpr left, SqlExpr right, Comments comments = null) => CreateMod(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Modulo, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlMod CreateMod(SqlExpr left, SqlOperator modulo, SqlExpr right) => new (left, modulo, right);

    [ExcludeFromCodeCoverage]
    public SqlMult Mult(SqlExpr left, SqlExpr right, Comments comments = null) => CreateMult(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Multiply, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlMult CreateMult(SqlExpr left, SqlOperator multiply, SqlExpr right) => new (left, multiply, right);

    [ExcludeFromCodeCoverage]
    public SqlPlus Plus(SqlExpr left, SqlExpr right, Comments comments = null) => CreatePlus(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Plus, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlPlus CreatePlus(SqlExpr left, SqlOperator plus, SqlExpr right) => new (left, plus, right);

    /// <summary>
    /// Right shift mirrors LShift with the DoubleGT operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlRShift RShift(SqlExpr left, SqlExpr right, Comments comments = null) => CreateRShift(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.DoubleGT, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlRShift CreateRShift(SqlExpr left, SqlOperator doubleGT, SqlExpr right) => new (left, doubleGT, right);

    /// <summary>
    /// And uses Operator.And, a different member from the Operator.LogicalAnd used by LogicalAnd
    /// above; the two builders produce different node types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlAnd And(SqlExpr left, SqlExpr right, Comments comments = null) => CreateAnd(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.And, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlAnd CreateAnd(SqlExpr left, SqlOperator and, SqlExpr right) => new (left, and, right);

    [ExcludeFromCodeCoverage]
    public SqlOr Or(SqlExpr left, SqlExpr right, Comments comments = null) => CreateOr(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Or, comments), right);

    [ExcludeFromCodeCoverage]
    internal SqlOr CreateOr(SqlExpr left, SqlOperator or, SqlExpr right) => new (left, or, right);

    /// <summary>
    /// Comparison builders add an optional quantifier alias, stored between the operator and the
    /// right operand: left, operator, alias, right.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDifferent Different(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateDifferent(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Different, comments), Option.New(alias), right);

    [ExcludeFromCodeCoverage]
    internal SqlDifferent CreateDifferent(SqlExpr left, SqlOperator different, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, different, alias, right);

    /// <summary>
    /// Equality uses the single Equal operator token; the optional alias slot works as in
    /// Different.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlEql Eql(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateEql(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), Option.New(alias), right);

    [ExcludeFromCodeCoverage]
    internal SqlEql CreateEql(SqlExpr left, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, equal, alias, right);

    [ExcludeFromCodeCoverage]
    public SqlGt Gt(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateGt(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.GreaterThan, comments), Option.New(alias), right);

    [ExcludeFromCodeCoverage]
    internal SqlGt CreateGt(SqlExpr left, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, greaterThan, alias, right);

    /// <summary>
    /// GtEq stores one GtEquals token, in contrast to LegacyGtEq below, which stores two separate
    /// tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlGtEq GtEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateGtEq(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.GtEquals, comments), Option.New(alias), right);

    [ExcludeFromCodeCoverage]
    internal SqlGtEq CreateGtEq(SqlExpr left, SqlOperator gtEquals, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, gtEquals, alias, right);

    /// <summary>
    /// Represents not-equal as two separate operator tokens, LessThan then GreaterThan, in place of
    /// the single Different token, and both receive the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLegacyDifferent LegacyDifferent(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateLegacyDifferent(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.LessThan, comments), Instance.Operator(Miberia.AnsiSql.AST.Operator.GreaterThan, comments), Option.New(alias), right);

    /// <summary>
    /// Takes the two operator tokens as separate arguments, so the node keeps each one in its own
    /// slot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLegacyDifferent CreateLegacyDifferent(SqlExpr left, SqlOperator lessThan, SqlOperator greaterThan, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, lessThan, greaterThan, alias, right);

    /// <summary>
    /// Built from GreaterThan followed by Equal as two tokens, so the node holds left, GreaterThan,
    /// Equal, alias, right.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLegacyGtEq LegacyGtEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateLegacyGtEq(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.GreaterThan, comments), Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), Option.New(alias), right);

    [ExcludeFromCodeCoverage]
    internal SqlLegacyGtEq CreateLegacyGtEq(SqlExpr left, SqlOperator greaterThan, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, greaterThan, equal, alias, right);

    /// <summary>
    /// Built from LessThan followed by Equal as two tokens; for left a and right b with no alias,
    /// the node holds a, LessThan, Equal, an Option made from null, and b.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlLegacyLtEq LegacyLtEq(SqlExpr left, SqlExpr right, SqlQuantifierAlias alias = null, Comments comments = null) => CreateLegacyLtEq(left, Instance.Operator(Miberia.AnsiSql.AST.Operator.LessThan, comments), Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), Option.New(alias), right);

    /// <summary>
    /// Keeps the two operator tokens in separate slots, followed by the optional alias and the
    /// right operand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLegacyLtEq CreateLegacyLtEq(SqlExpr left, SqlOperator lessThan, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right) => new (left, lessThan, equal, alias, right);
  }
}
