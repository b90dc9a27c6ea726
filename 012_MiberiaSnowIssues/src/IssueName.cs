namespace Miberia.Snow.Issues;

/// <summary>
/// Catalogue of every kind of issue a conversion can report. Members have no explicit values except
/// the first, so each one's number is its position in the list, and those numbers are what reports,
/// messages and documentation refer to. Inserting, removing or reordering a member renumbers every
/// member after it, so new kinds belong at the end.
/// </summary>
public enum IssueName
{
    /// <summary>
    /// Anchors the numbering at zero, so every later member equals its zero-based position among
    /// the members. Changing this value shifts every issue number in the enum.
    /// </summary>
    _first_conversion_issue = 0,
    /// <summary>
    /// The first real issue kind, numbered 1, because it follows the zero anchor directly.
    /// </summary>
    FunctionVariableReadFromItsOwnCte,
    FunctionIfBranchAssignmentNotFolded,
    SnowScriptFetchStatusNoEquivalent,
    ExternalFileFormatTypeNotSupported,
    TableValuedParameterNotSupported,
    UserDefinedTypeVariableNotSupported,
    UserDefinedTypeDefinitionNotInInput,
    MergeTargetCteNotRewritable,
    SessionSymmetricKeyFunctionNotSupported,
    DatabasePrincipalIdNotSupported,
    SessionGlobalNotSupported,
    ExternalFileFormatOptionNotSupported,
    FileNotGeneratedLog,
    UnexpectedEndOfStatementCheckLine,
    ExceptionThrownWhileConverting,
    RecursiveForwardAliasError,
    ProcedureBodyNotGenerated,
    FunctionBodyNotGenerated,
    UdfCallInsideQueryNotSupported,
    CollationNotSupported,
    TypeNotSupported,
    ReturnsClauseIncomplete,
    BulkInsertPartiallyTransformed,
    InvalidOuterJoinBetweenPredicate,
    PendingFunctionalEquivalenceReview,
    ReferenceToObjectMissingFromSource,
    EarliestLatestImplicitTimeColumn,
    StringAggOrderNotGuaranteed,
    DruidSetQueryContextParamDropped,
    DruidCastBareDecimalRewrittenToFloat,
    DruidCastCharNPaddingNotPreservedInSnowflake,
    DruidCastBareCharRewrittenToVarchar,
    DruidCastBooleanResultTypeChangedInSnowflake,
    ArrayContainsSubsetSemantics,
    ArraySliceOutOfBoundsStart,
    RegexpLikePartialMatch,
    ParseLongLenientConversion,
    ParseLongRadixNotSupported,
    ComplexDecodeBase64NotSupported,
    TimeCeilBoundaryDifference,
    LookupNoSnowflakeEquivalent,
    MvFilterDistinctSemantics,
    MvFilterRegexDialect,
    DruidPartitionedByGranularityDropped,
    DruidClusteredByDropped,
    DruidAppendPositionalUnionNotEquivalent,
    DruidAppendInvalidArguments,
    DruidReplaceOverwriteTranslatedToInsert,
    DruidTimeZoneBucketBoundaryShift,
    DruidTimeStringDimensionAsTimestamp,
    DruidNativeQueryNotConverted,
    DruidJavascriptAggregatorNotSupported,
    DruidNativeQueryTypeNotSupported,
    DruidFirstLastValueRequiresOrderBy,
    JsonPathsNotSupported,
    StringFormatNotSupported,
    BitwiseIeeeConvertNotSupported,
    DataSketchAggregateNotSupported,
    ExternTableFunctionNotSupported,
    BigSumNotSupported,
    Ipv6MatchNotSupported,
    IntervalOperationNotSupported,
    ForFormatNotSupported,
    UnusableCollectionVariable,
    /// <summary>
    /// A trailing comment in the form &lt;%name&gt;% lists the values a message for this kind fills
    /// in, in order. Kinds without such a comment carry no listed values.
    /// </summary>
    AssignmentTypeIsNotSupported, // <%invalid_variable>%
    CurrentOfClauseNotSupported,
    JsonTableMissingSemanticInformation,
    TdUnpivotColumnsInformationNotFound,
    UnrecognizedJsonLiteral,
    UnrecognizedJsonPath,
    IntervalsOperationNotSupported,
    BuiltInViewNotSupported,
    SubstrOnBfileNotSupported,
    ProfileNotSupported,
    WarningStDistanceDifference,
    CaseSpecificClauseWasRemoved,
    ActivityCountMightRequireManualAdjustments,
    ColumnsFromExpressionNotFound,
    WarningStatementNotImplementedYet,
    /// <summary>
    /// Placeholder comments are documentation only. The compiler ignores them, so adding or
    /// changing one leaves the numbering as it is.
    /// </summary>
    OnlySessionQueryBandSupported, // <%value>%
    InvalidSubqueryFound,
    GlobalTemporaryTableNotSupported, // <%table_name>%
    GotoStatementWasRemovedDueToIfStatementInversion,
    IsCursorFetchBulkOperationsUsage,
    DifferentialPrivacyNotSupported,
    IncorrectReturnTableClause, // <%function_name>%
    UnableToAddObjectConstructParam,
    NamedWindowsNotSupported,
    SessionVariableOfComplexDatatype,
    ExecutionContextSwitchNotSupported,
    AnalyzeStatementCommentOut,
    SequenceOptionsNotSupported,
    TypesNotSupportedOnIcebergTable, // <%data_type>%
    PythonCodeNotTransformed,
    PythonCodeNeedsArrange,
    CreateTypeIncompleteDefinition,          // <%type_name>%
    CreateTypeWithMembersNotSupported,       // <%type_name>%
    CreateTypeSubtypeNotSupported,           // <%type_name>%
    CreateTypeNotSupported,                  // <%type_name>%
    AlterTypeNotSupported,                   // <%type_name>%
    AlterTypeAttributeEvolvedToCreateOrReplaceType, // <%type_name>%
    CreateTypeTableTypeNotSupported,         // <%type_name>%
    CreateTypeUnresolvableCollectionElement, // <%type_name>%
    CollectionElementSubscriptNotProven,     // <%blank>%
    CreateTypeUnresolvableAttribute,         // <%type_name>%
    CreateTypeMemberConvertedToUdfStub,      // <%type_name>%
    CreateTypeNestedMemberBehaviorRemoved,   // <%type_name>%
    InvalidDefaultValue,
    FunctionNotSupported, // <%function_name>%
    UsingClauseExpressionItemNotSupported,
    VariableWithInvalidQuery,  // <%invalid_variable>%
    StatementErrorLoggingClauseNotSupported,
    DeleteWithErrorLoggingNotSupported,
    DbmsErrlogTranslatedToErrorLogging, // <%function_rename>%
    SleepArgumentMustBeConstant,
    ErrorLoggingTableRemoved, // <%function_name>%
    ErrorTableUnknownBase, // <%blank>% 
    DeleteFromErrorTableWithWhereNotSupported,
    ErrColumnNoEquivalent, // <%column_name>%
    MultipleLineIfBodyNotTranformed,
    UnusableBuiltInObject, // <%object_name>%
    UnrecognizedToken,     // <%token>%
    EncodingCrash,
    ClusterByPerformanceReview,
    CommentOnNotSupported,
    GroupByNotEquivalentInTeraMode,
    EmptyStringFromNullEquivalence,
    SyntaxNotSupported,
    TemporalColumnNotSupported, // <%column_name>%
    WarningTeradataBuildInTimeDimensionsOptionNotSupported,
    NodeNotSupported, // <%node_name>%
    UppercaseNotSupported,
    BinaryDoesNotSupport,    // <%method_original>%-><%method_transformed>%
    /// <summary>
    /// &lt;%blank&gt;% marks a message slot that is listed but filled with nothing specific.
    /// </summary>
    CheckStatementNotSupported, // <%blank>% 
    CheckConstraintUnsupportedExpression, // <%constraint_name>%
    CheckConstraintCopyIntoStatement, // <%constraint_name>%
    CheckConstraintAlterTableSemanticDifference, // <%constraint_name>%
    CheckConstraintDisableEnableConvertedToDropAdd, // <%constraint_name>%
    CheckConstraintClauseRemoved, // <%clause>%
    ColumnConvertedFromBlobDataType, // <%column_name>%
    ColumnConvertedFromClobDataType, // <%column_name>%
    DataTypeConvertedToOtherDataType, // <%column_name>% 
    SetTableNotSupported,
    GlobalTemporaryTableTraceNotSupported,
    CollationNotSupportedInVariantColumn,
    ConvertedToVarcharForCurrentSessionDefault,
    LoopPerformanceReview,
    NoteRemovedStatementNotApplicable,
    NegativeValuesNotSupported, // Negative Values (i.e. Bools)
    WarningAbortNotSupportedDueAggregateFunction,
    WarningParameterMissingDependency, // <%parameter_name>%
    WarningOutputFormatNotSupported,
    WarningQueueTableNotSupported, // <%table_name>%
    WarningForeignKeyMismatch,
    BuiltInDbcReferenceIsNotSupported,   // <%object_name>%
    ErrorDBCReference,           // <%object_name>%
    FixedCharLength,
    WarningDBCColumnsV,
    WarningToClob,
    WarningTimeStampOutputFormat,
    WarningUnknownFormat, // <%column_name>%
    WarningJsonTable,
    FormatParameterNotSupported,
    NlsParameterNotSupported, // <%parameter_name>%
    WarningNlssortNotSupported,
    ErrorXmlNotSupported,
    WarningDbtimezone, // Teradata: DBTIMEZONE in token list
    WarningTimeZone, // Sybase - time zone
    WarningSiblingsNotSupported,
    ErrorAggregateFuncNotSupported, // <%function_name>%
    WarningMultistatementSqlNotSupported, // <%value>%
    SemanticInformationNotFound,
    FormatRemoved, // <%column_name>%
    SynonymsNotSupported,
    RowIdNotSupported,
    DefaultOnConversionErrorNotSupported,
    FirstOrLastNotSupported,
    SyscontextParameterNotSupported,
    FunctionParameterNotSupported,
    PLDeclarationInWithNotSupported,
    PivotUnpivotNotSupportedCases,
    ArithmeticTypesNotSupported,
    TableCollectionExprNotSupported,
    WarningInputFormatNotSupported,
    WarningColumnFormatRemoved, // <%column_name>%
    TruncAddedToCast,
    WarningSearchClauseRemoved,
    CycleClauseNotSupported,
    WarningNullConstraintStateRemoved,
    ModelClauseNotSupported,
    BindingTimeMightRequireChange,
    WarningMissingDependencyObjects, // <%schema_name>%
    ViewWithOptionNotSupported,
    AlterTableSyntaxNotApplicableInSnowflake,
    WarningNCharFunction,
    NotSupportedClause,
    EncryptedWithNotSupported, // <%object_name>%
    SQLImplicitCursorInconsistency,
    PackageMemberNotSupported,
    CollationForNotSupported,
    PRAGMAExceptionInitNotSupported,
    ExceptionDeclarationIsHandledByRaiseFunction,
    UdfTransformedToProcedure,
    QualifiedNameMayNeedCast,
    ConvertedToDateForCurrentDateDefault,
    ColumnNameIsSnowflakeReservedKeyword,
    ObjectVersioningNotSupported,
    WarningRecursiveCteNotChecked,
    NestedProcedureOrFunction, // <%object_name>%
    ErrorSemanticInformationNotLoaded,
    AlterSessionConfiguration,
    WarningUnabletoProcessStatement,
    NumericCharactersSessionParameterNotSupported,
    WarningPosixRegex,
    ActivityCountRequiresManualFix,
    WarningRegexMatchArg,
    AddToStackIsNotSupported, // <%function_name>%
    MultipleConstraintDefinitionNotSupported,
    WarningFileExecutionInconsistency,
    /// <summary>
    /// Two placeholders mean the message takes two values in the order shown, here the start value
    /// and then the limit.
    /// </summary>
    SequenceStartValueExceedsMaxValue,   // <%start>% <%max>%
    SequenceStartValueCanNotBeLimitValue, // <%start>% <%max>%
    SequenceCurrvalNotSupported,
    ComputedColumnTransformed,
    ComputedColumnTypeNotInferred,
    ViewCreatedForUnsupportedVirtualColumns,
    ProceduralMemberNotSupported, // <%package_name >%.<%member_name>%
    LabelsInStatementsNotSupported,
    SetQuantifierAllNotSupported,
    BinaryOperationNotSupported,
    BuiltInPackageNotSupported,              // <%package_name >%.<%member_name>%
    BuiltInPackageNotRequiredInSnowflake,    // <%package_name >%
    DbmsSessionSetIdentifierRemoved,
    DbccStatementNotSupported, // <%statement_name>%
    DynamicSqlParsingError, // <%blank>%
    GlobalTemporaryTableReference, // <%blank>%
    UnusableObject, // <%blank>%
    ObjectMayNotWork, // <%blank>%
    WarningBytesFunctionBehavior,
    ODBCScalarFunctionNotSupported, // <%function_name>%
    MaskingNotSupported,
    UnsupportedOuterJoinSubquery,
    WarningImplicitConversionOfNonLiteralStringParameter,
    SnowScriptNotSupported,
    PutNotSupportedOnUI,
    IncompleteTransformationForBulkInsert, // Bulk insert was not transformed, expect errors
    WarningPeriodsHandledAsVarchar, // <%blank>%
    CustomUdfForErrorSeverityInserted, // <%blank>%
    CustomTypeUsageChangedToVariant, // <%blank>%
    ReferencedCustomTypeInQueryNotFound, // <%blank>%
    CannotConvertNestedTypeAttributeExpression, // <%blank>%
    TemporalFormsNotSupported,
    WarningToCharDifferentBehavior,
    NumberTypeColumnMayNotBehaveSimilarlyInSnowflake, // <%blank>%
    WithDeleteToCreateTable, // <%blank>%
    WindowFrameUnitWasChangedToRows,
    WindowFrameOutputMayNotBeEquivalent,
    FunctionForCastingTransformedToCast,
    OuterJoinsOrderingFailed,
    RegexpLikeMatchParameterMayNotBeEquivalent,
    StringColumnToMatchCast,
    LengthbTransformedToOctetLength,
    NumberDatatypeNegativeScaleWasRemovedFromOutput,
    WarningBinaryJsonDataNotSupported, // <%value>%
    NumberDatatypeSmallerPrecisionWasIncreasedToMatchScale, // <%precision>% <%scale>%
    RowidPseudocolumnNotSupported, // <%blank>%
    SnowScriptUninitializedCursorFound, // <%blank>%
    SnowScriptLocalCursorsOnly,
    SnowScriptNonScrollableCursorsOnly,
    SnowScriptCursorRowsNotModifiable,
    SnowScriptCursorMultipleSetDetected, // <%blank>%
    ProcedurePropertiesNotSupported,
    NotNullConstraintIsNotSupported, // <%constraint_name>%
    WarningNonStandardTimeZoneOffsetRounded, // "Non-standard Time Zone Offset is found, Rounded Off for <%value>%"
    WarningUserTimeZoneMayRequireConfiguration,
    ExceptionCodeLowerOrGreaterThanLimits, // <%exception_code>% <%lower_limit>% <%upper_limit>%
    ExceptionCodeReplacedWithSupportedCode, // <%exception_code>% <%supported_exception_code>%
    ForWithFloatBound,
    ForWithMultipleConditions,
    ForClauseIsNotSupported,
    AdditionalWorkForBfileColumn,
    XMLMethodNotSupported, // <%method_name>%
    XmlNamespacesNotSupported, 
    ForXmlNotSupported,
    LabelDeclarationNotSupported,
    LabeledStatNotSupported,
    ConstantTransformedToVariable,
    MultipleWithRowAccessPolicyNotSupported,
    Db2PlatformDifferences,
    PeriodSpecificationNotSupported,
    SystemTableNotSupported,
    CycleFoundCtesUnorderable, // Recursive ctes can't be ordered so teradata recursion and ctes may run out of order
    DbmsRandomValuePrecisionIsLowerInSnowflake,
    UnsupportedUnicodeBMP,
    MergeStatamentMayDoNotWorkAsExpected,
    DefaultValueNotAllowedInBinaryColumn,
    DbmsOutputPutLineCheckUDFImplementation,
    OuterRemoved,
    ManipulationDataInViewsNotSupported,
    RaiserrorFormattingMayDiffer,
    InvalidUnicodeEscapeIdentifier,
    ErrorXmlTable,
    IntermediateResultTableNotSupported,
    InsertWithQueryAsTarget,
    CollationWarning,
    UnnecessaryBuiltInPackagesParameters,
    PositionedStatementNotSupported,
    DeleteFromSelectNotSupported,
    ReplacedInvalidCharactersForNewIdentifier,
    DynamicTableRequiredParametersSetByDefault,
    DefaultValueNotAllowedInSnowflake,
    Db2VariableAttribute,
    AssignmentClauseNotSupported,
    InvalidNameAsInsertionTarget,
    InvalidNameAsDeleteTarget,
    DefaultConstraintNotSupported,
    MaskedWithSubstitute,
    MaskingRoleMustBeDefined,
    DbLinkConnectionsNotSupported, // <%objectname>%
    DataTypeNotSupported, // <%type_name>%
    UnsupportedDatePart, // <%format_part>%
    ErrorReturnStatementWasAdded,
    UnsupportedAlterColumn, // <%columns>%
    WarningBashVariableFound,
    WarningPeriodsHandledAsTwoDataFields,
    WarningErrorCodeMismatch,
    RedundantPreExportCleanupCommand,
    WarningDelimiterWithSpaces,
    ExternalTablesNotSupported, // <%table_name>%
    TimeZoneNotSupported, // <%data_type>%
    XplogininfoMappedToUDF,
    OnCommitNotSupported,
    BooleanCursorAttributeIsNotSupported, // <%blank>%
    ForeignTablesNotSupported, // <%table_name>%
    FormatMessageToUdf,
    ResetWhenNotSupportedCondition,
    TimeZoneNotSupportedForTimeDataType,
    // The implementation of OPENXML in SQLServer and the way we translated it are different, produces different results in some cases.
    InvalidParamsOpenXML, // <%line%> <%column%> <%value%>
    ConstraintNameNotSupportedInSomeConstraints,
    MultipleResultsetsReturnedInTemporaryTables,
    AlterIndexNotSupported,
    CreateIndexNotSupported,
    CurrentDatabaseFunction,
    TransactionLocksRerouted,
    ServerPropertyFunctionalEquivalence,
    AppNameFunctionalDifference,
    DateInputFormatNarrowed,
    CursorStatusRequiresManualTracking,
    FilePropertyNotSupported,
    WarningCurrentTimeStampInAtTimeZone, // T-SQL issue
    WarningRequiredPeriodColumnNotFound,
    TypeAttributeCouldNotBeResolved, // <%blank>% <%type_name>%
    ExternalTableTranslatedToRegular, // <%blank>% <%table_name>%
    CommitAndRollbackRequireAdequateSetupToPerformAsIntended,
    CommitAndRollbackOptionsRemovedBecauseSnowflakeDoesNotRequireThem,
    TranslateFunctionUsingTheCurrentEncodingIsNotSupported,
    CursorVariableHasAlreadyBeenAssigned,
    DataRetentionPeriodMayProduceNoResults,
    CreateTableWithClockTimestamp,
    AgeNotSupported, // age( timestamp '2001-04-10', timestamp '1957-06-13' )
    BpcharConvertedToVarchar,
    ByteaConvertedToBinary,
    NotAbleToTransformTwoOrMoreComplexSelectClauses,
    UnsupportedSetSearchPathWithMultipleSchemas,
    ConstraintIndexParameter,
    InheritanceNotSupported,
    ExcludeConstraintNotSupported,
    UnsupportedFormat,
    ToCharIntervalNotSupported,
    InvalidUserNameFunctionParameter,
    ReturnStatementIgnoredDueToPreviousReturn,
    WarningShellVariablesFound,
    IntoWithUnlogged, // <%output table%>
	FetchInsideLoop,
    IsDynamicSqlUsage,
    ViewWithSelectAsterisk,
    CaseInsensitivePerformanceWarning,
    NestedCursorsUsage, // <%name>%
    IsCursorForLoopUsage,
    OptionsClauseNotSupported,
    CastTypeLAndFMLIsNotSupport,
    InputExprOutOfTheRange,
    IncorrectInputFormat,
    NonAtomicOptionNotSupported,
    SetConfigurationParameterNotSupported /* set_config/current_setting */,
    ConversionRateInconsistency,
    TransactionWithNestedTransactions,
    NestedRoutinesAreNotSupported, // <%routine name%>
    ConvertAsCastByDefault,
    CursorInsideQueryNotSupported, // <%cursor name>%
    WarningErrorMessage,
    CreateViewOfTypeNotSupported,
    UnnestFunctionNotSupported, // <%function name>%
    TypedTablesNotSupported, // <%table name>%
    StagingTablesNotSupported,
    AnalyzeTableNotSupported,
    DataCaptureNotSupported,
    MaterializedQueryNotSupported,
    WithSelectAnalyzedTableNotSupported, // <%view name>% <%table name>%
    NextvalIsNotContiguous,
    SequenceOptionUnsupported,
    SequenceTempRemove, // <%option_name>%
    FoundPropertyNeedReview, // <%property_name>%
    WarningCastResult, // <%conversion_name>% <%casting_value>%
    BuiltInProcedureNotSupported, // <%procedure_name>%
    DefaultParametersReordered, // <%procedure_name>%
    JavascriptCodeNotValidated,
    IntervalLiteralNotSupportedInCurrentScenario,
    GeographyFunctionNotRequired, // <%function_name>%
    InvalidOrientedParameter,
    EscapeSequenceNotValid, // <%escape_sequence>%
    WhereClauseReferencesStruct,
    StructTypeConvertedToVariant, // <%blank>%
    EightHexDigitsUnicodeNotSupported,
    ArrayAccessProducesNullInsteadOfOutOfBounds, // <%blank>%
    TableHasNoColumns,
	ExceptionSystemVariablesNotSupported, // Oracle log_length <%value>%, log_inserted_name <%value>%, log_deleted_name <%value>%
    OutOfScopeCodeUnit,
    ExecuteAsUserNameNotSupported,
    ForReplicationNotSupported,
    CollateClauseBehavesDifferently,
    SystemVersioningNotSupported,
    NotValidConstraintOptionNotSupported,
    CharacterSetNotSupported,
    ExpressionNotSupported,
    CTENotSupportedInView,
    DateTypeColumnToTimestamp, // <%column_name>%
    PartitionExtensionClauseRemoved,
    PartitionExtensionClauseReplacedWithPredicate,
    PartitionsClausesAreHandledBySnowflake,
    SubqueryRestrictionIsNotPossibleInSnowflake,
    TransformationNotPerformedDueToMissingDependencies, // <%function-name>%
    ContinueHandlerCodeNotSupported,
    DbIdUDFMayHaveDifferentBehavior,
    TemporaryTableDoesNotSupportDeleteScenario, // <%blank>%
    CheckpointStatementCommentOut, // <%blank>%
    FunctionVariableRetentionNotPreserved,
    BitReturnToBooleanMayDiffer,
    SetAnsiNullsOnStatement,
    SetNoCountCommentOut,
    SetTransactionIsolationLevelCommentOut,
    SetDeadlockPriorityCommentOut,
    CompoundSetStatementCommentOut,
    SetIdentityInsertCommentOut,
    SetAnsiPaddingCommentOut,
    SetAnsiPaddingOffCommentOut,
    SetAnsiWarningCommentOut,
    SetAnsiWarningNotSupported,
    SetStatementNotApplicable,
    SetStatementAppliedToConvertedCode,
    SetStatementNotSupported,
    SetRowcountNotSupported,
    OutputParametersMightHaveIncorrectOrder,
    XmlColumnsMightHaveADifferentFormat,
    HllsketchDataTypeNotSupported, // <%column_name>%
    StandardHashFunctionHasDifferentResult, // <%function_name>%
    ManualDataStorageNotSupported,
    SortkeyToClusterBy, // <%sortkey_columns>%
    ForeignKeyRemoved, // <%column_name>%
    StringSimilarityNotSupported, // <%method%>
    StringSimilarityMightHaveADifferentBehavior, // <%method%>
    AntiselectColumnRangeNotExpanded, // <%range_start%> <%range_end%>
    AntiselectRowDistributionClauseRemoved, // <%blank>% or <%(base)_table_name%>
	WriteNosStageMustBeCreated,
	WriteNosParquetGzipEmittedAsSnappy,
	WriteNosCsvHeaderRowEmitted,
	WriteNosOutputMustBeVerified,
	TeradataConditionNameHandledAsSnowflakeException, // <%condition_name>%
	WriteNosLocationNotResolved, // <%target_table>%
	WriteNosNotRewrittenAsCopyInto, // <%line>%
	IsolatedLoadingClauseRemoved,
	PossibleWrongDate,
	DateAddLeapDayNonConstantMayDiffer,
	ConvertTimestampDigitStringMayDiffer,
	ConvertRealPrecisionMayDiffer,
	TextToNumericAltEmptyStringBecomesNull, // <%null_sentinel%>
	RefreshMaterializedViewCascadeNotCarriedOver,
	RefreshMaterializedViewRestrictKeywordRemoved,
	CorrelatedSubqueryMayHaveFunctionalDifferences, // <%outer_table_reference%>
	ColumnAliasesNotSupported, // <%blank>
	BitwiseFunctionBehaviorWarning,  // <%value>
	SubstringWithBinaryData,        // <%function_name>
	UnsupportedDateFormat,
	DisableCollateClause,
	ParameterIsNotALiteralValue, // <%blank>% 
	SamplingRowsBehaviorDifference,
	NotNullRemoved, // <%column_name>%
	RecordVariableCommentedOut, // <%variable_name>%
	MergeDifferentBehavior,
	MergeSourceSemanticInformationNotFound, // blank> table_name>
	IntoClauseInDynamicSQLNotSupported,
	UnsupportedDeleteStatement,
	RedshiftOuterJoinNotConverted, // <%value>
	AmbiguousQuotedFunctionOverload, // ambiguous_double_quote_usage_in_function_call
	DynamicSqlNeedsSeveralStatements, // <%blank>
	RegexpReplaceEscapedDollarBeforeDigit, // <%blank>
	ReferenceAVariableWithLabelNotSupported,
	CursorOrientationNotValid, // <%blank>%
	FetchWithoutTargetVariablesNotSupported,
	CalledProcedureHasTransactionControlStats, // <%blank>%
	RollbackWillNotWorkAsExpected, // <%blank>%
	UnsupportedDefaultValue, // <%column_name>%
	UnsupportedRemoteTableSyntax, // <%table_name>%
	UnsupportedIqUniqueConstraint, // <%column_name>%
	FunctionSupportedButMayHaveFunctionalDifferences, // <%value>%
	ExternalTableRequiresExternalStage,
	CsvColumnsMustBeRenamed, // <%blank>%
	DriveFilesDetected,
	SpreadsheetsFileFormatNotSupported, // <%table_name>%
	InferSchemaWildcardPath, // <%blank>%
	WarningFormatDifferentBehavior, // <%column_name>%
	UnsupportedExternalTableFileFormat, // <%value>%
	HivePartitionedExternalTableNotSupported, // <%value>%
	DistributedByToClusterBy, // <%value>%
	BitStringTypeConvertedToVarchar,
	RoutineBodyLiteralNotSupported,
	CallingProcedureInFrom, // <%blank>%
	UnsupportedTableFunctionSyntax, // <%blank>%
	UnsupportedTableFunctionSyntaxWithOver, // <%blank>%
	ForceIndexNotSupported,
	UnsupportedOpenString, // <%blank>%
	UnsupportedDerivedTable, // <%blank>%
	UnsupportedContains,
	UnsupportedKeyJoin,
	UnsupportedSetTemporaryOption,
	UnknownPseudotypeTransformation,
	UnloggedTableIsNotSupported,
	DateOrTimestampOutputFormatHasToBeSet,
	TableWithNoColumnsNotSupported,
	RowFormatIsNotSupported,
	WarningLagFunctionDefaultType,
	DeleteWithFullJoinNotSupported,
	LoopUsageReview,
	CursorUsageReview,
	PsqlCommandNotApplicableInSnowflake, // <%psql_command%>
	InheritedPrivilegesNotSupported,
	StronglyTypedArrayTransformedToArray, // <%type%>
	OrderByTableOptionNotSupported, // <%object name>%
	UsingExpressionMighNotBeSupported, // <%blank>%
	InsertingIntoExternalTableNotSupported, // <%blank>%
	DeltaBackedExternalTableMayRequireIceberg,
	ExternalSeldaVextoRefreshDisabled, // <%blank>%
	ExternalDataSourceScaffoldGenerated,
	UDFReturnsVoidTransformedToProcedure, // <%blank>%
	PartitionedColumnAddedToTableDefinition,
	FromUnixtimeNullFormat, // <%blank>$
	InstrLiteralToRegexTransformation, // <%blank>% 
	ProcedureCallWithOutParametersNotSupported, // <%blank>%
	GeospatialTypeNotSupportedInIcebergV2, // <%blank>%
	RegexpInstrPcreParameterNotSupported, // <%blank>%
    RefreshMaterializedViewOptionNotSupported,
	UnloadOptionNotSupportedInSnowflake, // <%blank>%
	UnloadOptionRejectedWithPartitionBy, // <%blank>%
    UnloadOverwriteRemovedBesidePartitionBy,
	UnloadNotTranslatedToCopyInto, // <%blank>%
	UnloadMaxFileSizeNotRepresentable, // <%blank>%
    UnloadStorageIntegrationSetupRequired, // <%blank>%
	UnloadParallelOffWrittenAsSingleFile, // <%blank>%
	UnloadFileExtensionIgnoredBesideSingleFile, // <%blank>%
	RedshiftSessionConfigurationParameterRemoved, // <%blank>% — e.g. SET statement_timeout TO ... (no Snowflake session-level equivalent)
    IntegerCastOfFractionalValueMayDiffer, // <%blank>%
    UnloadPartitionColumnsKeptInUnloadedData, // <%blank>%
    CopyNotTranslatedToCopyInto, // <%blank>%
    CopyIntoUsingBindsNotEmitted, // <%blank>%
    CopyMaxErrorAbortsOnFirstError, // <%blank>%
    CopyIgnoreAllErrorsSkipsRowInsteadOfSubstituting, // <%blank>%
    CopyRemoveQuotesParsedAsEnclosure, // <%blank>%
    CopyRegionRemoved, // <%blank>%
    CopyJsonAutoMatchesMixedCaseKeys, // <%blank>%
    CopyAcceptInvCharsReplacementDiffers, // <%blank>%
    CopyBlanksAsNullKeepsWhitespaceFields, // <%blank>%
	UpperAppliesFullCaseMapping, // <%blank>%
	ApproximatePercentileDiscReturnsExactValue, // <%blank>%
	ILikeFoldsNonAsciiLetters, // <%blank>%
    //the procedure name was modified due to a naming restriction in snowflake
    ProcedureNameSanitizedForSnowflake, // <%procedure name>$
    ProcedureSchemaQualifierSanitized, // <%schema name>% <%procedure name>%
    ProcedureNameNotRenderableAsSnowflakeIdentifier, // <%procedure name>%
    InvalidNestingLevelForNestingProcedures,
    NestedProcedureOverloadingNotSupported,
    NocopyParametersMayLeadToDataInconsistency, // <%blank>%
    CollectionExistsIndexAdjusted, // <%direction>% <%blank>%
    CollectionFirstLastIndexAdjusted, // <%first or last>% <%blank>%
    XmlTypeConvertedToParsedXml, // <%blank>%
    ExtractValueTranslatedToXmlGet, // <%xpath>% <%attribute>%
    XmlElementTranslatedToStringConcat, // <%blank>%
    XmlForestTranslatedToStringConcat, // <%blank>%
    XmlPiTranslatedToStringConcat, // <%blank>%
    XmlAggTranslatedToListagg, // <%blank>%
    XmlSerializeTranslatedToToVarchar, // <%blank>%
    CollectionTypeDefinitionRemoved, // <%blank>%
    RecordTypeDefinitionRemoved, // <%blank>%
    PeriodContainsToUdf, // <%function signature>%
    StatisticsFunctionNotNeededInSnowflake,
    CrossApplyTransformedToOuterJoinRequiresValidation, // <%value>%
    OuterApplyTransformedToOuterJoinRequiresValidation, // <%value>%
    SystemObjectColumnHasNotBeenTranslated, // <%SystemView.column> %
    NamedParametersToCliVariables,
    SnowScriptUDFUsageNotSupported,
    MicroPartitioningAutomaticallyHandled,
    UnnestOfArrayOfStructsNotSupported, // <%UNNEST>%' <%STRUCT_TYPE>%
    BQTimezoneArgumentNotSupported, // <%function name>%'
    BQCurrentDatetimeTimezoneArgument,
    BQTableSuffixPseudoColumnNotSupported, // <%column name>%
	BQPartitionPseudoColumnNotSupported, // <%column name>%
	BQLikeQuantifiedUnnestNonLiteral,
	BQCurrentTimeTimezoneArgument,
	BQUnpivotMultiColumnNotSupported,
	BQStBufferExtraArgumentsRemoved,
	BQStBufferGeographyNotSupported,
    BQForLoopRecordFieldInSqlStatementNotSupported, // <%field name>%
	BQMergeNotMatchedBySourceNotSupported,
	BQCurrentDateTimezoneArgument,
	BQStAsGeoJsonReturnTypeObject,
	BQPythonUdfRequiresManualReview,
	BQRemoteFunctionRequiresApiIntegration,
	DropTableFunctionSignatureRequired,
    BQTableTypedParameterNotSupported, // <%parameter name>%
    BQJsLibraryOptionNotSupported, // <%blank>%
	IntervalTransformedToDayToSecond, // <%blank>%
    ArraySizeLimitRemoved, // <%array size>%
    SQLWarningMayNotBeCaptured,
    MixedContinueExitHandlersNotSupported,
	OnlyPosixRegexSupported,
    IdentityCTAS,
    SetQuotedIdentifierStatement, // <%quoted_identifier_statement>%
    TypeAttributeReferenceMightNotBeSupported, // <%blank>%
    StandardHashDynamicAlgorithmNotSupported, // <%blank>%
    RollbackTransactionRequiresSetup, // <%blank>%
    DataCompressionNotSupported, // <%compression_type>%
    InsertWithExecuteNodeNeedsToBeChecked,
    OpenQueryNodeNeedsToBeChecked,
    GotoNotSupported, // <%blank>%
    GotoToNestedLabelNotSupported, // <%label_name>%
	TriggerOperationIgnoredOutOfScope, // <%blank>%
    DecfloatNotSupportedInContext, // <%blank>%
	ImportCommandNotConverted, // DB2 IMPORT instruction cannot be found
    ImportDmlPendingTranslation, // <%blank>%
    CopyIntoRequiresAnExplicitFileName,
    LocalVariablesNotSupported, // <%blank>%
    RemovedNextStatementUseCopyHistory,
    PutCommandRequiresSnowSQL,
    LoginNotRequiredInSnowflakeCli, // <%blank>%
	CollationHandledAtQueryLevel, // <%blank>%
	ColumnFormatNotSupported, // <%blank>%
	DisplayOnlyFormatNotSupported, // <%blank>%
	PrepareUsingBoundAtExecuteImmediateTime, // <%blank>%
	PrepareUsingWithNonVariableExpressions, // <%blank>%
	HostNameFunction, // <%blank>%
	SelectAsteriskWithMultipleUnnestAmbiguity, // <%blank>%
	StDistanceUseSpheroidArgumentRemoved, // <%blank>%
	StUseSpheroidArgumentRemoved, // <%blank>%
	StMakeLineArrayNotSupported, // <%blank>%
	StCentroidGeodesicVsSphericalDrift, // <%blank>%
	StGeogFromGeoJsonMakeValidNotSupported, // <%blank>%
	PivotOutputColumnNamesDiverge, // <%blank>%
	SessionUserEmailVsUsername, // <%function_mapped_to%> '[catalog.]schema.object' and ::sa_user_name() no longer returns the login name
	WaitForDelayVariableRequiresNumericValue, // <%blank>%
	WaitForDelayNegativeIntegerReturnsImmediately, // <%blank>%
	WaitForTimeNotSupported, // <%blank>%
	ConvertWithDynamicStyleNotSupported, // <%value>%
	ScopeResolutionMethodPendingTranslation,
	SignalConditionInfoItemsLost, // <%item_list%, %signal_name%
	SignalDynamicMessageLost, // <%variable%, %expression%
    TrimOnBinaryNotSupported, // <%function_name>%
    PackageLevelCursorForLoop, // <%cursor%, %package%
    PackageLevelCursorParametersNotFound, // <%cursor%, %package%
    PipeRowNotSupported, // <%function_name>%
    SqlErrmWithErrorNumberNotSupported, // <%blank>%
    PackageLevelCursorOpenCursor, // <%cursor%
    PackageLevelCursorFetchCursor, // <%cursor%
    RunFileConvertedToExecuteImmediateFrom, // <%blank>%
    RunFileNotFoundInSource, // <%blank>%
    RunSkipNotSupported, // <%blank>%
    RunCheckpointFileNotSupported, // <%blank>%
    RunChainingDetected, // <%blank>%
    CollectNullValuesExcludedByArrayAgg,
    CollectDistinctOrderByNonAggregatedDropped,
    InformaticaPcTransformationNotSupported, // <%transformation_type%>
    InformaticaPcExpressionCannotBeConverted, // <%transformation_name%>
    InformaticaPcWorkflowElementNotConverted, // <%element_name%>
    InformaticaPcMappingPreProcessFailed, // <%mapping_name%>
    InformaticaPcColumnNameNotResolved, // <%column_name%>
    InformaticaPcLookupMultiplePolicy, // <%table_name%>
    InformaticaPcConnectedLookupUseAllValuesFanOut, // <%transformation_name%>
    InformaticaPcConnectedLookupCaseInsensitiveStringComparison, // <%transformation_name%>
    InformaticaPcEmbeddedSQLCannotBeConverted, // <%transformation_name%>
    InformaticaPcAggregatorOrderSpecificationNotFound, // <%transformation_name%>, <%port_list%>
    InformaticaPcExceptionConvertingTransformation, // <%transformation_name%>
    InformaticaPcIifOptionalParameterDefaulted, // <%transformation_name%>
    InformaticaPcToCharUnsupportedFormat, // <%format_string%>, <%transformation_name%>
    InformaticaPcToCharDataTypeNotDeterminable, // <%transformation_name%>
    InformaticaPcToCharNonLiteralFormat, // <%format_string%>, <%transformation_name%>
    InformaticaPcTableModelAlreadyDefined, // <%table_name%>
    InformaticaPcSelfReferencingTable, // <%table_name%>
    InformaticaPcFunctionNotConverted, // <%function_name%>
    InformaticaPcBuiltInVariableNotSupported, // <%variable_name%>
    InformaticaPcSourceQualifierUsesVariableInSqlQuery, // <%transformation_name%>
    InformaticaPcSourceQualifierUsesVariableInConditions, // <%transformation_name%>
    InformaticaPcSourceQualifierUsesVariableInPreSql, // <%transformation_name%>
    InformaticaPcSourceQualifierUsesVariableInPostSql, // <%transformation_name%>
    InformaticaPcMappletVariablesNotSupported, // <%mapplet_name%>
    InformaticaPcInstrLinguisticComparisonNotSupported, // <%mapping_name%>
    InformaticaPcInstrNegativeStartPosition, // <%mapping_name%>
    InformaticaPcInstrNonLiteralSearchValue, // <%mapping_name%>
    InformaticaPcAggregatorPassthroughColumnApproximated, // <%transformation_name%>
    InformaticaPcAggregatorUnconnectedPortNulled, // <%transformation_name%>, <%port_name%>
    InformaticaPcAddToDateNonLiteralFormat, // <%mapping_name%>
    InformaticaPcAddToDateUnsupportedFormat, // <%mapping_name%>, <%format_string%>
    InformaticaPcAddToDateRuntimeFormatNotRecognized, // <%format_string%>, <%mapping_name%>
    InformaticaPcGetDatePartNonLiteralFormat,
    InformaticaPcGetDatePartUnsupportedFormat, // <%format_string%>
    InformaticaPcIsDateNoFormatProvided,
    InformaticaPcIsDateUnsupportedFormat, // <%format_string%>
    InformaticaPcSetDatePartNonLiteralFormat,
    InformaticaPcSetDatePartUnsupportedFormat, // <%format_string%>
    InformaticaPcToDateUnsupportedFormat, // <%format_string%>
    InformaticaPcToDateNonLiteralFormat, // <%mapping_name%>
    InformaticaPcToDateRuntimeFormatMapped, // <%format_string%>
    InformaticaPcToDateSessionDefaultFormat, // <%blank>%
    InformaticaPcNormalizerGkRestart,
    InformaticaPcNormalizerGkReset,
    InformaticaPcSorterTransactionScope, // <%transformation_name%>
    InformaticaPcSorterDistinctCaseInsensitiveSurvivor, // <%transformation_name%>, <%column_name%>
    InformaticaPcRankTiedValuesSurvivorNonDeterministic, // <%mapping_name%>
    InformaticaPcRoundDateTruncationApproximation, // <%transformation_name%>
    InformaticaPcRoundHalfAwayFromZero, // <%mapping_name%>
    InformaticaPcTruncDataTypeNotDeterminable, // <%transformation_name%>
    InformaticaPcTruncStringArgumentAssumedNumeric, // <%transformation_name%>, <%column_name%>
    InformaticaPcTruncTimeNotSupported, // <%transformation_name%>
    InformaticaPcIsDateDefaultFormatLenientParsing, // <%mapping_name%>
    InformaticaPcInCaseFlagNotSupported, // <%transformation_name%>, <%port_list%>
    InformaticaPcSessStartTimeApproximation, // <%mapping_name%>
    InformaticaPcParameterFileStageMappingRequired, // <%mapping_name%>
    InformaticaPcSeqGenNonDeterministicOrder, // <%transformation_name%>
    InformaticaPcSeqGenStartValueOverflow, // <%transformation_name%>, <%start_value%>
    InformaticaPcSeqGenCycleCountTruncated, // <%transformation_name%>, <%cycle_count%>, <%logical_capacity%>
    InformaticaPcSeqGenCycleDefaultEndValue, // <%transformation_name%>, <%default_end%>
    InformaticaPcSeqGenFanOutSharedCounter, // <%transformation_name%>, <%mapping_name%>
    InformaticaPcSeqGenNativeSequenceNonDeterministic, // <%transformation_name%>, <%sequence_name%>
    InformaticaPcSeqGenNativeSequenceCurrValUnsupported, // <%transformation_name%>, <%sequence_name%>
    InformaticaPcSeqGenNativeSequenceCycleUnsupported, // <%transformation_name%>, <%sequence_name%>
    InformaticaPcSeqGenNativeSequenceSharedCounter, // <%transformation_name%>, <%sequence_name%>, <%shared_transformation_name%>
    InformaticaPcDateFormatRRCenturyDifference, // <%mapping_name%>
    InformaticaPcStoredProcedureCallNotSupported, // <%transformation_name%>
    InformaticaPcSpDefaultValueError, // <%transformation_name%>, <%port_name%>
    InformaticaPcSpPerRowCallTranslation, // <%transformation_name%>
    InformaticaPcConstantSpCallOncePerStatement, // <%transformation_name%>
    WarningNoIcebergPartitionEquivalent,
    InformaticaPcUpdateStrategyOverridenOnSessions, // <%transformation_name%>
    InformaticaPcUpdateStrategyLogicMovedToTargetModel, // <%transformation_name%>, <%target_name%>
    InformaticaPcUpdateStrategyStaticRejectProducesNoOutput, // <%transformation_name%>, <%target_name%>
    InformaticaPcMultipleUpdateStrategySessionOverridesNotSupported, // <%transformation_name%>
    InformaticaPcUpdateStrategyNotDirectlyConnectedToTarget, // <%transformation_name%>, <%target_name%>
    InformaticaPcPowerNegativeBaseNonIntegerExponent, // <%mapping_name%>
    InformaticaPcCrc32EncodingDifference, // <%value%>
    InformaticaPcMd5CaseDifference,
    InformaticaPcSetVariableOutputPortAccumulation, // <%transformation_name%>, <%port_name%>
    InformaticaPcRegReplaceNumReplacementsDifference, // <%transformation_name%>, <%num_replacements%>
    InformaticaPcSetVariablePersistenceDifference, // <%function_name%>, <%transformation_name%>
    InformaticaPcSetVariableCountAggFunction, // <%transformation_name%>, <%port_name<
    InformaticaPcStoredProcedureNamedConnection, // <%transformation_name%>, <%connection_name%>
    InformaticaPcStoredProcedureFolderHookGranularity, // <%session_name%>, <%procedure_name%>
    InformaticaPcDisconnectedStoredProcedureEmittedAsCall, // <%transformation_name%>
    InformaticaPcConnectedSpEmittedAsPerRowCall, // <%transformation_name%>
    InformaticaPcDuplicateTargetsUnionAll, // <%target_name%>
    InformaticaPcDuplicateTransformationDefinition, // <%transformation_name%>, <%instance_name%>
    InformaticaPcSystimestampFormatPrecisionDropped, // <%datetime_variable%>, <%format_string%>
    InformaticaPcPmRepositoryUserNameTranslation, // <%repository%>, <%source_environment%>
    InformaticaPcCumeRunningTotalApproximation, // <%transformation_name%>, <%port_name%>
    InformaticaPcReusableTransformationDuplicated, // <%reusable_name%>, <%referencing_object%>
    InformaticaPcPercentileInterpolationDifference, // <%mapplet_name%>
    InformaticaPcStddevSingleRecordDifference, // <%mapplet_name%>
    InformaticaPcVarianceSingleRecordDifference, // <%mapplet_name%>
    InformaticaPcUdfCallNotConverted, // <%udf_name%>, <%mapplet_name%>
    InformaticaPcJavaTransformationUntranslatedCode, // <%transformation_name%>
    InformaticaPcJavaTransformationActiveMode, // <%transformation_name%>
    InformaticaPcJavaTransformationOutputOnlyPort, // <%transformation_name%>
    InformaticaPcJavaTransformationUpdateStrategy, // <%transformation_name%>
    InformaticaPcJavaTransformationGeneratesTransaction, // <%transformation_name%>
    InformaticaPcEmailTaskVariablesNotResolved, // <%task_name%>
    InformaticaPcEmailTaskSenderAddressDifference, // <%task_name%>
    InformaticaPcEmailTaskMissingRecipients, // <%task_name%>
    InformaticaPcIsSpacesVerticalTabNotMatched,
    InformaticaPcFirstAnyValueApproximation, // <%transformation_name%>
    InformaticaPcLastAnyValueApproximation, // <%transformation_name%>
    InformaticaPcErrorFunctionNotSupported, // <%transformation_name%>
    InformaticaPcAbortFunctionNotSupported, // <%transformation_name%>
    InformaticaPcRegExtractMatchFromStartDifference, // <%value%>
    InformaticaPcSetCountVariableNonDeterministicOrder, // <%transformation_name%>
    InformaticaPcDecisionTaskStatusRefsNotSupported, // <%task_name%>, <%unhandled_reference%>
    InformaticaPcDecisionConditionEmptyUnconditional, // <%task_name%>
    InformaticaPcLinkConditionNotSupportedInWhen, // <%task_name%>
    InformaticaPcSkippedTaskCompletesSuccessfully, // <%task_name%>
    InformaticaPcSourceQualifierSqlConvertedWithNonDefaultDialect, // <%transformation_name%>, <%dialect%>
    InformaticaPcSelfRefOverrideNotApplied, // <%transformation_name%>, <%port_name%>
    InformaticaPcExpressionLaggedVariableNoSortOrder, // <%transformation_name%>, <%variable_port_list%>
    InformaticaPcExpressionLaggedVariableOrderInferred, // <%transformation_name%>, <%inferred_sort_columns%>
    InformaticaPcUnresolvedUnionInputLineage, // <%transformation_name%>, <%target_name%>
    InformaticaPcLookupConditionNotFullyConverted, // <%transformation_name%>
    InformaticaPcMappletInputPortUnconnected, // <%mapplet_name%>, <%port_name%>
    InformaticaPcExpressionLocalPortInlinedIntoMacroArg, // <%transformation_name%>, <%port_name%>
    InformaticaPcSourceQualifierSqlQueryNotSelectOrCte, // <%transformation_name%>
    InformaticaPcFlatFileLookupStagePathRequiresMapping, // <%transformation_name%>
    InformaticaPcFlatFileSourceStagePathRequiresMapping, // <%source_name%>
    InformaticaPcFlatFileFixedWidthNotSupported, // <%source_name%>
    InformaticaPcFlatFileTargetFixedWidthNotSupported, // <%target_name%>
    InformaticaPcFlatFileUnmappedCodePage, // <%code_page_id%>, <%source_name%>
    InformaticaPcFlatFileUnsupportedTextQualifier, // <%character%>, <%source_name%>
    InformaticaPcFlatFileTargetRequiresStageMapping, // <%target_name%>
    InformaticaPcFlatFileTargetStagePathRequiresMapping, // <%target_name%>
    InformaticaPcFlatFileTargetAppendNotSupported, // <%target_name%>
    InformaticaPcFlatFileTargetEncodingNotSupported, // <%code_page_id%>, <%target_name%>
    InformaticaPcFlatFileTargetEscapeCharNotSupported, // <%character%>, <%target_name%>
    InformaticaPcFlatFileTargetTruncateNotSupported, // <%target_name%>
    InformaticaPcFlatFileIndirectListFileBound, // <%file_name%>, <%source_name%>
    InformaticaPcFlatFileWholeFileReadSizeLimit, // <%size_bytes%>, <%source_name%>
    InformaticaPcDisabledTaskSuspended, // <%task_name%>

    /// <summary>
    /// The blank line above takes no number, so this member directly follows the one before it.
    /// </summary>
    InformaticaPcAssignmentTypeMayDiffer, // <%variable%>
    InformaticaPcLookupTableOverrideUsesUnresolvedVariable, // <%lookup%>, <%expression%>
    InformaticaPcNotNullUnconnectedPortOmitted, // <%mapplet%>, <%port%>
    InformaticaPcTargetFieldsMissing, // <%mapping%>, <%target%>, <%table%>
    InformaticaPcLookupSourceFilterNotConverted, // <%lookup%>
    InformaticaPcSelfReferentialAccumulatorTranslated, // <%transformation_name%>, <%port_name%>
/// <summary>
/// The indentation of this line has no effect on its value; it still takes the next number in
/// sequence.
/// </summary>
InformaticaPcSelfReferentialAccumulatorUnrecognized, // <%transformation_name%>, <%counter%>...
    InformaticaPcSectionCounterOrderUndetermined, // <%transformation_name%>, <%partition_by%>
    InformaticaPcLocalVariableDefaultsFromUnconnectedLookup, // <%transformation_name%>, <%unconnected_lookup%>
    SSISTransformationNotSupported, // <%transformation_type%>
    SSISExpressionCannotBeConverted, // <%blank>
    SSISSqlCommandAccessModeNotSupported, // <%value>
    SSISControlFlowElementNotConverted, // <%element_name%>
    SSISEmbeddedSQLCannotBeConverted, // <%mapping_name%>, <%table_name%>, <%blank>
    SSISLookupMultiplePolicy, // <%table_name%>
    SSISExceptionConvertingComponent, // <%component_name%>, <%blank>
    SSISTableModelAlreadyDefined, // <%table_name%>, <%blank>
    SSISExecutePackageTaskRunsAsync, // <%blank>
    SSISExecutePackageTaskContainsVariableBindings, // <%blank>
    SSISExecutePackageTaskReferencesExternalPackage, // <%blank>
    SSISExecutableContainsPropertyExpressions, // <%blank>
    SSISPropertyExpressionUnsupportedPattern, // <%blank>
    SSISForEachFileEnumeratorStageMappingRequired, // <%task_name%>
    SSISCharacterMapOperationNotSupported, // <%blank>
    SSISSendMailTaskFileAttachmentsNotSupported, // <%value%>
    SSISSendMailTaskPriorityNotSupported, // <%value%>
    SSISSendMailTaskMessageSourceTypeFileConnectionNotSupported, // <%blank>
    SSISSendMailTaskBodyFormatHtmlNotSupported, // <%value%>
    SSISSendMailTaskSmtpConnectionIgnored, // <%value%>
    SSISSendMailTaskFromAddressHandledInBody, // <%value%>
    SSISSendMailTaskCcAddressesAddedToRecipients, // <%value%>
    SSISSendMailTaskBccAddressesAddedToRecipients, // <%value%>
    SSISBulkInsertTaskNativeDataTypeNotSupported,
    SSISBulkInsertTaskLastRowNotSupported,
    SSISBulkInsertTaskMaxErrorsSemanticDifference, // <%blank>
    SSISBulkInsertTaskAutomaticBatchManagement, // <%blank>
    SSISBulkInsertTaskIdentityAutoGenerationNotSupported, // <%blank>
    SSISBulkInsertTaskTableLockNotNeeded, // <%blank>
    SSISBulkInsertTaskSortedDataNotAvailable, // <%blank>
    SSISBulkInsertTaskCheckConstraintsAlwaysEnforced, // <%blank>
    SSISBulkInsertTaskFireTriggersNotSupported, // <%blank>
    SSISBulkInsertTaskFormatFileNotSupported,
    SSISBulkInsertTaskStageNotCreated, // <%value%>
    SSISBulkInsertTaskFieldTerminatorDefaultUsed, // <%value%>
    SSISBulkInsertTaskRowTerminatorDefaultUsed, // <%value%>
    SSISMergeOrdering, // <%expression%>, <%expression%>, <%expression%>, <%expression%>
    SSISMergeJoinOrdering, // <%expression%>, <%expression%>, <%expression%>, <%expression%>, <%expression%>
    SSISResultBindingConfiguredForNonQueryStatement, // <%statement%>
    SSISExecuteSqlTaskUnboundParameterMarker, // <%parameter%>
    SSISXmlResultSetTypeNotSupported, // <%blank>
    SSISContainerConvertedInline, // <%value%>, <%value%>
    SSISReusablePackageConvertedToStoredProcedure, // <%value%>
    SSISEventHandlerNotTriggered, // <%value%>, <%value%>, <%value%>
    SSISFlatFileStagePathRequiresMapping, // <%value%>
    SSISPropertyExpressionNotSupported, // <%value%>
    SSISFlatFileConnectionManagerNotFound, // <%value%>
    SSISExcelSourceFileStagingRequired, // <%value%>
    SSISExcelSourceErrorRowRedirectionNotSupported, // <%value%>
    SSISExcelSourceParameterizedQueriesNotSupported, // <%value%>
    SSISExcelSourceProjectLevelConnectionManager, // <%value%>
    SSISExcelSourceLegacyFormatDifferences, // <%value%>
    SSISExcelSourceVariableAccessModeNotSupported, // <%value%>
    SSISExcelSourceSqlCommandNotPreserved, // <%value%>
    SSISExcelSourceConfigVariablesRequireManualMapping, // <%value%>
    SSISFlatFileFormatNotSupported, // <%value%>
    SSISFlatFileFixedWidthLayoutIncomplete, // <%blank>
    SSISFlatFileNonStandardHeaderRowDelimiter, // <%blank>
    SSISFlatFileFeatureNotSupported, // <%blank>
    SSISPivotPassThroughUnmatched, // <%transformation_name%>, <%blank>
    SSISPivotSortOrdering, // <%transformation_name%>, <%larger_column%>, <%smaller_column%>
    SSISFuzzyLookupAlgorithmApproximation, // <%transformation_name%>, <%port_name%>
    SSISFuzzyLookupMultiColumnNotSupported, // <%transformation_name%>, <%port_name%>
    SSISFuzzyLookupExactJoinNotSupported, // <%transformation_name%>, <%port_name%>
    SSISFuzzyLookupReferenceMetadataCannotBeParsed, // <%transformation_name%>
    SSISExpressionFunctionNotReviewed, // <%function_name%>, <%expression_title%>, <%blank>
    SSISExpressionCircularVariableReference, // <%variable_name%>, <%expression_title%>, <%blank>
    SSISFileSystemTaskStageMappingRequired, // <%task_name%>
    SSISFileSystemTaskOverwriteNotSupported, // <%task_name%>
    SSISFileSystemTaskExternalConnectionManager, // <%connection_manager%>, <%task_name%>
    SSISFileSystemTaskSetAttributesNotSupported, // <%task_name%>
    SSISFileSystemTaskCopyFilesDestinationBehavior, // <%task_name%>, <%source_property%>
    SSISCharacterMapReadOnlyModeNotSupported, // <%transformation_name%>
    SSISCacheTreatDuplicateKeysAsErrorNotSupported, // <%cache_transformation_name%>
    SSISFileSystemTaskDirectorySemantics, // <%task_name%>
    SSISFileSystemTaskVariableStagePath, // <%task_name%>, <%expression%>
    SSISFileSystemTaskCreateDirectorySemantics, // <%task_name%>
    SSISSystemVariableNotSupported, // <%system_variable%>, <%expression_context%>, <%blank>%
    SSISDisabledTaskCommentedOut, // <%task_or_container_name%>
    SSISSortEliminateDuplicatesRowSelection, // <%transformation_name%>
    SSISOutputColumnRenamedForCollision, // <%original_name%>, <%new_name%>
    SSISDestinationMaterializedAsDynamicTable, // <%destination_name%>, <%value%>
    SSISEmptyingStatementRemovedForDynamicTable, // <%destination_name%> <%value%>
    SSISErrorOutputPathNotSupported, // <%output_name%>
    SSISEventHandlerBehaviorDifference, // <%event handler%>, <%value%>
    SSISFileSystemTaskDestinationCheckNotAtomic, // <%task_name%>
	DataStageSequenceElementNotConverted, // <%sequence%>, <%element%>
	DataStageTransformationNotSupported, // <%job%>, <%stage%>, <%transformer%>, <%unknown_stage%>
	DataStageExceptionConvertingTransformation, // <%job%>, <%stage%>, <%transformer%>
	DataStageTableModelAlreadyDefined, // <%table_name%>
	DataStageExpressionNotSupported, // <%job%>, <%stage_kind%>, <%stage%>
	DataStageJobExecutionNotSupported, // <%job%>, <%stage_kind%>, <%stage%>
	DataStageRoutineNotSupported, // <%routine%>, <%stage_kind%>, <%stage%>
	DataStageTableDefinitionNotSupported, // <%table_definition%>
	DataStageConnectorReadCannotBeReproduced, // <%job%>, <%stage_kind%>, <%stage%>, <%table_name%>, <%column_name%>
	DataStageConnectorReadInstructionNotCarried, // <%job%>, <%stage_kind%>, <%stage%>, <%category%>, <%instruction_names%>
	DataStageConnectorColumnListNotGenerated, // <%job%>, <%stage_kind%>, <%stage%>, <%column_name%>
	DataStageConnectorTableIdentityParameterUnresolved, // <%job%>, <%stage_kind%>, <%stage%>, <%parameter%>
	DataStageAccessMethodNotSupported, // <%job%>, <%stage_kind%>, <%stage%>, <%table_name%>, <%access_method%>
	DataStageTargetLocationParameterDriven, // <%job%>, <%stage_kind%>, <%stage%>, <%stage_file_directory%>
	DataStageJobParameterDefaultUnresolved, // <%parameter%>
	DataStageSequentialFileFixedWidthNotSupported, // <%job%>, <%stage%>, <%table_name%>
	DataStageSequentialFileFeatureNotSupported, // <%job%>, <%stage%>, <%table_name%>, <%option%>
	DataStageSequentialFileSourceFixedWidthNotSupported, // <%job%>, <%stage%>
	DataStageSequentialFileSourceFeatureNotSupported, // <%job%>, <%stage%>, <%option%>
	DataStageSequentialFileSourceWildcardPatternNotSupported, // <%job%>, <%stage%>, <%parameter%>
	DataStageFunnelOperatorNotSupported, // <%job%>, <%stage%>, <%operator%>
	DataStageTransformerPinPropertiesNotSupported, // <%job%>, <%stage%>, <%link%>, <%input%>, <%output%>, <%variable%>, <%constraint%>
	DataStageTransformerLoopNotSupported, // <%job%>, <%stage%>, <%variable%>
	DataStageTransformerAccumulatorOrderNotDeterministic, // <%job%>, <%stage%>, <%variable%>
	DataStageTransformerSelfRefNotSupported, // <%job%>, <%stage%>, <%variable%>
	DataStageConnectorUpsertMissingKeyColumns, // <%job%>, <%stage%>, <%table_name%>
	DataStagePivotVerticalOrderNotDeterministic, // <%job%>, <%stage%>
	DataStageTransformerLaggerNotSupported, // <%job%>, <%stage%>, <%variable%>
	DataStageRemoveDuplicatesOrderNotDeterministic, // <%job%>, <%stage%>
	DataStageConnectorUpsertCustomSqlNotParsed, // <%job%>, <%stage_kind%>, <%stage%>
	DataStageIntegerLiteralExceedsSnowflakePrecision, // <%job%>
	DataStageSpaceNullCountAborts, // <%job%>, <%stage_kind%>, <%stage%>
	DataStageTerminatorActivityStopRequestDiffers, // <%sequence%>
	DataStageSequencerWarningTriggerNeverFires, // <%sequence%>
	DataStageParameterSetNotDefined, // <%parameter_set%>
	DataStageParameterSetCopiesDiffer, // <%parameter_set%>
	DataStageExceptionHandlerRunsAfterGraph, // <%job%>, <%handler_stage%>
	DataStageValueFileSelected, // <%parameter_or_stage%>, <%file_name%>
    UnsupportedCastFormat,
	InsertByNameColumnsAutomaticallyExtracted, // <%table name%>
	AgentJobMigratedToTask, // <%job_name%>
	AgentJobOrchestrationGenerationFailed, // <%job_name%>
	AgentJobStepMigratedToOrchestrator, // <%job_name%>, <%procedure_name%>
	AgentJobStepUnsupportedSubsystem, // <%job_name%>, <%step_name%>, <%subsystem%>
	AgentJobScheduleMappedToCron, // <%job_name%>, <%schedule_name%>
	AgentJobNotificationRequiresIntegration, // <%job_name%>, <%notification_target%>, <%blank>
	AgentJobDynamicNameUnresolvable, // <%blank>$
	AgentJobProcedureNotSupported, // <%procedure_name%>
	AgentJobDeletedToDropTask, // <%job_name%>
	AgentJobStartedToExecuteTask, // <%job_name%>
	AgentJobStoppedToSuspendTask, // <%job_name%>
	AgentJobEnabledToResumeOrSuspendTask, // <%job_name%>
	AgentJobBoilerplateRemoved, // <%value%>
	TimestampRowVersionAutoGenerationNotReplicated, // <%column_name%>
	AgentJobCategoryTranslatedToTag, // <%category_name%>
	AgentJobSendDbmailTranslated, // <%job_name%>, <%target_name%>
	AgentJobSendDbmailHtmlNotSupported, // <%job_name%>
	AgentJobNoSsisSteps, // <%job_name%>
	AgentJobSendDbmailParamsDropped, // <%job_name%>, <%values%>
	WithCheckClauseRemoved, // <%blank>
	CheckConstraintActionNotApplicable, // <%blank>
	AgentJobCategoryClassNotSupported, // <%category_class%>
	ScopeIdentityWithoutPrecedingInsert, // <%blank>$
	ScopeIdentityUnresolvableTable, // <%table_name>%
	ScopeIdentityUnresolvableColumn, // <%table_name>% <%column_name>%
	AtIdentityWithoutPrecedingInsert, // <%blank>$
	AtIdentityUnresolvableTable, // <%table_name>%
    AtIdentityUnresolvableColumn, // <%table_name>% <%column_name>%
    ObjectPropertyUnsupported, // <%property_name>% <%blank>%
    ObjectPropertyRequiresObjectId, // <%property_name>% <%blank>%
    /// <summary>
    /// Members with "Deprecated" in their names are still declared, and still take a position.
    /// Removing one would renumber every later kind.
    /// </summary>
    ObjectSchemaNameNotSupportedDeprecated, // <%blank>%
	ObjectSchemaNameDatabaseIdRemoved, // <%blank>%
	OptionLabelHintNotSupported, // <%blank>%
	TzOffsetDateNameStringDifference, // <%blank>%
	LabelWithoutGotoCommentedOut, // <%blank>%
	DeallocateNotRequired, // <%blank>%
	SystemTableQueryPatternNotAutomaticallyConverted, // <%blank>%
	CreateUserCommentOut, // <%login_name>%
	SynonymReferencesRenamed, // <%synonym_name>% <%target_name>%
	SaveTransactionNotSupported, // <%blank>%
	IntervalNotSupportedInsideVariant, // <%blank>%
	IntervalNotSupportedInScripting, // <%blank>%
	IntervalNotSupportedInDynamicTables, // <%blank>%
	IntervalColumnConvertedToVarchar, // <%blank>%
	EchoTransformedToSystemLog,
	CastDateFormatNotSupported,
	MacroReferencesUnsupportedDbcView, // <%name%>, <%view%>, <%blank>
	ExportCommandNotConverted,
	BteqOmitNotAppliedToExport, // <%format%>
	QueryBandTransactionScopedAsSession,
	BteqOutputFormattingNotApplicable, // <%statement%>, <%value%>, <%blank>%
	UppercaseColumnAttributeRemoved,
	RowidPseudocolumnNotSupportedInPg,
	DynamicSqlVariableBackPropFailed,
	DynamicSqlBlockMarkerMalformed,
	CedillaIdentifierSplit,
	DeleteWithoutWhereReplacedWithTruncateTable, // <%blank>%
	HelpTableConvertedToDescribeTable,
    ExecuteImmediateCommentedOutNoSnowflakeEquivalent,
    ExecuteImmediateSomeBranchesCommentedOut,
    ParseJsonWideNumberModeRemoved,
	EncodingArtifactRemoved,
	IsDateResultDependsOnDateFormat, // <%value%>
	ExtendedPropertiesMappedToObjectComment, // <%object_name%>
    SystemIndexesMetadataApproximateConversion, // <%blank>
    SyscolumnsMetadataApproximateConversion, // <%blank>
    SystemIndexColumnsMetadataApproximateConversion, // <%blank>
    SystemDatabasesMetadataApproximateConversion, // <%blank>
    SystemExecutingRequestsApproximateConversion, // <%blank>
    SystemTableApproximateConversion, // <%table_name>
    SystemParametersMetadataApproximateConversion, // <%blank>
    SystemColumnValueHasNotBeenTranslated, // <%blank>
    SystemStorageSizeApproximateConversion, // <%blank>
    SystemCatalogNameCasingDiffers, // <%blank>
    SystemCatalogNameComparisonIgnoresSourceCollation, // <%blank>
    SelectAllOnMappedSystemObject, // <%system_view>
    BQSqlAggregateFunctionNotSupported,
	/// <summary>
	/// DEFAULT is an ordinary member in the middle of the list, not a sentinel at either end.
	/// Counting the members from the zero anchor gives it the value 1030, and the kinds after it
	/// continue from there. Code must not treat it as the largest or smallest value.
	/// </summary>
	DEFAULT,
	/// <summary>
	/// Numbering continues past DEFAULT, so this member is 1031.
	/// </summary>
	EtlDatabaseIngestionConfigurationRejected, // <%reason%>, <%example%>
    EtlDatabaseIngestionLandingDdlRejected, // <%blank>
    EtlDatabaseIngestionSourceNotTemplated, // <%source%>
    EtlDbtOutputBindingsRejected, // <%blank>
    EtlDatabaseIngestionWriteRetargeted, // <%blank>
    InformaticaPcFileParseError, // <%file%>, <%entity%>
    InformaticaPcSessionConnectionOverrideNotResolved, // <%value%>, <%session%>
    BQBignumericExceedsSnowflakeNumber, // <%value%>
    DatabaseCollationScopeDifference, // <%value%>
    DynamicSqlVariableBackPropFailedBranchCap, // <%blank>
    InformaticaPcConnectedLookupUseAnyValueNonDeterministic, // <%transformation_name%>
    BQInstrOccurrenceOverlapDiffers,
    PragmaExceptionInitRemoved,
    AllTablesUseInformationSchema,
    PartitionDictionaryUnnecessary,
    SchedulerJobViewNotSupported,
    UtlSmtpNotSupported,
    UtlTcpNotSupported,
    UtlFileNotSupported, // <%subprogram_name%>
    InformaticaPcRoundFloatingPointMayDiffer, // <%transformation_name%>, <%port_name%>
    PeriodValueSemanticInformationNotFound, // <%table_name%>, <%column_name%>
    PeriodDurationRequiresIntervalDatatype, // <%column_name%>
    EndIsUntilClosedTransactionTimeNotSupported, // <%table_name%>
    UnpivotValueColumnTypesIncompatible, // <%unpivot_type%>, <%column_names%>
    UnpivotValueColumnTypesUnresolved, // <%unpivot_type%>, <%column_names%>
    QueryLevelCollationApplied, // <%collation>, <%target_type>, <%object_name>
    XmlTableStrtokSplitDoesNotEncodeSpecialChars,
	XmlTableSplitToTableKeepsEmptyTokens,
    DynamicSqlNotParsed, //<%blank>%
	DbmsOutputLoggingPerformanceReview, //<%blank>%
	InformaticaPcScheduleNotTranslated, // <%workflow_name%> <%schedule_name%>
	InformaticaPcTaskScheduleTimezoneAssumed, // <%task>, <%timezone>, <%port>
	RowTypeRepresentedAsObject, // <%variable name%> <%type name%>
	InsertColumnListInferredFromRecordFieldAssignments,
	HierarchicalRowGeneratorNotSupported, //<%blank>%
	ForUpdateClauseRemoved, // <%blank>%
	InformaticaPcDynamicLookupCacheGenerated,
	AssociativeArrayNotSupported, // <%blank>%
	AssociativeArrayRepresentedAsObject, // <%blank>%
	CollectionFirstLastAssumesDense, // <%blank>%
	CollectionIndexingAdjusted, // <%indexing%> <%direction%>
	RefCursorTypeDefinitionRemoved,
	InformaticaPcParameterizedTaskOverlapPolicyHint, // <%session>, <%workflow>, <%transformation>, <%self_ref_target>, <%alternative_policy>
	InformaticaPcSqlTransformSideEffectInPreHook, // <%value>, <%transformation>, <%pre_hook>
	InformaticaPcSqlTransformTildeVariable, // <%value>, <%transformation>, <%session>
	InformaticaPcParameterizedFunctionName, // <%value>, <%mapping>
	InformaticaPcWorkflowRunIdGeneratedToken, // <%workflow>, <%run_id_parameter>
	InformaticaPcSqlTransformScriptModeNotConverted, // <%value>, <%transformation>
	InformaticaPcSqlTransformMultipleStatementsNotConverted, // <%session>, <%transformation>
	InformaticaPcSqlTransformStatementsEmitted, // <%value>, <%transformation>
	InformaticaPcSqlTransformStatusPortsNotProduced, // <%transformation>
    PljsonToCharSerializationMayDiffer,
    DerivedPeriodColumnRemoved, // <%column name%> <%reason%>
    NullCallClauseNotApplicable, // <%blank>%
	FlattenDropsNullScalarElements, // <%value%>
	DbmsUtilityFormatErrorTranslatedToSqlErrm, // <%value%>
    DbmsSqlProtocolReplaced,
    /// <summary>
    /// Kept under its deprecated name so that it keeps its position and number.
    /// </summary>
    DbmsUtilityFormatCallStackNotTranslatedDeprecated,
	OracleGotoNotSupported,
	OracleExternalCalloutNotSupported, // <%callout>
	UnsupportedOracleUpdateTarget,
	SqlBulkExceptionsNotSupported,
	InformaticaPcLookupLocationOverrideNotApplied, // <%transformation%>, <%location%>
	InformaticaPcSessionPrePostCommandNotTranslated, // <%session%>, <%phase%>
	InformaticaPcTargetTableNamePrefixVariableResolvedAtCompileTime, //<%file_source_or_target%>
	InformaticaPcTargetTableNamePrefixVariableNotResolvable,
	InformaticaPcVariableAssignmentSourceUnresolved, // <%expression%>, <%assignment_target%>, <%file_source_or_target%>
	CrossSchemaTargetInferred,
	AmbiguousFunctionParameterRenamed, // <%blank>
	TeradataSqlAssistantNamedParameter, //<%blank>
	DateLiteralNotReformatted, //<%blank>
	TopRowLimitRowIdentityInferred, //<%blank>
	DateTimeFromPartsUsesTimestampNtzFromParts, //<%blank>
	NumericToDatetimeOffsetNotResolved, //<%table%>
	NumericBooleanToDatetimeCastNotSupported, //<%blank>
	CharacterSpelledNumberReadAsDate, //<%blank>
	PlusOperandCallReturnTypeNotDetermined, //<%blank>
	MultipleTargetWritersCombinedWithUnionAll, //<%blank>
	EtlVariableReferenceExtractionFailed, // For when a reference passed to an ETL can't be extracted
	HybridTableMissingPrimaryKey, // <%table_name%>
	HybridTableIndexedColumnDataTypeNotSupported, // <%column_name%>
	HybridTableTransientKeywordRemoved, // <%table_name%>
	HybridTableTemporaryKeywordRemoved, // <%table_name%>
    HybridTableClusterByRemoved, // <%table_name%>
    HybridTableIndexedColumnCollateRemoved, // <%column_name%>
    HybridTableForeignKeyNotNullAdded, // <%column_name%>
    HybridTableIncompatibleForeignKey, // <%reference_table%>
    InlineStoredProcedureNotGenerated,
    InlineStoredProcedureUnresolvedObjectsAssumedHybrid,
	InformaticaPcTargetTableNamePrefixHasExtraQualifiers,
	InformaticaPcMappletInputPortDefaulted,
    DbtJinjaUnsupported,
    DedupDeleteRewrittenAsInsertOverwrite,
    OrderByRowIdSortKeyRemoved,
    PipelinedFunctionStreamingNotPreserved,
    InformaticaPcPmFolderNameTranslation, // tokenized <%blank>
	InformaticaPcPmRepositoryServiceNameTranslation, // tokenized <%repository%> / <%service%>
    DbmsUtilityFormatCallStackReplacedWithSqlErrm,
    RowIdDataTypeNotNativeInSnowflake,
	BinaryEquivalentCollationRemoved,
	CollationHasNoSnowflakeEquivalent,
	DefaultCollationNotSupported,

    /// <summary>
    /// The blank line above does not affect numbering.
    /// </summary>
    PragmaAutonomousTransactionCommentedOut, // <%package%>.<%subprogram%>
    PragmaAutonomousTransactionCommentedOutUnpaired, // <%package%>.<%subprogram%>
    ForAllSaveExceptionsTranslatedToErrorLogging,
    DynamicSelectIntoCardinalityDiffers, //<% blank %>
    BulkCollectArrayAggPerformanceReview, // <%source_sys_refcursor%>, <%target_collection%> 
    DbmsSessionFreeUnusedUserMemoryRemoved,
    DbmsSessionConsumerGroupSwitchRemoved,
    DbmsSessionCloseDatabaseLinkRemoved,
    DbmsSessionNlsFormatTranslated,
    DbmsMviewRefreshTranslated,
    YearMonthIntervalMayClampInvalidDate,
    TableDictionaryStatisticsNotSupported,
    AlterTableConstraintStateNotApplicable,
    AlterTableTriggerStateOutOfScope,
    AlterTablePhysicalPropertyNotApplicable,
    AlterTableDisabledNotNullConvertedToDrop,
	AlterColumnCollationNotSupported,
	DatabaseDefaultCollationRemoved,
    AssociativeArrayIntegerIndexValidationDiffers,
    GeneratedLogicalRowIdentifierAdded,
    CtasInlineColumnPropertyRemoved,
    TempdbSpaceUsageViewNotSupported,
    UtlFileGetLineLengthSemanticsDiffer,
    XmlModifyDeleteDropsCommentsAndProcessingInstructions, // fires when convert_value to_string output could diverge from source file (comments / non-element children dropped, whitespace normalized)
    XmlModifyInsertAttributeReserializesDocument, // fires when an insert_child_value append could reorder/consolidate sibling elements versus Oracle's preserve-document-order behavior

    UserIdFunction,
	SystemIndexColumnsMappedToAllTableColumns,
	DatetimeCharacterAdditionNotConverted,
	DeploymentPlaceholderRequiresSnowflakeCli, // Fires when a converted script (TcGenSP harness, CTAS+LIMIT probe, TPCDS PREPARE/EXECUTE XML) contains a <%...%> deployment placeholder that Snowflake cannot execute as-is.
	HashBytesCharacterWrapperRenderingDiffers, // Fires when a HASHBYTES @algorithm argument parser strips a literal 0x / 0X wrapper and the resulting digit-string parity no longer matches Snowflake's HEX_DECODE_BINARY even-digit contract.
	FilestreamColumnOptionRemoved,
    OutputParameterDefaultRemoved,
    CallBindingNotEstablished,
	ParameterListOrderNotEstablished,
	ParameterDefaultNotPreserved,
    HashBytesVarcharRuntimeUtf8MayDiffer, // Fires when a HASHBYTES @input argument is VARCHAR/NVARCHAR/XML typed (string path) and the runtime API may treat the stored value as a Latin-1 byte-stream instead of a Unicode-character descriptor, causing sha1/sha2 hex-text to diverge in DATETIME→VARCHAR(N) cast heuristics.
    PlusOperandTypesNotResolved,
    DatetimeDefaultLiteralNotCanonicalized,
    OraHashFunctionHasDifferentResult,
    HashRowComparisonUsesSnowflakeHash,
    SystemEncryptionCatalogConvertedToEmptyResultSet,
    SystemPartitionCatalogReplacedWithEmptyResultSet,
    SystemColumnStoreCatalogReplacedWithEmptyResultSet,
	RoutineResultSetDeliveryNotPreserved, // <%blank>
	IntegerArgumentTextExceedsVarcharParameter, // <%blank>
	ReturnedErrorReplacedWithZero, // <%blank>
	ProcedureStatusNotReturnedWithResultSets, // <%blank>
	CastToDateInValuesListIgnoresPackedFormat,
	PackedShortDateUsesDefaultTwoDigitYearCutoff,
	UnseparatedDigitStringIsNotASqlServerDate,
	UnreferencedCursorVariableRemoved,
	SystemAllocationUnitsMetadataNotSupported,
	SystemPartitionsMetadataNotSupported,
	SystemPartitionRangeValuesMetadataNotSupported,
	SystemFilegroupsMetadataNotSupported,
	SystemDataSpacesMetadataNotSupported,
	SysDatabaseFilesMetadataNotSupported,
	SystemMasterFilesMetadataNotSupported,
	SystemProcessesViewNotSupported,
	SystemSessionTransactionsViewNotSupported,
	SystemDatabaseTransactionsViewNotSupported,
	SystemActiveTransactionsViewNotSupported,
	SystemHostInfoViewNotSupported,
	SystemQueryMemoryGrantsViewNotSupported,
	SystemServersViewNotSupported,
	SystemSecurityPoliciesViewNotSupported,
	SqlAgentCatalogObjectNotSupported,
	XactStateComparisonNotSupported,
	RecursiveUserDefinedFunctionCallNotSupported,
	OpenRowsetBulkFileReadFromPlaceholderStage,
	SystemJobHistoryTableNotSupported,
    SuserSidFunction,
    StatsDateFunction,
    ServerPropertyNotSupported,
    ObjectSchemaNameObjectIdNotSupported,
    ObjectSchemaNameUdfColumnArgumentNotSupported,
    SystemAgentJobActivityTableNotSupported,
    SystemAgentOperatorsTableNotSupported,
    SystemLockInfoViewNotSupported,
    SystemCommentsDefinitionReadNotSupported,
    SystemTypesViewNotSupported,
    SystemAgentAlertsTableNotSupported,
    SystemDatabaseMailAccountTableNotSupported,
	QuotedDerivedTableColumnAliasNotCanonicalized,
	SystemTypeCatalogJoinCardinalityNotPreserved,
	BackupStatementCommentOut,
	TeradataContinueHandlerMaterializedAsSubBlock,
	SqlServerClrExternalNameNotSupported,
	DroppedConstraintNotDefinedInSnowflake,
	FunctionChainedVariableReadNotEvaluablePerRow,
	TeradataPrimaryIndexDistributionRemoved,
	SystemFilegroupAndPartitionSchemeMetadataNotSupported,
	RedshiftVarcharByteWidthTruncationNotSupported,
	VarcharWidthCutCountsCharactersNotBytes,
	EmptyStringDefaultOnDecimalColumn,
	FloatOrMoneyDefaultOnCharacterColumn,
	SleepRuntimeArgumentRestructured,
	ErrorSeverityHasNoSnowflakeEquivalent,
	ErrorLineHasNoSnowflakeEquivalent,
	ErrorSeverityInsideCatchApproximated,
    InformaticaPcSameTableTargetsEmittedSequentially,

    /// <summary>
    /// The blank line above does not affect numbering; this member follows the previous member
    /// directly.
    /// </summary>
    ReservedColumnNameCanChangeUnqualifiedLookup, // <%table%>, <%column%>
    SnowflakeScriptingDoesNotRaiseEmptyCursorSqlState,
    InformaticaPcSqlTransformConnectedValueSetBased, // <%transformation>, <%port>
    InformaticaPcSqlTransformConnectedTildeNotRewritten, // <%transformation>, <%port>
    InformaticaPcSqlTransformFullQueryNotConverted, // <%transformation>
	WarningDbcDatabasesV,
    SqlRowCountStaleAfterNonDml,
	WarningDbcRoleInfoV,
	InsertSelectLimitDoesNotDeleteQueueRow,
    MessageRaiseStopsProcedure,
    ProcIdValueResolvedFromDeclaration,
	FractionalByteintMonthMayRound,
	IsoDatePictureRemovedFromUnresolvedOperand,
	StPointFromTextWktNotProvenPoint,
	IsNumericStringDisagreesWithTryToNumeric,
	DbcStatsVTableLevelRowCountUsesLiveCatalogCount,
    ChecksumFunctionUsesSnowflakeHash,
	NoDataFoundFromUninstrumentedSourceNotCaught, // <%line>% <%start_line>% <%end_line>%
    NoDataFoundHandlerErrorStateDiffers, // <%line>% <%start_line>% <%end_line>%
    NoDataFoundShadowedSelectIntoRaisesNothing, // <%uninstrumented%> <%line>% <%start_line%> <%end_line%>
    DbmsOutputCallCommentedOutInUdf, // <%calls%>, <%routines%>
	NoDataFoundHandlerOverNestedUserDeclaredNoDataFound, // <%value%> <%line%> <%start_line%> <%end_line%>
	CursorFetchRecordsWithDifferentFieldNames, // <%cursor1%> <%cursor2%>
	BareActivityCountIntoLeavesPreviousCount, // <%blank>%
	YearIntervalDateAddClampsInvalidAnniversary, // <%line>% <%start_line>% <%end_line>%
	QuoteNameOneArgumentReturnsDoubleQuotedIdentifier,
	SqlWarningHandlerOmitted, // <%line>% <%start_line>% <%end_line>% <%action_text>%
	NamedConditionRaiseReportsGenericSqlState,
	HandlerErrorTextReplacedWithSqlErrm, // <%line>%
	ObjectResolvedFromOtherDatabases,
	NonLiteralStringTryToNumberMayDiffer,
    InformaticaPcRouterGroupFilterCommentOnly, // <%transformation_name%>
    InformaticaPcLookupSqlUnrestoredVariablePlaceholder, // <%transformation_name%>, <%end_token_line%>
	InformaticaPcSessionShellCommandNotSupported, // <%task_name%>, <%command_indexes%>
	CaughtSqlErrmStartsWithUncaughtText,
	RollbackEndsOnlyProcedureTransaction,
	InsertExecuteBooleanResultReadsAsText,
	PrimaryKeyMembershipReadsShowPrimaryKeys,
	RowcountVariableAssignEmptyResultSetsNull,
	ForXmlPathListaggRowOrderOrLimitNotCarried,
	NumberedProcedureRenamed,
	ExecSqlTextReadsQueryHistoryText,
	SSISExpressionOrConstraintNotRepresented, // <%owner_kind%>, <%owner_name%>, <%property_name%>, <%expression%>
	SetLanguageCommentOut,
    TableTypeVariableConstraintNotEnforced, // <%table_type%>, <%variable%>, <%blank>
	SysobjectsMetadataApproximateConversion,
	TradingDayLoopExpressionNotEmitted,
	PriorCycleDateLoopExpressionNotEmitted,
	SummedTableLookupInsideSqlFunction, // <%source_info>%
    TemporaryTableMayReplaceCallerTable, // <%blank>
	TemporaryTableReferenceDependsOnCaller, // <%object>
	LenOfUnresolvedArgumentSkipsRtrim, // <%function_name>%, <%placeholder>%
    TableConstraintsViewOmitsCheckConstraints,
	XmlSchemaCollectionCommentOut,
	AssemblyCommentOut,
	AlterSchemaTransferCommentOut,
	DropDatabaseCommentOut,
	DynamicSqlAssumedNotToReturnRows,
    HostLocalClockReadsSessionTimeZone,
	SystemRequestIdentifierReadsQueryId,
    StringAccumulatorExpressionNotEmitted,
    StringAccumulatorColumnArgumentEmptyInput, // <%blank>
    StringAccumulatorCatalogMetadataDiffers,
    ConstantRowsAntiJoinQueryNotEmitted,
    ConstantRowsAntiJoinFunctionMayFailAtPerRowCall,
    ScalarReturnInCapturedResultSetRoutine, // <%scalar_type>%
	SystemSqlTraceViewNotSupported,
	SystemSqlLoginsViewNotSupported,
	SystemMirroringEndpointsViewNotSupported,
	SystemServerServicesViewNotSupported,
    SSISDataConversionDispositionNotTranslated, // <%value%>
    SSISDataConversionErrorOutputSplit, // <%value%>
    SSISDestinationErrorOutputSplit, // <%value%>
    DateLiteralRejectedByDateInputFormat, // <%literal%>, <%setting%>
	StoredDateLiteralBakesCreationDateformat,
	SSISDerivedColumnErrorOutputSplit, // <%derived_column_name%>
	ErrorGuardCatchesErrorTheCalleeContinuedPast, // <%callee%> <%error_branch%> <%start%> <%end%>,
	SwitchCopyIntoUnresolvedTargetKeepsIdentitySequence,
	CategoryZeroIncludesPublishedObjects,
	ThreePartDropDatabaseMayNotExist,
	FloatConvertStyleTextDiffers, // <%style%>, <%behavior%>
	MoneyOrBinaryConvertStyleNotTranslated, // <%blank>%
	ExactNumericConvertTextDropsScale, // <%blank>%
	UncollatedColumnComparison, // <%blank>%
	UncollatedEmptyStringComparisonTrimmed, // <%comparison%>, <%side%>
	RegexMatchOnDefaultCollationOperand, // <%blank>%
	LikeCharacterClassKeptAsLiteral, // <%blank>%
	RoundOfApproximateArithmeticMayDiffer, // <%expression>
    ColumnPropertyIdentityNullabilityOfViewColumn,
	ColumnPropertyOrdinalOrderAcrossTables,
	FractionalDayDefaultCannotBeStoredInColumnType, // <%date%>, <%default%>, <%type%>
	ParsedXmlTextReadMayDiffer, // <%function_name%>
	BinaryParameterRequiresBinaryArgument, // <%argument%>, <%parameter%>
	BinaryBitwiseOperandNotConverted, // <%expression%>
	BinaryBitwiseByteReadNotConverted, // <%expression%>
	ErrorLoggingColumnAlwaysNull, // <%column%>, <%table%> — emitted once per column under each place that emits the column
	ErrorLoggingErrorCodeDiffers, // <%label%>
	DbcIndicesVPrimaryIndexReadIsEmpty, // <%object%>
	AnsiDateSessionFormatNotApplied, // <%value%>, <%blank>%
	WhileRowCountAfterSelectIntoStaysSqlRowCount, // <%variable%>
	LookupAssignmentTakesAnyMatchingRow,
	TextStoredIntoIntegerAcceptsDecimals, // <%variable%>
    TableFunctionBodyHasNoSingleQueryForm, // <%function%>
	VirtualFileStatsFunctionNotSupported, // <%emitted>%
	SystemDatabaseMailProfileTableNotSupported, // <%mapped_table%>
	SystemSsisPackageStoreTableNotSupported, // <%mapped_table%>
    SSISErrorOutputRuntimeValues, // <%error_column>%>, <%truncation_column>%
    SSISFlatFileErrorOutputRawRow, // <%disposition>%
    MicrosoftVersionReplacedWithConstant, // <%value>%
    NumericRoundAbortOptionsBitReplacedWithZero, // <%blank>%
    CursorFetchQueryNotEmitted, // <%expression>%
    VersionReplacedWithCurrentVersion, // <%blank>%
    XmlModifyInsertElementTextTrimsWhitespace, // <%variable_name>%
    ChangeTableNotSupported, // <%blank>%
    FunctionLookupMayMatchSeveralRows,
    SystemExtendedPropertiesViewNotSupported, // <%column_list>%
    IndexOperationalStatsFunctionNotSupported,
    SystemAgentSessionsTableNotSupported,
    ConstantFillFunctionMayFailAtPerRowCall,
    StringAccumulatorTallyMayFailAtPerRowCall,
    ParameterBoundQueryFunctionCallNotSupported,
    LoginPropertyFunction,
    SSISExpressionPrecedenceMixedWithOutcomeConstraint, // <%builtin_connector>%, <%object>%
    SetXactAbortOnOutsideCallerTransaction, // <%line>%
    StringSplitNonAsciiSeparatorMatchesExactly, // <%value>%
    ProcedureWithoutExecuteAsRunsAsOwner,
    XmlExistAttributeWhitespaceMayDiffer,
    VariantToIntegerCastMayRoundDifferently,
    FunctionResultToIntegerCastMayRoundDifferently,
    SystemDataSpacesConvertedToDefaultFilegroupRow, // <%mapped_table>%
    SystemTableTemporalColumnReplacedWithNonTemporalValue, // <%mapped_table>% <%column>% <%value>%
    SystemTableFeatureColumnReplacedWithAbsentFeatureValue, // <%mapped_table>% <%column>% <%value>%
    OpenXmlHelperHasNoEquivalent, // <%function_name>%
    ComputedColumnOptionRemoved, // <%column_name>%, <%option>%
    ComputedColumnQuotientRounded, // <%column_name>%, <%division_function>%
    UnsupportedComputedColumnKeptOnTable, // <%column_name>%
    QueryPlanFunctionNotSupported, // <%method>%
    SchemaNameReplacedWithCurrentSchema, // <%blank>%
    LinkedServerPartRemoved, // <%dropped_name>%, <%preserved_name>%
    DbmsSchedulerStopJobTranslatedToTaskCancel, // <%blank>%
    UnqualifiedObjectLookupReadsSessionSchema, // <%object>%, <%blank>%
    NestedOutputSpExecuteSqlStatementNotConverted, // <%statement>%
    IntervalDayToSecondOverflowDoesNotRaise, // <%blank>%
    OracleLoaderExternalTablePendingTranslation, // <%table_name>%
    AlterAssemblyCommentOut, // <%blank>%
    SystemColumnNullabilityMayDiffer, // <%column_name>%, <%source_view>%
    UnknownProcedureOutTypeAssumedVarchar, // <%procedure_name>%, <%type_text>%
    BteqFootingNotWrittenToExport, // <%line>%
	JsonShredIntegerFromTextAcceptsInvalidNumber, // <%column%>,<%path%>
    LikeEscapeClauseMayMatchDifferentRows, // <%escape_character>
	DatabaseSnapshotNotSupported,
	DbmsSchedulerEnableTranslatedToTaskResume, // <%blank>
	IsNullDatetimeNumericFallbackNotResolved, // <%line_number%> <%column_name%>
	SymmetricKeySessionStatementNotSupported,
	InformaticaPcSeqGenStringKeyCollation, // <%sequence_generator%>, <%generated_value%>, <%port%>
	/// <summary>
	/// This is the last member and holds the highest number. New issue kinds go after it, so that
	/// every existing number stays the same.
	/// </summary>
	InformaticaPcLocalReadBeforeAssignmentNotTranslated, // <%mapplet_or_session%>, <%transformation%>, <%variable%>, <%expression%>
    /// <summary>
    /// Default kind of <see cref="EwiInfo.Builder"/> (an issue built without a kind).
    /// </summary>
    ExecutionNotSupported,
}
