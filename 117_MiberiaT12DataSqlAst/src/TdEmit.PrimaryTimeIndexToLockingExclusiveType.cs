/*
 * Builds syntax-tree nodes for a SQL dialect, covering primary time index clauses, IN and LIKE
 * predicates, LIMIT OF, WITH LOAD IDENTITY, and LOCKING modifiers with their config, preposition
 * and lock-type parts. Each node usually has a pair of methods. A public method takes plain
 * arguments, makes the fixed keyword and punctuator tokens, and turns each nullable bool into a
 * token or an empty Option. It then hands everything to an internal Create method that only calls
 * the node constructor. ANSI tokens come from SqlEmit.Instance, while keywords from
 * Miberia.T12Data.Sql.Ast.Keyword come from Instance. The same Comments value is attached to every
 * token made in one call.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : Emit
{
  #region TdPrimaryTimeIndex
  /// <summary>
  /// Takes every part already built, including the optional name and the comma-separated option
  /// list, and passes them to the constructor in source order (PRIMARY TIME INDEX, name,
  /// parentheses around the options); nothing is defaulted here.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdPrimaryTimeIndex
  CreatePrimaryTimeIndex(
    SqlKeyword primary
    , SqlKeyword time
    , SqlKeyword index
    , Option<SqlName> name
    , SqlPunctuator lpar
    , Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options
    , SqlPunctuator rpar
    )
  => new TdPrimaryTimeIndex(primary, time, index, name, lpar, options, rpar )
  ;
  #endregion
  #region TdTimeBucketPrimaryTimeIndex
  /// <summary>
  /// Makes the HOURS keyword with the given comments. If precision is null, it uses an
  /// argument-less SqlEmit.Instance.DataTypeSize() in its place. Comments go only on the keyword,
  /// never on the precision node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdTimeBucketPrimaryTimeIndex
  TimeBucketPrimaryTimeIndex(
    SqlDataTypeSize? precision = null,
    Comments comments = default
    )
  => CreateTimeBucketPrimaryTimeIndex(
    hours: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Hours
      ,comments)
    , precision: (
      precision ??
      SqlEmit.Instance.DataTypeSize()
      )
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdTimeBucketPrimaryTimeIndex
  CreateTimeBucketPrimaryTimeIndex(
    TdKeyword hours
    , SqlDataTypeSize precision
    )
  => new TdTimeBucketPrimaryTimeIndex(hours, precision )
  ;
  #endregion
  #region TdTimeCodePrimaryTimeIndex
  /// <summary>
  /// Same shape as the time-bucket variant, but the keyword is the ANSI TIMESTAMP from
  /// SqlEmit.Instance, and a null timePrecision falls back to an argument-less DataTypeSize().
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdTimeCodePrimaryTimeIndex
  TimeCodePrimaryTimeIndex(
    SqlDataTypeSize? timePrecision = null,
    Comments comments = default
    )
  => CreateTimeCodePrimaryTimeIndex(
    timestamp: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Timestamp
      ,comments)
    , timePrecision: (
      timePrecision ??
      SqlEmit.Instance.DataTypeSize()
      )
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdTimeCodePrimaryTimeIndex
  CreateTimeCodePrimaryTimeIndex(
    SqlKeyword timestamp
    , SqlDataTypeSize timePrecision
    )
  => new TdTimeCodePrimaryTimeIndex(timestamp, timePrecision )
  ;
  #endregion
  #region TdTimeSeriesPrimaryTimeIndex
  /// <summary>
  /// The keyword enum value is turned into a node by Instance.CurrentSequencedKeyword. Each
  /// parenthesis is decided separately: an explicit lpar or rpar wins, and null falls back to its
  /// own DefaultValue field, so the two are not forced to match. A null seqMaximum is still passed
  /// through Option.New.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdTimeSeriesPrimaryTimeIndex
  TimeSeriesPrimaryTimeIndex(
    CurrentSequencedKeyword keyword,
    bool? lpar = null,
    SqlSignedNumericLiteral seqMaximum = null,
    bool? rpar = null,
    Comments comments = default 
    )
  => CreateTimeSeriesPrimaryTimeIndex(
    keyword: Instance.CurrentSequencedKeyword(
      keyword
      , comments)
    , lpar: (
      (lpar ?? timeSeriesPrimaryTimeIndexLparDefaultValue)  ?
      SqlEmit.Instance.Punctuator(
          Punctuator.Lpar
          ,comments) :
      Option<SqlPunctuator>.Empty
      )
    , seqMaximum: Option.New(seqMaximum)
    , rpar: (
      (rpar ?? timeSeriesPrimaryTimeIndexRparDefaultValue)  ?
      SqlEmit.Instance.Punctuator(
          Punctuator.Rpar
          ,comments) :
      Option<SqlPunctuator>.Empty
      )
    )
  ;
  /// <summary>
  /// The constructor receives the arguments in declaration order (keyword, lpar, seqMaximum, rpar),
  /// which is the order the pieces appear in the clause.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdTimeSeriesPrimaryTimeIndex
  CreateTimeSeriesPrimaryTimeIndex(
    TdCurrentSequencedKeyword keyword
    , Option<SqlPunctuator> lpar
    , Option<SqlSignedNumericLiteral> seqMaximum
    , Option<SqlPunctuator> rpar
    )
  => new TdTimeSeriesPrimaryTimeIndex(keyword, lpar, seqMaximum, rpar )
  ;
  #endregion
  #region TdTimeZeroDatePrimaryTimeIndex
  /// <summary>
  /// A plain pass-through: the date literal is the node's only child, and no comments or tokens are
  /// added.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdTimeZeroDatePrimaryTimeIndex
  TimeZeroDatePrimaryTimeIndex(
    SqlDateLiteral dateLiteral
    )
  => CreateTimeZeroDatePrimaryTimeIndex(
    dateLiteral: dateLiteral
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdTimeZeroDatePrimaryTimeIndex
  CreateTimeZeroDatePrimaryTimeIndex(
    SqlDateLiteral dateLiteral
    )
  => new TdTimeZeroDatePrimaryTimeIndex(dateLiteral )
  ;
  #endregion
  #region TdInPredicate
  [ExcludeFromCodeCoverage]
  public TdInPredicate
  InPredicate(
    SqlExpr rowValuePredicand
    , SqlExpr inPredicateValue
    , bool? @is = default
    , SqlNotKeywordBase not = null
    , SqlQuantifierAlias quantifierAlias = null
    , Comments comments = default
    )
  => CreateInPredicate(
    rowValuePredicand: rowValuePredicand
    , @is: (
      (@is ?? inPredicateIsDefaultValue)  ?
      SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments) :
      Option<SqlKeyword>.Empty
      )
    , not: Zenletia.Common.AST.Option.New(not)
    , @in: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments)
    , quantifierAlias: Zenletia.Common.AST.Option.New(quantifierAlias)
    , inPredicateValue: inPredicateValue
        )
  ;
  /// <summary>
  /// Constructor argument order matches the written predicate: operand, optional IS, optional NOT,
  /// IN, optional quantifier, then the value.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdInPredicate
  CreateInPredicate(
    SqlExpr rowValuePredicand
    , Option<SqlKeyword> @is
    , Option<SqlNotKeywordBase> not
    , SqlKeyword @in
    , Option<SqlQuantifierAlias> quantifierAlias
    , SqlExpr inPredicateValue
    )
  => new TdInPredicate(rowValuePredicand, @is, not, @in, quantifierAlias, inPredicateValue )
  ;
  #endregion
  #region TdInRange
  /// <summary>
  /// Builds "previousExpr [IS] [NOT] IN ( rangeStart TO rangeEnd )". IS and NOT are toggled
  /// separately through their nullable flags and DefaultValue fields. IN, both parentheses and TO
  /// are always made. For example, InRange(x, 1, 5, not: true) with inRangeIsDefaultValue false
  /// gives the tokens NOT IN ( TO ) around x, 1 and 5, each carrying the same comments.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdInRange
  InRange(
    SqlExpr previousExpr
    , SqlExpr rangeStart
    , SqlExpr rangeEnd
    , bool? @is = default
    , bool? not = default
    , Comments comments = default
    )
  => CreateInRange(
    previousExpr: previousExpr
    , @is: (
      (@is ?? inRangeIsDefaultValue)  ?
      SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments) :
      Option<SqlKeyword>.Empty
      )
    , not: (
      (not ?? inRangeNotDefaultValue)  ?
      SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) :
      Option<SqlKeyword>.Empty
      )
    , @in: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments)
    , lpar: SqlEmit.Instance.Punctuator(
        Punctuator.Lpar
        ,comments)
    , rangeStart: rangeStart
    , to: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments)
    , rangeEnd: rangeEnd
    , rpar: SqlEmit.Instance.Punctuator(
        Punctuator.Rpar
        ,comments)
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdInRange
  CreateInRange(
    SqlExpr previousExpr
    , Option<SqlKeyword> @is
    , Option<SqlKeyword> not
    , SqlKeyword @in
    , SqlPunctuator lpar
    , SqlExpr rangeStart
    , SqlKeyword to
    , SqlExpr rangeEnd
    , SqlPunctuator rpar
    )
  => new TdInRange(previousExpr, @is, not, @in, lpar, rangeStart, to, rangeEnd, rpar )
  ;
  #endregion
  #region TdInsStartKeyword
  /// <summary>
  /// Only one token is made: the INS keyword from Instance, carrying the given comments.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdInsStartKeyword
  InsStartKeyword(
    Comments comments = default
    )
  => CreateInsStartKeyword(
    ins: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Ins
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdInsStartKeyword
  CreateInsStartKeyword(
    TdKeyword ins
    )
  => new TdInsStartKeyword(ins )
  ;
  #endregion
  #region TdIntoOrAutoCompress
  /// <summary>
  /// The caller picks one branch of the Choice, either an ANSI INTO node or an AUTO COMPRESS node,
  /// and it is stored unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdIntoOrAutoCompress
  IntoOrAutoCompress(
    Choice<SqlInto, TdAutoCompress> nodeValue
    )
  => CreateIntoOrAutoCompress(
    nodeValue: nodeValue
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdIntoOrAutoCompress
  CreateIntoOrAutoCompress(
    Choice<SqlInto, TdAutoCompress> nodeValue
    )
  => new TdIntoOrAutoCompress(nodeValue )
  ;
  #endregion
  #region TdInXmlOption
  /// <summary>
  /// Builds the two-keyword option IN XML, with both ANSI keywords from SqlEmit.Instance and the
  /// same comments on each.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdInXmlOption
  InXmlOption(
    Comments comments = default
    )
  => CreateInXmlOption(
    @in: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments)
    , xml: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Xml, comments)
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdInXmlOption
  CreateInXmlOption(
    SqlKeyword @in
    , SqlKeyword xml
    )
  => new TdInXmlOption(@in, xml )
  ;
  #endregion
  #region TdLikeQuantified
  /// <summary>
  /// LIKE is made through Operator rather than Keyword, so the node stores it as a SqlOperator. The
  /// quantifier alias and right operand are required, while NOT and the ESCAPE specifier are
  /// optional nodes wrapped with Option.New.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLikeQuantified
  LikeQuantified(
    SqlExpr left
    , SqlQuantifierAlias alias
    , SqlExpr right
    , SqlNotKeywordBase not = null
    , SqlEscapeSpecifier escapeSpecifier = null
    , Comments comments = default
    )
  => CreateLikeQuantified(
    left: left
    , not: Zenletia.Common.AST.Option.New(not)
    , like: SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Like, comments)
    , alias: alias
    , right: right
    , escapeSpecifier: Zenletia.Common.AST.Option.New(escapeSpecifier)
        )
  ;
  /// <summary>
  /// Argument order is left, NOT, LIKE, alias, right, escape, which matches the text of the
  /// predicate.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdLikeQuantified
  CreateLikeQuantified(
    SqlExpr left
    , Option<SqlNotKeywordBase> not
    , SqlOperator like
    , SqlQuantifierAlias alias
    , SqlExpr right
    , Option<SqlEscapeSpecifier> escapeSpecifier
    )
  => new TdLikeQuantified(left, not, like, alias, right, escapeSpecifier )
  ;
  #endregion
  #region TdLimitOfError
  /// <summary>
  /// LIMIT and OF are always made. The optional offset-within clause is placed before the limit
  /// value in the argument list, and that is also the order the constructor receives.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLimitOfError
  LimitOfError(
    SqlExpr limitValue
    , SqlOffsetWithinLimitClause offsetWithin = null
    , Comments comments = default
    )
  => CreateLimitOfError(
    limit: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Limit
      ,comments)
    , of: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Of
      ,comments)
    , offsetWithin: Zenletia.Common.AST.Option.New(offsetWithin)
    , limitValue: limitValue
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLimitOfError
  CreateLimitOfError(
    SqlKeyword limit
    , SqlKeyword of
    , Option<SqlOffsetWithinLimitClause> offsetWithin
    , SqlExpr limitValue
    )
  => new TdLimitOfError(limit, of, offsetWithin, limitValue )
  ;
  #endregion
  #region TdLoading
  /// <summary>
  /// Builds WITH [NO] LOAD IDENTITY. LOAD comes from the Instance keyword set, while WITH, NO and
  /// IDENTITY are ANSI keywords. NO is present only when no, or loadingNoDefaultValue when no is
  /// null, is true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLoading
  Loading(
    bool? no = default,
    Comments comments = default
    )
  => CreateLoading(
    with: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.With
      ,comments)
    , no: (
      (no ?? loadingNoDefaultValue)  ?
      SqlEmit.Instance.Keyword(
          Miberia.AnsiSql.AST.Keyword.No
          ,comments) :
      Option<SqlKeyword>.Empty
      )
    , load: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Load
      , comments)
    , identity: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Identity
      ,comments)
    )
  ;
  /// <summary>
  /// LOAD is typed as TdKeyword, unlike the three SqlKeyword parts, because it comes from the other
  /// keyword table.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdLoading
  CreateLoading(
    SqlKeyword with
    , Option<SqlKeyword> no
    , TdKeyword load
    , SqlKeyword identity
    )
  => new TdLoading(with, no, load, identity )
  ;
  #endregion
  #region TdLocking
  /// <summary>
  /// The keyword, config and lock type must be built first, for example with LockingTableConfig and
  /// LockingReadType. The preposition (FOR or IN) is optional. The comma, MODE and NOWAIT are each
  /// a nullable flag that falls back to its own DefaultValue field. The comma is an ANSI
  /// punctuator, while MODE and NOWAIT come from Instance.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLocking
  Locking(
    TdLockOrLocking keyword,
    TdLockingConfig config,
    TdLockingType lockingType,
    TdLockingPreposition lockingPlace = null,
    bool? comma = default,
    bool? mode = default,
    bool? noWait = default,
    Comments comments = default
    )
  => CreateLocking(
    keyword: keyword,
    config: config,
    lockingPlace: Zenletia.Common.AST.Option.New(lockingPlace),
    lockingType: lockingType,
    comma: (
      (comma ?? lockingCommaDefaultValue)  ?
      SqlEmit.Instance.Punctuator(
          Punctuator.Comma
          ,comments) :
      Option<SqlPunctuator>.Empty
      ),
    mode: (
      (mode ?? lockingModeDefaultValue)  ?
      Instance.Keyword(
          global::Miberia.T12Data.Sql.Ast.Keyword.Mode
          , comments) :
      Option<TdKeyword>.Empty
      ),
    noWait: (
      (noWait ?? lockingNoWaitDefaultValue)  ?
      Instance.Keyword(
          global::Miberia.T12Data.Sql.Ast.Keyword.NoWait
          , comments) :
      Option<TdKeyword>.Empty
      )
    )
  ;
  /// <summary>
  /// In the constructor, lockingPlace comes before lockingType even though the public method lists
  /// lockingType first. The named arguments above keep the two from being swapped.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdLocking
  CreateLocking(
    TdLockOrLocking keyword,
    TdLockingConfig config,
    Option<TdLockingPreposition> lockingPlace,
    TdLockingType lockingType,
    Option<SqlPunctuator> comma,
    Option<TdKeyword> mode,
    Option<TdKeyword> noWait
    )
  => new TdLocking(keyword, config, lockingPlace, lockingType, comma, mode, noWait )
  ;
  #endregion
  #region TdLockingSimpleConfig
  /// <summary>
  /// Wraps a bare object name with no preceding keyword, unlike the table, view and database
  /// configs below.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingSimpleConfig
  LockingSimpleConfig(
    SqlName objectIdentifier
    )
  => CreateLockingSimpleConfig(
    objectIdentifier: objectIdentifier
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingSimpleConfig
  CreateLockingSimpleConfig(
    SqlName objectIdentifier
    )
  => new TdLockingSimpleConfig(objectIdentifier )
  ;
  #endregion
  #region TdLockingRowConfig
  /// <summary>
  /// The config is just the ANSI ROW keyword, with no identifier.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingRowConfig
  LockingRowConfig(
    Comments comments = default
    )
  => CreateLockingRowConfig(
    row: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Row
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingRowConfig
  CreateLockingRowConfig(
    SqlKeyword row
    )
  => new TdLockingRowConfig(row )
  ;
  #endregion
  #region TdLockingTableConfig
  /// <summary>
  /// Pairs the TABLE keyword, which carries the comments, with the caller's table name.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingTableConfig
  LockingTableConfig(
    SqlName tableIdentifier,
    Comments comments = default
    )
  => CreateLockingTableConfig(
    table: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Table
      ,comments),
    tableIdentifier: tableIdentifier
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingTableConfig
  CreateLockingTableConfig(
    SqlKeyword table
    , SqlName tableIdentifier
    )
  => new TdLockingTableConfig(table, tableIdentifier )
  ;
  #endregion
  #region TdLockingViewConfig
  /// <summary>
  /// Pairs the VIEW keyword, which carries the comments, with the caller's view name.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingViewConfig
  LockingViewConfig(
    SqlName viewIdentifier,
    Comments comments = default
    )
  => CreateLockingViewConfig(
    view: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.View
      ,comments),
    viewIdentifier: viewIdentifier
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingViewConfig
  CreateLockingViewConfig(
    SqlKeyword view
    , SqlName viewIdentifier
    )
  => new TdLockingViewConfig(view, viewIdentifier )
  ;
  #endregion
  #region TdLockingDbConfig
  /// <summary>
  /// Pairs the DATABASE keyword, which carries the comments, with the caller's database name.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingDbConfig
  LockingDbConfig(
    SqlName dbName,
    Comments comments = default
    )
  => CreateLockingDbConfig(
    database: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Database
      ,comments),
    dbName: dbName
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingDbConfig
  CreateLockingDbConfig(
    SqlKeyword database
    , SqlName dbName
    )
  => new TdLockingDbConfig(database, dbName )
  ;
  #endregion
  #region TdLockingForPreposition
  /// <summary>
  /// The preposition is the single ANSI keyword FOR. It fills the optional lockingPlace slot of
  /// Locking.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingForPreposition
  LockingForPreposition(
    Comments comments = default
    )
  => CreateLockingForPreposition(
    @for: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.For
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingForPreposition
  CreateLockingForPreposition(
    SqlKeyword @for
    )
  => new TdLockingForPreposition(@for )
  ;
  #endregion
  #region TdLockingInPreposition
  /// <summary>
  /// The preposition is the single ANSI keyword IN. It is the other value for Locking's
  /// lockingPlace.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingInPreposition
  LockingInPreposition(
    Comments comments = default
    )
  => CreateLockingInPreposition(
    @in: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.In
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingInPreposition
  CreateLockingInPreposition(
    SqlKeyword @in
    )
  => new TdLockingInPreposition(@in )
  ;
  #endregion
  #region TdLockingQuery
  /// <summary>
  /// A null locking list becomes Sequence&lt;TdLocking&gt;.Empty, so CreateLockingQuery never
  /// receives null from here. Each parenthesis follows its own flag or DefaultValue field, and
  /// query is wrapped as an option, so every part of this node may be absent.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingQuery
  LockingQuery(
    Sequence<TdLocking> locking = null ,
    bool? lpar = default,
    SqlStat query = null ,
    bool? rpar = default,
    Comments comments = default
    )
  => CreateLockingQuery(
    locking: (locking ?? Sequence<TdLocking>.Empty),
    lpar: (
      (lpar ?? lockingQueryLparDefaultValue)  ? 
      SqlEmit.Instance.Punctuator(
          Punctuator.Lpar
          ,comments) :
      Option<SqlPunctuator>.Empty
      )
    , query: Zenletia.Common.AST.Option.New(query)
    , rpar: (
      (rpar ?? lockingQueryRparDefaultValue)  ? 
      SqlEmit.Instance.Punctuator(
          Punctuator.Rpar
          ,comments) :
      Option<SqlPunctuator>.Empty
      )
    )
  ;
  /// <summary>
  /// Picks the constructor overload based on whether anything is present.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdLockingQuery
  CreateLockingQuery(
    Sequence<TdLocking> locking
    , Option<SqlPunctuator> lpar
    , Option<SqlStat> query
    , Option<SqlPunctuator> rpar
    )
  {
    // A default LocationInfo is passed by reference only when the node has no parts at all.
    LocationInfo location = default;
    // This holds only when the list is empty and lpar, query and rpar are all absent. For example,
    // LockingQuery() with both paren defaults false takes this branch, while a single Locking
    // entry or a query goes to the plain constructor.
    if (locking.IsEmpty && !lpar.HasValue && !query.HasValue && !rpar.HasValue)
      return new TdLockingQuery(locking, lpar, query, rpar, ref location);
    return new TdLockingQuery(locking, lpar, query, rpar );
  }
  #endregion
  #region TdLockingTransaction
  /// <summary>
  /// The statement is required and comes first in the public signature. A null locking list becomes
  /// Sequence&lt;TdLocking&gt;.Empty before the call.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingTransaction
  LockingTransaction(
    ISqlStatement stat,
    Sequence<TdLocking> locking = null
    )
  => CreateLockingTransaction(
    locking: (locking ?? Sequence<TdLocking>.Empty),
    stat: stat
        )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingTransaction
  CreateLockingTransaction(
    Sequence<TdLocking> locking
    , ISqlStatement stat
    )
  => new TdLockingTransaction(locking, stat )
  ;
  #endregion
  #region TdLockingAccessType
  /// <summary>
  /// The lock type is the single ANSI keyword ACCESS.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingAccessType
  LockingAccessType(
    Comments comments = default
    )
  => CreateLockingAccessType(
    access: SqlEmit.Instance.Keyword(
      Miberia.AnsiSql.AST.Keyword.Access
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingAccessType
  CreateLockingAccessType(
    SqlKeyword access
    )
  => new TdLockingAccessType(access )
  ;
  #endregion
  #region TdLockingReadType
  [ExcludeFromCodeCoverage]
  public TdLockingReadType
  LockingReadType(
    bool? @override = default
    ,Comments comments = default
    )
  => CreateLockingReadType(
    read: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Read
      ,comments)
    , @override: (
      (@override ?? lockingReadTypeOverrideDefaultValue)  ?
      Instance.Keyword(
          global::Miberia.T12Data.Sql.Ast.Keyword.Override
          ,comments) :
      Option<TdKeyword>.Empty
      )
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingReadType
  CreateLockingReadType(
    TdKeyword read
    , Option<TdKeyword> @override
    )
  => new TdLockingReadType(read, @override )
  ;
  #endregion
  #region TdLockingWriteType
  /// <summary>
  /// The lock type is the single WRITE keyword from the Instance keyword set.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingWriteType
  LockingWriteType(
    Comments comments = default
    )
  => CreateLockingWriteType(
    write: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Write
      , comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingWriteType
  CreateLockingWriteType(
    TdKeyword write
    )
  => new TdLockingWriteType(write )
  ;
  #endregion
  #region TdLockingExclusiveType
  /// <summary>
  /// The lock type is the single EXCLUSIVE keyword from Instance, kept separate from the EXCL type
  /// below.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingExclusiveType
  LockingExclusiveType(
    Comments comments = default
    )
  => CreateLockingExclusiveType(
    exclusive: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Exclusive
      ,comments)
    )
  ;
  [ExcludeFromCodeCoverage]
  internal TdLockingExclusiveType
  CreateLockingExclusiveType(
    TdKeyword exclusive
    )
  => new TdLockingExclusiveType(exclusive ) 
  ;
  #endregion
  #region TdLockingExclType
  /// <summary>
  /// Only the public method is here. It makes the EXCL keyword from Instance with the given
  /// comments and passes it to CreateLockingExclType.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public TdLockingExclType
  LockingExclType(
    Comments comments = default
    )
  => CreateLockingExclType(
    excl: Instance.Keyword(
      global::Miberia.T12Data.Sql.Ast.Keyword.Excl
      ,comments)
    )
  ;
  #endregion
}
