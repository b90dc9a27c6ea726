/*
 * Builds DB2 statement and option nodes for a SQL syntax tree, with a public factory and an
 * internal Create method for each node type. The public factory turns its arguments into tokens.
 * Fixed words become keyword or punctuator nodes, through SqlEmit.Instance for ANSI words and
 * Instance for DB2 words. Nullable flags decide whether an optional keyword appears, and null
 * sequences become empty ones. The Create method receives only finished parts and passes them to
 * the node constructor. Apart from those emitter instances, the only shared state read here is a
 * few default flags read through this when a bool? flag is null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;



namespace Miberia.DB2.Sql.Ast;

public partial class Db2Emit : Emit
{
   /// <summary>
   /// Produces USE AND KEEP, then the caller's lock type, then LOCKS. The same comments value is
   /// handed to each of the four keyword calls. Only the lock type comes from the caller, so this
   /// overload cannot change the fixed words.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2LockRequestClause LockRequestClause(
      Db2LockTypeKeyword keyword,Comments comments = default
   ) => CreateLockRequestClause(
      use: SqlEmit.Instance.Keyword(AnsiKeyword.Use, comments),
      @and: SqlEmit.Instance.Keyword(AnsiKeyword.And, comments),
      keep: SqlEmit.Instance.Keyword(AnsiKeyword.Keep, comments),
      keyword: keyword,
      lOCKS: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCKS, comments));

   /// <summary>
   /// Passes the finished tokens unchanged to the constructor in text order: USE, AND, KEEP, lock
   /// type, LOCKS. Code inside the assembly can call it directly to supply its own tokens.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2LockRequestClause CreateLockRequestClause(
      SqlKeyword use,
      SqlKeyword @and,
      SqlKeyword keep,
      Db2LockTypeKeyword keyword,
      Db2Keyword lOCKS) => new Db2LockRequestClause(
         use,
         @and,
         keep,
         keyword,
         lOCKS);
   
   /// <summary>
   /// The caller supplies the whole keyword node, so there is no comments parameter and no extra
   /// token is created.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MaxErrorsOption MaxErrorsOption(
      Db2MaxErrorsKeyword keyword) => CreateMaxErrorsOption(
         keyword);

   /// <summary>
   /// Forwards the keyword to the constructor without any check.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MaxErrorsOption CreateMaxErrorsOption(
      Db2MaxErrorsKeyword keyword) => new Db2MaxErrorsOption(
         keyword);
   /// <summary>
   /// Has the same shape as the max-errors option: the caller's keyword is the node's only part.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MaxRowsOption MaxRowsOption(
      Db2MaxRowsKeyword keyword) => CreateMaxRowsOption(
         keyword);

   /// <summary>
   /// Wraps the keyword in the node without validation.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MaxRowsOption CreateMaxRowsOption(
      Db2MaxRowsKeyword keyword) => new Db2MaxRowsOption(
         keyword);
   /// <summary>
   /// Emits DELETE followed by an optional period clause. Even the default periodClause goes
   /// through Option.New, so the node receives an Option rather than a raw reference.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MergeDeleteSpecification MergeDeleteSpecification(
      Db2ForPeriodClause periodClause = default,
      Comments comments = default
   ) => CreateMergeDeleteSpecification(
      delete: SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments),
      periodClause: Option.New(
         periodClause));

   /// <summary>
   /// Expects the optional part already wrapped, so a direct caller must build the Option itself.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MergeDeleteSpecification CreateMergeDeleteSpecification(
      SqlKeyword delete,
      Option<Db2ForPeriodClause> periodClause
   ) => new Db2MergeDeleteSpecification(
      delete,
      periodClause);
   /// <summary>
   /// Adds no keyword token; the node holds only the given signal statement.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MergeSignalStatement MergeSignalStatement(
      SqlSignal signalStat
   ) => CreateMergeSignalStatement(
      signalStat: signalStat);

   /// <summary>
   /// Passes the statement to the constructor unchanged.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MergeSignalStatement CreateMergeSignalStatement(
      SqlSignal signalStat
   ) => new Db2MergeSignalStatement(
      signalStat);
   /// <summary>
   /// Assembles MERGE [INTO] target [correlation] USING source ON condition, then the match
   /// operations, an optional else-ignore part and the isolation level. INTO is decided by into ??
   /// mergeStatementIntoDefaultValue. For example, into = null with the field true yields an INTO
   /// token, while into = false yields Option.Empty even when the field is true. A null
   /// mergeOperation becomes an empty sequence, so the node never holds a null list.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MergeStatement MergeStatement(
      SqlMergeTarget target,
      SqlMergeUsing mergeUsing,
      SqlExpr searchCondition,
      bool? into = default,
      SqlAsCorrelationName asCorrelationName = default,
      Sequence<ISqlMergeMatchOperation> mergeOperation = default,
      Db2ElseIgnore elseIgnore = default,
      Db2WithIsolationLevel isolationLevel = default,
      Comments comments = default
   ) => CreateMergeStatement(
      merge: SqlEmit.Instance.Keyword(AnsiKeyword.Merge, comments),
      into: (into ?? this.mergeStatementIntoDefaultValue)?(Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Into,comments): Option<SqlKeyword>.Empty,
      target: target,
      asCorrelationName: Option.New(
         asCorrelationName),
      @using: SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments),
      mergeUsing: mergeUsing,
      on: SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
      searchCondition: searchCondition,
      mergeOperation: mergeOperation??Sequence<ISqlMergeMatchOperation>.Empty,
      elseIgnore: Option.New(
         elseIgnore),
      isolationLevel:Option.New(isolationLevel)
      );

   /// <summary>
   /// Named arguments route each token to the matching constructor parameter. The order follows the
   /// clause text, from MERGE to the isolation level.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MergeStatement CreateMergeStatement(
      SqlKeyword merge,
      Option<SqlKeyword> into,
      SqlMergeTarget target,
      Option<SqlAsCorrelationName> asCorrelationName,
      SqlKeyword @using,
      SqlMergeUsing mergeUsing,
      SqlKeyword on,
      SqlExpr searchCondition,
      Sequence<ISqlMergeMatchOperation> mergeOperation,
      Option<Db2ElseIgnore> elseIgnore,Option<Db2WithIsolationLevel> isolationLevel) => new Db2MergeStatement(
         merge: merge,
         into :into,
         target: target,
         asCorrelationName : asCorrelationName, 
         @using: @using,
         mergeUsing: mergeUsing,
         on: on,
         searchCondition: searchCondition,
         mergeOperation: mergeOperation,
         elseIgnore: elseIgnore,
         isolationLevel:isolationLevel
      );
   /// <summary>
   /// Builds UPDATE, an optional period clause, SET and the comma-separated assignments. When
   /// setClauseList is null an empty sequence is used, so a node with no assignments can be
   /// created; nothing here requires at least one.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MergeUpdateSpecification MergeUpdateSpecification(
      Db2ForPeriodClause periodClause = default,
      Sequence<SqlExpr,SqlComma > setClauseList = default,
      Comments comments = default
   ) => CreateMergeUpdateSpecification(
      update: SqlEmit.Instance.Keyword(AnsiKeyword.Update, comments),
      periodClause: Option.New(
         periodClause),
      @set: SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
      setClauseList: setClauseList??Sequence<SqlExpr,SqlComma>.Empty);

   /// <summary>
   /// Forwards the four parts positionally; the period clause must already be an Option.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MergeUpdateSpecification CreateMergeUpdateSpecification(
      SqlKeyword update,
      Option<Db2ForPeriodClause> periodClause,
      SqlKeyword @set,
      Sequence<SqlExpr,SqlComma> setClauseList
   ) => new Db2MergeUpdateSpecification(
      update,
      periodClause,
      @set,
      setClauseList);
   /// <summary>
   /// Puts the DB2 keyword first and the caller's value expression second. The comments go only to
   /// the keyword call.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2MeridianDelimOption MeridianDelimOption(
      SqlExpr value,Comments comments = default
   ) => CreateMeridianDelimOption(
      mERIDIANDELIM: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MERIDIANDELIM, comments),
      value: value);

   /// <summary>
   /// Keeps the keyword-then-value order when calling the constructor.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2MeridianDelimOption CreateMeridianDelimOption(
      Db2Keyword mERIDIANDELIM,
      SqlExpr value
   ) => new Db2MeridianDelimOption(
      mERIDIANDELIM,
      value);
   /// <summary>
   /// Puts the TABLE keyword before the subquery and appends the table-factor options. A null
   /// options argument becomes Sequence.Empty, so later code can iterate without a null check.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2NestedTableExpression NestedTableExpression(
      SqlSubQuery query,
      Sequence<ISqlTableFactorOption> options = default,
      Comments comments = default
   ) => CreateNestedTableExpression(
      table: SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
      query: query,
      options: options??Sequence<ISqlTableFactorOption>.Empty);

   /// <summary>
   /// Passes the table keyword, the subquery and the options in that order.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2NestedTableExpression CreateNestedTableExpression(
      SqlKeyword table,
      SqlSubQuery query,
      Sequence<ISqlTableFactorOption> options
   ) => new Db2NestedTableExpression(
      table,
      query,
      options);

   /// <summary>
   /// The caller passes a plain OnOffModeKeyword value. Instance.OnOffModeKeyword turns it into a
   /// node using the same comments, so both the keyword call and the mode call receive the
   /// comments.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2NoLogOption NoLogOption(
      OnOffModeKeyword mode,Comments comments = default
   ) => CreateNoLogOption(
      nOLOG: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.NOLOG, comments),
      mode: Instance.OnOffModeKeyword(mode,comments));

   /// <summary>
   /// Expects the mode already converted to a node.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2NoLogOption CreateNoLogOption(
      Db2Keyword nOLOG,
      Db2OnOffModeKeyword mode
   ) => new Db2NoLogOption(
      nOLOG,
      mode);
   /// <summary>
   /// The node is the single NOWAIT keyword, so the comments are the only input.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2NoWait NoWait(
      Comments comments = default
   ) => CreateNoWait(
      nOWAIT: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.NOWAIT, comments));

   /// <summary>
   /// Wraps the single keyword token.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2NoWait CreateNoWait(
      Db2Keyword nOWAIT
   ) => new Db2NoWait(
      nOWAIT);
   /// <summary>
   /// Places TO between the two caller expressions, giving init TO end_. The expressions are not
   /// compared, so nothing here checks their relative values.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2NToNArgument NToNArgument(
      SqlExpr init,
      SqlExpr end_,Comments comments = default
   ) => CreateNToNArgument(
      init: init,
      to: SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
      end_: end_);

   /// <summary>
   /// The order init, TO, end_ must match the constructor's parameters.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2NToNArgument CreateNToNArgument(
      SqlExpr init,
      SqlKeyword to,
      SqlExpr end_
   ) => new Db2NToNArgument(
      init,
      to,
      end_);
   /// <summary>
   /// The keyword node is supplied whole and no comments are attached here.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2NullValueOption NullValueOption(
      Db2NullValueKeyword keyword
   ) => CreateNullValueOption(
      keyword: keyword);

   /// <summary>
   /// Passes the keyword to the constructor unchanged.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2NullValueOption CreateNullValueOption(
      Db2NullValueKeyword keyword
   ) => new Db2NullValueOption(
      keyword);
   /// <summary>
   /// Builds ORDER OF followed by the designator name. Both keywords are ANSI words created through
   /// SqlEmit.Instance.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2OrderOfTableDesignator OrderOfTableDesignator(
      SqlName tableDesignator,Comments comments = default
   ) => CreateOrderOfTableDesignator(
      order: SqlEmit.Instance.Keyword(AnsiKeyword.Order, comments),
      of: SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments),
      tableDesignator: tableDesignator);

   /// <summary>
   /// Forwards ORDER, OF and the name positionally.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2OrderOfTableDesignator CreateOrderOfTableDesignator(
      SqlKeyword order,
      SqlKeyword of,
      SqlName tableDesignator
   ) => new Db2OrderOfTableDesignator(
      order,
      of,
      tableDesignator);
   /// <summary>
   /// Only the data type is required; the other three parts go through Option.New. There is no
   /// comments parameter, so this node creates no keyword tokens of its own. The Options are passed
   /// in the order mode, name, type, default, which differs from this method's parameter order.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2ParameterDeclarationValue ParameterDeclarationValue(
      SqlDataType columnType,
      SqlBaseParameterMode? parameterMode = default,
      SqlName? name = default,
      SqlDefaultClause? defaultClause = default
   ) => CreateParameterDeclarationValue(
      parameterMode: Option.New(
         parameterMode),
      name: Option.New(
         name),
      columnType: columnType,
      defaultClause: Option.New(
         defaultClause));

   /// <summary>
   /// Receives the parts already in constructor order: mode, name, type, default clause.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2ParameterDeclarationValue CreateParameterDeclarationValue(
      Option<SqlBaseParameterMode> parameterMode,
      Option<SqlName> name,
      SqlDataType columnType,
      Option<SqlDefaultClause> defaultClause
   ) => new Db2ParameterDeclarationValue(
      parameterMode,
      name,
      columnType,
      defaultClause);
   /// <summary>
   /// A null items argument becomes an empty sequence, so Create never receives null from this
   /// path.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2PartitionList PartitionList(
      Sequence<SqlExpr,SqlComma> items = default
   ) => CreatePartitionList(
         items: items??Sequence<SqlExpr,SqlComma>.Empty
      );

   /// <summary>
   /// Chooses between two constructors depending on whether the list has any items.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2PartitionList CreatePartitionList(
      Sequence<SqlExpr,SqlComma> items
   )
   {
      // With no items, the node is built with an explicitly supplied default location instead of
      // through the one-argument constructor.
      if (items.IsEmpty && items.IsEmpty)
      {
         // A ref argument needs a variable, so the default location is stored in a local first.
         var location = default(LocationInfo);
         return new Db2PartitionList(items, ref location);
      }
      // A list with items goes to the one-argument constructor.
      return new Db2PartitionList(
         items);
   }
   /// <summary>
   /// Wraps the argument in PARTITION ( ... ). The parentheses are punctuator nodes built with the
   /// same comments as the keyword.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2PartitionOption PartitionOption(
      Db2PartitionArgument argument,Comments comments = default
   ) => CreatePartitionOption(
      partition: SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments),
      lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
      argument: argument,
      rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

   /// <summary>
   /// Keeps PARTITION, left parenthesis, argument and right parenthesis in text order.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2PartitionOption CreatePartitionOption(
      SqlKeyword partition,
      SqlPunctuator lpar,
      Db2PartitionArgument argument,
      SqlPunctuator rpar
   ) => new Db2PartitionOption(
      partition,
      lpar,
      argument,
      rpar);
   /// <summary>
   /// Wraps any statement as the body without adding tokens.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2ProcedureBody ProcedureBody(
      ISqlStatement stat
   ) => CreateProcedureBody(
      stat: stat);

   /// <summary>
   /// Passes the statement unchanged.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2ProcedureBody CreateProcedureBody(
      ISqlStatement stat
   ) => new Db2ProcedureBody(
      stat);
   /// <summary>
   /// Builds DECLARE PROCEDURE name (parameters) body. A null parameterList is replaced by the
   /// result of SqlEmit.Instance.ParameterList() called with no arguments, so the node always
   /// receives a parameter list object.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2ProcedureDeclaration ProcedureDeclaration(
      SqlName procedureName,
      SqlRoutineBody procedureBody,
      SqlParameterList? parameterList = default,
      Comments comments = default
   ) => CreateProcedureDeclaration(
      declare: SqlEmit.Instance.Keyword(AnsiKeyword.Declare, comments),
      procedure: SqlEmit.Instance.Keyword(AnsiKeyword.Procedure, comments),
      procedureName: procedureName,
      parameterList: parameterList ?? SqlEmit.Instance.ParameterList(),
      procedureBody: procedureBody);

   /// <summary>
   /// Forwards the five parts positionally in text order.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2ProcedureDeclaration CreateProcedureDeclaration(
      SqlKeyword declare,
      SqlKeyword procedure,
      SqlName procedureName,
      SqlParameterList parameterList,
      SqlRoutineBody procedureBody
   ) => new Db2ProcedureDeclaration(
      declare,
      procedure,
      procedureName,
      parameterList,
      procedureBody);
   /// <summary>
   /// Follows the NOLOG pattern: the mode value becomes a node with the same comments as the
   /// QUOTEDNULL keyword.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2QuotedNullOption QuotedNullOption(
      OnOffModeKeyword mode,Comments comments = default
   ) => CreateQuotedNullOption(
      qUOTEDNULL: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.QUOTEDNULL, comments),
      mode: Instance.OnOffModeKeyword(mode, comments));

   /// <summary>
   /// Expects both parts already built as nodes.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2QuotedNullOption CreateQuotedNullOption(
      Db2Keyword qUOTEDNULL,
      Db2OnOffModeKeyword mode
   ) => new Db2QuotedNullOption(
      qUOTEDNULL,
      mode);
   /// <summary>
   /// Both parts are caller-supplied nodes, so nothing is built and no comments are taken.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2QuotedValueStringDelimiterOption QuotedValueStringDelimiterOption(
      Db2QuotedValueStringDelimiterKeyword keyword,
      Db2SingleYesDoubleNoKeyword value
   ) => CreateQuotedValueStringDelimiterOption(
      keyword: keyword,
      value: value);

   /// <summary>
   /// Passes the keyword first and the value second.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2QuotedValueStringDelimiterOption CreateQuotedValueStringDelimiterOption(
      Db2QuotedValueStringDelimiterKeyword keyword,
      Db2SingleYesDoubleNoKeyword value
   ) => new Db2QuotedValueStringDelimiterOption(
      keyword,
      value);
   /// <summary>
   /// The delimiter keyword and the value expression both come from the caller.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2RecordDelimOption RecordDelimOption(
      Db2RecordDelimKeyword keyword,
      SqlExpr value
   ) => CreateRecordDelimOption(keyword: keyword,
      value: value);

   /// <summary>
   /// Passes the keyword and the value in that order.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2RecordDelimOption CreateRecordDelimOption(
      Db2RecordDelimKeyword keyword,
      SqlExpr value
   ) => new Db2RecordDelimOption(
      keyword,
      value);
      /// <summary>
      /// Unlike the on/off options, the mode here is already a node and is passed as is; only
      /// REMOTESOURCE is created.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2RemoteSourceOption RemoteSourceOption(
      Db2LocalYesGZipLZ4Keyword mode,Comments comments = default
   ) => CreateRemoteSourceOption(
      rEMOTESOURCE: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.REMOTESOURCE, comments),
      mode: mode);

   /// <summary>
   /// Forwards the keyword and the mode.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2RemoteSourceOption CreateRemoteSourceOption(
      Db2Keyword rEMOTESOURCE,
      Db2LocalYesGZipLZ4Keyword mode
   ) => new Db2RemoteSourceOption(
      rEMOTESOURCE,
      mode);
   /// <summary>
   /// Converts the mode with Instance.OnOffModeKeyword, using the same comments as the
   /// REQUIREQUOTES keyword.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2RequiredQuotesOption RequiredQuotesOption(
      OnOffModeKeyword mode,Comments comments = default
   ) => CreateRequiredQuotesOption(
      rEQUIREQUOTES: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.REQUIREQUOTES, comments),
      mode: Instance.OnOffModeKeyword(mode, comments));

   /// <summary>
   /// Expects both parts as nodes.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2RequiredQuotesOption CreateRequiredQuotesOption(
      Db2Keyword rEQUIREQUOTES,
      Db2OnOffModeKeyword mode
   ) => new Db2RequiredQuotesOption(
      rEQUIREQUOTES,
      mode);
   /// <summary>
   /// Creates three fixed DB2 keywords, each with the same comments.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2RequireMatchingIndexes RequireMatchingIndexes(
      Comments comments = default
   ) => CreateRequireMatchingIndexes(
      rEQUIRE: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.REQUIRE, comments),
      mATCHING: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MATCHING, comments),
      iNDEXES: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INDEXES, comments));

   /// <summary>
   /// Keeps the order REQUIRE, MATCHING, INDEXES.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2RequireMatchingIndexes CreateRequireMatchingIndexes(
      Db2Keyword rEQUIRE,
      Db2Keyword mATCHING,
      Db2Keyword iNDEXES
   ) => new Db2RequireMatchingIndexes(
      rEQUIRE,
      mATCHING,
      iNDEXES);
   /// <summary>
   /// Combines the DB2 keyword SECURED from Instance with the ANSI WITH from SqlEmit.Instance, then
   /// the label name.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2SecuredWithSecurity SecuredWithSecurity(
      SqlName securityLabelName,Comments comments = default
   ) => CreateSecuredWithSecurity(
      sECURED: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SECURED, comments),
      @with: SqlEmit.Instance.Keyword(AnsiKeyword.With, comments),
      securityLabelName: securityLabelName);

   /// <summary>
   /// Forwards SECURED, WITH and the name.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2SecuredWithSecurity CreateSecuredWithSecurity(
      Db2Keyword sECURED,
      SqlKeyword @with,
      SqlName securityLabelName
   ) => new Db2SecuredWithSecurity(
      sECURED,
      @with,
      securityLabelName);
   /// <summary>
   /// SKIP and LOCKED are always emitted, and DATA follows only when data ??
   /// skipLockedDataDefaultValue is true. For example, SkipLocked() with the field false gives SKIP
   /// LOCKED, while SkipLocked(true) gives SKIP LOCKED DATA whatever the field holds.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2SkipLocked SkipLocked(
      bool? data = default,
      Comments comments = default
   ) => CreateSkipLocked(
      skip: SqlEmit.Instance.Keyword(AnsiKeyword.Skip, comments),
      lOCKED: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCKED, comments),
      data: (data ?? this.skipLockedDataDefaultValue)?(Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Data,comments): Option<SqlKeyword>.Empty);

   /// <summary>
   /// DATA arrives as an Option, which is empty when the word is not to appear.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2SkipLocked CreateSkipLocked(
      SqlKeyword skip,
      Db2Keyword lOCKED,
      Option<SqlKeyword> data
   ) => new Db2SkipLocked(
      skip,
      lOCKED,
      data);
   /// <summary>
   /// The keyword node is supplied whole.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2SkipRowsOption SkipRowsOption(
      Db2SkipRowsKeyword keyword
   ) => CreateSkipRowsOption(
      keyword: keyword);

   /// <summary>
   /// Passes the keyword unchanged.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2SkipRowsOption CreateSkipRowsOption(
      Db2SkipRowsKeyword keyword
   ) => new Db2SkipRowsOption(
      keyword);
   /// <summary>
   /// The buffer size can be any expression; no range or type check is made here.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2SocketBufSizeOption SocketBufSizeOption(
      SqlExpr literal,Comments comments = default
   ) => CreateSocketBufSizeOption(
      sOCKETBUFSIZE: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SOCKETBUFSIZE, comments),
      literal: literal);

   /// <summary>
   /// Passes the keyword first, then the literal.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2SocketBufSizeOption CreateSocketBufSizeOption(
      Db2Keyword sOCKETBUFSIZE,
      SqlExpr literal
   ) => new Db2SocketBufSizeOption(
      sOCKETBUFSIZE,
      literal);
   /// <summary>
   /// Builds FEDERATED SQLSTATE [VALUE] string [SQLCODE] integers. VALUE and SQLCODE are each
   /// decided by their own flag or, when the flag is null, their own default field. For example,
   /// value = false and sqlCode = null with the SQLCODE field true gives FEDERATED SQLSTATE string
   /// SQLCODE, followed by the list. A null integerConstant becomes empty, so SQLCODE can appear
   /// with no integers after it.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public Db2SpecificContinueValue SpecificContinueValue(
      SqlExpr stringConst,
      bool? value = default,
      bool? sqlCode = default,
      Sequence<SqlExpr,SqlComma> integerConstant = default,
      Comments comments = default
   ) => CreateSpecificContinueValue(
      fEDERATED: Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.FEDERATED, comments),
      sqlState: SqlEmit.Instance.Keyword(AnsiKeyword.SqlState, comments),
      value: (value ?? this.specificContinueValueValueDefaultValue)?(Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Value,comments): Option<SqlKeyword>.Empty,
      stringConst: stringConst,
      sqlCode: (sqlCode ?? this.specificContinueValueSqlCodeDefaultValue)?(Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.SqlCode,comments): Option<SqlKeyword>.Empty,
      integerConstant: integerConstant??Sequence<SqlExpr,SqlComma>.Empty);

   /// <summary>
   /// Forwards the six parts in text order; both optional keywords must already be Options.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal Db2SpecificContinueValue CreateSpecificContinueValue(
      Db2Keyword fEDERATED,
      SqlKeyword sqlState,
      Option<SqlKeyword> value,
      SqlExpr stringConst,
      Option<SqlKeyword> sqlCode,
      Sequence<SqlExpr,SqlComma> integerConstant
   ) => new Db2SpecificContinueValue(
      fEDERATED,
      sqlState,
      value,
      stringConst,
      sqlCode,
      integerConstant);

}
