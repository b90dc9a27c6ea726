/*
 * Defines the decoration keys and typed extension accessors that attach analysis facts to parsed
 * SQL syntax nodes, such as SqlSelect, TSqlLocalVariableAssignExpression and ICompound. Each long
 * constant identifies one decoration slot. Setters write a value under that key through
 * DecorationUtils.SetDecoration, and getters read it back through GetDecoration, passing a
 * fallback of false, zero, string.Empty or null for a node that was never decorated under that
 * key. Flag setters take no value and always store true, so a false from the matching getter only
 * means no setter ran on that node. The select-accumulation accessors spread one record over
 * several keys and use zero to mean absent, which the getters turn back into null. The class is
 * static and partial, so every part of it can use the private keys declared here.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Snow.TSqlToSnow
{
    public static partial class TSqlDecorations
    {
        /// <summary>
        /// Public, unlike most keys here, so code in other assemblies can name this slot directly.
        /// Every key is a long that matters only as an identifier. Two accessors share a decoration
        /// only when they pass the same key, so giving one key value to two different facts would
        /// let each overwrite the other on the same node.
        /// </summary>
        public const long BitwiseSourceKey = 639973556600000001L;
        /// <summary>
        /// Private keys, like this one, can be used by any part of this partial class and by
        /// nothing else, so other code reaches their slots only through accessor methods.
        /// </summary>
        private const long VariableAssignmentKey = 637575302507803548L;
        private const long AtNameReferenceKey = 6375753025078703548L;
        private const long AssignmentSelfReadKey = 639518734512660910L;
        private const long AssignmentSelfReadsKey = 639518734512660911L;
        private const long ConditionReadsOfSetVariableKey = 639518734512660912L;
        private const long OperandContentKey = 639518734512660913L;
        private const long DynamicSqlSelectVariableAssignmentKey = 638879012345678901L;
        private const long DynamicSqlScriptingBlockKey = 639910211582000001L;
        private const long ParameterizedSpExecuteSqlScopeKey = 639910211582000002L;
        private const long ExplicitTransactionScopeKey = 639910211582000003L;
        private const long RemotePayloadFixedByDeclarationKey = 639750614800000001L;
        private const long FoldedSequenceRestartKey = 639401120000000001L;
        private const long FoldedSequenceStartValueKey = 639401120000000002L;
        private const long FoldedSequenceIncrementValueKey = 639401120000000003L;
        private const long SpExecuteSqlNestedInInsertExecKey = 639260927112438703L;
        private const long SpExecuteSqlStaticTextKey = 639260927112438704L;
        private const long ConditionallyAssignedStatementVariablesKey = 639260927112438730L;
        /// <summary>
        /// Internal rather than private, so other classes in this assembly can read or write this
        /// slot with the key itself instead of going through an accessor in this class.
        /// </summary>
        internal const long WindowsCollationColumnsKey = 639720000000000001L;
        private const long ScriptDefaultSchemaKey = 639720000000000002L;
        private const long StandaloneDynamicSqlExecuteKey = 639260927112438705L;
        private const long SpExecuteSqlOuterDeclarationsKey = 639260927112438706L;
        private const long WaitForBatchDeclarationsKey = 639260927112438707L;
        private const long SpExecuteSqlRoutineParameterDefinitionKey = 639260927112438708L;
        private const long NonExecutionVariableReadsKey = 639292928216283910L;
        private const long VariableReadsOutsideOwnAssignmentsKey = 640012611490254901L;
        private const long UntrackedWriteVariablesKey = 639292928216283911L;
        private const long StatementVariableParameterDefinitionsKey = 639292928216283912L;
        private const long OverwrittenStatementValueKey = 639292928216283913L;
        private const long DynamicSqlStringDeclarationsKey = 639292928216283914L;
        private const long DropIndexSourceFactsKey = 639292928316400111L;
        private const long ContinuedByRuntimeFragmentKey = 639306480000000001L;
        private const long HasCreateOrDropTableKey = 637685884547889272L;
        private const long HasBulkInsertKey = 637689559426173011L;
        private const long WithDeleteKey = 637816806983788742L;
        private const long WithDeleteJoinSourceKey = 640405373000000001L;
        private const long WithLastCteBoundByNameKey = 640405373000000002L;
        private const long CreateFunctionPatternKey = 637713610732000050L;
        private const long AssignedVariableDeclaredTypeKey = 639257286630000000L;
        private const long ChainWalkUdfKey = 639683941870000000L;
        private const long ChainWalkRowsFunctionKey = 639683941870000001L;
        private const long FoldStoredTypeKey = 639286272000000000L;
        private const long FoldTruncatedLengthKey = 639286272000000001L;
        private const long Int32OverflowGuardIncrementKey = 639257286630000001L;
        private const long IsSelectColumn = 637767953377892731L;
        private const long IsTableMetricsRedirectKey = 639475302507803549L;
        private const long IsSysindexesRowCountRedirectKey = 644926100000000001L;
        /// <summary>
        /// Internal like WindowsCollationColumnsKey, which opens this slot to direct use elsewhere
        /// in the assembly, while most neighbouring keys stay private.
        /// </summary>
        internal const long LenReadsUserTableKey = 640435156012272026L;
        private const long MergeCountPatternKey = 637766350018449980L;
        private const long ColumnstoCastKey = 637780998492171385L;
        private const long IsVariableAtName = 637780998492171386L;
        private const long VariablesNameInsideIf = 637780998492171387L;
        private const long MultipleLineIfNameManager = 637882952845695780L;
        private const long VariableName = 377395516182527184L;
        private const long AlterTableWithMaskingStatement = 637955777428431441L;
        private const long QueryHasIdentityStatement = 637976377210144149L;
        private const long HasScopeIdentityUsageKey = 637976377210144150L;
        private const long ScopeIdentityQueryIdDeclaredKey = 637976377210144152L;
        private const long ScopeIdentityValueDeclaredKey = 637976377210144153L;
        private const long ResolvedDynamicInsertTableNameKey = 639372108455930413L;
        private const long NestedInsertTargetTablesKey = 639652871103918227L;
        private const long HoldsIdentityGeneratingStatementKey = 639652871103918228L;
        private const long HoldsScopeIdentityReadKey = 639652871103918229L;
        private const long ScopeIdentityColumnDeclaredKey = 639652871103918230L;
        private const long IdentityCapturedAtRunTimeKey = 639652871103918231L;
        private const long IsTableVariableReferenceKey = 638016153133646443L;
        private const long OpenXMLValuedFunctionKey = 638036035734382797L;
        private const long IfExistsNeeded = 636128254636521657L;
        private const long HasNestedTransactions = 638211619776383100L;
        private const long ShouldDeclareResultset = 638222019528378890L;
        private const long ProcedureResultsetCount = 634292263603448039L;
        private const long RoutineRowSourceFactsKey = 639390212455930436L;
        private const long DynamicSqlResultSetShapeOutcomeKey = 639390212455930437L;
        private const long FunctionGotoClaimKey = 639439493500000001L;
        private const long EmptyLiteralAsNumber = 638248371833409520L;
        private const long HexLiteralIntegerWidthKey = 639683066187000001L;
        private const long SysTableForeignKeys = 638294070425710540L;
        private const long ForeignKeyObjectIdIdentityKey = 639660431331000001L;
        private const long ForeignKeyIdentityJoinRestrictionKey = 639660431331000002L;
        private const long ForeignKeyIdentityJoinScopeKey = 639660431331000003L;
        private const long SoleForeignKeysSourceWhereKey = 639660431331000004L;
        private const long SysTableSysconstraints = 639316070425710541L;
        private const long SysconstraintsObjectIdTableMatchKey = 644660460000000001L;
        private const long GuardsOnlyRemovedIndexDdlKey = 644660460000000002L;
        private const long SysTableSysforeignkeys = 639316070425710542L;
        private const long SysforeignkeysChildTableName = 639316070425710543L;
        private const long SysTableDefaultConstraints = 639316070425710544L;
        private const long SysTableKeyConstraints = 639316070425710545L;
        private const long DefaultConstraintKeyJoinKey = 639316070425710549L;
        private const long DefaultConstraintPrejoinFilterKey = 639316070425710550L;
        private const long DefaultConstraintKeyKindKey = 639316070425710551L;
        private const long DefaultConstraintBaseTablesPrejoinFilterKey = 639316070425710552L;
        private const long KeyConstraintNameProjectionComparison = 639316070425710546L;
        private const long KeyConstraintNameProjection = 639316070425710547L;
        private const long KeyConstraintsUnfoldableNameLike = 639316070425710548L;
        private const long SystemCatalogRerouteOriginKey = 639582019384756301L;
        private const long SystemCatalogRetainedKindQualifierKey = 639642000000000001L;
        private const long SystemCatalogRerouteSourceAliasKey = 639642000000000002L;
        private const long CategoryZeroIncludesPublishedKey = 639642000000000003L;
        private const long ConvertsSchemaIdComparisonsKey = 639686400000000001L;
        private const long SchemaIdNegationExcludesInformationSchemaKey = 639686400000000002L;
        private const long SchemaIdTablesBaseTableFilterQualifierKey = 639686400000000003L;
        private const long HoldsSchemaIdCallKey = 639686400000000004L;
        private const long ObjectPropertyCatalogScanNameKey = 639601284471530270L;
        private const long ObjectPropertyVariableObjectNameKey = 639601284471530271L;
        private const long DefinitionCatalogObjectKindKey = 639614472518305470L;
        private const long DefinitionCatalogObjectNameKey = 639614472518305471L;
        private const long DefinitionCatalogSignatureKey = 639614472518305472L;
        private const long IsInsideBatchWithGotoLabelKey = 638451515161560330L;
        private const long ElementForXMLClauseKey = 638543180682130740L;
        private const long ElementForXMLWithRootClauseKey = 638543180794789320L;
        private const long ForXmlPathElementDocumentKey = 639672310450000001L;
        private const long ForXmlPathElementDocumentRootKey = 639672310450000002L;
        private const long ForXmlFlatVariantKey = 639518412300112340L;
        private const long ForXmlFlatVariantRootKey = 639518412300112341L;
        private const long ForXmlDocumentTextElementKey = 639518412300112342L;
        private const long ForXmlValueRenderingsKey = 639518412300112343L;
        private const long ForXmlPathAsteriskColumnsKey = 639518412300112349L;
        /// <summary>
        /// A string value, not a decoration key: the single U+001F unit-separator control
        /// character. It is internal, so other classes in this assembly can share this exact
        /// separator with whatever is stored under ForXmlPathAsteriskColumnsKey, declared just
        /// above it.
        /// </summary>
        internal const string ForXmlPathAsteriskColumnSeparator = "\u001F";
        private const long ForXmlDocumentTextNamespacesKey = 639518412300112344L;
        private const long ForXmlDocumentTextChildElementsKey = 639518412300112345L;
        private const long ForXmlNamespacePrologueConsumedKey = 639518412300112346L;
        private const long ForXmlAutoNestedKey = 639518412300112347L;
        private const long XmlNamespaceBindingsKey = 639610000000112350L;
        private const long XmlNamespacePrologueResolvedKey = 639610000000112351L;
        private const long XmlNamespacePrologueUnconvertedKey = 639610000000112352L;
        private const long XmlNamespacePrologueBoundVariablesKey = 639610000000112354L;
        private const long XmlDeclaredColumnReceiverKey = 639610000000112353L;
        private const long ForXmlAutoNestedProjectionLevelsKey = 639518412300112348L;
        private const long IsExecuteWithReturnValuesKey = 631543185794789351L;
        private const long ExecuteOutputVariablesKey = 631546185774278935L;
        private const long ColumnsWithClusterBy = 638670258009303370L;
        private const long DatetimeTypeKey = 638781707811536240L;
        private const long DatetimePrecisionKey = 639244739946917120L;
        private const long DefaultConstraintColumnTypeKey = 639256752000000000L;
        private const long XmlImplicitConversionTargetKey = 638954771203451870L;
        private const long InsertIntoValuesWithQueriesKey = 638981147812436680L;
        private const long TableValueConstructorHoldsSubqueryKey = 639800000000000071L;
        private const long InsideExplicitTransaction = 638961392294271820L;
        private const long AfterProcedureBodyBeginTransactionKey = 639280614000004331L;
        private const long NullSafeEqualityKey = 639372108455930420L;
        private const long QuotedIdentifierOffStringKey = 639372108455930421L;
        private const long ConcatNullYieldsNullOffPlusKey = 639372108455930422L;
        private const long ArithabortAnsiWarningsOffDivKey = 639372108455930419L;
        private const long TableFunctionIntegerDivisionKey = 639672108455930451L;
        private const long TableFunctionSourceTypeKey = 639672108455930452L;
        private const long TableFunctionScopePathKey = 639672108455930453L;
        /// <summary>
        /// An int value rather than a long decoration key. Being negative, it differs from every
        /// zero or positive number it might be compared with.
        /// </summary>
        private const int UnresolvedTableFunctionSourceType = -1;
        private const long OutputCursorNamesKey = 638860048448496480L;
        private const long OutputCursorVariablesKey = 638872169027097010L;
        private const long ComputedColumnType = 638924532067874450L;
        private const long IdentityCTAS = 638924532067874451L;
        private const long OutputClauseConvertibleKey = 639142155546102451L;
        private const long MergeOutputLoweringKindKey = 639142155546102461L;
        private const long NonPositionalMergeOutputIntoKey = 639142155546102462L;
        private const long TransformedCallForInsertExecKey = 639142155546102452L;
        private const long NativeDynamicSqlForInsertExecKey = 639180439018043900L;
        private const long OriginalDynamicSqlExecuteKey = 639180439018043901L;
        private const long StaticSpExecuteSqlTextKey = 639180439018043902L;
        private const long StaticSpExecuteSqlParametersKey = 639180439018043903L;
        private const long IsProceduralInsertIntoExecuteKey = 639142155546102454L;
        private const long IsAgentJobProcedureKey = 639245678901234567L;
        private const long AgentJobContextKey = 639245678901234568L;
        private const long IsProcedureWithGotoLabelKey = 639345678901234569L;
        private const long IsProcedureWithGotoKey = 639345678901234570L;
        private const long TryExitLabelCandidatesKey = 639675000000000003L;
        private const long CursorForLoopInfoKey = 639119564553524970L;
        private const long CursorForLoopRemoveKey = 639119564783639390L;
        private const long ConstantTableVariableStatementKey = 640454018000000002L;
        private const long ConstantTableLookupKey = 640454018000000003L;
        private const long CursorBindNotSupportedKey = 639119564783639391L;
        private const long CursorBindAdmittedKey = 639119564783639392L;
        private const long FetchStatusProvablyZeroKey = 639119564783639393L;
        private const long FetchStatusProvablyEndOfResultKey = 639119564783639399L;
        private const long CursorBindSnapshotVariablesKey = 639119564783639394L;
        private const long CursorBindSnapshotInBodyKey = 639119564783639395L;
        private const long CursorForLoopProjectionAliasesKey = 639119564783639396L;
        private const long CursorForLoopScannedKey = 639119564783639397L;
        private const long CursorRecordSynthesizedAliasesKey = 639119564783639398L;
        private const long CursorLifetimeNameKey = 639119564783639400L;
        private const long DynamicCursorDeclarationKey = 639310453981300356L;
        private const long CursorRecordNamedProjectionKey = 639119564783639410L;
        private const long CursorKeyVariableDeclarationsKey = 639119564783639420L;
        private const long CursorKeyAppendedColumnsKey = 639119564783639421L;
        private const long CursorForLoopKeyAssignmentsKey = 639119564783639422L;
        private const long PositionedKeyPredicateKey = 639119564783639423L;
        private const long CursorRowsValueKey = 640518724900000001L;
        private const long CursorRowsCapturedAtOpenKey = 640518724900000002L;
        private const long ColumnCatalogLookupRoleKey = 639119564783639411L;
        private const long ColumnCatalogLookupNameAliasKey = 639119564783639412L;
        private const long ColumnCatalogLookupKeptFromElementKey = 639119564783639413L;
        private const long ColumnCatalogLookupKeptJoinSideKey = 639119564783639414L;
        private const long RedundantSystemCatalogFilterKey = 639119564783639415L;
        private const long SystemProceduresColumnQualifierKey = 639119564783639416L;
        private const long SystemDatabasesCurrentIdOperandKey = 645181427000000001L;
        private const long ErrorProvablyZeroKey = 640066871215730001L;
        private const long ErrorZeroUnlessRaisedKey = 640066871215730002L;
        private const long ErrorZeroAfterReturningCatchKey = 640066871215730003L;
        private const long FetchFirstReadsNextRowKey = 640327458120930001L;
        private const long CursorReadOnlyForwardKey = 640327458120930002L;
        private const long XmlVariableAsRawTextKey = 639298142317450111L;
        private const long XmlModifyDeleteLowerableKey = 639298142317450112L;
        private const long XmlModifyInsertAttributeLowerableKey = 639298142317450113L;
        private const long XmlRawTextSubqueryStoreKey = 639298142317450114L;
        private const long XmlRawTextSelectStoreKey = 639298142317450115L;
        private const long AddIfNotExistsToCreateTableKey = 639358917461823200L;
        private const long BareTargetAliasKey = 639245678901234571L;
        private const long CollapseStuffOverForXmlPathKey = 639372108455930410L;
        private const long HoistForXmlListaggSeparatorKey = 639372108455930411L;
        private const long ForXmlExplicitUniversalTableKey = 639372108455930472L;
        private const long ForXmlExplicitSetOperationKey = 639372108455930473L;
        private const long ForXmlExplicitSetOperationArmKey = 639372108455930474L;
        private const long IsTableValuedParameterReferenceKey = 639372108455930412L;
        private const long TableValuedParameterDeclaredTypeNameKey = 639390212455930438L;
        private const long TableValuedParameterInferredColumnNamesKey = 639390212455930442L;
        private const long IsUserDefinedTypeVariableReferenceKey = 639390212455930431L;
        private const long LoweredTableTypeKey = 639620212455930431L;
        private const long MissingUserDefinedTypeNameKey = 639620212455930432L;
        private const long LoweredTableTypeCreatedAtBodyStartKey = 639620212455930433L;
        private const long IsLowerableTableValuedParameterKey = 639607890123456789L;
        private const long IsRefusedTableValuedParameterLoweringKey = 639372108455930423L;
        private const long IsUnwrappableOpenQueryKey = 639372108455930416L;
        private const long WidthPreservingEncryptionPlaintextKey = 639614782455930447L;
        private const long ChecksumArgumentPlanKey = 1788809297484674182L;
        private const long ChecksumRetainedArgumentIndexesKey = 1788809297484674183L;
        private const long ChecksumExcludedColumnsKey = 1788809297484674184L;
        private const long IsWaitForDelayStringValueProvenKey = 639390224000000001L;
        private const long IsWaitForDelayVariableReferenceProvenKey = 639390224000000002L;
        private const long IsWaitForDelayNonNegativeIntegerValueProvenKey = 639390224000000003L;
        private const long ConvertibleGlobalReferenceKey = 639614782455930448L;
        private const long ChooseIndexConversionKey = 639244460000000001L;
        private const long ChooseArmFamilyKey = 639244460000000002L;
        private const long ChooseAllArmsBoundedIntegerKey = 639244460000000003L;
        private const long ChooseInsideHavingClauseKey = 639244460000000004L;
        private const long ChooseFunctionSourceMapKey = 639244460000000005L;
        private const long ProvenChooseCteIntegerColumnKey = 639244460000000006L;
        private const long PartitionNumberArgumentConversionKey = 639277104031500002L;
        private const long PartitionNumberSourceMapKey = 639277104031500003L;
        private const long PartitionNumberUseDatabaseKey = 639277104031500004L;
        private const long StatementUseDatabaseKey = 639277104031500005L;
        private const long DifferenceFunctionSourceMapKey = 178893628605932367L;
        private const long DifferenceHasExplicitCollationKey = 178893628605932368L;
        private const long DifferenceArgumentEquivalentDataTypeKey = 178893628605932369L;
        private const long RowcountLimitKey = 639390212455930413L;
        private const long RowcountSnapshotVariableKey = 639390212455930470L;
        private const long RowcountRowCounterKey = 639390212455930471L;
        private const long ShouldMoveTopToLimit = 639041044435991340L;
        private const long ShouldMoveNonConstantTopToQualify = 639041044435991341L;
        private const long StaticObjectNameKey = 639372108455930414L;
        private const long StaticObjectAbsentKey = 639372108455930415L;
        /// <summary>
        /// This key and the next three hold bool flags set by the row-dependent select-assignment
        /// methods below. This one and the next tag a SqlSelect, the third tags a
        /// TSqlLocalVariableAssignExpression, and the fourth tags a SqlSelect again. Each flag is
        /// read independently, so setting one implies nothing about the others.
        /// </summary>
        private const long IsRowDependentSelectAssignmentKey = 639403212455930414L;
        private const long RowDependentSelectAssignmentReadsTargetKey = 639403212455930415L;
        private const long SelectAssignmentEvaluatedPerRowKey = 639403212455930416L;
        private const long RowDependentSelectAssignmentPassesOverOwnScopeKey = 639403212455930417L;
        /// <summary>
        /// The five select-accumulation keys that start here each hold one field: the kind as an
        /// int, the query marker as a bool, the receiver variable as a string, and the element
        /// count and cut length as ints. SetSelectAccumulation writes all of them except the query
        /// marker, which MarkSelectAccumulationQuery writes on its own.
        /// </summary>
        private const long SelectAccumulationKindKey = 639403212455930420L;
        private const long SelectAccumulationQueryKey = 639403212455930421L;
        private const long SelectAccumulationVariableKey = 639403212455930422L;
        private const long SelectAccumulationElementCountKey = 639403212455930423L;
        private const long SelectAccumulationCutLengthKey = 639403212455930424L;
        private const long CalleeOrderUnaffectedByInputKey = 639390212455930432L;
        private const long CallBindingUnestablishedKey = 639390212455930433L;
        private const long CalleeDeclarationUniqueKey = 639390212455930434L;
        private const long AmbiguousCalleeIdentitiesKey = 639689100000000001L;
        private const long DynamicProcedureCalleeKey = 639390212455930435L;
        private const long DynamicProcedureResultReturnKey = 639262800000000002L;
        private const long LiteralDynamicProcedureNameKey = 639262800000000001L;
        private const long LiteralDynamicProcedureNameReassignedKey = 639611924789405137L;
        private const long UnsupportedLoopDynamicProcedureResultKey = 639611924789405138L;
        private const long DynamicProcedureMultipleResultContractKey = 639611924789405139L;
        private const long ProcedureExplicitScalarReturnKey = 639611924789405140L;
        private const long DynamicProcedureMultipleResultScalarReturnConflictKey = 639611924789405141L;
        private const long ConflictingProcedureCallReturnContractKey = 639611924789405143L;
        private const long RemovableRowGuidColKey = 639390212455930414L;
        private const long RemovableFilestreamColumnOptionKey = 639390212455930419L;
        private const long ReportsRemovedFilestreamColumnOptionKey = 639390212455930420L;
        private const long ValuesConstructorHasParseErrorKey = 639372108455930417L;
        private const long ValuesRowHasParseErrorKey = 639372108455930418L;
        private const long MappedSystemCatalogSourceKey = 639614472518305473L;
        private const long SystemCatalogStandInSourceKey = 639614472518305474L;
        private const long DeclaringBuiltinSourceKey = 639614472518305475L;
        private const long AdmitsQueryHistoryRewriteKey = 639614472518305476L;
        /// <summary>
        /// Holds a Dictionary&lt;string, bool&gt; on an ICompound node, stored and returned by
        /// SetSystemProjectedColumns and GetSystemProjectedColumns at the end of this class. The
        /// getter falls back to null, so callers must handle an undecorated node before using the
        /// dictionary.
        /// </summary>
        private const long SystemProjectedColumnsKey = 639614472518305477L;
        private const long PivotOutputSourcesKey = 639614472518305478L;
        private const long SystemProjectionReadsDatabasesCatalogKey = 639614472518305479L;
        private const long UnusedFlagBitValueKey = 639614472518305480L;
        private const long FractionalAggregateReadKey = 639614472518305481L;
        private const long ShouldConvertTopPercentToQualifyKey = 639390212455930424L;
        private const long DmlTopKeyColumnsKey = 639390212455930421L;
        private const long ShouldRewriteTopAsQualifyKey = 639390212455930422L;
        private const long DmlTopRowIdentityInferredKey = 639390212455930423L;
        private const long DmlOutputUnitAdmitsCaptureKey = 639390212455930425L;
        private const long DmlOutputKeyColumnsKey = 639390212455930426L;
        private const long DmlOutputNullableKeyColumnsKey = 639390212455930427L;
        private const long DmlOutputUnitCaptureSensitiveKey = 639390212455930428L;
        private const long DmlOutputSourceProfileKey = 639390212455930429L;
        private const long ContainsPolyBaseExternalObjectKey = 639264843500000000L;
        private const long CorrelatedScalarEmptyResultTypeKey = 639420411750000000L;
        private const long FlatForXmlExplicitAdmittedKey = 639420411750000001L;
        private const long FlatForXmlExplicitPlanKey = 639420411750000002L;
        private const long OpenQueryInsertTargetTableKey = 639390212455930439L;
        private const long OpenQueryInsertTargetColumnsKey = 639390212455930440L;
        private const long InsideTryCatchHandlerKey = 639390212455930441L;
        private const long ErrorSeverityScopeKey = 639640582455930441L;
        private const long DateformatSessionKey = 639662074455930101L;
        private const long DateformatSessionTrackedKey = 639662074455930102L;
        private const long SwitchTableRewriteKindKey = 639604963800000001L;
        private const long PreserveSwitchFlowDropSyntaxKey = 639604963800000002L;
        private const long ShouldDropHundredPercentTopKey = 639604963800000003L;
        private const long ConversionSynthesisedCallKey = 639390212455930415L;
        private const long WholeAssignmentCallKey = 639640120000000001L;
        private const long UserFunctionCallerKey = 639640120000000002L;
        private const long UserFunctionCalleeKey = 639640120000000003L;
        private const long CallerBoundArgumentCallKey = 639734400000000001L;
        private const long XactAbortObservedByHandlerKey = 639640120000000004L;
        private const long SetsXactAbortOnKey = 639640120000000005L;
        private const long RuntimeAssembledSqlTextKey = 639640120000000006L;
        private const long RuntimeAssembledSqlFirstOperandKey = 639640120000000007L;
        private const long RuntimeAssembledSqlParametersKey = 639640120000000008L;
        private const long RuntimeAssembledSqlVariableKey = 639640120000000009L;
        private const long RuntimeAssembledSqlHelperFallbackKey = 639640120000000014L;
        private const long RuntimeAssembledBatchDefinitionKey = 639640120000000010L;
        private const long RuntimeAssembledBatchTextKey = 639640120000000011L;
        private const long XactAbortOnOutsideCallerTransactionKey = 639640120000000012L;
        private const long XactStateUnderXactAbortKey = 639640120000000013L;
        private const long CapturedProcedureResultSetKey = 639650283100000001L;
        private const long AssumedNonQueryDynamicSqlKeywordKey = 639650283100000002L;
        private const long AlterAddUnsupportedComputedColumnReasonKey = 639682843800000001L;
        private const long ExpandedFunctionColumnNamesKey = 639670394905000001L;
        private const long ExpandedFunctionColumnTypesKey = 639670394905000002L;
        private const long IsUnresolvedInlineFunctionSelectKey = 639670394905000003L;
        private const long AdmitsCollatedGroupingKey = 639710000000000001L;
        private const long InlinedScalarUdfCalleeKey = 640611000000000002L;
        private const long HoldsInlinedScalarUdfCallsKey = 640611000000000003L;
        private const long SplicesBackslashDynamicSqlValueKey = 639990447759900001L;
        private const long BackslashSpelledLiteralKey = 639990447759900002L;
        private const long HoldsBackslashDynamicSqlTextKey = 639990447759900003L;
        private const long HoldsDynamicSqlTransactionKey = 644770810000000001L;
        private const long HoldsDynamicSqlRuntimeValueKey = 644770810000000002L;
        private const long HoldsAggregateCallKey = 639650283100000003L;
        private const long ComputedColumnCollationKey = 639766000000000001L;

        /// <summary>
        /// Marks a SELECT as a row-dependent T-SQL select-assignment.
        /// </summary>
        public static void SetIsRowDependentSelectAssignment(this SqlSelect node, IDecorable instance) => DecorationUtils.SetDecoration<bool>(node, instance, IsRowDependentSelectAssignmentKey, true);

        /// <summary>
        /// Returns whether this SELECT is a row-dependent T-SQL select-assignment.
        /// </summary>
        public static bool IsRowDependentSelectAssignment(this SqlSelect node, IDecorable instance) => GetDecoration<bool>(node, instance, IsRowDependentSelectAssignmentKey, false);
        /// <summary>
        /// Stores true only. No method here stores false, so the getter below cannot tell a SELECT
        /// that was examined and found not to read its target from one that was never examined.
        /// </summary>
        public static void SetRowDependentSelectAssignmentReadsTarget(this SqlSelect node, IDecorable instance) =>
            DecorationUtils.SetDecoration<bool>(node, instance, RowDependentSelectAssignmentReadsTargetKey, true);
        /// <summary>
        /// Returns false for any SELECT on which SetRowDependentSelectAssignmentReadsTarget was
        /// never called under this instance, because false is the fallback passed to GetDecoration.
        /// </summary>
        public static bool RowDependentSelectAssignmentReadsTarget(this SqlSelect node, IDecorable instance) =>
            GetDecoration<bool>(node, instance, RowDependentSelectAssignmentReadsTargetKey, false);
        /// <summary>
        /// Like the other flag setters, this takes no value and always writes true under its own
        /// key. It is independent of IsRowDependentSelectAssignment, so callers that need both
        /// facts must set both.
        /// </summary>
        public static void SetRowDependentSelectAssignmentPassesOverOwnScope(this SqlSelect node, IDecorable instance) =>
            DecorationUtils.SetDecoration<bool>(node, instance, RowDependentSelectAssignmentPassesOverOwnScopeKey, true);
        /// <summary>
        /// Reads the flag written by SetRowDependentSelectAssignmentPassesOverOwnScope, with false
        /// as the fallback when that setter never ran on this SELECT.
        /// </summary>
        public static bool RowDependentSelectAssignmentPassesOverOwnScope(this SqlSelect node, IDecorable instance) =>
            GetDecoration<bool>(node, instance, RowDependentSelectAssignmentPassesOverOwnScopeKey, false);
        /// <summary>
        /// Marks a `SELECT @v = expr` as evaluated per row.
        /// </summary>
        public static void SetIsSelectAssignmentEvaluatedPerRow(this TSqlLocalVariableAssignExpression node, IDecorable instance) =>
            DecorationUtils.SetDecoration<bool>(node, instance, SelectAssignmentEvaluatedPerRowKey, true);
        /// <summary>
        /// Reads the per-row flag from the assignment expression itself, not from its enclosing
        /// SELECT. A false result means only that SetIsSelectAssignmentEvaluatedPerRow was never
        /// called on this node.
        /// </summary>
        public static bool IsSelectAssignmentEvaluatedPerRow(this TSqlLocalVariableAssignExpression node, IDecorable instance) =>
            GetDecoration<bool>(node, instance, SelectAssignmentEvaluatedPerRowKey, false);
        /// <summary>
        /// Decorates a per-row T-SQL select-assignment accumulator with the
        /// accumulation kind, the receiver variable, how many values each row
        /// contributes, and the result length at which the assignment truncates.
        /// </summary>
        public static void SetSelectAccumulation(this SqlSelect node, IDecorable instance, TSqlSelectAccumulationKind kind, string variable, int elementCount, int? cutLength)
        {
            // Stores the kind as its underlying int. GetSelectAccumulationKind treats 0 as "no
            // accumulation recorded", so only a kind with a nonzero value survives the round trip;
            // a kind whose value is 0 reads back as null.
            DecorationUtils.SetDecoration<int>(node, instance, SelectAccumulationKindKey, (int)kind);
            // Stores the receiver variable name as given. Its getter returns string.Empty, not
            // null, when this slot was never written.
            DecorationUtils.SetDecoration<string>(node, instance, SelectAccumulationVariableKey, variable);
            // Stores how many values each row contributes. Its getter returns 0 for an undecorated
            // node, which looks the same as an explicit count of 0.
            DecorationUtils.SetDecoration<int>(node, instance, SelectAccumulationElementCountKey, elementCount);
            // A null cut length is stored as 0 through GetValueOrDefault, and
            // GetSelectAccumulationCutLength maps 0 back to null. For example, 8000 reads back as
            // 8000 and null reads back as null, but an explicit 0 also reads back as null.
            DecorationUtils.SetDecoration<int>(node, instance, SelectAccumulationCutLengthKey, cutLength.GetValueOrDefault());
        }
        /// <summary>
        /// Converts the stored int back to the nullable enum, so null is the single answer for "no
        /// accumulation recorded" on this SELECT.
        /// </summary>
        public static TSqlSelectAccumulationKind? GetSelectAccumulationKind(this SqlSelect node, IDecorable instance)
        {
            // Falls back to 0 when SetSelectAccumulation never ran, which the next step turns into
            // null rather than an enum value.
            int kind = GetDecoration<int>(node, instance, SelectAccumulationKindKey, 0);
            // For example, a stored 2 becomes the TSqlSelectAccumulationKind whose value is 2,
            // while 0 becomes null. Any nonzero int converts to the enum type even if no named
            // member has that value.
            return kind == 0 ? null : (TSqlSelectAccumulationKind?)kind;
        }
        /// <summary>
        /// Returns string.Empty instead of null when unset. Check GetSelectAccumulationKind first
        /// to know whether a real variable name was recorded.
        /// </summary>
        public static string GetSelectAccumulationVariable(this SqlSelect node, IDecorable instance) =>
            GetDecoration<string>(node, instance, SelectAccumulationVariableKey, string.Empty);
        /// <summary>
        /// Falls back to 0 when unset. Because 0 could also be a recorded count, use
        /// GetSelectAccumulationKind to tell whether SetSelectAccumulation ran on this SELECT.
        /// </summary>
        public static int GetSelectAccumulationElementCount(this SqlSelect node, IDecorable instance) =>
            GetDecoration<int>(node, instance, SelectAccumulationElementCountKey, 0);
        /// <summary>
        /// Returns null both when no accumulation was recorded and when the recorded cut length was
        /// null or 0, since all three are stored or read as 0.
        /// </summary>
        public static int? GetSelectAccumulationCutLength(this SqlSelect node, IDecorable instance)
        {
            // Reads the int written by SetSelectAccumulation, with 0 as the fallback for an
            // undecorated node.
            int cutLength = GetDecoration<int>(node, instance, SelectAccumulationCutLengthKey, 0);
            // Maps 0 to null and returns every other value unchanged. For example, 4000 stays
            // 4000.
            return cutLength == 0 ? null : cutLength;
        }
        /// <summary>
        /// Separate from SetSelectAccumulation, which never writes this flag. A SELECT can
        /// therefore carry accumulation details without this marker, or this marker without
        /// details, and callers must set each one they depend on.
        /// </summary>
        public static void MarkSelectAccumulationQuery(this SqlSelect node, IDecorable instance) =>
            DecorationUtils.SetDecoration<bool>(node, instance, SelectAccumulationQueryKey, true);
        /// <summary>
        /// Returns true only after MarkSelectAccumulationQuery has run on this SELECT under this
        /// instance. Otherwise it returns false whatever other accumulation decorations the node
        /// holds.
        /// </summary>
        public static bool IsSelectAccumulationQuery(this SqlSelect node, IDecorable instance) =>
            GetDecoration<bool>(node, instance, SelectAccumulationQueryKey, false);
        /// <summary>
        /// Decorates a compound node with its system-catalog projection columns.
        /// </summary>
        public static void SetSystemProjectedColumns(this ICompound node, IDecorable instance, System.Collections.Generic.Dictionary<string, bool> columns) =>
            DecorationUtils.SetDecoration<System.Collections.Generic.Dictionary<string, bool>>(node, instance, SystemProjectedColumnsKey, columns);

        /// <summary>
        /// Returns the decorated system-catalog projection columns.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, bool> GetSystemProjectedColumns(this ICompound node, IDecorable instance) =>
            GetDecoration<System.Collections.Generic.Dictionary<string, bool>>(node, instance, SystemProjectedColumnsKey, null);
    }
}
