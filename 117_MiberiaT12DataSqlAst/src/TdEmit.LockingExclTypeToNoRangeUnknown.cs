/*
 * Factory methods that assemble syntax-tree nodes for the T12Data SQL dialect: locking types,
 * error logging, macro arguments, MERGE statements, moving functions, multi-column partitioning,
 * XML namespaces, and the NO CASE / NO RANGE forms. Each public builder creates the fixed tokens a
 * construct needs. Dialect keywords and operators come from Instance, while ANSI keywords and
 * punctuators come from SqlEmit.Instance, and the caller's comments value goes to every one of
 * these token calls. Before construction, optional pieces are normalised: nullable bool flags fall
 * back to per-construct default fields and become a token or Option.Empty, optional nodes are
 * wrapped with Option.New, and a null sequence becomes the empty sequence. The internal Create*
 * companion then passes the parts to the node constructor in the node's own layout order, which
 * can differ from the public parameter order.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
  public partial class TdEmit : Zenletia.Common.AST.Emit
  {

    /// <summary>
    /// Only wraps a keyword token the caller has already built. Unlike the public builders it
    /// creates no tokens and takes no comments, so the caller decides how the excl keyword was
    /// produced and what comments it carries.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLockingExclType CreateLockingExclType(TdKeyword excl)
    {
      return new TdLockingExclType(
        excl);
    }

    /// <summary>
    /// Single-keyword construct. The Share keyword comes from Instance, the dialect emitter, so the
    /// stored token is a TdKeyword rather than an ANSI SqlKeyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLockingShareType LockingShareType(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var share = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Share, comments);
      return CreateLockingShareType(share);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLockingShareType CreateLockingShareType(TdKeyword share)
    {
      return new TdLockingShareType(
        share);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLockingLoadCommittedType LockingLoadCommittedType(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      // The two words come from different keyword sets. LOAD is a dialect keyword from Instance
      // and COMMITTED is an ANSI keyword from SqlEmit.Instance. The node therefore holds one
      // TdKeyword and one SqlKeyword, matching the signature of CreateLockingLoadCommittedType.
      var load = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Load, comments);
      var committed = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Committed, comments);
      return CreateLockingLoadCommittedType(load, committed);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLockingLoadCommittedType CreateLockingLoadCommittedType(TdKeyword load, SqlKeyword committed)
    {
      return new TdLockingLoadCommittedType(
        load,
        committed);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLockKeyword LockKeyword(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      // The trailing underscore is needed because lock is a reserved C# word. The same pattern
      // appears below for namespace_, using_ and case_.
      var lock_ = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Lock, comments);
      return CreateLockKeyword(lock_);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLockKeyword CreateLockKeyword(TdKeyword lock_)
    {
      return new TdLockKeyword(
        lock_);
    }

    /// <summary>
    /// Same shape as LockKeyword, but built from the dialect Locking keyword. Both yield
    /// single-token nodes that differ only in node type and keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLockingKeyword LockingKeyword(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var locking = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Locking, comments);
      return CreateLockingKeyword(locking);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLockingKeyword CreateLockingKeyword(TdKeyword locking)
    {
      return new TdLockingKeyword(
        locking);
    }

    /// <summary>
    /// Builds LOGGING [ALL] ERRORS [with-clause]. LOGGING and ERRORS are always emitted, ALL
    /// depends on the nullable flag, and the optional with-clause is a node the caller builds
    /// separately, typically through LoggingWith.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLoggingErrors LoggingErrors(
      bool? all = default(bool?),
      TdLoggingWith withNode = null,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var logging = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Logging, comments);
      // An explicit flag wins over the default field. all: false yields Option.Empty whatever
      // loggingErrorsAllDefaultValue holds, and all: true always adds the ANSI ALL token. Only a
      // null flag consults the field. The cast to Option<SqlKeyword> lets both branches of the
      // conditional share one type.
      var all_3 = (all ?? loggingErrorsAllDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty;
      var errors = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Errors, comments);
      // withNode defaults to null. It is wrapped with Option.New so the node stores an
      // Option<TdLoggingWith> rather than a bare reference.
      var with = Option.New(withNode);
      return CreateLoggingErrors(logging, all_3, errors, with);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLoggingErrors CreateLoggingErrors(
      TdKeyword logging,
      Option<SqlKeyword> all,
      TdKeyword errors,
      Option<TdLoggingWith> with)
    {
      return new TdLoggingErrors(
        logging,
        all,
        errors,
        with);
    }

    /// <summary>
    /// The limit is required and is a Choice between a no-limit node and a limit-of-error node.
    /// NoLimit below builds the first alternative from NO and LIMIT. Only the ANSI WITH keyword is
    /// created here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdLoggingWith LoggingWith(
      Choice<TdNoLimit, TdLimitOfError> limit,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var with = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.With, comments);
      return CreateLoggingWith(with, limit);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLoggingWith CreateLoggingWith(SqlKeyword with, Choice<TdNoLimit, TdLimitOfError> limit)
    {
      return new TdLoggingWith(
        with,
        limit);
    }

    /// <summary>
    /// Builds one macro argument: a column name, an optional opening parenthesis, the column type,
    /// a sequence of attributes and an optional closing parenthesis. The two parenthesis flags are
    /// resolved independently, so one can be present without the other.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMacroArgument MacroArgument(
      SqlName columnName,
      SqlDataType columnType,
      bool? lpar = default(bool?),
      Zenletia.Common.AST.Sequence<TdMacroArgumentAttributes> argumentAttributes = default(Zenletia.Common.AST.Sequence<TdMacroArgumentAttributes>),
      bool? rpar = default(bool?),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      // lpar: null falls back to macroArgumentLparDefaultValue. true or false overrides it, giving
      // either an ANSI Lpar punctuator or Option.Empty.
      var lpar_3 = (lpar ?? macroArgumentLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty;
      // A null attribute sequence becomes the empty sequence, so the node never receives null for
      // argumentAttributes.
      var argumentAttributes_4 = argumentAttributes ?? Sequence<TdMacroArgumentAttributes>.Empty;
      var rpar_5 = (rpar ?? macroArgumentRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty;
      // The order here is the node's layout, not the parameter order. columnName comes first, then
      // lpar, then columnType, then the attributes and rpar, which puts the opening parenthesis
      // between the name and the type.
      return CreateMacroArgument(columnName, lpar_3, columnType, argumentAttributes_4, rpar_5);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMacroArgument CreateMacroArgument(
      SqlName columnName,
      Option<SqlPunctuator> lpar,
      SqlDataType columnType,
      Sequence<TdMacroArgumentAttributes> argumentAttributes,
      Option<SqlPunctuator> rpar)
    {
      return new TdMacroArgument(
        columnName,
        lpar,
        columnType,
        argumentAttributes,
        rpar);
    }

    /// <summary>
    /// Builds one entry of a macro argument's attribute list. Each entry can carry its own optional
    /// comma, controlled by the flag and macroArgumentAttributesCommaDefaultValue.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMacroArgumentAttributes MacroArgumentAttributes(
      ISqlColumnDefinitionOption attribute,
      bool? comma = default(bool?),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var comma_3 = (comma ?? macroArgumentAttributesCommaDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty;
      // The comma is passed before the attribute, so in the node's layout the separator precedes
      // the column-definition option it belongs to.
      return CreateMacroArgumentAttributes(comma_3, attribute);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMacroArgumentAttributes CreateMacroArgumentAttributes(Option<SqlPunctuator> comma, ISqlColumnDefinitionOption attribute)
    {
      return new TdMacroArgumentAttributes(
        comma,
        attribute);
    }

    /// <summary>
    /// Both parentheses are always created, even when the sequence is null and replaced by the
    /// empty sequence. A call with no arguments therefore yields an empty parenthesised list. No
    /// comma tokens are built here; the sequence's second type argument, SqlComma, is where
    /// separators are typed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMacroColumns MacroColumns(
      Zenletia.Common.AST.Sequence<TdMacroArgument, SqlComma> columnSequence = default(Zenletia.Common.AST.Sequence<TdMacroArgument, SqlComma>),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var lpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
      var columnSequence_3 = columnSequence ?? Sequence<TdMacroArgument, SqlComma>.Empty;
      var rpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
      return CreateMacroColumns(lpar, columnSequence_3, rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMacroColumns CreateMacroColumns(SqlPunctuator lpar, Sequence<TdMacroArgument, SqlComma> columnSequence, SqlPunctuator rpar)
    {
      return new TdMacroColumns(
        lpar,
        columnSequence,
        rpar);
    }

    /// <summary>
    /// Builds left [NOT] MEETS right. The MEETS operator is a dialect operator from
    /// Instance.Operator, and the optional not node is supplied by the caller rather than created
    /// here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMeetsExpression MeetsExpression(
      SqlExpr left,
      SqlExpr right,
      SqlNotKeywordBase not = default(SqlNotKeywordBase),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var not_3 = Option.New(not);
      var meets = Instance.Operator( Miberia.T12Data.Sql.Ast.Operator.Meets, comments);
      // The optional not is placed between left and the operator, matching the order of the
      // constructor arguments.
      return CreateMeetsExpression(left, not_3, meets, right);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMeetsExpression CreateMeetsExpression(SqlExpr left, Option<SqlNotKeywordBase> not, TdOperator meets, SqlExpr right)
    {
      return new TdMeetsExpression(
        left,
        not,
        meets,
        right);
    }

    /// <summary>
    /// Builds the INSERT branch of a MERGE. Only the insert keyword is required. The column list is
    /// optional, and a missing values body is replaced by a default one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMergeInsertStatement MergeInsertStatement(
      InsInsertKeyword keyword,
      SqlInsertColumnList columns = default(SqlInsertColumnList),
      SqlMergeInsertValuesBody body = default(SqlMergeInsertValuesBody),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      // The caller's InsInsertKeyword is converted through Instance.InsInsertKeyword together with
      // the comments. The node therefore stores the TdInsInsertKeyword result, not the value that
      // was passed in.
      var keyword_3 = Instance.InsInsertKeyword(keyword, comments);
      var columns_3 = Option.New(columns);
      // When body is null, SqlEmit.Instance.MergeInsertValuesBody() is called with no arguments,
      // so the default body does not receive this call's comments.
      var body_4 = body ?? SqlEmit.Instance.MergeInsertValuesBody();
      return CreateMergeInsertStatement(keyword_3, columns_3, body_4);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMergeInsertStatement CreateMergeInsertStatement(TdInsInsertKeyword keyword, Option<SqlInsertColumnList> columns, SqlMergeInsertValuesBody body)
    {
      return new TdMergeInsertStatement(
        keyword,
        columns,
        body);
    }

    /// <summary>
    /// Builds a full MERGE statement. target, mergeUsing and searchCondition are required. The
    /// keywords MERGE, USING and ON are always created. WITH ISOLATED LOADING, INTO, the
    /// correlation name, the match operations and the error-logging clause are all optional.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMergeStatement MergeStatement(
      SqlMergeTarget target,
      SqlMergeUsing mergeUsing,
      SqlExpr searchCondition,
      TdWithIsolatedLoading withIsolatedLoading = default(TdWithIsolatedLoading),
      bool? into = default(bool?),
      SqlAsCorrelationName asCorrelationName = default(SqlAsCorrelationName),
      Zenletia.Common.AST.Sequence<ISqlMergeMatchOperation> mergeOperation = default(Zenletia.Common.AST.Sequence<ISqlMergeMatchOperation>),
      TdLoggingErrors mergeLogging = default(TdLoggingErrors),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var merge = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Merge, comments);
      var withIsolatedLoading_3 = Option.New(withIsolatedLoading);
      // INTO follows the same flag rule as the other optional keywords: null consults
      // mergeStatementIntoDefaultValue, and an explicit value overrides it.
      var into_3 = (into ?? mergeStatementIntoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty;
      var target_3 = target;
      var asCorrelationName_3 = Option.New(asCorrelationName);
      var using_ = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Using, comments);
      var mergeUsing_3 = mergeUsing;
      var on = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.On, comments);
      var searchCondition_3 = searchCondition;
      // A null list of match operations becomes the empty sequence, so a MERGE with no WHEN
      // branches still gets a non-null sequence.
      var mergeOperation_3 = mergeOperation ?? Sequence<ISqlMergeMatchOperation>.Empty;
      var mergeLogging_3 = Option.New(mergeLogging);
      // The eleven parts are passed in statement order: MERGE, isolated loading, INTO, target,
      // alias, USING, source, ON, condition, operations, logging. The _3 locals for the required
      // parts are the caller's values passed through unchanged.
      return CreateMergeStatement(merge, withIsolatedLoading_3, into_3, target_3, asCorrelationName_3, using_, mergeUsing_3, on, searchCondition_3, mergeOperation_3, mergeLogging_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMergeStatement CreateMergeStatement(SqlKeyword merge, Option<TdWithIsolatedLoading> withIsolatedLoading, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword using_, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<TdLoggingErrors> mergeLogging)
    {
      return new TdMergeStatement(
        merge,
        withIsolatedLoading,
        into,
        target,
        asCorrelationName,
        using_,
        mergeUsing,
        on,
        searchCondition,
        mergeOperation,
        mergeLogging);
    }

    /// <summary>
    /// Builds the UPD SET branch of a MERGE. UPD is a dialect keyword and SET is an ANSI keyword,
    /// and a null set-clause list becomes the empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMergeUpdStatement MergeUpdStatement(
      Zenletia.Common.AST.Sequence<SqlExpr, SqlComma> setClauseList = default(Zenletia.Common.AST.Sequence<SqlExpr, SqlComma>),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var upd = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Upd, comments);
      var set = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Set, comments);
      var setClauseList_3 = setClauseList ?? Sequence<SqlExpr, SqlComma>.Empty;
      return CreateMergeUpdStatement(upd, set, setClauseList_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMergeUpdStatement CreateMergeUpdStatement(TdKeyword upd, SqlKeyword set, Sequence<SqlExpr, SqlComma> setClauseList)
    {
      return new TdMergeUpdStatement(
        upd,
        set,
        setClauseList);
    }

    /// <summary>
    /// Builds [VALUES] expression [alias] [column names]. Only expression is required. The VALUES
    /// keyword is resolved from the flag and mergeUsingValuesExpressionValuesDefaultValue, while
    /// asName and columNames are wrapped with Option.New.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMergeUsingValuesExpression MergeUsingValuesExpression(
      SqlExpr expression,
      bool? values = default(bool?),
      SqlAsCorrelationName asName = default(SqlAsCorrelationName),
      SqlExpr columNames = default(SqlExpr),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var values_3 = (values ?? mergeUsingValuesExpressionValuesDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Values, comments) : Option<SqlKeyword>.Empty;
      var expression_3 = expression;
      var asName_3 = Option.New(asName);
      var columNames_3 = Option.New(columNames);
      return CreateMergeUsingValuesExpression(values_3, expression_3, asName_3, columNames_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMergeUsingValuesExpression CreateMergeUsingValuesExpression(Option<SqlKeyword> values, SqlExpr expression, Option<SqlAsCorrelationName> asName, Option<SqlExpr> columNames)
    {
      return new TdMergeUsingValuesExpression(
        values,
        expression,
        asName,
        columNames);
    }

    /// <summary>
    /// Binary modulo node. The operator token is the dialect Mod operator from Instance.Operator,
    /// and both operands are stored as given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMod Mod(
      SqlExpr left,
      SqlExpr right,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var mod = Instance.Operator( Miberia.T12Data.Sql.Ast.Operator.Mod, comments);
      return CreateMod(left, mod, right);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMod CreateMod(SqlExpr left, TdOperator mod, SqlExpr right)
    {
      return new TdMod(
        left,
        mod,
        right);
    }

    /// <summary>
    /// Builds name(value, width, sort). The parentheses and both commas are always created, so the
    /// second comma is present even when sort is null and replaced by the empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMovingFunction MovingFunction(
      SqlSimpleName name,
      SqlExpr value,
      SqlExpr width,
      Zenletia.Common.AST.Sequence<SqlOrderDirection, SqlComma> sort = default(Zenletia.Common.AST.Sequence<SqlOrderDirection, SqlComma>),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var name_3 = name;
      var lpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
      var value_3 = value;
      var comma1 = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Comma, comments);
      var width_3 = width;
      var comma2 = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Comma, comments);
      var sort_3 = sort ?? Sequence<SqlOrderDirection, SqlComma>.Empty;
      var rpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
      // The argument order mirrors the text: name, lpar, value, comma1, width, comma2, sort, rpar.
      // Swapping comma1 and comma2 would not change the output, but any other reordering would
      // misplace tokens.
      return CreateMovingFunction(name_3, lpar, value_3, comma1, width_3, comma2, sort_3, rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMovingFunction CreateMovingFunction(
      SqlSimpleName name,
      SqlPunctuator lpar,
      SqlExpr value,
      SqlPunctuator comma1,
      SqlExpr width,
      SqlPunctuator comma2,
      Sequence<SqlOrderDirection, SqlComma> sort,
      SqlPunctuator rpar)
    {
      return new TdMovingFunction(
        name,
        lpar,
        value,
        comma1,
        width,
        comma2,
        sort,
        rpar);
    }

    /// <summary>
    /// Builds a parenthesised column-name list. Both parentheses are always created, and a null
    /// list becomes the empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMultipleColumns MultipleColumns(
      Zenletia.Common.AST.Sequence<SqlName, SqlComma> columnNames = default(Zenletia.Common.AST.Sequence<SqlName, SqlComma>),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var lpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Lpar, comments);
      var columnNames_3 = columnNames ?? Sequence<SqlName, SqlComma>.Empty;
      var rpar = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Rpar, comments);
      return CreateMultipleColumns(lpar, columnNames_3, rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMultipleColumns CreateMultipleColumns(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
    {
      return new TdMultipleColumns(
        lpar,
        columnNames,
        rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdMultipleColumnsPartitioning MultipleColumnsPartitioning(
      TdMultipleColumns multipleColumns = default(TdMultipleColumns))
    {
      // There is no comments parameter here. The default inner list is built by MultipleColumns()
      // with default comments, which in this file gives two parentheses around an empty sequence.
      var multipleColumns_3 = multipleColumns ?? Instance.MultipleColumns();
      return CreateMultipleColumnsPartitioning(multipleColumns_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdMultipleColumnsPartitioning CreateMultipleColumnsPartitioning(TdMultipleColumns multipleColumns)
    {
      return new TdMultipleColumnsPartitioning(
        multipleColumns);
    }

    /// <summary>
    /// Builds a question mark followed by a name expression. The punctuator is the ANSI
    /// QuestionMark, and name is passed through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNamedParameter NamedParameter(
      SqlExpr name,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var questionMark = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.QuestionMark, comments);
      var name_3 = name;
      return CreateNamedParameter(questionMark, name_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNamedParameter CreateNamedParameter(SqlPunctuator questionMark, SqlExpr name)
    {
      return new TdNamedParameter(
        questionMark,
        name);
    }

    /// <summary>
    /// Builds the dialect NAMESPACE keyword followed by the caller's URL expression. NoNamespace
    /// below reuses the same dialect keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNamespaceXML NamespaceXML(
      SqlExpr xmlUrl,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var namespace_ = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Namespace, comments);
      var xmlUrl_3 = xmlUrl;
      return CreateNamespaceXML(namespace_, xmlUrl_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNamespaceXML CreateNamespaceXML(TdKeyword namespace_, SqlExpr xmlUrl)
    {
      return new TdNamespaceXML(
        namespace_,
        xmlUrl);
    }

    /// <summary>
    /// Builds NO CASE with an optional trailing OR UNKNOWN part. Both keywords come from the ANSI
    /// set, and the tail is a caller-built node wrapped with Option.New.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoCase NoCase(
      TdOrUnknownCommaUnknown orUnknown = default(TdOrUnknownCommaUnknown),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var no = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.No, comments);
      var case_3 = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Case, comments);
      var orUnknown_3 = Option.New(orUnknown);
      return CreateNoCase(no, case_3, orUnknown_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoCase CreateNoCase(SqlKeyword no, SqlKeyword case_, Option<TdOrUnknownCommaUnknown> orUnknown)
    {
      return new TdNoCase(
        no,
        case_,
        orUnknown);
    }

    /// <summary>
    /// Builds a comma followed by either a NO CASE node or a bare keyword, as carried by the
    /// Choice. The comma is always created, so this node is meant to follow an earlier item.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoCaseUnknown NoCaseUnknown(
      Choice<TdNoCase, SqlKeyword> noCaseOrUnknow,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var comma = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Comma, comments);
      return CreateNoCaseUnknown(comma, noCaseOrUnknow);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoCaseUnknown CreateNoCaseUnknown(SqlPunctuator comma, Choice<TdNoCase, SqlKeyword> noCaseOrUnknow)
    {
      return new TdNoCaseUnknown(
        comma,
        noCaseOrUnknow);
    }

    /// <summary>
    /// Builds NO LIMIT from two ANSI keywords. The result can serve as the first alternative of the
    /// limit Choice that LoggingWith takes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoLimit NoLimit(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var no = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.No, comments);
      var limit = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Limit, comments);
      return CreateNoLimit(no, limit);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoLimit CreateNoLimit(SqlKeyword no, SqlKeyword limit)
    {
      return new TdNoLimit(
        no,
        limit);
    }

    /// <summary>
    /// Mixes keyword sets: NO is an ANSI keyword and NAMESPACE is a dialect keyword. This matches
    /// the SqlKeyword and TdKeyword parameters of CreateNoNamespace.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoNamespace NoNamespace(
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var no = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.No, comments);
      var namespace_ = Instance.Keyword( Miberia.T12Data.Sql.Ast.Keyword.Namespace, comments);
      return CreateNoNamespace(no, namespace_);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoNamespace CreateNoNamespace(SqlKeyword no, TdKeyword namespace_)
    {
      return new TdNoNamespace(
        no,
        namespace_);
    }

    /// <summary>
    /// Same shape as NoCase, with RANGE in place of CASE. Both keywords are ANSI, and the optional
    /// OR UNKNOWN tail is wrapped with Option.New.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoRange NoRange(
      TdOrUnknownCommaUnknown orUnknown = default(TdOrUnknownCommaUnknown),
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var no = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.No, comments);
      var range = SqlEmit.Instance.Keyword( Miberia.AnsiSql.AST.Keyword.Range, comments);
      var orUnknown_3 = Option.New(orUnknown);
      return CreateNoRange(no, range, orUnknown_3);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoRange CreateNoRange(SqlKeyword no, SqlKeyword range, Option<TdOrUnknownCommaUnknown> orUnknown)
    {
      return new TdNoRange(
        no,
        range,
        orUnknown);
    }

    /// <summary>
    /// Same shape as NoCaseUnknown. An always-present comma is followed by either a NO RANGE node
    /// or a bare keyword, and the comma is placed first in the constructor call.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdNoRangeUnknown NoRangeUnknown(
      Choice<TdNoRange, SqlKeyword> noRangeOrUnknow,
      Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
    {
      var comma = SqlEmit.Instance.Punctuator( Miberia.AnsiSql.AST.Punctuator.Comma, comments);
      return CreateNoRangeUnknown(comma, noRangeOrUnknow);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdNoRangeUnknown CreateNoRangeUnknown(SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow)
    {
      return new TdNoRangeUnknown(
        comma,
        noRangeOrUnknow);
    }
  }
}
