// Added: the factory of matchers that this part's MatcherProcessor uses (Factory.Create<X>Matcher) but that the
// first commit does not hold; written from its callers: one virtual creator per matcher class, forwarding its
// arguments to the matcher's constructor, in the form of the other parts' ASTMatcherFactory classes.
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Hv.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Builds the matcher for an allocate-cursor node from three sub-matchers, one per
        /// property: cursor name, procedure-or-result choice and locator name. The method is
        /// virtual, so a derived factory can override it and hand back a different IMatcher; code
        /// that asks the factory for this matcher then receives the override with no change at the
        /// call site.
        /// </summary>
        public virtual IMatcher CreateHvAllocateCursorMatcher(IMatcher CursorNamePropMatcher, IMatcher ProcedureOrResultPropMatcher, IMatcher LocatorNamePropMatcher)
        {
            // Arguments reach the constructor positionally, in declaration order. All three are
            // plain IMatcher, so swapping two at a call site would still compile but would bind
            // each sub-matcher to the wrong property. This base version constructs a fresh
            // instance on every call rather than caching one.
            return new MatcherProcessor.HvAllocateCursorMatcher(CursorNamePropMatcher, ProcedureOrResultPropMatcher, LocatorNamePropMatcher);
        }

        /// <summary>
        /// The constructor receives no arguments, so every matcher this base version returns is
        /// configured identically; there is nothing to vary per call.
        /// </summary>
        public virtual IMatcher CreateHvAllocateCursorProcedureMatcher()
        {
            return new MatcherProcessor.HvAllocateCursorProcedureMatcher();
        }

        /// <summary>
        /// Like the procedure variant above, it takes no sub-matchers, so two calls differ only in
        /// object identity.
        /// </summary>
        public virtual IMatcher CreateHvAllocateCursorResultMatcher()
        {
            return new MatcherProcessor.HvAllocateCursorResultMatcher();
        }

        /// <summary>
        /// Its single argument is a sequence matcher over SqlStartOption elements, checked against
        /// the Options list rather than a single child.
        /// </summary>
        public virtual IMatcher CreateHvAlterFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.HvAlterFunctionStartMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// A single IMatcher for the Procedure property; the whole call is a one-to-one forward.
        /// </summary>
        public virtual IMatcher CreateHvAlterProcedureStartMatcher(IMatcher ProcedurePropMatcher)
        {
            return new MatcherProcessor.HvAlterProcedureStartMatcher(ProcedurePropMatcher);
        }

        /// <summary>
        /// Mixes kinds: PartitionClause is typed OptionMatcher while Name and ComputeStatistics are
        /// plain IMatcher, so a caller must supply an OptionMatcher for the middle slot or the call
        /// will not compile.
        /// </summary>
        public virtual IMatcher CreateHvAnalyzeTableMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, IMatcher ComputeStatisticsPropMatcher)
        {
            return new MatcherProcessor.HvAnalyzeTableMatcher(NamePropMatcher, PartitionClausePropMatcher, ComputeStatisticsPropMatcher);
        }

        /// <summary>
        /// One IMatcher for the DataTypeArray property, which the map and uniontype creators below
        /// also take.
        /// </summary>
        public virtual IMatcher CreateHvArrayTypeMatcher(IMatcher DataTypeArrayPropMatcher)
        {
            return new MatcherProcessor.HvArrayTypeMatcher(DataTypeArrayPropMatcher);
        }

        /// <summary>
        /// Five sub-matchers in constructor order: ColumnNameList, TableOptions (a sequence of
        /// ISqlCreateTableOption), Aas, TableSubquery and WithOrWithoutData. Only TableSubquery is
        /// a plain IMatcher; three are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvAsSelectTableContentMatcher(OptionMatcher ColumnNameListPropMatcher, ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher)
        {
            return new MatcherProcessor.HvAsSelectTableContentMatcher(ColumnNameListPropMatcher, TableOptionsPropMatcher, AasPropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher);
        }

        /// <summary>
        /// Name comes before AssignmentExpr; both are IMatcher, so their order is kept only by
        /// position.
        /// </summary>
        public virtual IMatcher CreateHvAssignmentStatMatcher(IMatcher NamePropMatcher, IMatcher AssignmentExprPropMatcher)
        {
            return new MatcherProcessor.HvAssignmentStatMatcher(NamePropMatcher, AssignmentExprPropMatcher);
        }

        /// <summary>
        /// Left and Right are both IMatcher; reversing them at a call site compiles and matches the
        /// operands the other way round.
        /// </summary>
        public virtual IMatcher CreateHvBitwiseExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            // The same Left, Right order is repeated by the div, double-equal, equal and regexp
            // creators below.
            return new MatcherProcessor.HvBitwiseExprMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Both arguments, SearchCondition and EnableOrDisableOption, are typed OptionMatcher; none
        /// is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvCheckConstraintDefinitionMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher EnableOrDisableOptionPropMatcher)
        {
            return new MatcherProcessor.HvCheckConstraintDefinitionMatcher(SearchConditionPropMatcher, EnableOrDisableOptionPropMatcher);
        }

        /// <summary>
        /// Six sub-matchers: Cluster and NumBuckets are plain IMatcher, ElementList is a sequence
        /// of SqlExpr lying between the Lpar and Rpar OptionMatcher slots, and SortedBy is an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvClusteredByMatcher(IMatcher ClusterPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> ElementListPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher SortedByPropMatcher, IMatcher NumBucketsPropMatcher)
        {
            return new MatcherProcessor.HvClusteredByMatcher(ClusterPropMatcher, LparPropMatcher, ElementListPropMatcher, RparPropMatcher, SortedByPropMatcher, NumBucketsPropMatcher);
        }

        /// <summary>
        /// No arguments; the constructed matcher carries no sub-matchers.
        /// </summary>
        public virtual IMatcher CreateHvClusteredMatcher()
        {
            return new MatcherProcessor.HvClusteredMatcher();
        }

        /// <summary>
        /// ColumnName is the only plain IMatcher; Colon and ColumnType are OptionMatcher, and
        /// ColumnOptions is a sequence over ISqlColumnDefinitionOption.
        /// </summary>
        public virtual IMatcher CreateHvColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ColonPropMatcher, OptionMatcher ColumnTypePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
        {
            return new MatcherProcessor.HvColumnDefinitionMatcher(ColumnNamePropMatcher, ColonPropMatcher, ColumnTypePropMatcher, ColumnOptionsPropMatcher);
        }

        /// <summary>
        /// Name is required as an IMatcher, Comment is passed as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvColumnNameMatcher(IMatcher NamePropMatcher, OptionMatcher CommentPropMatcher)
        {
            return new MatcherProcessor.HvColumnNameMatcher(NamePropMatcher, CommentPropMatcher);
        }

        /// <summary>
        /// One IMatcher for the Literal property.
        /// </summary>
        public virtual IMatcher CreateHvCommentMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.HvCommentMatcher(LiteralPropMatcher);
        }

        /// <summary>
        /// Its one argument, ForClause, is typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvComputeStatisticsMatcher(OptionMatcher ForClausePropMatcher)
        {
            return new MatcherProcessor.HvComputeStatisticsMatcher(ForClausePropMatcher);
        }

        /// <summary>
        /// Name is a plain IMatcher; ColumnNameList and TableSampleClause are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvComputeStatsMatcher(IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher, OptionMatcher TableSampleClausePropMatcher)
        {
            return new MatcherProcessor.HvComputeStatsMatcher(NamePropMatcher, ColumnNameListPropMatcher, TableSampleClausePropMatcher);
        }

        /// <summary>
        /// OrReplace comes first as an OptionMatcher, then Procedure as a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvCreateProcedureStartMatcher(OptionMatcher OrReplacePropMatcher, IMatcher ProcedurePropMatcher)
        {
            return new MatcherProcessor.HvCreateProcedureStartMatcher(OrReplacePropMatcher, ProcedurePropMatcher);
        }

        /// <summary>
        /// Takes eight sub-matchers, the most of any creator here. CursorName is the only plain
        /// IMatcher; the other seven are OptionMatcher, so nothing but position keeps Declare,
        /// CursorProperties, For, AsOrIs, SetQueryOrName, Expr and UpdatabilityClause apart.
        /// </summary>
        public virtual IMatcher CreateHvCursorDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher AsOrIsPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher ExprPropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
        {
            return new MatcherProcessor.HvCursorDeclareMatcher(DeclarePropMatcher, CursorNamePropMatcher, CursorPropertiesPropMatcher, ForPropMatcher, AsOrIsPropMatcher, SetQueryOrNamePropMatcher, ExprPropMatcher, UpdatabilityClausePropMatcher);
        }

        /// <summary>
        /// Name then Keyword, both IMatcher; the type-attribute-access creator below takes the same
        /// pair in the same order.
        /// </summary>
        public virtual IMatcher CreateHvCursorNameAttributeMatcher(IMatcher NamePropMatcher, IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.HvCursorNameAttributeMatcher(NamePropMatcher, KeywordPropMatcher);
        }

        /// <summary>
        /// Types is a sequence matcher whose elements are SqlDataType.
        /// </summary>
        public virtual IMatcher CreateHvDataTypeArrayMatcher(ISeqMatcher<SqlDataType> TypesPropMatcher)
        {
            return new MatcherProcessor.HvDataTypeArrayMatcher(TypesPropMatcher);
        }

        /// <summary>
        /// Each of the delimited-collection, lines, map-keys and null creators takes a single Body
        /// IMatcher and forwards it.
        /// </summary>
        public virtual IMatcher CreateHvDelimitedCollectionMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedCollectionMatcher(BodyPropMatcher);
        }

        /// <summary>
        /// Differs from its delimited siblings by a second argument, Escaped, typed OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvDelimitedFieldsMatcher(IMatcher BodyPropMatcher, OptionMatcher EscapedPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedFieldsMatcher(BodyPropMatcher, EscapedPropMatcher);
        }

        public virtual IMatcher CreateHvDelimitedLinesMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedLinesMatcher(BodyPropMatcher);
        }

        public virtual IMatcher CreateHvDelimitedMapKeysMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedMapKeysMatcher(BodyPropMatcher);
        }

        public virtual IMatcher CreateHvDelimitedNullMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedNullMatcher(BodyPropMatcher);
        }

        /// <summary>
        /// Three plain IMatcher arguments: DefinedTerminated, AsOrBy and Char.
        /// </summary>
        public virtual IMatcher CreateHvDelimitedOptionBodyMatcher(IMatcher DefinedTerminatedPropMatcher, IMatcher AsOrByPropMatcher, IMatcher CharPropMatcher)
        {
            return new MatcherProcessor.HvDelimitedOptionBodyMatcher(DefinedTerminatedPropMatcher, AsOrByPropMatcher, CharPropMatcher);
        }

        /// <summary>
        /// Parameter types are written with their full Zenletia.Common.Tools.Matching namespace;
        /// Object and Name are IMatcher and Extended is an OptionMatcher between them.
        /// </summary>
        public virtual IMatcher CreateHvDescribeDatabaseMatcher(Zenletia.Common.Tools.Matching.IMatcher ObjectPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExtendedPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.HvDescribeDatabaseMatcher(ObjectPropMatcher, ExtendedPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Four arguments with TableName the only plain IMatcher; Specified, PartitionClause and
        /// ColumnName are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvDescribeTableMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SpecifiedPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.HvDescribeTableMatcher(SpecifiedPropMatcher, TableNamePropMatcher, PartitionClausePropMatcher, ColumnNamePropMatcher);
        }

        /// <summary>
        /// Novalidate and RelyOrNorely are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvDisableOptionMatcher(OptionMatcher NovalidatePropMatcher, OptionMatcher RelyOrNorelyPropMatcher)
        {
            return new MatcherProcessor.HvDisableOptionMatcher(NovalidatePropMatcher, RelyOrNorelyPropMatcher);
        }

        /// <summary>
        /// Columns is a sequence over SqlOrderByValue, the same element type the sort-by and
        /// select-cluster-by creators use.
        /// </summary>
        public virtual IMatcher CreateHvDistributeByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvDistributeByMatcher(ColumnsPropMatcher);
        }

        public virtual IMatcher CreateHvDivExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.HvDivExprMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateHvDoubleEqlExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.HvDoubleEqlExprMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// PartitionClauses is a sequence of HvPartitionClause; IfExists, IgnoreProtection and
        /// Purge around it are all OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvDropPartitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher, OptionMatcher IgnoreProtectionPropMatcher, OptionMatcher PurgePropMatcher)
        {
            return new MatcherProcessor.HvDropPartitionMatcher(IfExistsPropMatcher, PartitionClausesPropMatcher, IgnoreProtectionPropMatcher, PurgePropMatcher);
        }

        /// <summary>
        /// No arguments, as with the other fixed-form matchers in this class.
        /// </summary>
        public virtual IMatcher CreateHvEnableOptionMatcher()
        {
            return new MatcherProcessor.HvEnableOptionMatcher();
        }

        public virtual IMatcher CreateHvEqualExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.HvEqualExprMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// One IMatcher for the Char property.
        /// </summary>
        public virtual IMatcher CreateHvEscapedMatcher(IMatcher CharPropMatcher)
        {
            return new MatcherProcessor.HvEscapedMatcher(CharPropMatcher);
        }

        /// <summary>
        /// ArgumentList is a sequence matcher over SqlArgumentBase elements.
        /// </summary>
        public virtual IMatcher CreateHvExecuteBodyArgumentListMatcher(ISeqMatcher<SqlArgumentBase> ArgumentListPropMatcher)
        {
            return new MatcherProcessor.HvExecuteBodyArgumentListMatcher(ArgumentListPropMatcher);
        }

        public virtual IMatcher CreateHvExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.HvExpressionMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// All and ColumnNames are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvForClauseMatcher(OptionMatcher AllPropMatcher, OptionMatcher ColumnNamesPropMatcher)
        {
            return new MatcherProcessor.HvForClauseMatcher(AllPropMatcher, ColumnNamesPropMatcher);
        }

        public virtual IMatcher CreateHvGlobalStartOptionMatcher()
        {
            return new MatcherProcessor.HvGlobalStartOptionMatcher();
        }

        public virtual IMatcher CreateHvIgnoreProtectionMatcher()
        {
            return new MatcherProcessor.HvIgnoreProtectionMatcher();
        }

        public virtual IMatcher CreateHvInAndOutParameterModeMatcher()
        {
            return new MatcherProcessor.HvInAndOutParameterModeMatcher();
        }

        /// <summary>
        /// InputClassName precedes OutputClassName; both IMatcher, so swapping them compiles.
        /// </summary>
        public virtual IMatcher CreateHvInputFormatMatcher(IMatcher InputClassNamePropMatcher, IMatcher OutputClassNamePropMatcher)
        {
            return new MatcherProcessor.HvInputFormatMatcher(InputClassNamePropMatcher, OutputClassNamePropMatcher);
        }

        /// <summary>
        /// InsertStatements is a sequence of SqlInsertStatement, written with its full namespace
        /// although that namespace is imported above.
        /// </summary>
        public virtual IMatcher CreateHvInsertFromClauseMatcher(IMatcher FromClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlInsertStatement> InsertStatementsPropMatcher)
        {
            return new MatcherProcessor.HvInsertFromClauseMatcher(FromClausePropMatcher, InsertStatementsPropMatcher);
        }

        /// <summary>
        /// Six sub-matchers; KeywordWriteInto and InsertionTarget are plain IMatcher, while Table,
        /// Into, PartitionClause and InsertBody are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvInsertIntoBodyMatcher(IMatcher KeywordWriteIntoPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher InsertBodyPropMatcher)
        {
            return new MatcherProcessor.HvInsertIntoBodyMatcher(KeywordWriteIntoPropMatcher, TablePropMatcher, IntoPropMatcher, InsertionTargetPropMatcher, PartitionClausePropMatcher, InsertBodyPropMatcher);
        }

        /// <summary>
        /// Its only argument, Name, is an OptionMatcher rather than a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvInvalidateMetadataMatcher(OptionMatcher NamePropMatcher)
        {
            return new MatcherProcessor.HvInvalidateMetadataMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Three plain IMatcher arguments in the order Minus, PlusMinus, FlagName.
        /// </summary>
        public virtual IMatcher CreateHvJvmBooleanFlagMatcher(IMatcher MinusPropMatcher, IMatcher PlusMinusPropMatcher, IMatcher FlagNamePropMatcher)
        {
            return new MatcherProcessor.HvJvmBooleanFlagMatcher(MinusPropMatcher, PlusMinusPropMatcher, FlagNamePropMatcher);
        }

        /// <summary>
        /// Minus then Name, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvJvmCustomFlagMatcher(IMatcher MinusPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.HvJvmCustomFlagMatcher(MinusPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Flags is a sequence matcher over IHvJvmFlag elements.
        /// </summary>
        public virtual IMatcher CreateHvJvmFlagListExprMatcher(ISeqMatcher<IHvJvmFlag> FlagsPropMatcher)
        {
            return new MatcherProcessor.HvJvmFlagListExprMatcher(FlagsPropMatcher);
        }

        /// <summary>
        /// Expr is required, TableAlias is an OptionMatcher, and Columns is a sequence of
        /// SqlAsClause.
        /// </summary>
        public virtual IMatcher CreateHvLateralViewMatcher(IMatcher ExprPropMatcher, OptionMatcher TableAliasPropMatcher, ISeqMatcher<SqlAsClause> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvLateralViewMatcher(ExprPropMatcher, TableAliasPropMatcher, ColumnsPropMatcher);
        }

        /// <summary>
        /// Left is an OptionMatcher and SemiAnti a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvLeftSemiOrAntiJoinMatcher(OptionMatcher LeftPropMatcher, IMatcher SemiAntiPropMatcher)
        {
            return new MatcherProcessor.HvLeftSemiOrAntiJoinMatcher(LeftPropMatcher, SemiAntiPropMatcher);
        }

        /// <summary>
        /// SourcePath and DestinationTable are plain IMatcher; Local and Overwrite are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvLoadDataMatcher(OptionMatcher LocalPropMatcher, IMatcher SourcePathPropMatcher, OptionMatcher OverwritePropMatcher, IMatcher DestinationTablePropMatcher)
        {
            return new MatcherProcessor.HvLoadDataMatcher(LocalPropMatcher, SourcePathPropMatcher, OverwritePropMatcher, DestinationTablePropMatcher);
        }

        /// <summary>
        /// VariablesNames is the only plain IMatcher; Constant, DataType, NotNull and
        /// AssignExpression are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher ConstantPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
            return new MatcherProcessor.HvLocalVariableDeclareMatcher(VariablesNamesPropMatcher, ConstantPropMatcher, DataTypePropMatcher, NotNullPropMatcher, AssignExpressionPropMatcher);
        }

        /// <summary>
        /// Compared with the multi-line declare creator above, it has Aas in place of Constant and
        /// lacks NotNull.
        /// </summary>
        public virtual IMatcher CreateHvLocalVariableDeclareSingleLineMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
            return new MatcherProcessor.HvLocalVariableDeclareSingleLineMatcher(VariablesNamesPropMatcher, AasPropMatcher, DataTypePropMatcher, AssignExpressionPropMatcher);
        }

        /// <summary>
        /// VariableName then Expression, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvLocalVariableSetMatcher(IMatcher VariableNamePropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.HvLocalVariableSetMatcher(VariableNamePropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Six sub-matchers forming two parenthesized groups: Lpar, VariablesNames and Rpar, then
        /// Lpar2, VariablesExpre and Rpar2. VariablesExpre is a sequence of SqlExpr; the four
        /// parenthesis slots are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvLocalVariableSetParenMatcher(OptionMatcher LparPropMatcher, IMatcher VariablesNamesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Lpar2PropMatcher, ISeqMatcher<SqlExpr> VariablesExprePropMatcher, OptionMatcher Rpar2PropMatcher)
        {
            return new MatcherProcessor.HvLocalVariableSetParenMatcher(LparPropMatcher, VariablesNamesPropMatcher, RparPropMatcher, Lpar2PropMatcher, VariablesExprePropMatcher, Rpar2PropMatcher);
        }

        public virtual IMatcher CreateHvLocationMatcher(IMatcher PathPropMatcher)
        {
            return new MatcherProcessor.HvLocationMatcher(PathPropMatcher);
        }

        /// <summary>
        /// Takes the same single DataTypeArray IMatcher as the array creator.
        /// </summary>
        public virtual IMatcher CreateHvMapTypeMatcher(IMatcher DataTypeArrayPropMatcher)
        {
            return new MatcherProcessor.HvMapTypeMatcher(DataTypeArrayPropMatcher);
        }

        public virtual IMatcher CreateHvNotSymbolOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.HvNotSymbolOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// CursorName and QueryOrExpr are IMatcher; Using is an OptionMatcher, all written with
        /// their full namespace.
        /// </summary>
        public virtual IMatcher CreateHvOpenStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher CursorNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher QueryOrExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher)
        {
            return new MatcherProcessor.HvOpenStatementMatcher(CursorNamePropMatcher, QueryOrExprPropMatcher, UsingPropMatcher);
        }

        /// <summary>
        /// Expr is a sequence of SqlExpr followed by IfNotExists as an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvPartitionClauseMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher IfNotExistsPropMatcher)
        {
            return new MatcherProcessor.HvPartitionClauseMatcher(ExprPropMatcher, IfNotExistsPropMatcher);
        }

        /// <summary>
        /// Columns is a sequence of SqlColumnDefinition, not of SqlOrderByValue as in the sort and
        /// distribute creators.
        /// </summary>
        public virtual IMatcher CreateHvPartitionedByMatcher(ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvPartitionedByMatcher(ColumnsPropMatcher);
        }

        public virtual IMatcher CreateHvQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher)
        {
            return new MatcherProcessor.HvQueryMatcher(QueryPropMatcher);
        }

        /// <summary>
        /// ReaderWriter then ClassName, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvRecordReaderWriterClassMatcher(IMatcher ReaderWriterPropMatcher, IMatcher ClassNamePropMatcher)
        {
            return new MatcherProcessor.HvRecordReaderWriterClassMatcher(ReaderWriterPropMatcher, ClassNamePropMatcher);
        }

        /// <summary>
        /// Five sub-matchers; ReferencingColumnList and ReferencesSpecification are plain IMatcher,
        /// the other three are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvReferentialConstraintDefinitionMatcher(IMatcher ReferencingColumnListPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ReferencingPeriodSpecificationPropMatcher, IMatcher ReferencesSpecificationPropMatcher, OptionMatcher DisableOptionPropMatcher)
        {
            return new MatcherProcessor.HvReferentialConstraintDefinitionMatcher(ReferencingColumnListPropMatcher, CommaPropMatcher, ReferencingPeriodSpecificationPropMatcher, ReferencesSpecificationPropMatcher, DisableOptionPropMatcher);
        }

        public virtual IMatcher CreateHvRefreshMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher)
        {
            return new MatcherProcessor.HvRefreshMatcher(NamePropMatcher, PartitionClausePropMatcher);
        }

        /// <summary>
        /// Same Left, Right form and positional risk as the other binary-expression creators.
        /// </summary>
        public virtual IMatcher CreateHvRegexpMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.HvRegexpMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Same argument shape as the alter-function creator: one sequence over SqlStartOption.
        /// </summary>
        public virtual IMatcher CreateHvReplaceFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.HvReplaceFunctionStartMatcher(OptionsPropMatcher);
        }

        public virtual IMatcher CreateHvReplaceProcedureStartMatcher(IMatcher ProcedurePropMatcher)
        {
            return new MatcherProcessor.HvReplaceProcedureStartMatcher(ProcedurePropMatcher);
        }

        public virtual IMatcher CreateHvRoutineBodyExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.HvRoutineBodyExprMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateHvRoutineBodyStartIsMatcher()
        {
            return new MatcherProcessor.HvRoutineBodyStartIsMatcher();
        }

        public virtual IMatcher CreateHvRoutineBodyStatMatcher(IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.HvRoutineBodyStatMatcher(StatementPropMatcher);
        }

        /// <summary>
        /// DelimitedBody is a sequence matcher over HvRowFormatDelimitedOption.
        /// </summary>
        public virtual IMatcher CreateHvRowFormatDelimitedMatcher(ISeqMatcher<HvRowFormatDelimitedOption> DelimitedBodyPropMatcher)
        {
            return new MatcherProcessor.HvRowFormatDelimitedMatcher(DelimitedBodyPropMatcher);
        }

        public virtual IMatcher CreateHvRowFormatMatcher(IMatcher RowFormatOptionPropMatcher)
        {
            return new MatcherProcessor.HvRowFormatMatcher(RowFormatOptionPropMatcher);
        }

        /// <summary>
        /// SerdeName is required; WithSerdeProperties is an OptionMatcher, matching the
        /// stored-by-body creator's shape.
        /// </summary>
        public virtual IMatcher CreateHvRowFormatSerdeMatcher(IMatcher SerdeNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher)
        {
            return new MatcherProcessor.HvRowFormatSerdeMatcher(SerdeNamePropMatcher, WithSerdePropertiesPropMatcher);
        }

        /// <summary>
        /// The element type is written with global::, so lookup of
        /// Miberia.AnsiSql.AST.SqlOrderByValue starts at the root namespace.
        /// </summary>
        public virtual IMatcher CreateHvSelectClusterByMatcher(ISeqMatcher<global::Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvSelectClusterByMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Value is a sequence matcher over HvSetItem elements.
        /// </summary>
        public virtual IMatcher CreateHvSetStatementMatcher(ISeqMatcher<HvSetItem> ValuePropMatcher)
        {
            return new MatcherProcessor.HvSetStatementMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// SetUnsetKeyword precedes TableProperties; both are IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvSetTablePropertiesMatcher(IMatcher SetUnsetKeywordPropMatcher, IMatcher TablePropertiesPropMatcher)
        {
            return new MatcherProcessor.HvSetTablePropertiesMatcher(SetUnsetKeywordPropMatcher, TablePropertiesPropMatcher);
        }

        public virtual IMatcher CreateHvSetUnsetLocationMatcher(IMatcher SetUnsetPropMatcher, IMatcher LocationExprPropMatcher)
        {
            return new MatcherProcessor.HvSetUnsetLocationMatcher(SetUnsetPropMatcher, LocationExprPropMatcher);
        }

        public virtual IMatcher CreateHvSetUnsetSerdePropertiesMatcher(IMatcher SetUnsetPropMatcher, IMatcher PropertiesPropMatcher)
        {
            return new MatcherProcessor.HvSetUnsetSerdePropertiesMatcher(SetUnsetPropMatcher, PropertiesPropMatcher);
        }

        /// <summary>
        /// Name is the only plain IMatcher; PartitionClause, WhereClause, OrderBy and LimitClause
        /// are OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvShowPartitionsMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher LimitClausePropMatcher)
        {
            return new MatcherProcessor.HvShowPartitionsMatcher(NamePropMatcher, PartitionClausePropMatcher, WhereClausePropMatcher, OrderByPropMatcher, LimitClausePropMatcher);
        }

        /// <summary>
        /// ColumnList is an IMatcher, OnValues a sequence of SqlExpr, and StoredAs an
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvSkewedByMatcher(IMatcher ColumnListPropMatcher, ISeqMatcher<SqlExpr> OnValuesPropMatcher, OptionMatcher StoredAsPropMatcher)
        {
            return new MatcherProcessor.HvSkewedByMatcher(ColumnListPropMatcher, OnValuesPropMatcher, StoredAsPropMatcher);
        }

        public virtual IMatcher CreateHvSortByMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvSortByMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Columns here is a sequence of SqlColumnNameElement, unlike the sort-by creator whose
        /// elements are SqlOrderByValue.
        /// </summary>
        public virtual IMatcher CreateHvSortedByMatcher(ISeqMatcher<SqlColumnNameElement> ColumnsPropMatcher)
        {
            return new MatcherProcessor.HvSortedByMatcher(ColumnsPropMatcher);
        }

        /// <summary>
        /// Stat is required and Semicolon is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvStatMatcher(IMatcher StatPropMatcher,OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.HvStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        public virtual IMatcher CreateHvStoredAsFileTypeMatcher(IMatcher StoredAsKeywordPropMatcher)
        {
            return new MatcherProcessor.HvStoredAsFileTypeMatcher(StoredAsKeywordPropMatcher);
        }

        public virtual IMatcher CreateHvStoredByBodyMatcher(IMatcher ClassNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher)
        {
            return new MatcherProcessor.HvStoredByBodyMatcher(ClassNamePropMatcher, WithSerdePropertiesPropMatcher);
        }

        /// <summary>
        /// AsOrBy then StoredOption, both IMatcher.
        /// </summary>
        public virtual IMatcher CreateHvStoredMatcher(IMatcher AsOrByPropMatcher, IMatcher StoredOptionPropMatcher)
        {
            return new MatcherProcessor.HvStoredMatcher(AsOrByPropMatcher, StoredOptionPropMatcher);
        }

        public virtual IMatcher CreateHvTableCommentMatcher(IMatcher TableCommentPropMatcher)
        {
            return new MatcherProcessor.HvTableCommentMatcher(TableCommentPropMatcher);
        }

        /// <summary>
        /// Arguments is a sequence over ISqlDdlOption, written with its full namespace.
        /// </summary>
        public virtual IMatcher CreateHvTablePropertiesMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> ArgumentsPropMatcher)
        {
            return new MatcherProcessor.HvTablePropertiesMatcher(ArgumentsPropMatcher);
        }

        public virtual IMatcher CreateHvTypeAttributeAccessMatcher(IMatcher NamePropMatcher, IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.HvTypeAttributeAccessMatcher(NamePropMatcher, KeywordPropMatcher);
        }

        public virtual IMatcher CreateHvUniontypeTypeMatcher(IMatcher DataTypeArrayPropMatcher)
        {
            return new MatcherProcessor.HvUniontypeTypeMatcher(DataTypeArrayPropMatcher);
        }

        /// <summary>
        /// Six sub-matchers: Unique is a plain IMatcher, ColumnList a sequence of
        /// SqlColumnNameElement, and Lpar, OverlapsSpecification, Rpar and DisableOption are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateHvUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DisableOptionPropMatcher)
        {
            return new MatcherProcessor.HvUniqueConstraintDefinitionMatcher(UniquePropMatcher, LparPropMatcher, ColumnListPropMatcher, OverlapsSpecificationPropMatcher, RparPropMatcher, DisableOptionPropMatcher);
        }

        public virtual IMatcher CreateHvUseDatabaseMatcher(IMatcher DatabaseNamePropMatcher)
        {
            return new MatcherProcessor.HvUseDatabaseMatcher(DatabaseNamePropMatcher);
        }

        public virtual IMatcher CreateHvViewCommentMatcher(IMatcher CommentPropMatcher)
        {
            return new MatcherProcessor.HvViewCommentMatcher(CommentPropMatcher);
        }

        public virtual IMatcher CreateHvViewTablePropertiesMatcher(IMatcher TablePropertiesPropMatcher)
        {
            return new MatcherProcessor.HvViewTablePropertiesMatcher(TablePropertiesPropMatcher);
        }

        public virtual IMatcher CreateHvWithSerdePropertiesMatcher(IMatcher PropertiesPropMatcher)
        {
            // Last creator; like every method here it only forwards its argument to the matching
            // constructor and returns the result as IMatcher.
            return new MatcherProcessor.HvWithSerdePropertiesMatcher(PropertiesPropMatcher);
        }
    }
}
