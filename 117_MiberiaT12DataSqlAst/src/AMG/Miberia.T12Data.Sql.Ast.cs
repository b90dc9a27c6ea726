/*
 * Builds matchers for the Td syntax tree node types, with one factory method per node kind. Each
 * method takes one matcher per property of that node and passes them, in the same order, to the
 * constructor of the nested type of the same name in MatcherProcessor, returning the result as
 * IMatcher. No method keeps state or caches, so every call allocates a new matcher, and two calls
 * with equal arguments give two distinct objects. Property matchers come as IMatcher,
 * OptionMatcher, ChoiceMatcher or ISeqMatcher<T>, and the declared type decides which kind a
 * caller must build for each property. Every method is virtual, so a derived factory can replace
 * any single matcher kind.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The options property is matched as a sequence whose elements are
        /// TdUsingExternalTableOption nodes, so the caller supplies an ISeqMatcher for that element
        /// type rather than a plain IMatcher. The sequence matcher is handed over unchanged, and
        /// this method checks nothing about it, null included.
        /// </summary>
        public virtual IMatcher CreateTdUsingExternalTableMatcher(ISeqMatcher<TdUsingExternalTableOption> OptionsPropMatcher) {
            return new MatcherProcessor.TdUsingExternalTableMatcher(OptionsPropMatcher);
        }
        
        /// <summary>
        /// Key and Value take general matchers, while Equal takes an OptionMatcher. The three go to
        /// the constructor positionally as Key, Equal, Value, which is the order a caller must
        /// follow.
        /// </summary>
        public virtual IMatcher CreateTdUsingExternalTableOptionMatcher(IMatcher KeyPropMatcher, OptionMatcher EqualPropMatcher, IMatcher ValuePropMatcher) {
            return new MatcherProcessor.TdUsingExternalTableOptionMatcher(KeyPropMatcher, EqualPropMatcher, ValuePropMatcher);
        }
        
        /// <summary>
        /// No is typed OptionMatcher and Stat is typed IMatcher. Because the two types differ,
        /// passing them in the wrong order fails to compile instead of silently matching the wrong
        /// property.
        /// </summary>
        public virtual IMatcher CreateTdAndStatisticsMatcher(OptionMatcher NoPropMatcher, IMatcher StatPropMatcher) {
            return new MatcherProcessor.TdAndStatisticsMatcher(NoPropMatcher, StatPropMatcher);
        }
        
        /// <summary>
        /// Wraps a single value matcher. The same one-argument shape appears in
        /// CreateTdTableContentsSourceOptionMatcher, but each returns a different MatcherProcessor
        /// type, so the two are not interchangeable.
        /// </summary>
        public virtual IMatcher CreateTdIndexDefinitionOrPartitionOptionMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.TdIndexDefinitionOrPartitionOptionMatcher(ValuePropMatcher);
        }
        
        public virtual IMatcher CreateTdTableContentsSourceOptionMatcher(IMatcher ValuePropMatcher) {
            return new MatcherProcessor.TdTableContentsSourceOptionMatcher(ValuePropMatcher);
        }
        
        /// <summary>
        /// Takes Reference, then WithOrWithoutData, then AndStatistics. Only the last is an
        /// OptionMatcher, so a swap of the first two, both IMatcher, would still compile while
        /// binding each matcher to the other property.
        /// </summary>
        public virtual IMatcher CreateTdAsTableOrViewReferenceMatcher(IMatcher ReferencePropMatcher, IMatcher WithOrWithoutDataPropMatcher, OptionMatcher AndStatisticsPropMatcher) {
            return new MatcherProcessor.TdAsTableOrViewReferenceMatcher(ReferencePropMatcher, WithOrWithoutDataPropMatcher, AndStatisticsPropMatcher);
        }
        
        /// <summary>
        /// Argument order here is MultisetOrSet and then TableScope.
        /// CreateTdCreateTableScopeOptionMatcher below takes the same two OptionMatcher properties
        /// in the reverse order. Since both parameters share one type, the compiler cannot catch a
        /// caller that uses the order of the other method.
        /// </summary>
        public virtual IMatcher CreateTdCreateTableOptionScopeMatcher(OptionMatcher MultisetOrSetPropMatcher, OptionMatcher TableScopePropMatcher) {
            return new MatcherProcessor.TdCreateTableOptionScopeMatcher(MultisetOrSetPropMatcher, TableScopePropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateTablePropertyMatcher(OptionMatcher CommaPropMatcher, IMatcher TableOptionPropMatcher) {
            return new MatcherProcessor.TdCreateTablePropertyMatcher(CommaPropMatcher, TableOptionPropMatcher);
        }
        
        /// <summary>
        /// Argument order is TableScope first and MultisetOrSet second, the reverse of
        /// CreateTdCreateTableOptionScopeMatcher. The two build different MatcherProcessor types,
        /// and each constructor receives its arguments in the order shown here.
        /// </summary>
        public virtual IMatcher CreateTdCreateTableScopeOptionMatcher(OptionMatcher TableScopePropMatcher, OptionMatcher MultisetOrSetPropMatcher) {
            return new MatcherProcessor.TdCreateTableScopeOptionMatcher(TableScopePropMatcher, MultisetOrSetPropMatcher);
        }
        
        /// <summary>
        /// All five parameters are OptionMatcher, so order is the only thing tying each matcher to
        /// its property. For example, passing the IfNotExists matcher first would hand it to the
        /// constructor as Attributes, and it would be tested against that property.
        /// </summary>
        public virtual IMatcher CreateTdCreateTableStartMatcher(OptionMatcher AttributesPropMatcher, OptionMatcher TracePropMatcher, OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher) {
            return new MatcherProcessor.TdCreateTableStartMatcher(AttributesPropMatcher, TracePropMatcher, OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);
        }
        
        /// <summary>
        /// Takes no property matchers, so every call returns a new matcher with nothing supplied by
        /// the caller. The same holds for the other parameterless methods in this class.
        /// </summary>
        public virtual IMatcher CreateTdCTMatcher() {
            return new MatcherProcessor.TdCTMatcher();
        }
        
        public virtual IMatcher CreateTdGeneratedAsTimeColumnMatcher(OptionMatcher SystemPropMatcher) {
            return new MatcherProcessor.TdGeneratedAsTimeColumnMatcher(SystemPropMatcher);
        }
        
        /// <summary>
        /// Like CreateTdSetMatcher below, this takes no arguments. Callers choose between the two
        /// node kinds by which method they call, not by passing a flag.
        /// </summary>
        public virtual IMatcher CreateTdMultiSetMatcher() {
            return new MatcherProcessor.TdMultiSetMatcher();
        }
        
        public virtual IMatcher CreateTdSetMatcher() {
            return new MatcherProcessor.TdSetMatcher();
        }
        
        public virtual IMatcher CreateTdCVStartMatcher() {
            return new MatcherProcessor.TdCVStartMatcher();
        }
        
        public virtual IMatcher CreateTdReplaceViewStartMatcher(OptionMatcher RecursivePropMatcher) {
            return new MatcherProcessor.TdReplaceViewStartMatcher(RecursivePropMatcher);
        }
        
        /// <summary>
        /// Ten property matchers in a fixed order: Lpar, Locking, TemporalQualifier, AsOf, Lpar2,
        /// QueryExpression, ViewWith, OrderBy, Rpar, Rpar2. Locking is a sequence of TdLocking and
        /// QueryExpression is a plain IMatcher. The other eight are all OptionMatcher, so a swap
        /// among them compiles but matches the wrong properties.
        /// </summary>
        public virtual IMatcher CreateTdViewQueryMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdLocking> LockingPropMatcher, OptionMatcher TemporalQualifierPropMatcher, OptionMatcher AsOfPropMatcher, OptionMatcher Lpar2PropMatcher, IMatcher QueryExpressionPropMatcher, OptionMatcher ViewWithPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Rpar2PropMatcher) {
            // Forwards all ten arguments positionally. Adding or reordering a constructor
            // parameter in TdViewQueryMatcher therefore requires the same change here, or the
            // arguments shift by one.
            return new MatcherProcessor.TdViewQueryMatcher(LparPropMatcher, LockingPropMatcher, TemporalQualifierPropMatcher, AsOfPropMatcher, Lpar2PropMatcher, QueryExpressionPropMatcher, ViewWithPropMatcher, OrderByPropMatcher, RparPropMatcher, Rpar2PropMatcher);
        }
        
        public virtual IMatcher CreateTdAfterJournalValuesEnumsMatcher(IMatcher AfterJournalEnumsPropMatcher) {
            return new MatcherProcessor.TdAfterJournalValuesEnumsMatcher(AfterJournalEnumsPropMatcher);
        }
        
        public virtual IMatcher CreateTdAfterJournalValuesNotLocalMatcher() {
            return new MatcherProcessor.TdAfterJournalValuesNotLocalMatcher();
        }
        
        public virtual IMatcher CreateTdCDKeywordMatcher() {
            return new MatcherProcessor.TdCDKeywordMatcher();
        }
        
        /// <summary>
        /// The database name and the leading keyword are general matchers, From is optional, and
        /// the create options are matched as a sequence of TdOption. CreateTdModifyDatabaseMatcher
        /// reuses that TdOption sequence type for its own options.
        /// </summary>
        public virtual IMatcher CreateTdCreateDatabaseMatcher(IMatcher CreateDatabasePropMatcher, IMatcher NamePropMatcher, OptionMatcher FromPropMatcher, ISeqMatcher<TdOption> CreateOptionsPropMatcher) {
            return new MatcherProcessor.TdCreateDatabaseMatcher(CreateDatabasePropMatcher, NamePropMatcher, FromPropMatcher, CreateOptionsPropMatcher);
        }
        
        public virtual IMatcher CreateTdCreateDatabaseKeywordMatcher() {
            return new MatcherProcessor.TdCreateDatabaseKeywordMatcher();
        }
        
        public virtual IMatcher CreateTdDataBaseNameMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.TdDataBaseNameMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdDropDatabaseMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.TdDropDatabaseMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdHelpDatabaseMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.TdHelpDatabaseMatcher(NamePropMatcher);
        }
        
        /// <summary>
        /// Takes the name and a TdOption sequence, the same element type the create-database
        /// matcher uses. A caller building both kinds of statement can therefore construct both
        /// option sequences the same way.
        /// </summary>
        public virtual IMatcher CreateTdModifyDatabaseMatcher(IMatcher NamePropMatcher, ISeqMatcher<TdOption> ModifyOptionsPropMatcher) {
            return new MatcherProcessor.TdModifyDatabaseMatcher(NamePropMatcher, ModifyOptionsPropMatcher);
        }
        
        public virtual IMatcher CreateTdOverrideOnErrorMatcher(OptionMatcher NotPropMatcher) {
            return new MatcherProcessor.TdOverrideOnErrorMatcher(NotPropMatcher);
        }
        
        public virtual IMatcher CreateTdSkewMatcher(IMatcher ExpressionPropMatcher, OptionMatcher PercentPropMatcher) {
            return new MatcherProcessor.TdSkewMatcher(ExpressionPropMatcher, PercentPropMatcher);
        }
        
        /// <summary>
        /// Expression is a general matcher, while Bytes and Skew are OptionMatcher, passed in the
        /// order Expression, Bytes, Skew. Skew here is a property matcher; a matcher for a whole
        /// skew node comes from CreateTdSkewMatcher.
        /// </summary>
        public virtual IMatcher CreateTdStorageOptionMatcher(IMatcher ExpressionPropMatcher, OptionMatcher BytesPropMatcher, OptionMatcher SkewPropMatcher) {
            return new MatcherProcessor.TdStorageOptionMatcher(ExpressionPropMatcher, BytesPropMatcher, SkewPropMatcher);
        }
        
        public virtual IMatcher CreateTdAutoColumnAttributeMatcher() {
            return new MatcherProcessor.TdAutoColumnAttributeMatcher();
        }
        
        public virtual IMatcher CreateTdCaseSpecificAttributeMatcher(IMatcher CaseSpecificPhrasePropMatcher) {
            return new MatcherProcessor.TdCaseSpecificAttributeMatcher(CaseSpecificPhrasePropMatcher);
        }
        
        public virtual IMatcher CreateTdCharacterSetDataTypeAttributeMatcher(IMatcher CharacterSetPhrasePropMatcher) {
            return new MatcherProcessor.TdCharacterSetDataTypeAttributeMatcher(CharacterSetPhrasePropMatcher);
        }
        
        /// <summary>
        /// The element type comes from the Miberia.AnsiSql.AST namespace and is written fully
        /// qualified.
        /// </summary>
        public virtual IMatcher CreateTdConstraintAttributeMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnNamesPropMatcher) {
            // Hands the column-name sequence matcher to the constructor unchanged. Passing a
            // sequence typed for a different element type does not compile.
            return new MatcherProcessor.TdConstraintAttributeMatcher(ColumnNamesPropMatcher);
        }
        
        public virtual IMatcher CreateTdDefaultClauseAttributeMatcher(IMatcher DefaultClausePropMatcher) {
            return new MatcherProcessor.TdDefaultClauseAttributeMatcher(DefaultClausePropMatcher);
        }
        
        public virtual IMatcher CreateTdFormatDataTypeAttributeMatcher(IMatcher QuotedStringPropMatcher) {
            return new MatcherProcessor.TdFormatDataTypeAttributeMatcher(QuotedStringPropMatcher);
        }
        
        public virtual IMatcher CreateTdNamedAttributeMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.TdNamedAttributeMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdNoCompressAttributeMatcher() {
            return new MatcherProcessor.TdNoCompressAttributeMatcher();
        }
        
        public virtual IMatcher CreateTdNotNullAttributeMatcher(OptionMatcher NotPropMatcher) {
            return new MatcherProcessor.TdNotNullAttributeMatcher(NotPropMatcher);
        }
        
        public virtual IMatcher CreateTdTitleDataTypeAttributeMatcher(IMatcher QuotedStringPropMatcher) {
            return new MatcherProcessor.TdTitleDataTypeAttributeMatcher(QuotedStringPropMatcher);
        }
        
        public virtual IMatcher CreateTdUpperCaseAttributeMatcher(IMatcher UppercasePhrasePropMatcher) {
            return new MatcherProcessor.TdUpperCaseAttributeMatcher(UppercasePhrasePropMatcher);
        }
        
        public virtual IMatcher CreateTdWithDefaultAttributeMatcher() {
            return new MatcherProcessor.TdWithDefaultAttributeMatcher();
        }
        
        public virtual IMatcher CreateTdWithSchemaAttributeMatcher(IMatcher SchemaNamePropMatcher) {
            return new MatcherProcessor.TdWithSchemaAttributeMatcher(SchemaNamePropMatcher);
        }
        
        /// <summary>
        /// Both this and CreateTdMonitorPrivilegesListMatcher take an ISeqMatcher of
        /// TdPrivilegeAction. They differ only in which MatcherProcessor type they return, so the
        /// same sequence matcher type serves both.
        /// </summary>
        public virtual IMatcher CreateTdMonitorExcludePrivilegesMatcher(ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher) {
            return new MatcherProcessor.TdMonitorExcludePrivilegesMatcher(PrivilegesPropMatcher);
        }
        
        public virtual IMatcher CreateTdMonitorPrivilegeMatcher(ISeqMatcher<ITdMonitorPrivilegeOption> MonitorOptionPropMatcher) {
            return new MatcherProcessor.TdMonitorPrivilegeMatcher(MonitorOptionPropMatcher);
        }
        
        public virtual IMatcher CreateTdMonitorPrivilegesListMatcher(ISeqMatcher<TdPrivilegeAction> PrivilegesPropMatcher) {
            return new MatcherProcessor.TdMonitorPrivilegesListMatcher(PrivilegesPropMatcher);
        }
        
        public virtual IMatcher CreateTdPermanentUsersMatcher(IMatcher UsersPropMatcher) {
            return new MatcherProcessor.TdPermanentUsersMatcher(UsersPropMatcher);
        }
        
        /// <summary>
        /// Privilege is required as an IMatcher, and NameList is an OptionMatcher passed second.
        /// </summary>
        public virtual IMatcher CreateTdPrivilegeActionMatcher(IMatcher PrivilegePropMatcher, OptionMatcher NameListPropMatcher) {
            return new MatcherProcessor.TdPrivilegeActionMatcher(PrivilegePropMatcher, NameListPropMatcher);
        }
        
        public virtual IMatcher CreateTdPrivilegeOptionMatcher() {
            return new MatcherProcessor.TdPrivilegeOptionMatcher();
        }
        
        public virtual IMatcher CreateTdRoleNameMatcher(IMatcher RoleNamePropMatcher) {
            return new MatcherProcessor.TdRoleNameMatcher(RoleNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdWithProfileMatcher(IMatcher NamePropMatcher) {
            return new MatcherProcessor.TdWithProfileMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateTdWithRoleNamesMatcher(IMatcher RoleNamesPropMatcher) {
            return new MatcherProcessor.TdWithRoleNamesMatcher(RoleNamesPropMatcher);
        }
        
        public virtual IMatcher CreateTdDefaultOptionDatabaseMatcher() {
            return new MatcherProcessor.TdDefaultOptionDatabaseMatcher();
        }
        
        /// <summary>
        /// Date is typed ChoiceMatcher, not IMatcher, so a caller has to build a ChoiceMatcher for
        /// this property. CreateTdDefaultOptionTimeMatcher follows the same rule for its Time
        /// property.
        /// </summary>
        public virtual IMatcher CreateTdDefaultOptionDateMatcher(ChoiceMatcher DatePropMatcher) {
            return new MatcherProcessor.TdDefaultOptionDateMatcher(DatePropMatcher);
        }
        
        public virtual IMatcher CreateTdDefaultOptionPeriodMatcher(IMatcher PeriodExprPropMatcher) {
            return new MatcherProcessor.TdDefaultOptionPeriodMatcher(PeriodExprPropMatcher);
        }
        
        public virtual IMatcher CreateTdDefaultOptionSessionMatcher() {
            return new MatcherProcessor.TdDefaultOptionSessionMatcher();
        }
        
        public virtual IMatcher CreateTdDefaultOptionTimeMatcher(ChoiceMatcher TimePropMatcher) {
            return new MatcherProcessor.TdDefaultOptionTimeMatcher(TimePropMatcher);
        }
        
        /// <summary>
        /// Aas is an OptionMatcher and comes first, followed by the literal value matcher. The name
        /// is used as written, and the argument goes straight to the constructor.
        /// </summary>
        public virtual IMatcher CreateTdAsLiteralMatcher(OptionMatcher AasPropMatcher, IMatcher LiteralValuePropMatcher) {
            return new MatcherProcessor.TdAsLiteralMatcher(AasPropMatcher, LiteralValuePropMatcher);
        }
        
        public virtual IMatcher CreateTdExprAsLiteralMatcher(IMatcher ExprPropMatcher, IMatcher AliasPropMatcher) {
            return new MatcherProcessor.TdExprAsLiteralMatcher(ExprPropMatcher, AliasPropMatcher);
        }
        
        public virtual IMatcher CreateTdLiteralNameNExprMatcher(IMatcher LiteralValuePropMatcher) {
            return new MatcherProcessor.TdLiteralNameNExprMatcher(LiteralValuePropMatcher);
        }
        
        public virtual IMatcher CreateTdLiteralNExprMatcher(IMatcher LiteralPropMatcher) {
            return new MatcherProcessor.TdLiteralNExprMatcher(LiteralPropMatcher);
        }
        
        public virtual IMatcher CreateTdAccordingToXmlSchemaValuePostArgumentMatcher(IMatcher XmlValueExprPropMatcher) {
            return new MatcherProcessor.TdAccordingToXmlSchemaValuePostArgumentMatcher(XmlValueExprPropMatcher);
        }
        
        public virtual IMatcher CreateTdDirectionPostArgumentMatcher(IMatcher DirectionPropMatcher, OptionMatcher NullsFirstLastPropMatcher) {
            return new MatcherProcessor.TdDirectionPostArgumentMatcher(DirectionPropMatcher, NullsFirstLastPropMatcher);
        }
        
        public virtual IMatcher CreateTdElementExpressionPostArgumentMatcher(IMatcher ValidElementNamePropMatcher) {
            return new MatcherProcessor.TdElementExpressionPostArgumentMatcher(ValidElementNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdUsingNameValuesPostArgumentMatcher(IMatcher UsingNameValuesPropMatcher, IMatcher ColExprPropMatcher) {
            return new MatcherProcessor.TdUsingNameValuesPostArgumentMatcher(UsingNameValuesPropMatcher, ColExprPropMatcher);
        }
        
        public virtual IMatcher CreateTdWhitespacePostArgumentMatcher() {
            return new MatcherProcessor.TdWhitespacePostArgumentMatcher();
        }
        
        public virtual IMatcher CreateTdNamePreArgumentMatcher(OptionMatcher OptionalNamePropMatcher) {
            return new MatcherProcessor.TdNamePreArgumentMatcher(OptionalNamePropMatcher);
        }
        
        public virtual IMatcher CreateTdOnPreArgumentMatcher() {
            return new MatcherProcessor.TdOnPreArgumentMatcher();
        }
        
        /// <summary>
        /// Six matchers in the order Keyword, StringExpression, FirstSeparator, N1,
        /// SecondSeparator, N2. The first four are IMatcher and the last two are OptionMatcher, so
        /// a swap inside either group compiles. For example, exchanging N1 and FirstSeparator would
        /// test each matcher against the other property.
        /// </summary>
        public virtual IMatcher CreateTdCharacterSubstrFunctionExprMatcher(IMatcher KeywordPropMatcher, IMatcher StringExpressionPropMatcher, IMatcher FirstSeparatorPropMatcher, IMatcher N1PropMatcher, OptionMatcher SecondSeparatorPropMatcher, OptionMatcher N2PropMatcher) {
            return new MatcherProcessor.TdCharacterSubstrFunctionExprMatcher(KeywordPropMatcher, StringExpressionPropMatcher, FirstSeparatorPropMatcher, N1PropMatcher, SecondSeparatorPropMatcher, N2PropMatcher);
        }
        
        /// <summary>
        /// The separator is matched through a ChoiceMatcher. A separator node built here can be
        /// passed as FirstSeparator or SecondSeparator to
        /// CreateTdCharacterSubstrFunctionExprMatcher, since those parameters accept IMatcher or
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTdSubstrFunctionSeparatorMatcher(ChoiceMatcher SeparatorPropMatcher) {
            return new MatcherProcessor.TdSubstrFunctionSeparatorMatcher(SeparatorPropMatcher);
        }
        
        public virtual IMatcher CreateTdUserValueFunctionMatcher() {
            return new MatcherProcessor.TdUserValueFunctionMatcher();
        }
        
        /// <summary>
        /// The element type is the SqlExpr from Miberia.AnsiSql.AST, written fully qualified.
        /// </summary>
        public virtual IMatcher CreateTdByExpressionSequenceMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprSeqPropMatcher) {
            // The SqlExpr sequence matcher is forwarded without change. A matcher returned here is
            // an IMatcher, not an OptionMatcher, so it cannot be passed straight as
            // ByExpressionSequence to CreateTdHashOrPartitionOrDimensionMatcher.
            return new MatcherProcessor.TdByExpressionSequenceMatcher(ExprSeqPropMatcher);
        }
        
        public virtual IMatcher CreateTdExecuteMapMatcher(IMatcher MapOptionPropMatcher) {
            return new MatcherProcessor.TdExecuteMapMatcher(MapOptionPropMatcher);
        }
        
        /// <summary>
        /// Keyword is a ChoiceMatcher and ByExpressionSequence is an OptionMatcher, passed in that
        /// order. The result is an IMatcher and does not fit the OptionMatcher-typed
        /// HashOrPartitionOrDimension parameter of CreateTdTableOperatorOnClauseMatcher.
        /// </summary>
        public virtual IMatcher CreateTdHashOrPartitionOrDimensionMatcher(ChoiceMatcher KeywordPropMatcher, OptionMatcher ByExpressionSequencePropMatcher) {
            return new MatcherProcessor.TdHashOrPartitionOrDimensionMatcher(KeywordPropMatcher, ByExpressionSequencePropMatcher);
        }
        
        public virtual IMatcher CreateTdOutTableMatcher(IMatcher NamePropMatcher, IMatcher OutputTablePropMatcher) {
            return new MatcherProcessor.TdOutTableMatcher(NamePropMatcher, OutputTablePropMatcher);
        }
        
        public virtual IMatcher CreateTdOutTableSequenceMatcher(ISeqMatcher<TdOutTable> TableSequencePropMatcher) {
            return new MatcherProcessor.TdOutTableSequenceMatcher(TableSequencePropMatcher);
        }
        
        /// <summary>
        /// Seven matchers in the order Name, TableOperatorOnClauseSequence, ExecuteMap,
        /// OutTableSequence, UsingNameValues, AsCorrelationName, ColumnNamesSequence. The on-clause
        /// property is an ISeqMatcher of TdTableOperatorOnClause, while OutTableSequence is an
        /// OptionMatcher even though CreateTdOutTableSequenceMatcher returns an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTdTableOperatorMatcher(IMatcher NamePropMatcher, ISeqMatcher<TdTableOperatorOnClause> TableOperatorOnClauseSequencePropMatcher, OptionMatcher ExecuteMapPropMatcher, OptionMatcher OutTableSequencePropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsCorrelationNamePropMatcher, OptionMatcher ColumnNamesSequencePropMatcher) {
            return new MatcherProcessor.TdTableOperatorMatcher(NamePropMatcher, TableOperatorOnClauseSequencePropMatcher, ExecuteMapPropMatcher, OutTableSequencePropMatcher, UsingNameValuesPropMatcher, AsCorrelationNamePropMatcher, ColumnNamesSequencePropMatcher);
        }
        
        /// <summary>
        /// OnExpression is the only IMatcher. AsClause, HashOrPartitionOrDimension and OrderBy are
        /// OptionMatcher, and those three must keep this order because their types alone do not
        /// tell them apart.
        /// </summary>
        public virtual IMatcher CreateTdTableOperatorOnClauseMatcher(IMatcher OnExpressionPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher HashOrPartitionOrDimensionPropMatcher, OptionMatcher OrderByPropMatcher) {
            return new MatcherProcessor.TdTableOperatorOnClauseMatcher(OnExpressionPropMatcher, AsClausePropMatcher, HashOrPartitionOrDimensionPropMatcher, OrderByPropMatcher);
        }
        
        /// <summary>
        /// Nine matchers, of which only OnOption and UsingPhase are IMatcher. The other seven are
        /// OptionMatcher, so the positional order SysfnlibDot, OnOption, HashBy, LocalOrder,
        /// UsingPhase, CalcType, Output, NullHandling, AsClause is the only thing binding each one
        /// to its property.
        /// </summary>
        public virtual IMatcher CreateTdCalcMatrixMatcher(OptionMatcher SysfnlibDotPropMatcher, IMatcher OnOptionPropMatcher, OptionMatcher HashByPropMatcher, OptionMatcher LocalOrderPropMatcher, IMatcher UsingPhasePropMatcher, OptionMatcher CalcTypePropMatcher, OptionMatcher OutputPropMatcher, OptionMatcher NullHandlingPropMatcher, OptionMatcher AsClausePropMatcher) {
            return new MatcherProcessor.TdCalcMatrixMatcher(SysfnlibDotPropMatcher, OnOptionPropMatcher, HashByPropMatcher, LocalOrderPropMatcher, UsingPhasePropMatcher, CalcTypePropMatcher, OutputPropMatcher, NullHandlingPropMatcher, AsClausePropMatcher);
        }
        
        public virtual IMatcher CreateTdCalcTypeMatcher(IMatcher QuotedStringPropMatcher) {
            return new MatcherProcessor.TdCalcTypeMatcher(QuotedStringPropMatcher);
        }
        
        /// <summary>
        /// Arguments are matched as a sequence of SqlExpr from Miberia.AnsiSql.AST.
        /// </summary>
        public virtual IMatcher CreateTdCharacterFunctionMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ArgumentsPropMatcher) {
            // The argument list is matched as a sequence of SqlExpr, the same element type that
            // TdByExpressionSequence uses, and is forwarded without wrapping.
            return new MatcherProcessor.TdCharacterFunctionMatcher(ArgumentsPropMatcher);
        }
        
        public virtual IMatcher CreateTdColumnNameDataTypeMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CharacterSetPropMatcher) {
            return new MatcherProcessor.TdColumnNameDataTypeMatcher(ColumnNamePropMatcher, DataTypePropMatcher, CharacterSetPropMatcher);
        }
        
        /// <summary>
        /// Expects a sequence whose elements are TdColumnNameDataType nodes. The matcher for one
        /// such element comes from CreateTdColumnNameDataTypeMatcher, but placing it in a sequence
        /// needs an ISeqMatcher, which this class does not build.
        /// </summary>
        public virtual IMatcher CreateTdColumnNameDataTypeListMatcher(ISeqMatcher<TdColumnNameDataType> ColumnsPropMatcher) {
            return new MatcherProcessor.TdColumnNameDataTypeListMatcher(ColumnsPropMatcher);
        }
        
        /// <summary>
        /// Value is a general matcher, and the sort expressions are matched as a sequence of
        /// SqlOrderDirection from Miberia.AnsiSql.AST. Both go to the constructor in that order.
        /// </summary>
        public virtual IMatcher CreateTdCSumFunctionMatcher(IMatcher ValuePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderDirection> SortExpressionPropMatcher) {
            return new MatcherProcessor.TdCSumFunctionMatcher(ValuePropMatcher, SortExpressionPropMatcher);
        }
    }
}
