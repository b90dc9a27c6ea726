/*
 * Builds, while a processor is being constructed, a lookup table that pairs integer keys from
 * Db2Constants with the methods that turn an ICompound and an IPrepareContext into an IMatcher. It
 * also gives each processor its own ASTMatcherFactory. The table is a plain array indexed by key
 * value, so a lookup is one index operation. An unregistered key reads back as null and fails only
 * if that null slot is invoked. Field initializers run first, then the base constructor, then this
 * constructor body, which fills the table without calling any prepare method.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Set by a field initializer, so it exists before BaseMatcherProcessor's constructor runs
        /// and before the table below is built. Each processor instance gets its own factory
        /// object. The field is public and not readonly, so code outside the class can replace it
        /// after construction. Anything that copied the old reference keeps using the old factory.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Runs after the base constructor, so the table built here replaces whatever the functions
        /// field held at that point. Because the class is abstract, this public constructor is
        /// reached only through the constructors of derived processors. A fresh array is allocated
        /// for each instance, so two processors never share a table, and changing one instance's
        /// slots does not touch another's.
        /// </summary>
        public MatcherProcessor()
        {
            // An array length of 515 gives valid keys 0 through 514. A key of 514 lands in the
            // last slot. A key of 515 or more, or a negative key, would throw
            // IndexOutOfRangeException in its assignment and stop the processor from being
            // constructed. Slots that no line below assigns keep the default null, and invoking
            // such a null slot throws NullReferenceException.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[515];
            // Each right-hand side is a method group converted to Func<ICompound, IPrepareContext,
            // IMatcher>. The compiler therefore requires each listed prepare method to accept
            // those two parameters and return a reference convertible to IMatcher. Changing a
            // method's signature breaks its line at compile time instead of failing at lookup. The
            // body holds 432 such assignments.
            functions[Db2Constants.ColumnAlterationCompress] = PrepareColumnAlterationCompressMatcher;
            functions[Db2Constants.ColumnAlterationDropColumnSecurity] = PrepareColumnAlterationDropColumnSecurityMatcher;
            functions[Db2Constants.ColumnAlterationDropGenerated] = PrepareColumnAlterationDropGeneratedMatcher;
            functions[Db2Constants.ColumnAlterationSecured] = PrepareColumnAlterationSecuredMatcher;
            functions[Db2Constants.ColumnAlterationSetDataType] = PrepareColumnAlterationSetDataTypeMatcher;
            functions[Db2Constants.ColumnAlterationSetExpression] = PrepareColumnAlterationSetExpressionMatcher;
            functions[Db2Constants.ColumnAlterationSetGeneratedClause] = PrepareColumnAlterationSetGeneratedClauseMatcher;
            functions[Db2Constants.ColumnAlterationSetHidden] = PrepareColumnAlterationSetHiddenMatcher;
            functions[Db2Constants.ColumnAlterationSetInline] = PrepareColumnAlterationSetInlineMatcher;
            // A line's position in this list has no effect on lookup; only the integer value of
            // the key picks the slot. For example, a key whose value is 40 always lands in
            // functions[40], wherever its line appears. Entries are grouped loosely by name, and
            // moving a line changes nothing unless two keys share a value.
            functions[Db2Constants.CompressOff] = PrepareCompressOffMatcher;
            // If two keys in this body had the same value, the later assignment would overwrite
            // the earlier one without any warning. The earlier prepare method would then be
            // unreachable through the table. A new key therefore needs a value that no other key
            // in this body uses and that stays below the array length of 515.
            functions[Db2Constants.AlterTableAccessControl] = PrepareAlterTableAccessControlMatcher;
            functions[Db2Constants.AlterTableActivateNotLogged] = PrepareAlterTableActivateNotLoggedMatcher;
            functions[Db2Constants.AlterTableAddDistributionClause] = PrepareAlterTableAddDistributionClauseMatcher;
            functions[Db2Constants.AlterTableAddMaterialized] = PrepareAlterTableAddMaterializedMatcher;
            functions[Db2Constants.AlterTableAddPartition] = PrepareAlterTableAddPartitionMatcher;
            functions[Db2Constants.AlterTableAddPeriod] = PrepareAlterTableAddPeriodMatcher;
            functions[Db2Constants.AlterTableAddRestrict] = PrepareAlterTableAddRestrictMatcher;
            functions[Db2Constants.AlterTableAddSecurityPolicy] = PrepareAlterTableAddSecurityPolicyMatcher;
            functions[Db2Constants.AlterTableAddVersioning] = PrepareAlterTableAddVersioningMatcher;
            functions[Db2Constants.AlterTableAlterCheck] = PrepareAlterTableAlterCheckMatcher;
            functions[Db2Constants.AlterTableAlterConstraint] = PrepareAlterTableAlterConstraintMatcher;
            functions[Db2Constants.AlterTableAlterForeignKey] = PrepareAlterTableAlterForeignKeyMatcher;
            functions[Db2Constants.AlterTableAppend] = PrepareAlterTableAppendMatcher;
            functions[Db2Constants.AlterTableAttachPartition] = PrepareAlterTableAttachPartitionMatcher;
            functions[Db2Constants.AlterTableCompress] = PrepareAlterTableCompressMatcher;
            functions[Db2Constants.AlterTableDataCapture] = PrepareAlterTableDataCaptureMatcher;
            functions[Db2Constants.AlterTableDetachPartition] = PrepareAlterTableDetachPartitionMatcher;
            // The table does no fallback between related keys. A Drop variant whose key is missing
            // from this list reads back as null, even if a similarly named key is registered. To
            // add support for another variant, give it its own key and its own line here.
            functions[Db2Constants.AlterTableDropConstraintName] = PrepareAlterTableDropConstraintNameMatcher;
            functions[Db2Constants.AlterTableDropDistribution] = PrepareAlterTableDropDistributionMatcher;
            functions[Db2Constants.AlterTableDropForeignKey] = PrepareAlterTableDropForeignKeyMatcher;
            functions[Db2Constants.AlterTableDropPeriod] = PrepareAlterTableDropPeriodMatcher;
            functions[Db2Constants.AlterTableDropPrimaryKey] = PrepareAlterTableDropPrimaryKeyMatcher;
            functions[Db2Constants.AlterTableDropQuery] = PrepareAlterTableDropQueryMatcher;
            functions[Db2Constants.AlterTableDropRestrict] = PrepareAlterTableDropRestrictMatcher;
            functions[Db2Constants.AlterTableDropSecurityPolicy] = PrepareAlterTableDropSecurityPolicyMatcher;
            functions[Db2Constants.AlterTableDropVersioning] = PrepareAlterTableDropVersioningMatcher;
            functions[Db2Constants.AlterTableLocksize] = PrepareAlterTableLocksizeMatcher;
            functions[Db2Constants.AlterTableLogIndex] = PrepareAlterTableLogIndexMatcher;
            functions[Db2Constants.AlterTablePctfree] = PrepareAlterTablePctfreeMatcher;
            functions[Db2Constants.AlterTableValueCompression] = PrepareAlterTableValueCompressionMatcher;
            functions[Db2Constants.AlterTableVolatile] = PrepareAlterTableVolatileMatcher;
            // Creating these delegates does not run the prepare methods. Each method runs only
            // when something later invokes its slot with a compound node and a prepare context.
            // Work or failures inside a prepare method therefore never surface during
            // construction.
            functions[Db2Constants.AttachOption] = PrepareAttachOptionMatcher;
            // If a listed prepare method is an instance method, the delegate stored for it
            // captures this processor. The table then keeps the processor reachable, and each call
            // runs against this instance's state rather than against another processor's.
            functions[Db2Constants.AlterNicknameLocalNameClause] = PrepareAlterNicknameLocalNameClauseMatcher;
            functions[Db2Constants.AlterNicknameLocalTypeClause] = PrepareAlterNicknameLocalTypeClauseMatcher;
            functions[Db2Constants.AlterNicknameAddConstraint] = PrepareAlterNicknameAddConstraintMatcher;
            functions[Db2Constants.AlterNicknameAllowDisallowCaching] = PrepareAlterNicknameAllowDisallowCachingMatcher;
            functions[Db2Constants.AlterNicknameAlterColumn] = PrepareAlterNicknameAlterColumnMatcher;
            functions[Db2Constants.AlterNickNameAlterConstraint] = PrepareAlterNickNameAlterConstraintMatcher;
            functions[Db2Constants.AlterNicknameDrop] = PrepareAlterNicknameDropMatcher;
            functions[Db2Constants.AlterNicknameStatement] = PrepareAlterNicknameStatementMatcher;
            // These two clause keys get slots of their own among the nickname entries. The table
            // is flat, so a clause that appears inside another clause is still stored at the top
            // level under its own key, not reached through its parent's entry.
            functions[Db2Constants.CheckOrConstraintClause] = PrepareCheckOrConstraintClauseMatcher;
            functions[Db2Constants.ForeignKeyClause] = PrepareForeignKeyClauseMatcher;
            functions[Db2Constants.AlterNicknameOption] = PrepareAlterNicknameOptionMatcher;
            functions[Db2Constants.AlterNicknameOptionClause] = PrepareAlterNicknameOptionClauseMatcher;
            // Each YesNo key maps to its own prepare method; no single handler is shared among
            // them. Adding another yes/no style option means adding a key and a matching line
            // here, not extending an existing method's entry.
            functions[Db2Constants.CloseYesNo] = PrepareCloseYesNoMatcher;
            functions[Db2Constants.Cluster] = PrepareClusterMatcher;
            functions[Db2Constants.CollectStatistics] = PrepareCollectStatisticsMatcher;
            functions[Db2Constants.CopyYesNo] = PrepareCopyYesNoMatcher;
            functions[Db2Constants.DeferYesNo] = PrepareDeferYesNoMatcher;
            functions[Db2Constants.Define] = PrepareDefineMatcher;
            functions[Db2Constants.Detailed] = PrepareDetailedMatcher;
            functions[Db2Constants.EraseYesNo] = PrepareEraseYesNoMatcher;
            functions[Db2Constants.ExtendUsing] = PrepareExtendUsingMatcher;
            functions[Db2Constants.FreePage] = PrepareFreePageMatcher;
            functions[Db2Constants.Gbpcache] = PrepareGbpcacheMatcher;
            functions[Db2Constants.IndexOptionPctfree] = PrepareIndexOptionPctfreeMatcher;
            functions[Db2Constants.InTablespace] = PrepareInTablespaceMatcher;
            functions[Db2Constants.Minpctused] = PrepareMinpctusedMatcher;
            functions[Db2Constants.NoneIndexOption] = PrepareNoneIndexOptionMatcher;
            functions[Db2Constants.NullKeys] = PrepareNullKeysMatcher;
            functions[Db2Constants.Padded] = PreparePaddedMatcher;
            functions[Db2Constants.PageSplit] = PreparePageSplitMatcher;
            // If a prepare method converted here is virtual, the delegate binds to the most
            // derived override when it is created. A derived processor that overrides one of these
            // methods therefore gets its override stored in the table, even though this
            // constructor runs before the derived constructor's body.
            functions[Db2Constants.PartitionByIndexElement] = PreparePartitionByIndexElementMatcher;
            functions[Db2Constants.PartitionByIndexOption] = PreparePartitionByIndexOptionMatcher;
            functions[Db2Constants.Partitioned] = PreparePartitionedMatcher;
            functions[Db2Constants.PiecesizeInteger] = PreparePiecesizeIntegerMatcher;
            functions[Db2Constants.Priqty] = PreparePriqtyMatcher;
            functions[Db2Constants.RandomOption] = PrepareRandomOptionMatcher;
            functions[Db2Constants.ReverseScans] = PrepareReverseScansMatcher;
            functions[Db2Constants.Secqty] = PrepareSecqtyMatcher;
            functions[Db2Constants.SpecificationOnly] = PrepareSpecificationOnlyMatcher;
            functions[Db2Constants.UsingSpecification] = PrepareUsingSpecificationMatcher;
            functions[Db2Constants.UsingStogroup] = PrepareUsingStogroupMatcher;
            functions[Db2Constants.VcatCatalogName] = PrepareVcatCatalogNameMatcher;
            // The generated-column and column-option keys follow. Each method group must resolve
            // on this class or one of its bases when the constructor is compiled. Renaming or
            // removing a prepare method fails the build at its line, not at run time.
            functions[Db2Constants.AsGeneratedExpressionClause] = PrepareAsGeneratedExpressionClauseMatcher;
            functions[Db2Constants.AsRowChangeTimestampClause] = PrepareAsRowChangeTimestampClauseMatcher;
            functions[Db2Constants.AsRowTransactionStartIdClause] = PrepareAsRowTransactionStartIdClauseMatcher;
            functions[Db2Constants.ColumnOptionCompressSystem] = PrepareColumnOptionCompressSystemMatcher;
            functions[Db2Constants.ColumnOptionHidden] = PrepareColumnOptionHiddenMatcher;
            functions[Db2Constants.ColumnOptionInlineLength] = PrepareColumnOptionInlineLengthMatcher;
            functions[Db2Constants.ColumnOptionScope] = PrepareColumnOptionScopeMatcher;
            functions[Db2Constants.ColumnOptionSecuredWith] = PrepareColumnOptionSecuredWithMatcher;
            functions[Db2Constants.DefaultOption] = PrepareDefaultOptionMatcher;
            functions[Db2Constants.EnableDisableQueryOptimization] = PrepareEnableDisableQueryOptimizationMatcher;
            functions[Db2Constants.EnforcedTrusted] = PrepareEnforcedTrustedMatcher;
            functions[Db2Constants.LobOption] = PrepareLobOptionMatcher;
            functions[Db2Constants.TrustedKeyword] = PrepareTrustedKeywordMatcher;
            // These keys are stored beside the column options only by their position in the
            // source. Lookup depends solely on key values, so grouping lines differently would not
            // change which method a key reaches.
            functions[Db2Constants.ColumnAttributes] = PrepareColumnAttributesMatcher;
            functions[Db2Constants.LikeClauseColumnDefaultOption] = PrepareLikeClauseColumnDefaultOptionMatcher;
            functions[Db2Constants.LikeClauseIdentityOption] = PrepareLikeClauseIdentityOptionMatcher;
            // The create-table option keys begin here. Nothing in this body checks that a key is
            // assigned at most once. A line repeated with the same key and method is harmless,
            // because the same delegate target is written to the same slot twice. A repeated key
            // with a different method silently replaces the earlier entry.
            functions[Db2Constants.AppendOption] = PrepareAppendOptionMatcher;
            functions[Db2Constants.BoundarySpec] = PrepareBoundarySpecMatcher;
            functions[Db2Constants.CcsidAsciiUnicode] = PrepareCcsidAsciiUnicodeMatcher;
            functions[Db2Constants.CompressClause] = PrepareCompressClauseMatcher;
            functions[Db2Constants.CreateTableOptionsClause] = PrepareCreateTableOptionsClauseMatcher;
            functions[Db2Constants.CreateTableOptionsElement] = PrepareCreateTableOptionsElementMatcher;
            functions[Db2Constants.CurrentSpecialRegister] = PrepareCurrentSpecialRegisterMatcher;
            functions[Db2Constants.DataCapture] = PrepareDataCaptureMatcher;
            functions[Db2Constants.DateTimeSpecialRegister] = PrepareDateTimeSpecialRegisterMatcher;
            functions[Db2Constants.DimensionsClause] = PrepareDimensionsClauseMatcher;
            functions[Db2Constants.DimensionsClauseElement] = PrepareDimensionsClauseElementMatcher;
            functions[Db2Constants.DistributeByOn] = PrepareDistributeByOnMatcher;
            functions[Db2Constants.DistributionClause] = PrepareDistributionClauseMatcher;
            functions[Db2Constants.DistributionClauseColumnName] = PrepareDistributionClauseColumnNameMatcher;
            functions[Db2Constants.DistributionClauseKeyword] = PrepareDistributionClauseKeywordMatcher;
            functions[Db2Constants.EndingAt] = PrepareEndingAtMatcher;
            functions[Db2Constants.NotLoggedInitially] = PrepareNotLoggedInitiallyMatcher;
            functions[Db2Constants.OnRollback] = PrepareOnRollbackMatcher;
            functions[Db2Constants.OrganizeBy] = PrepareOrganizeByMatcher;
            functions[Db2Constants.OrganizeByDimensionsClause] = PrepareOrganizeByDimensionsClauseMatcher;
            functions[Db2Constants.OrganizeByInsertTime] = PrepareOrganizeByInsertTimeMatcher;
            functions[Db2Constants.OrganizeByKeySequence] = PrepareOrganizeByKeySequenceMatcher;
            functions[Db2Constants.OrganizeByRowColumn] = PrepareOrganizeByRowColumnMatcher;
            // The partition keys below sit together by name only. Each maps to its own method, and
            // their relative order carries no meaning for lookup or for matching.
            functions[Db2Constants.PartitionBySize] = PreparePartitionBySizeMatcher;
            functions[Db2Constants.PartitionElement] = PreparePartitionElementMatcher;
            functions[Db2Constants.PartitionHashSpace] = PreparePartitionHashSpaceMatcher;
            functions[Db2Constants.PartitioningClause] = PreparePartitioningClauseMatcher;
            functions[Db2Constants.PartitioningKey] = PreparePartitioningKeyMatcher;
            functions[Db2Constants.PartitionRangeWidth] = PreparePartitionRangeWidthMatcher;
            functions[Db2Constants.PartitionTablespace] = PreparePartitionTablespaceMatcher;
            functions[Db2Constants.Pctfree] = PreparePctfreeMatcher;
            functions[Db2Constants.RangePartitionSpec] = PrepareRangePartitionSpecMatcher;
            functions[Db2Constants.Replicated] = PrepareReplicatedMatcher;
            functions[Db2Constants.SecurityPolicy] = PrepareSecurityPolicyMatcher;
            functions[Db2Constants.SequenceGeneratorElement] = PrepareSequenceGeneratorElementMatcher;
            functions[Db2Constants.SequenceKeySpec] = PrepareSequenceKeySpecMatcher;
            functions[Db2Constants.SequenceKeySpecElement] = PrepareSequenceKeySpecElementMatcher;
            functions[Db2Constants.StartingClause] = PrepareStartingClauseMatcher;
            functions[Db2Constants.StartingEndingClauseElement] = PrepareStartingEndingClauseElementMatcher;
            functions[Db2Constants.StartingEndingOptions] = PrepareStartingEndingOptionsMatcher;
            functions[Db2Constants.TablespaceClause] = PrepareTablespaceClauseMatcher;
            functions[Db2Constants.TablespaceDatabaseOption] = PrepareTablespaceDatabaseOptionMatcher;
            functions[Db2Constants.TablespaceDefinition] = PrepareTablespaceDefinitionMatcher;
            functions[Db2Constants.ValueCompression] = PrepareValueCompressionMatcher;
            functions[Db2Constants.Values] = PrepareValuesMatcher;
            functions[Db2Constants.VolatileOption] = PrepareVolatileOptionMatcher;
            functions[Db2Constants.WithRestrictOnDrop] = PrepareWithRestrictOnDropMatcher;
            // Result-table, materialized-query and typed-table definition keys follow. Like the
            // others, each must stay below 515, or its assignment throws and construction of the
            // processor fails.
            functions[Db2Constants.AsResultTable] = PrepareAsResultTableMatcher;
            functions[Db2Constants.BusinessTimeWithoutOverlaps] = PrepareBusinessTimeWithoutOverlapsMatcher;
            functions[Db2Constants.CcsiClause] = PrepareCcsiClauseMatcher;
            functions[Db2Constants.CheckConstraintDefinition] = PrepareCheckConstraintDefinitionMatcher;
            functions[Db2Constants.DataInitiallyDeferred] = PrepareDataInitiallyDeferredMatcher;
            functions[Db2Constants.DefinitionOnly] = PrepareDefinitionOnlyMatcher;
            functions[Db2Constants.ForStringSubtypeData] = PrepareForStringSubtypeDataMatcher;
            functions[Db2Constants.Hierarchy] = PrepareHierarchyMatcher;
            functions[Db2Constants.MaintainedBy] = PrepareMaintainedByMatcher;
            functions[Db2Constants.MaterializedQueryDefinition] = PrepareMaterializedQueryDefinitionMatcher;
            functions[Db2Constants.OfTypeName] = PrepareOfTypeNameMatcher;
            functions[Db2Constants.OIDColumnDefinition] = PrepareOIDColumnDefinitionMatcher;
            functions[Db2Constants.PeriodDefinition] = PreparePeriodDefinitionMatcher;
            functions[Db2Constants.RefreshableTable] = PrepareRefreshableTableMatcher;
            functions[Db2Constants.RefreshableTableMaintainedBy] = PrepareRefreshableTableMaintainedByMatcher;
            functions[Db2Constants.RefreshableTableOptimization] = PrepareRefreshableTableOptimizationMatcher;
            functions[Db2Constants.RefreshDeferredImmediate] = PrepareRefreshDeferredImmediateMatcher;
            functions[Db2Constants.StagingTableDefinition] = PrepareStagingTableDefinitionMatcher;
            functions[Db2Constants.Summary] = PrepareSummaryMatcher;
            functions[Db2Constants.TypedElementConstraint] = PrepareTypedElementConstraintMatcher;
            functions[Db2Constants.UnderClause] = PrepareUnderClauseMatcher;
            functions[Db2Constants.WithOptions] = PrepareWithOptionsMatcher;
            functions[Db2Constants.WithReplace] = PrepareWithReplaceMatcher;
            // The distinct-type and view definition entries that follow register keys whose
            // methods share the common delegate signature. The table stores no extra information
            // per key beyond the delegate itself.
            functions[Db2Constants.CreateDistinctTypeStart] = PrepareCreateDistinctTypeStartMatcher;
            functions[Db2Constants.WithComparisonsOption] = PrepareWithComparisonsOptionMatcher;
            functions[Db2Constants.ColumnOptionReadOnly] = PrepareColumnOptionReadOnlyMatcher;
            functions[Db2Constants.OfTypeViewDefinition] = PrepareOfTypeViewDefinitionMatcher;
            functions[Db2Constants.RootViewDefinition] = PrepareRootViewDefinitionMatcher;
            functions[Db2Constants.SubViewDefinition] = PrepareSubViewDefinitionMatcher;
            functions[Db2Constants.WithRowMovement] = PrepareWithRowMovementMatcher;
            // The functions field points at the new array from the first line of the body, so the
            // array is already partly filled while these lines run. If any assignment threw, the
            // constructor would not complete, and the half-built processor would not be returned
            // to the caller.
            functions[Db2Constants.AnchoredDataType] = PrepareAnchoredDataTypeMatcher;
            functions[Db2Constants.ArrayDataType] = PrepareArrayDataTypeMatcher;
            functions[Db2Constants.DistinctDataType] = PrepareDistinctDataTypeMatcher;
            functions[Db2Constants.GraphicType] = PrepareGraphicTypeMatcher;
            functions[Db2Constants.LengthUnit] = PrepareLengthUnitMatcher;
            functions[Db2Constants.LongDataType] = PrepareLongDataTypeMatcher;
            functions[Db2Constants.ParenthesizedTypedColumnList] = PrepareParenthesizedTypedColumnListMatcher;
            functions[Db2Constants.RefType] = PrepareRefTypeMatcher;
            functions[Db2Constants.RowDataType] = PrepareRowDataTypeMatcher;
            functions[Db2Constants.SecurityLabelType] = PrepareSecurityLabelTypeMatcher;
            functions[Db2Constants.TableTypeAnchored] = PrepareTableTypeAnchoredMatcher;
            functions[Db2Constants.TableTypeElementOf] = PrepareTableTypeElementOfMatcher;
            functions[Db2Constants.TableTypeName] = PrepareTableTypeNameMatcher;
            functions[Db2Constants.TypeDeclaration] = PrepareTypeDeclarationMatcher;
            // The block of statement, loading-option and table-reference keys starts here and runs
            // through the XmlRegularColumnDefinition entry. Because keys are used directly as
            // array indices, a key's value alone decides its slot, whatever group its line belongs
            // to.
            functions[Db2Constants.AllArgument] = PrepareAllArgumentMatcher;
            functions[Db2Constants.AnalyzeTableFactor] = PrepareAnalyzeTableFactorMatcher;
            functions[Db2Constants.AsCorrelationName] = PrepareAsCorrelationNameMatcher;
            functions[Db2Constants.AtomicOption] = PrepareAtomicOptionMatcher;
            functions[Db2Constants.BoolStyleOption] = PrepareBoolStyleOptionMatcher;
            functions[Db2Constants.BuildMissingIndexes] = PrepareBuildMissingIndexesMatcher;
            functions[Db2Constants.ByRef] = PrepareByRefMatcher;
            functions[Db2Constants.CardinalityClause] = PrepareCardinalityClauseMatcher;
            functions[Db2Constants.CardinalityOption] = PrepareCardinalityOptionMatcher;
            functions[Db2Constants.Column] = PrepareColumnMatcher;
            functions[Db2Constants.ColumnDelimiterOption] = PrepareColumnDelimiterOptionMatcher;
            functions[Db2Constants.ColumnList] = PrepareColumnListMatcher;
            functions[Db2Constants.CompoundStat] = PrepareCompoundStatMatcher;
            functions[Db2Constants.CompressOption] = PrepareCompressOptionMatcher;
            functions[Db2Constants.ConditionInformation] = PrepareConditionInformationMatcher;
            functions[Db2Constants.ConditionInformationItem] = PrepareConditionInformationItemMatcher;
            functions[Db2Constants.ContainerOption] = PrepareContainerOptionMatcher;
            functions[Db2Constants.ContinueHandler] = PrepareContinueHandlerMatcher;
            functions[Db2Constants.CrInStringOption] = PrepareCrInStringOptionMatcher;
            functions[Db2Constants.CtrlCharsOption] = PrepareCtrlCharsOptionMatcher;
            // Statement keys such as DataInsertStatement and DeleteStatement are stored the same
            // way as small option keys. The table draws no distinction between a whole statement
            // and a single clause; each is just an index paired with a method.
            functions[Db2Constants.DataInsertStatement] = PrepareDataInsertStatementMatcher;
            functions[Db2Constants.DataObjectOption] = PrepareDataObjectOptionMatcher;
            functions[Db2Constants.DateDelimOption] = PrepareDateDelimOptionMatcher;
            functions[Db2Constants.DateFormatOption] = PrepareDateFormatOptionMatcher;
            functions[Db2Constants.DateStyleOption] = PrepareDateStyleOptionMatcher;
            functions[Db2Constants.DateTimeDelimOption] = PrepareDateTimeDelimOptionMatcher;
            functions[Db2Constants.DateTimeExpression] = PrepareDateTimeExpressionMatcher;
            functions[Db2Constants.DecimalCharacterOption] = PrepareDecimalCharacterOptionMatcher;
            functions[Db2Constants.DecimalDelimOption] = PrepareDecimalDelimOptionMatcher;
            functions[Db2Constants.DecPlusBlankOption] = PrepareDecPlusBlankOptionMatcher;
            functions[Db2Constants.DeleteStatement] = PrepareDeleteStatementMatcher;
            functions[Db2Constants.DelimiterOption] = PrepareDelimiterOptionMatcher;
            functions[Db2Constants.ElementOf] = PrepareElementOfMatcher;
            functions[Db2Constants.ElseIgnore] = PrepareElseIgnoreMatcher;
            functions[Db2Constants.EncodingOption] = PrepareEncodingOptionMatcher;
            functions[Db2Constants.ExecuteBodyForClause] = PrepareExecuteBodyForClauseMatcher;
            functions[Db2Constants.ExternalTableReference] = PrepareExternalTableReferenceMatcher;
            functions[Db2Constants.FileNameOption] = PrepareFileNameOptionMatcher;
            functions[Db2Constants.FillRecordOption] = PrepareFillRecordOptionMatcher;
            functions[Db2Constants.FormatFileFormatOption] = PrepareFormatFileFormatOptionMatcher;
            functions[Db2Constants.ForPeriodClause] = PrepareForPeriodClauseMatcher;
            functions[Db2Constants.FunctionalDependency] = PrepareFunctionalDependencyMatcher;
            functions[Db2Constants.IgnoreZeroTrimNullsOption] = PrepareIgnoreZeroTrimNullsOptionMatcher;
            // The option keys in this run each receive a separate method. A key with no line here,
            // even one similar to these, produces a null slot, and calling that slot throws
            // NullReferenceException.
            functions[Db2Constants.ImportingOptionWithSeparator] = PrepareImportingOptionWithSeparatorMatcher;
            functions[Db2Constants.IncludeColumns] = PrepareIncludeColumnsMatcher;
            functions[Db2Constants.IncludeHeaderColumnNamesOption] = PrepareIncludeHeaderColumnNamesOptionMatcher;
            functions[Db2Constants.IncludeHiddenOption] = PrepareIncludeHiddenOptionMatcher;
            functions[Db2Constants.IncludeLongVarColumns] = PrepareIncludeLongVarColumnsMatcher;
            functions[Db2Constants.InputSequence] = PrepareInputSequenceMatcher;
            functions[Db2Constants.LateralTableFactor] = PrepareLateralTableFactorMatcher;
            functions[Db2Constants.LfInStringOption] = PrepareLfInStringOptionMatcher;
            functions[Db2Constants.LockRequestClause] = PrepareLockRequestClauseMatcher;
            functions[Db2Constants.MaxErrorsOption] = PrepareMaxErrorsOptionMatcher;
            functions[Db2Constants.MaxRowsOption] = PrepareMaxRowsOptionMatcher;
            functions[Db2Constants.MergeDeleteSpecification] = PrepareMergeDeleteSpecificationMatcher;
            functions[Db2Constants.MergeSignalStatement] = PrepareMergeSignalStatementMatcher;
            // The merge-related keys have separate entries for the statement and for its update,
            // delete and signal parts. Each part is reached through its own slot, never through
            // the MergeStatement entry.
            functions[Db2Constants.MergeStatement] = PrepareMergeStatementMatcher;
            functions[Db2Constants.MergeUpdateSpecification] = PrepareMergeUpdateSpecificationMatcher;
            functions[Db2Constants.MeridianDelimOption] = PrepareMeridianDelimOptionMatcher;
            functions[Db2Constants.NestedTableExpression] = PrepareNestedTableExpressionMatcher;
            functions[Db2Constants.NoLogOption] = PrepareNoLogOptionMatcher;
            functions[Db2Constants.NoWait] = PrepareNoWaitMatcher;
            functions[Db2Constants.NToNArgument] = PrepareNToNArgumentMatcher;
            functions[Db2Constants.NullValueOption] = PrepareNullValueOptionMatcher;
            functions[Db2Constants.OrderOfTableDesignator] = PrepareOrderOfTableDesignatorMatcher;
            functions[Db2Constants.ParameterDeclarationValue] = PrepareParameterDeclarationValueMatcher;
            functions[Db2Constants.PartitionList] = PreparePartitionListMatcher;
            functions[Db2Constants.PartitionOption] = PreparePartitionOptionMatcher;
            functions[Db2Constants.ProcedureBody] = PrepareProcedureBodyMatcher;
            functions[Db2Constants.ProcedureDeclaration] = PrepareProcedureDeclarationMatcher;
            functions[Db2Constants.QuotedNullOption] = PrepareQuotedNullOptionMatcher;
            functions[Db2Constants.QuotedValueStringDelimiterOption] = PrepareQuotedValueStringDelimiterOptionMatcher;
            functions[Db2Constants.RecordDelimOption] = PrepareRecordDelimOptionMatcher;
            functions[Db2Constants.RemoteSourceOption] = PrepareRemoteSourceOptionMatcher;
            functions[Db2Constants.RequiredQuotesOption] = PrepareRequiredQuotesOptionMatcher;
            functions[Db2Constants.RequireMatchingIndexes] = PrepareRequireMatchingIndexesMatcher;
            functions[Db2Constants.SecuredWithSecurity] = PrepareSecuredWithSecurityMatcher;
            functions[Db2Constants.SkipLocked] = PrepareSkipLockedMatcher;
            functions[Db2Constants.SkipRowsOption] = PrepareSkipRowsOptionMatcher;
            functions[Db2Constants.SocketBufSizeOption] = PrepareSocketBufSizeOptionMatcher;
            functions[Db2Constants.SpecificContinueValue] = PrepareSpecificContinueValueMatcher;
            functions[Db2Constants.Stat] = PrepareStatMatcher;
            functions[Db2Constants.StatementInformation] = PrepareStatementInformationMatcher;
            functions[Db2Constants.StrictNumericOption] = PrepareStrictNumericOptionMatcher;
            functions[Db2Constants.TableFunctionExpr] = PrepareTableFunctionExprMatcher;
            functions[Db2Constants.TableFunctionReference] = PrepareTableFunctionReferenceMatcher;
            functions[Db2Constants.TimeDelimOption] = PrepareTimeDelimOptionMatcher;
            functions[Db2Constants.TimeFormatOption] = PrepareTimeFormatOptionMatcher;
            functions[Db2Constants.TimeRoundNanosOrTimeExtraZerosOption] = PrepareTimeRoundNanosOrTimeExtraZerosOptionMatcher;
            functions[Db2Constants.TimestampFormatOption] = PrepareTimestampFormatOptionMatcher;
            functions[Db2Constants.TrimBlanksOption] = PrepareTrimBlanksOptionMatcher;
            functions[Db2Constants.TruncStringTrucateStringOption] = PrepareTruncStringTrucateStringOptionMatcher;
            functions[Db2Constants.TypedTableOption] = PrepareTypedTableOptionMatcher;
            functions[Db2Constants.WaitForOutcome] = PrepareWaitForOutcomeMatcher;
            functions[Db2Constants.WaitTimeSec] = PrepareWaitTimeSecMatcher;
            functions[Db2Constants.WithEmptyTable] = PrepareWithEmptyTableMatcher;
            functions[Db2Constants.WithIsolationLevel] = PrepareWithIsolationLevelMatcher;
            functions[Db2Constants.WithReturn] = PrepareWithReturnMatcher;
            functions[Db2Constants.XmlPassingClauseExpr] = PrepareXmlPassingClauseExprMatcher;
            functions[Db2Constants.XmlRegularColumnDefinition] = PrepareXmlRegularColumnDefinitionMatcher;
            // The expression and predicate keys start here. As elsewhere, only method groups are
            // stored. No matcher is built until a slot is invoked, so a prepare method's cost is
            // paid per call, not once per processor.
            functions[Db2Constants.AccordingToClause] = PrepareAccordingToClauseMatcher;
            functions[Db2Constants.ArrayFullSelect] = PrepareArrayFullSelectMatcher;
            functions[Db2Constants.AttributeAccess] = PrepareAttributeAccessMatcher;
            functions[Db2Constants.BooleanPredicate] = PrepareBooleanPredicateMatcher;
            functions[Db2Constants.ConcatExpr] = PrepareConcatExprMatcher;
            functions[Db2Constants.CurrentServerExpr] = PrepareCurrentServerExprMatcher;
            functions[Db2Constants.CursorPredicate] = PrepareCursorPredicateMatcher;
            functions[Db2Constants.FormatJsonBson] = PrepareFormatJsonBsonMatcher;
            functions[Db2Constants.FunctionCastExpr] = PrepareFunctionCastExprMatcher;
            functions[Db2Constants.HostParameterName] = PrepareHostParameterNameMatcher;
            functions[Db2Constants.IndicatorParameter] = PrepareIndicatorParameterMatcher;
            functions[Db2Constants.IsValidatedPredicate] = PrepareIsValidatedPredicateMatcher;
            functions[Db2Constants.JsonExistsFunction] = PrepareJsonExistsFunctionMatcher;
            functions[Db2Constants.OfDynamicType] = PrepareOfDynamicTypeMatcher;
            functions[Db2Constants.OnErrorClause] = PrepareOnErrorClauseMatcher;
            functions[Db2Constants.PreviousValueExpr] = PreparePreviousValueExprMatcher;
            functions[Db2Constants.RowChangeExpression] = PrepareRowChangeExpressionMatcher;
            functions[Db2Constants.Selectivity] = PrepareSelectivityMatcher;
            functions[Db2Constants.TypeStringConstantExpr] = PrepareTypeStringConstantExprMatcher;
            functions[Db2Constants.VariableAttribute] = PrepareVariableAttributeMatcher;
            functions[Db2Constants.XmlExistsFunction] = PrepareXmlExistsFunctionMatcher;
            functions[Db2Constants.XmlExistsPassing] = PrepareXmlExistsPassingMatcher;
            functions[Db2Constants.XmlSchemaIdName] = PrepareXmlSchemaIdNameMatcher;
            functions[Db2Constants.XmlSchemaNoNamespace] = PrepareXmlSchemaNoNamespaceMatcher;
            functions[Db2Constants.XmlSchemaUriLocationValue] = PrepareXmlSchemaUriLocationValueMatcher;
            functions[Db2Constants.XmlSchemaUriNoNamespaceLocation] = PrepareXmlSchemaUriNoNamespaceLocationMatcher;
            functions[Db2Constants.XQueryArgument] = PrepareXQueryArgumentMatcher;
            // The special-register keys that follow each map to a distinct prepare method. Adding
            // a new register means choosing an unused key below 515 and a line pairing it with its
            // method.
            functions[Db2Constants.ClientKeyword] = PrepareClientKeywordMatcher;
            functions[Db2Constants.CurrentClientKeyword] = PrepareCurrentClientKeywordMatcher;
            functions[Db2Constants.CurrentDbpartitionnum] = PrepareCurrentDbpartitionnumMatcher;
            functions[Db2Constants.CurrentDecfloatRoundingMode] = PrepareCurrentDecfloatRoundingModeMatcher;
            functions[Db2Constants.CurrentDefaultTransformGroup] = PrepareCurrentDefaultTransformGroupMatcher;
            functions[Db2Constants.CurrentDegree] = PrepareCurrentDegreeMatcher;
            functions[Db2Constants.CurrentExplainMode] = PrepareCurrentExplainModeMatcher;
            functions[Db2Constants.CurrentExplainSnapshot] = PrepareCurrentExplainSnapshotMatcher;
            functions[Db2Constants.CurrentFederatedAsynchrony] = PrepareCurrentFederatedAsynchronyMatcher;
            functions[Db2Constants.CurrentImplicitXmlparseOption] = PrepareCurrentImplicitXmlparseOptionMatcher;
            functions[Db2Constants.CurrentIsolation] = PrepareCurrentIsolationMatcher;
            functions[Db2Constants.CurrentLocaleLcKeyword] = PrepareCurrentLocaleLcKeywordMatcher;
            functions[Db2Constants.CurrentLockTimeout] = PrepareCurrentLockTimeoutMatcher;
            functions[Db2Constants.CurrentMaintainedTable] = PrepareCurrentMaintainedTableMatcher;
            functions[Db2Constants.CurrentMdcRolloutMode] = PrepareCurrentMdcRolloutModeMatcher;
            functions[Db2Constants.CurrentOptimizationProfile] = PrepareCurrentOptimizationProfileMatcher;
            functions[Db2Constants.CurrentPackagePath] = PrepareCurrentPackagePathMatcher;
            functions[Db2Constants.CurrentPath] = PrepareCurrentPathMatcher;
            functions[Db2Constants.CurrentQueryOptimization] = PrepareCurrentQueryOptimizationMatcher;
            functions[Db2Constants.CurrentRefreshAge] = PrepareCurrentRefreshAgeMatcher;
            functions[Db2Constants.CurrentSqlCcflags] = PrepareCurrentSqlCcflagsMatcher;
            functions[Db2Constants.CurrentTemporalBusinessTime] = PrepareCurrentTemporalBusinessTimeMatcher;
            functions[Db2Constants.CurrentTemporalSystemTime] = PrepareCurrentTemporalSystemTimeMatcher;
            functions[Db2Constants.CurrentTimezone] = PrepareCurrentTimezoneMatcher;
            functions[Db2Constants.CurrentUnderscoreServer] = PrepareCurrentUnderscoreServerMatcher;
            functions[Db2Constants.CurrentUnderscoreTimezone] = PrepareCurrentUnderscoreTimezoneMatcher;
            // The entries from here through the InsertStatement line mix control, role,
            // error-state and insert keys. Their order beside each other has no effect on the
            // slots they fill.
            functions[Db2Constants.ControlAction] = PrepareControlActionMatcher;
            functions[Db2Constants.RoleName] = PrepareRoleNameMatcher;
            functions[Db2Constants.ErrorStateWithEscapeCondition] = PrepareErrorStateWithEscapeConditionMatcher;
            functions[Db2Constants.ErrorStateWithParenthesizedCondition] = PrepareErrorStateWithParenthesizedConditionMatcher;
            functions[Db2Constants.SpecificConditionName] = PrepareSpecificConditionNameMatcher;
            functions[Db2Constants.SpecificConditionSqlState] = PrepareSpecificConditionSqlStateMatcher;
            functions[Db2Constants.InsertIntoValues] = PrepareInsertIntoValuesMatcher;
            functions[Db2Constants.InsertionQueryTarget] = PrepareInsertionQueryTargetMatcher;
            functions[Db2Constants.InsertStatement] = PrepareInsertStatementMatcher;
            // These keys are used as they stand. Like the rest, each value must be a valid index
            // into the 515-slot array when the constructor runs.
            functions[Db2Constants.DiffB] = PrepareDiffBMatcher;
            functions[Db2Constants.GtEqB] = PrepareGtEqBMatcher;
            functions[Db2Constants.GtEqC] = PrepareGtEqCMatcher;
            functions[Db2Constants.LtEqB] = PrepareLtEqBMatcher;
            functions[Db2Constants.LtEqC] = PrepareLtEqCMatcher;
            // The key named PrepareInputClause is paired with PreparePrepareInputClauseMatcher, in
            // the same way as every other pair: the stored method's name is the key's name wrapped
            // in Prepare and Matcher. That pattern is only a convention; the compiler checks
            // signatures, not names.
            functions[Db2Constants.PrepareInputClause] = PreparePrepareInputClauseMatcher;
            functions[Db2Constants.PrepareOutputClause] = PreparePrepareOutputClauseMatcher;
            functions[Db2Constants.PrepareStatement] = PreparePrepareStatementMatcher;
            // The routine-option keys follow. Each stored delegate is invoked with the same two
            // arguments, so any data a prepare method needs beyond the compound node must come
            // from the prepare context or from the processor itself.
            functions[Db2Constants.Autonomus] = PrepareAutonomusMatcher;
            functions[Db2Constants.CommitOnReturn] = PrepareCommitOnReturnMatcher;
            functions[Db2Constants.DataFilter] = PrepareDataFilterMatcher;
            functions[Db2Constants.DispatchClause] = PrepareDispatchClauseMatcher;
            functions[Db2Constants.ExploitationRule] = PrepareExploitationRuleMatcher;
            functions[Db2Constants.ExpressionAs] = PrepareExpressionAsMatcher;
            functions[Db2Constants.ExternalAction] = PrepareExternalActionMatcher;
            functions[Db2Constants.IndexExploitation] = PrepareIndexExploitationMatcher;
            functions[Db2Constants.InheritIsolation] = PrepareInheritIsolationMatcher;
            functions[Db2Constants.InheritSpecial] = PrepareInheritSpecialMatcher;
            functions[Db2Constants.NullCall] = PrepareNullCallMatcher;
            functions[Db2Constants.ParallelClause] = PrepareParallelClauseMatcher;
            functions[Db2Constants.ParameterCcsid] = PrepareParameterCcsidMatcher;
            functions[Db2Constants.PredicateSpecification] = PreparePredicateSpecificationMatcher;
            functions[Db2Constants.SecuredClause] = PrepareSecuredClauseMatcher;
            // Query-clause keys such as Select and ValuesClause are stored as ordinary entries. A
            // node whose key has no slot here cannot be prepared through this table.
            functions[Db2Constants.IsolationClause] = PrepareIsolationClauseMatcher;
            functions[Db2Constants.OptimizeClause] = PrepareOptimizeClauseMatcher;
            functions[Db2Constants.ReadOnlyClause] = PrepareReadOnlyClauseMatcher;
            functions[Db2Constants.Select] = PrepareSelectMatcher;
            functions[Db2Constants.UpdateClause] = PrepareUpdateClauseMatcher;
            functions[Db2Constants.ValuesClause] = PrepareValuesClauseMatcher;
            functions[Db2Constants.ValuesRow] = PrepareValuesRowMatcher;
            // The variable-assignment keys have one entry for the whole construct and one for each
            // element, so the element's method is reachable on its own without going through the
            // SetVariable entry.
            functions[Db2Constants.SetVariable] = PrepareSetVariableMatcher;
            functions[Db2Constants.SetVariableElement] = PrepareSetVariableElementMatcher;
            // The tablespace keys begin here and run through the Transferrate entry. They are
            // plain indices like the rest and follow the same rules: unique values, below 515, and
            // a method with the shared signature.
            functions[Db2Constants.Autoresize] = PrepareAutoresizeMatcher;
            functions[Db2Constants.BufferPool] = PrepareBufferPoolMatcher;
            functions[Db2Constants.ContainerClause] = PrepareContainerClauseMatcher;
            functions[Db2Constants.ContainerItem] = PrepareContainerItemMatcher;
            functions[Db2Constants.CreateTablespace] = PrepareCreateTablespaceMatcher;
            functions[Db2Constants.DatabaseContainer] = PrepareDatabaseContainerMatcher;
            functions[Db2Constants.DataTag] = PrepareDataTagMatcher;
            functions[Db2Constants.DroppedTableRecovery] = PrepareDroppedTableRecoveryMatcher;
            functions[Db2Constants.ExtentSize] = PrepareExtentSizeMatcher;
            functions[Db2Constants.FileSystemCaching] = PrepareFileSystemCachingMatcher;
            functions[Db2Constants.FromNToM] = PrepareFromNToMMatcher;
            functions[Db2Constants.IncreaseSize] = PrepareIncreaseSizeMatcher;
            functions[Db2Constants.InDatabasePartitionGroup] = PrepareInDatabasePartitionGroupMatcher;
            functions[Db2Constants.InitialSize] = PrepareInitialSizeMatcher;
            functions[Db2Constants.LargeOrRegularMode] = PrepareLargeOrRegularModeMatcher;
            functions[Db2Constants.ManagedByAutomaticStorage] = PrepareManagedByAutomaticStorageMatcher;
            functions[Db2Constants.ManagedByDatabase] = PrepareManagedByDatabaseMatcher;
            functions[Db2Constants.ManagedBySystem] = PrepareManagedBySystemMatcher;
            functions[Db2Constants.Maxsize] = PrepareMaxsizeMatcher;
            functions[Db2Constants.OnDBPartitionsClause] = PrepareOnDBPartitionsClauseMatcher;
            functions[Db2Constants.Overhead] = PrepareOverheadMatcher;
            functions[Db2Constants.PageSizeClause] = PreparePageSizeClauseMatcher;
            functions[Db2Constants.PrefetchSize] = PreparePrefetchSizeMatcher;
            functions[Db2Constants.SizeAttributes] = PrepareSizeAttributesMatcher;
            functions[Db2Constants.StorageGroup] = PrepareStorageGroupMatcher;
            functions[Db2Constants.SystemContainer] = PrepareSystemContainerMatcher;
            functions[Db2Constants.SystemUserTemporary] = PrepareSystemUserTemporaryMatcher;
            functions[Db2Constants.Transferrate] = PrepareTransferrateMatcher;
            // The update statement and its target keys follow. Each target form has its own slot,
            // so choosing between them depends on which key a caller uses, not on any check in
            // this constructor.
            functions[Db2Constants.UpdateQueryTargetName] = PrepareUpdateQueryTargetNameMatcher;
            functions[Db2Constants.UpdateStatement] = PrepareUpdateStatementMatcher;
            functions[Db2Constants.UpdateTargetName] = PrepareUpdateTargetNameMatcher;
            functions[Db2Constants.UpdateTargetOnly] = PrepareUpdateTargetOnlyMatcher;
            // The update option keys each map to a separate method. No option shares a slot with
            // the UpdateStatement entry, so adding an option needs its own key and line.
            functions[Db2Constants.UpdateFetchOption] = PrepareUpdateFetchOptionMatcher;
            functions[Db2Constants.UpdateNoWaitOption] = PrepareUpdateNoWaitOptionMatcher;
            functions[Db2Constants.UpdateOffsetOption] = PrepareUpdateOffsetOptionMatcher;
            functions[Db2Constants.UpdateOrderByOption] = PrepareUpdateOrderByOptionMatcher;
            functions[Db2Constants.UpdateSkipLockedOption] = PrepareUpdateSkipLockedOptionMatcher;
            functions[Db2Constants.UpdateWaitForOption] = PrepareUpdateWaitForOptionMatcher;
            functions[Db2Constants.UpdateWaitTimeSecOption] = PrepareUpdateWaitTimeSecOptionMatcher;
            functions[Db2Constants.UpdateWithOption] = PrepareUpdateWithOptionMatcher;
            // The declaration keys close the table. Once this last group is assigned the
            // constructor returns, and from then on the table's contents change only through code
            // that writes to the functions field or its slots.
            functions[Db2Constants.AssignConstant] = PrepareAssignConstantMatcher;
            functions[Db2Constants.ConditionDeclaration] = PrepareConditionDeclarationMatcher;
            functions[Db2Constants.CursorParameterContainer] = PrepareCursorParameterContainerMatcher;
            functions[Db2Constants.CursorParameterDeclaration] = PrepareCursorParameterDeclarationMatcher;
            functions[Db2Constants.CursorValueConstructor] = PrepareCursorValueConstructorMatcher;
            functions[Db2Constants.ReturnCodesDeclaration] = PrepareReturnCodesDeclarationMatcher;
            // This is the last assignment. After it, any slot among the 515 that no line filled
            // stays null for the life of the processor, unless other code writes to it.
            functions[Db2Constants.VariableDeclarationResultSet] = PrepareVariableDeclarationResultSetMatcher;
        }
    }
}
