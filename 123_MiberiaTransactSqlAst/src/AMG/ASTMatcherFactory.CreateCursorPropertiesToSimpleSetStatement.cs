/*
 * Builds matcher objects for T-SQL syntax tree nodes, with one factory method per node kind. Each
 * method returns a new MatcherProcessor matcher and passes it the per-property matchers it was
 * given, in the order received. The using aliases give every node kind a field type name that
 * resolves to OptionMatcher, IMatcher or ChoiceMatcher, so a signature shows which matcher type
 * each property position requires; properties holding lists take an ISeqMatcher of the element
 * type instead. The methods share no state, can be called in any order, and each call returns a
 * fresh object. Because every method is virtual, a subclass can override one to return a different
 * IMatcher for that node kind.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast.AMG
{
    using TSqlCursorPropertiesField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlDataTypeArgumentField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlDeleteField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlDeleteTableValuedFunctionCallField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlDoubleDotIdentifierField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlEqualDefaultField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlExprOrColumnPointerField = ChoiceMatcher;
    using TSqlForArgumentsField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlForArgumentsCallsOptionsField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlForArgumentsOptionField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlForClauseField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlForSystemTimeAllField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlForSystemTimeContainedInField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlIndexPartitionField = ChoiceMatcher;
    using TSqlInsertTargetTableValuedFunctionCallField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlKeywordEqualsExprField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlLabeledMultiStatField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlLanguageArgumentField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlLinenoStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlLocalVariableAssignExpressionField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlLocalVariableDeclareField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlMergeHintField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlToTSqlSetQueryField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlMergeStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlNaturalQualifiedJoinField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlNextValueExprField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOdbcEscapeSpecifierField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOdbcScalarFunctionField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOnContractField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOpenDataSourceTableFactorField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOpenRowsetBulkFunctionCallField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlOrderByField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlOverClauseField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlParenthesizedSelectField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlPrintField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlProcedureCallField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlRangeOptionStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlReconfigureStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlRenameObjectStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlReturnsTableTypeField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlRevertStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlRollbackTransactionStatField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlRoutineBodyField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSaveTransactionField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSendStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSessionSettingsArgumentField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSetDateformatStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSetDeadlockPriorityField = ChoiceMatcher;
    using TSqlSetIdentityInsertStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSetIsolationLevelStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSetLocalVariableStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSetStatisticsStatementField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSetUserStatementField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSetVariableMethodField = Zenletia.Common.Tools.Matching.IMatcher;
    using TSqlSignedNumericELiteralField = Zenletia.Common.Tools.Matching.OptionMatcher;
    using TSqlSimpleSetStatementField = Zenletia.Common.Tools.Matching.IMatcher;

    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Sensitivity, Scrollability and Type_Warning share the cursor-properties alias, so all
        /// three must be OptionMatcher instances, while CursorOptions takes a sequence matcher over
        /// SqlCursorOption. Arguments are forwarded by position, and three of them share one type.
        /// Reordering parameters here without reordering the constructor would therefore compile
        /// and quietly change which property each matcher checks.
        /// </summary>
        public virtual IMatcher CreateTSqlCursorPropertiesMatcher(TSqlCursorPropertiesField SensitivityPropMatcher, TSqlCursorPropertiesField ScrollabilityPropMatcher, ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher, TSqlCursorPropertiesField Type_WarningPropMatcher)
            => new MatcherProcessor.TSqlCursorPropertiesMatcher(SensitivityPropMatcher, ScrollabilityPropMatcher, CursorOptionsPropMatcher, Type_WarningPropMatcher);
        /// <summary>
        /// Single-property matcher: DataType is the only property matched, and its alias resolves
        /// to IMatcher, so any IMatcher implementation is accepted.
        /// </summary>
        public virtual IMatcher CreateTSqlDataTypeArgumentMatcher(TSqlDataTypeArgumentField DataTypePropMatcher)
            => new MatcherProcessor.TSqlDataTypeArgumentMatcher(DataTypePropMatcher);

        /// <summary>
        /// All nine property matchers share one alias and so one type, OptionMatcher. The compiler
        /// therefore cannot catch a mix-up between From and FromClause, or between Where and Using.
        /// The order Top, From, TableName, WithHint, Output, FromClause, Where, Option, Using must
        /// match the constructor exactly.
        /// </summary>
        public virtual IMatcher CreateTSqlDeleteMatcher(TSqlDeleteField TopClausePropMatcher, TSqlDeleteField FromPropMatcher, TSqlDeleteField TableNamePropMatcher, TSqlDeleteField WithHintPropMatcher, TSqlDeleteField OutputClausePropMatcher, TSqlDeleteField FromClausePropMatcher, TSqlDeleteField WherePropMatcher, TSqlDeleteField OptionClausePropMatcher, TSqlDeleteField UsingPropMatcher)
            => new MatcherProcessor.TSqlDeleteMatcher(TopClausePropMatcher, FromPropMatcher, TableNamePropMatcher, WithHintPropMatcher, OutputClausePropMatcher, FromClausePropMatcher, WherePropMatcher, OptionClausePropMatcher, UsingPropMatcher);
        /// <summary>
        /// Four of the five arguments are OptionMatcher through the alias, but TableValued is
        /// declared as a plain IMatcher, so that position alone accepts any matcher kind. The order
        /// is Top, From, TableValued, Where, Using.
        /// </summary>
        public virtual IMatcher CreateTSqlDeleteTableValuedFunctionCallMatcher(TSqlDeleteTableValuedFunctionCallField TopClausePropMatcher, TSqlDeleteTableValuedFunctionCallField FromPropMatcher, IMatcher TableValuedPropMatcher, TSqlDeleteTableValuedFunctionCallField WherePropMatcher, TSqlDeleteTableValuedFunctionCallField UsingPropMatcher)
            => new MatcherProcessor.TSqlDeleteTableValuedFunctionCallMatcher(TopClausePropMatcher, FromPropMatcher, TableValuedPropMatcher, WherePropMatcher, UsingPropMatcher);
        /// <summary>
        /// Left must be an OptionMatcher, while Right is declared as a plain IMatcher, so the two
        /// positions accept different matcher types.
        /// </summary>
        public virtual IMatcher CreateTSqlDoubleDotIdentifierMatcher(TSqlDoubleDotIdentifierField LeftPropMatcher, IMatcher RightPropMatcher)
            => new MatcherProcessor.TSqlDoubleDotIdentifierMatcher(LeftPropMatcher, RightPropMatcher);
        /// <summary>
        /// Takes no property matchers. The returned matcher is built with a parameterless
        /// constructor, so nothing about the node's contents is configured here.
        /// </summary>
        public virtual IMatcher CreateTSqlEmptyStatMatcher()
            => new MatcherProcessor.TSqlEmptyStatMatcher();
        /// <summary>
        /// Default is matched by an IMatcher through the alias. A null argument is passed on as is,
        /// because this method does no checking of its own.
        /// </summary>
        public virtual IMatcher CreateTSqlEqualDefaultMatcher(TSqlEqualDefaultField DefaultPropMatcher)
            => new MatcherProcessor.TSqlEqualDefaultMatcher(DefaultPropMatcher);
        /// <summary>
        /// Data is the only property and must be a ChoiceMatcher, this node's alias type, rather
        /// than a general IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlExprOrColumnPointerMatcher(TSqlExprOrColumnPointerField DataPropMatcher)
            => new MatcherProcessor.TSqlExprOrColumnPointerMatcher(DataPropMatcher);
        /// <summary>
        /// Browse is a single IMatcher, while Arguments is a sequence matcher whose element type is
        /// TSqlForArgumentsMode.
        /// </summary>
        public virtual IMatcher CreateTSqlForArgumentsMatcher(TSqlForArgumentsField BrowsePropMatcher, ISeqMatcher<TSqlForArgumentsMode> ArgumentsPropMatcher)
            => new MatcherProcessor.TSqlForArgumentsMatcher(BrowsePropMatcher, ArgumentsPropMatcher);
        /// <summary>
        /// Auto, Lpar, Name and Rpar all resolve to OptionMatcher, so positional order is the only
        /// thing tying each matcher to its property.
        /// </summary>
        public virtual IMatcher CreateTSqlForArgumentsCallsOptionsMatcher(TSqlForArgumentsCallsOptionsField AutoPropMatcher, TSqlForArgumentsCallsOptionsField LparPropMatcher, TSqlForArgumentsCallsOptionsField NamePropMatcher, TSqlForArgumentsCallsOptionsField RparPropMatcher)
            => new MatcherProcessor.TSqlForArgumentsCallsOptionsMatcher(AutoPropMatcher, LparPropMatcher, NamePropMatcher, RparPropMatcher);
        /// <summary>
        /// Binary then Mode, both OptionMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlForArgumentsOptionMatcher(TSqlForArgumentsOptionField BinaryPropMatcher, TSqlForArgumentsOptionField ModePropMatcher)
            => new MatcherProcessor.TSqlForArgumentsOptionMatcher(BinaryPropMatcher, ModePropMatcher);
        /// <summary>
        /// For then Arguments, both resolving to IMatcher through the for-clause alias.
        /// </summary>
        public virtual IMatcher CreateTSqlForClauseMatcher(TSqlForClauseField ForPropMatcher, TSqlForClauseField ArgumentsPropMatcher)
            => new MatcherProcessor.TSqlForClauseMatcher(ForPropMatcher, ArgumentsPropMatcher);
        /// <summary>
        /// SystemTime is the single property matched, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlForSystemTimeAllMatcher(TSqlForSystemTimeAllField SystemTimePropMatcher)
            => new MatcherProcessor.TSqlForSystemTimeAllMatcher(SystemTimePropMatcher);
        /// <summary>
        /// SystemTime first, then Dates, both IMatcher, passed in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlForSystemTimeContainedInMatcher(TSqlForSystemTimeContainedInField SystemTimePropMatcher, TSqlForSystemTimeContainedInField DatesPropMatcher)
            => new MatcherProcessor.TSqlForSystemTimeContainedInMatcher(SystemTimePropMatcher, DatesPropMatcher);
        /// <summary>
        /// Parameterless like the empty-statement factory: the matcher is created with no property
        /// matchers.
        /// </summary>
        public virtual IMatcher CreateTSqlIfExistsMatcher()
            => new MatcherProcessor.TSqlIfExistsMatcher();
        /// <summary>
        /// Value takes a ChoiceMatcher, the same alias target used by the
        /// expression-or-column-pointer and deadlock-priority factories.
        /// </summary>
        public virtual IMatcher CreateTSqlIndexPartitionMatcher(TSqlIndexPartitionField ValuePropMatcher)
            => new MatcherProcessor.TSqlIndexPartitionMatcher(ValuePropMatcher);
        /// <summary>
        /// The method name says Insertion while its parameter alias says InsertTarget. Both refer
        /// to the single TableValued property, which accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlInsertionTargetTableValuedFunctionCallMatcher(TSqlInsertTargetTableValuedFunctionCallField TableValuedPropMatcher)
            => new MatcherProcessor.TSqlInsertionTargetTableValuedFunctionCallMatcher(TableValuedPropMatcher);
        /// <summary>
        /// Keyword then Expr, both IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlKeywordEqualsExprMatcher(TSqlKeywordEqualsExprField KeywordPropMatcher, TSqlKeywordEqualsExprField ExprPropMatcher)
            => new MatcherProcessor.TSqlKeywordEqualsExprMatcher(KeywordPropMatcher, ExprPropMatcher);
        /// <summary>
        /// Label is a single IMatcher. Statements is a sequence matcher over ISqlStatement, the
        /// same element type the routine-body factory uses for its statements.
        /// </summary>
        public virtual IMatcher CreateTSqlLabeledMultiStatMatcher(TSqlLabeledMultiStatField LabelPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
            => new MatcherProcessor.TSqlLabeledMultiStatMatcher(LabelPropMatcher, StatementsPropMatcher);
        /// <summary>
        /// Matches only LanguageName, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlLanguageArgumentMatcher(TSqlLanguageArgumentField LanguageNamePropMatcher)
            => new MatcherProcessor.TSqlLanguageArgumentMatcher(LanguageNamePropMatcher);
        /// <summary>
        /// Matches only Line, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlLinenoStatementMatcher(TSqlLinenoStatementField LinePropMatcher)
            => new MatcherProcessor.TSqlLinenoStatementMatcher(LinePropMatcher);
        /// <summary>
        /// Variable, Operator and Expression are all IMatcher and are forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlLocalVariableAssignExpressionMatcher(TSqlLocalVariableAssignExpressionField VariablePropMatcher, TSqlLocalVariableAssignExpressionField OperatorPropMatcher, TSqlLocalVariableAssignExpressionField ExpressionPropMatcher)
            => new MatcherProcessor.TSqlLocalVariableAssignExpressionMatcher(VariablePropMatcher, OperatorPropMatcher, ExpressionPropMatcher);
        /// <summary>
        /// VariablesNames is declared as a plain IMatcher, while Aas, DataType and AssignExpression
        /// take OptionMatcher through the alias.
        /// </summary>
        public virtual IMatcher CreateTSqlLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, TSqlLocalVariableDeclareField AasPropMatcher, TSqlLocalVariableDeclareField DataTypePropMatcher, TSqlLocalVariableDeclareField AssignExpressionPropMatcher)
            => new MatcherProcessor.TSqlLocalVariableDeclareMatcher(VariablesNamesPropMatcher, AasPropMatcher, DataTypePropMatcher, AssignExpressionPropMatcher);
        /// <summary>
        /// Two sequence matchers sit among four OptionMatcher positions. TableHintLimitedSequence
        /// over TSqlTableHintLimited comes first, then Comma, Index and Lpar, then IndexValSequence
        /// over SqlExpr, then Rpar.
        /// </summary>
        public virtual IMatcher CreateTSqlMergeHintMatcher(ISeqMatcher<TSqlTableHintLimited> TableHintLimitedSequencePropMatcher, TSqlMergeHintField CommaPropMatcher, TSqlMergeHintField IndexPropMatcher, TSqlMergeHintField LparPropMatcher, ISeqMatcher<SqlExpr> IndexValSequencePropMatcher, TSqlMergeHintField RparPropMatcher)
            => new MatcherProcessor.TSqlMergeHintMatcher(TableHintLimitedSequencePropMatcher, CommaPropMatcher, IndexPropMatcher, LparPropMatcher, IndexValSequencePropMatcher, RparPropMatcher);
        /// <summary>
        /// Uses the TSqlToTSqlSetQueryField alias rather than one named after merge. MergeStatement
        /// is a plain IMatcher, and OrderBy, ResultOffset and FetchFirstClause take OptionMatcher.
        /// The parameter shape matches the parenthesized-select factory except for the name of the
        /// first property.
        /// </summary>
        public virtual IMatcher CreateTSqlMergeSetQueryMatcher(IMatcher MergeStatementPropMatcher, TSqlToTSqlSetQueryField OrderByPropMatcher, TSqlToTSqlSetQueryField ResultOffsetPropMatcher, TSqlToTSqlSetQueryField FetchFirstClausePropMatcher)
            => new MatcherProcessor.TSqlMergeSetQueryMatcher(MergeStatementPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher);
        /// <summary>
        /// The widest factory here, with eleven arguments. Target, MergeUsing and SearchCondition
        /// are plain IMatcher, MergeOperation is a sequence over ISqlMergeMatchOperation, and the
        /// other seven take OptionMatcher. The order WithCommonTableExpressions, Top, Into, Target,
        /// WithMergeHint, AsCorrelationName, MergeUsing, SearchCondition, MergeOperation,
        /// OutputClause, OptionClause must be kept.
        /// </summary>
        public virtual IMatcher CreateTSqlMergeStatementMatcher(TSqlMergeStatementField WithCommonTableExpressionsPropMatcher, TSqlMergeStatementField TopClausePropMatcher, TSqlMergeStatementField IntoPropMatcher, IMatcher TargetPropMatcher, TSqlMergeStatementField WithMergeHintPropMatcher, TSqlMergeStatementField AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, TSqlMergeStatementField OutputClausePropMatcher, TSqlMergeStatementField OptionClausePropMatcher)
            => new MatcherProcessor.TSqlMergeStatementMatcher(WithCommonTableExpressionsPropMatcher, TopClausePropMatcher, IntoPropMatcher, TargetPropMatcher, WithMergeHintPropMatcher, AsCorrelationNamePropMatcher, MergeUsingPropMatcher, SearchConditionPropMatcher, MergeOperationPropMatcher, OutputClausePropMatcher, OptionClausePropMatcher);
        /// <summary>
        /// Seven OptionMatcher arguments of one type are forwarded. They include PartitionBy and
        /// PartitionBy2, which the compiler cannot tell apart, so only their position distinguishes
        /// them.
        /// </summary>
        public virtual IMatcher CreateTSqlNaturalQualifiedJoinMatcher(TSqlNaturalQualifiedJoinField PartitionByPropMatcher, TSqlNaturalQualifiedJoinField NaturalPropMatcher, TSqlNaturalQualifiedJoinField TypePropMatcher, TSqlNaturalQualifiedJoinField FirstKeywordPropMatcher, TSqlNaturalQualifiedJoinField TableReference2PropMatcher, TSqlNaturalQualifiedJoinField PartitionBy2PropMatcher, TSqlNaturalQualifiedJoinField SpecificationPropMatcher)
            => new MatcherProcessor.TSqlNaturalQualifiedJoinMatcher(PartitionByPropMatcher, NaturalPropMatcher, TypePropMatcher, FirstKeywordPropMatcher, TableReference2PropMatcher, PartitionBy2PropMatcher, SpecificationPropMatcher);
        /// <summary>
        /// QualifiedName goes through the alias to IMatcher, while OverClause is typed directly as
        /// OptionMatcher without an alias.
        /// </summary>
        public virtual IMatcher CreateTSqlNextValueExprMatcher(TSqlNextValueExprField QualifiedNamePropMatcher, OptionMatcher OverClausePropMatcher)
         => new MatcherProcessor.TSqlNextValueExprMatcher(QualifiedNamePropMatcher, OverClausePropMatcher);

        /// <summary>
        /// Matches only CharacterValueExpression, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlOdbcEscapeSpecifierMatcher(TSqlOdbcEscapeSpecifierField CharacterValueExpressionPropMatcher)
            => new MatcherProcessor.TSqlOdbcEscapeSpecifierMatcher(CharacterValueExpressionPropMatcher);
        /// <summary>
        /// Name then Function, both IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlOdbcScalarFunctionMatcher(TSqlOdbcScalarFunctionField NamePropMatcher, TSqlOdbcScalarFunctionField FunctionPropMatcher)
            => new MatcherProcessor.TSqlOdbcScalarFunctionMatcher(NamePropMatcher, FunctionPropMatcher);
        /// <summary>
        /// Matches only ContractName, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlOnContractMatcher(TSqlOnContractField ContractNamePropMatcher)
            => new MatcherProcessor.TSqlOnContractMatcher(ContractNamePropMatcher);
        /// <summary>
        /// ProviderName, InitString and ObjectName are IMatcher. Options is a sequence over
        /// ISqlTableFactorOption, the same element type as the Options of the open-rowset bulk
        /// factory.
        /// </summary>
        public virtual IMatcher CreateTSqlOpenDataSourceTableFactorMatcher(TSqlOpenDataSourceTableFactorField ProviderNamePropMatcher, TSqlOpenDataSourceTableFactorField InitStringPropMatcher, TSqlOpenDataSourceTableFactorField ObjectNamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            => new MatcherProcessor.TSqlOpenDataSourceTableFactorMatcher(ProviderNamePropMatcher, InitStringPropMatcher, ObjectNamePropMatcher, OptionsPropMatcher);
        /// <summary>
        /// Path goes through the alias to IMatcher and Comma is typed directly as OptionMatcher.
        /// Two sequence matchers follow: BulkOptions over SqlNameExprValue, then Options over
        /// ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreateTSqlOpenRowsetBulkFunctionCallMatcher(TSqlOpenRowsetBulkFunctionCallField PathPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<SqlNameExprValue> BulkOptionsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            => new MatcherProcessor.TSqlOpenRowsetBulkFunctionCallMatcher(PathPropMatcher, CommaPropMatcher, BulkOptionsPropMatcher, OptionsPropMatcher);
        /// <summary>
        /// No alias is used here; the only argument is a sequence matcher over TSqlQueryHint.
        /// </summary>
        public virtual IMatcher CreateTSqlOptionClauseMatcher(ISeqMatcher<TSqlQueryHint> QueryHintsPropMatcher)
            => new MatcherProcessor.TSqlOptionClauseMatcher(QueryHintsPropMatcher);
        /// <summary>
        /// Columns is a sequence over SqlOrderByValue, while ResultOffset and Fetch take
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlOrderByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher, TSqlOrderByField ResultOffsetPropMatcher, TSqlOrderByField FetchPropMatcher)
            => new MatcherProcessor.TSqlOrderByMatcher(ColumnsPropMatcher, ResultOffsetPropMatcher, FetchPropMatcher);
        /// <summary>
        /// Matches only OrderBy, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlOverClauseMatcher(TSqlOverClauseField OrderByPropMatcher)
            => new MatcherProcessor.TSqlOverClauseMatcher(OrderByPropMatcher);
        /// <summary>
        /// SetQuery is a plain IMatcher, and the three trailing positions take OptionMatcher in the
        /// order OrderBy, ResultOffset, FetchFirstClause.
        /// </summary>
        public virtual IMatcher CreateTSqlParenthesizedSelectMatcher(IMatcher SetQueryPropMatcher, TSqlParenthesizedSelectField OrderByPropMatcher, TSqlParenthesizedSelectField ResultOffsetPropMatcher, TSqlParenthesizedSelectField FetchFirstClausePropMatcher)
            => new MatcherProcessor.TSqlParenthesizedSelectMatcher(SetQueryPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher);
        /// <summary>
        /// Parameterless, so no property matchers are forwarded.
        /// </summary>
        public virtual IMatcher CreateTSqlPartitionAllMatcher()
            => new MatcherProcessor.TSqlPartitionAllMatcher();
        /// <summary>
        /// Matches only StringExpression, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlPrintMatcher(TSqlPrintField StringExpressionPropMatcher)
            => new MatcherProcessor.TSqlPrintMatcher(StringExpressionPropMatcher);
        /// <summary>
        /// Name goes through the alias to IMatcher, while ParameterList is typed directly as
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlProcedureCallMatcher(TSqlProcedureCallField NamePropMatcher, OptionMatcher ParameterListPropMatcher)
            => new MatcherProcessor.TSqlProcedureCallMatcher(NamePropMatcher, ParameterListPropMatcher);
        /// <summary>
        /// SplitOrMerge then Boundary, both IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlRangeOptionStatementMatcher(TSqlRangeOptionStatementField SplitOrMergePropMatcher, TSqlRangeOptionStatementField BoundaryPropMatcher)
            => new MatcherProcessor.TSqlRangeOptionStatementMatcher(SplitOrMergePropMatcher, BoundaryPropMatcher);
        /// <summary>
        /// With then Override, both OptionMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlReconfigureStatementMatcher(TSqlReconfigureStatementField WithPropMatcher, TSqlReconfigureStatementField OverridePropMatcher)
            => new MatcherProcessor.TSqlReconfigureStatementMatcher(WithPropMatcher, OverridePropMatcher);
        /// <summary>
        /// OldName and NewName share the IMatcher type. Swapping them at a call site therefore
        /// compiles, and the matcher would compare the two names the wrong way round.
        /// </summary>
        public virtual IMatcher CreateTSqlRenameObjectStatementMatcher(TSqlRenameObjectStatementField OldNamePropMatcher, TSqlRenameObjectStatementField NewNamePropMatcher)
            => new MatcherProcessor.TSqlRenameObjectStatementMatcher(OldNamePropMatcher, NewNamePropMatcher);
        /// <summary>
        /// VariableName then TableElementList, both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlReturnsTableTypeMatcher(TSqlReturnsTableTypeField VariableNamePropMatcher, TSqlReturnsTableTypeField TableElementListPropMatcher)
            => new MatcherProcessor.TSqlReturnsTableTypeMatcher(VariableNamePropMatcher, TableElementListPropMatcher);
        /// <summary>
        /// With then KeyowrdEqualsExprPropMatcher, both OptionMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlRevertStatementMatcher(TSqlRevertStatementField WithPropMatcher, TSqlRevertStatementField KeyowrdEqualsExprPropMatcher)
            => new MatcherProcessor.TSqlRevertStatementMatcher(WithPropMatcher, KeyowrdEqualsExprPropMatcher);
        /// <summary>
        /// The method is named for the rollback name, but its parameter uses the
        /// rollback-transaction alias. It matches only TransactionName.
        /// </summary>
        public virtual IMatcher CreateTSqlRollbackNameMatcher(TSqlRollbackTransactionStatField TransactionNamePropMatcher)
            => new MatcherProcessor.TSqlRollbackNameMatcher(TransactionNamePropMatcher);
        /// <summary>
        /// Five OptionMatcher positions surround one sequence over ISqlStatement: Aas, Begin,
        /// ExternalName and AtomicBlock come first, then Statements, then End_.
        /// </summary>
        public virtual IMatcher CreateTSqlRoutineBodyMatcher(TSqlRoutineBodyField AasPropMatcher, TSqlRoutineBodyField BeginPropMatcher, TSqlRoutineBodyField ExternalNamePropMatcher, TSqlRoutineBodyField AtomicBlockPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, TSqlRoutineBodyField End_PropMatcher)
            => new MatcherProcessor.TSqlRoutineBodyMatcher(AasPropMatcher, BeginPropMatcher, ExternalNamePropMatcher, AtomicBlockPropMatcher, StatementsPropMatcher, End_PropMatcher);
        /// <summary>
        /// Transaction then TransactionName, both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSaveTransactionMatcher(TSqlSaveTransactionField TransactionPropMatcher, TSqlSaveTransactionField TransactionNamePropMatcher)
            => new MatcherProcessor.TSqlSaveTransactionMatcher(TransactionPropMatcher, TransactionNamePropMatcher);
        /// <summary>
        /// All three arguments are sequence matchers, with no alias. StartOptions is over
        /// ISqlSelectBodyStartOption, Columns over SqlExpr, and SelectBodyClauses over
        /// SqlSelectBodyClause.
        /// </summary>
        public virtual IMatcher CreateTSqlSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher)
            => new MatcherProcessor.TSqlSelectBodyMatcher(StartOptionsPropMatcher, ColumnsPropMatcher, SelectBodyClausesPropMatcher);
        /// <summary>
        /// Arguments, a sequence over SqlExpr, sits second, between Lpar and Rpar. The remaining
        /// Message, Type, Name and Expression positions follow, and all non-sequence positions take
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSendStatementMatcher(TSqlSendStatementField LparPropMatcher, ISeqMatcher<SqlExpr> ArgumentsPropMatcher, TSqlSendStatementField RparPropMatcher, TSqlSendStatementField MessagePropMatcher, TSqlSendStatementField TypePropMatcher, TSqlSendStatementField NamePropMatcher, TSqlSendStatementField ExpressionPropMatcher)
            => new MatcherProcessor.TSqlSendStatementMatcher(LparPropMatcher, ArgumentsPropMatcher, RparPropMatcher, MessagePropMatcher, TypePropMatcher, NamePropMatcher, ExpressionPropMatcher);
        /// <summary>
        /// No alias; the only argument is a sequence matcher over TSqlSessionSettingsArgument.
        /// </summary>
        public virtual IMatcher CreateTSqlSessionSettingsMatcher(ISeqMatcher<TSqlSessionSettingsArgument> SessionSettingsPropMatcher)
            => new MatcherProcessor.TSqlSessionSettingsMatcher(SessionSettingsPropMatcher);
        /// <summary>
        /// RequiredSetting then Expression, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSessionSettingsArgumentMatcher(TSqlSessionSettingsArgumentField RequiredSettingPropMatcher, TSqlSessionSettingsArgumentField ExpressionPropMatcher)
            => new MatcherProcessor.TSqlSessionSettingsArgumentMatcher(RequiredSettingPropMatcher, ExpressionPropMatcher);
        /// <summary>
        /// Matches only DateformatValue, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSetDateformatStatementMatcher(TSqlSetDateformatStatementField DateformatValuePropMatcher)
            => new MatcherProcessor.TSqlSetDateformatStatementMatcher(DateformatValuePropMatcher);
        /// <summary>
        /// Priority takes a ChoiceMatcher through the alias, not a general IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSetDeadlockPriorityMatcher(TSqlSetDeadlockPriorityField PriorityPropMatcher)
            => new MatcherProcessor.TSqlSetDeadlockPriorityMatcher(PriorityPropMatcher);
        /// <summary>
        /// TableName then Argument, both IMatcher, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlSetIdentityInsertStatementMatcher(TSqlSetIdentityInsertStatementField TableNamePropMatcher, TSqlSetIdentityInsertStatementField ArgumentPropMatcher)
            => new MatcherProcessor.TSqlSetIdentityInsertStatementMatcher(TableNamePropMatcher, ArgumentPropMatcher);
        /// <summary>
        /// Transaction then TransactionIsolationLevel, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSetIsolationLevelStatementMatcher(TSqlSetIsolationLevelStatementField TransactionPropMatcher, TSqlSetIsolationLevelStatementField TransactionIsolationLevelPropMatcher)
            => new MatcherProcessor.TSqlSetIsolationLevelStatementMatcher(TransactionPropMatcher, TransactionIsolationLevelPropMatcher);
        /// <summary>
        /// VariableName is a plain IMatcher, while Operator and Expr take OptionMatcher through the
        /// alias.
        /// </summary>
        public virtual IMatcher CreateTSqlSetLocalVariableStatementMatcher(IMatcher VariableNamePropMatcher, TSqlSetLocalVariableStatementField OperatorPropMatcher, TSqlSetLocalVariableStatementField ExprPropMatcher)
            => new MatcherProcessor.TSqlSetLocalVariableStatementMatcher(VariableNamePropMatcher, OperatorPropMatcher, ExprPropMatcher);
        /// <summary>
        /// Value is a sequence over SqlName, so it matches a list of names, and Argument is a
        /// single IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSetStatisticsStatementMatcher(ISeqMatcher<SqlName> ValuePropMatcher, TSqlSetStatisticsStatementField ArgumentPropMatcher)
            => new MatcherProcessor.TSqlSetStatisticsStatementMatcher(ValuePropMatcher, ArgumentPropMatcher);
        /// <summary>
        /// UserName, With and Noreset are all OptionMatcher and are forwarded in that order.
        /// </summary>
        public virtual IMatcher CreateTSqlSetUserStatementMatcher(TSqlSetUserStatementField UserNamePropMatcher, TSqlSetUserStatementField WithPropMatcher, TSqlSetUserStatementField NoresetPropMatcher)
            => new MatcherProcessor.TSqlSetUserStatementMatcher(UserNamePropMatcher, WithPropMatcher, NoresetPropMatcher);
        /// <summary>
        /// Matches only Value, through an IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSetVariableMethodMatcher(TSqlSetVariableMethodField ValuePropMatcher)
            => new MatcherProcessor.TSqlSetVariableMethodMatcher(ValuePropMatcher);
        /// <summary>
        /// Sign takes an OptionMatcher through the alias, and Literal takes a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateTSqlSignedNumericELiteralMatcher(TSqlSignedNumericELiteralField SignPropMatcher, IMatcher LiteralPropMatcher)
            => new MatcherProcessor.TSqlSignedNumericELiteralMatcher(SignPropMatcher, LiteralPropMatcher);
        /// <summary>
        /// Value then Argument, both IMatcher. This is the same shape as the statistics factory,
        /// except that Value here is a single matcher rather than a sequence over SqlName.
        /// </summary>
        public virtual IMatcher CreateTSqlSimpleSetStatementMatcher(TSqlSimpleSetStatementField ValuePropMatcher, TSqlSimpleSetStatementField ArgumentPropMatcher)
            => new MatcherProcessor.TSqlSimpleSetStatementMatcher(ValuePropMatcher, ArgumentPropMatcher);
    }
}
