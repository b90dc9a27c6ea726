/*
 * Declares IssueName, an enumeration of issue kinds with no methods, fields or state of its own.
 * No base type is written, so the values are int. There is no [Flags] attribute, so ToString and
 * Enum.Parse treat each value as one member, not as a combination of bits. _first_conversion_issue
 * is pinned to 0, and each later member without an initializer is the member above it plus one. A
 * member's number therefore comes only from its position, and inserting, removing or moving a
 * member renumbers everything after it. The members at the very end name earlier members as their
 * initializers: they are aliases that share their target's number and take none of their own.
 */
namespace Miberia.Snow.Issues;

/// <summary>
/// Because the underlying type is int, any int converts to IssueName with a cast, even one that no
/// member carries. (IssueName)(-1) compiles, and its ToString() yields "-1" because no name
/// matches. Enum.IsDefined(typeof(IssueName), value) separates named kinds from such stray numbers.
/// Enum.GetNames lists every name, aliases included. Because of the aliases, Enum.GetValues returns
/// some numbers twice, once per name, in ascending numeric order.
/// </summary>
public enum IssueName
{
    /// <summary>
    /// The explicit 0 makes this member the enum's default value. default(IssueName), new
    /// IssueName(), an IssueName field never assigned and each element of a new IssueName[] all
    /// equal _first_conversion_issue. NotSet, DEFAULT and UndefinedIssue stand far down the list
    /// with nonzero values, so none of them is what an uninitialised variable holds.
    /// </summary>
    _first_conversion_issue = 0,
    /// <summary>
    /// With no initializer this member is 0 + 1 = 1, and the chain carries on one step at a time:
    /// FunctionIfBranchAssignmentNotFolded is 2, SnowScriptFetchStatusNoEquivalent is 3, and so on
    /// down the list.
    /// </summary>
    FunctionVariableReadFromItsOwnCte,
    /// <summary>
    /// Because numbering goes by position, an insertion shifts everything below it. A new member
    /// placed between this one and FunctionVariableReadFromItsOwnCte would become 2, this member
    /// would become 3, and every member after it would gain one. Any number recorded before such a
    /// change would then map to a different name. The aliases at the end keep tracking their
    /// targets, because they refer to them by name and not by count.
    /// </summary>
    FunctionIfBranchAssignmentNotFolded,
    /// <summary>
    /// This first run of members is not sorted by name; SnowScriptFetchStatusNoEquivalent, for
    /// example, sits above ExternalFileFormatTypeNotSupported. Their order, and with it each
    /// number, is simply the order in which they are written here.
    /// </summary>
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
    /// <summary>
    /// FileNotGeneratedLog and FileNotGenerated, far below, are separate members with separate
    /// numbers. Relational operators on an enum compare the numbers, so
    /// IssueName.FileNotGeneratedLog &lt; IssueName.FileNotGenerated is true only because this
    /// member is declared first. Sorting a list of IssueName values likewise follows declaration
    /// order, not spelling.
    /// </summary>
    FileNotGeneratedLog,
    UnexpectedEndOfStatementCheckLine,
    ExceptionThrownWhileConverting,
    RecursiveForwardAliasError,
    ProcedureBodyNotGenerated,
    FunctionBodyNotGenerated,
    UdfCallInsideQueryNotSupported,
    CollationNotSupported,
    /// <summary>
    /// A worked value: TypeNotSupported is the twenty-second member counted from
    /// _first_conversion_issue, so its number is 21 and (IssueName)21 == IssueName.TypeNotSupported
    /// holds.
    /// </summary>
    TypeNotSupported,
    ReturnsClauseIncomplete,
    BulkInsertPartiallyTransformed,
    InvalidOuterJoinBetweenPredicate,
    /// <summary>
    /// PendingFunctionalEquivalenceReview and PendingFunctionalEquivalence, in the name-ordered
    /// block, are two distinct members. Neither is an alias of the other, so an equality test for
    /// one never matches the other.
    /// </summary>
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
    /// <summary>
    /// JsonPathsNotSupported has a near namesake, JsonPaths, in the name-ordered block. The same
    /// holds for StringFormatNotSupported and StringFormat, BigSumNotSupported and BigSum, and
    /// Ipv6MatchNotSupported and Ipv6Match. Each pair is two members with two numbers, so a switch
    /// needs one case per name to cover both, and Enum.Parse on one spelling never returns the
    /// other.
    /// </summary>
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
    /// The &lt;%...%&gt; markers after // here and on many other members are ordinary comments that
    /// the compiler discards. Nothing in the compiled enum, reflection included, carries that text;
    /// only each member's name and number exist at run time.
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
    /// <summary>
    /// FunctionNotSupported has a second name, FUNCTION_NOT_SUPPORTED, declared as an alias at the
    /// end. Both names denote one number, so IssueName.FunctionNotSupported ==
    /// IssueName.FUNCTION_NOT_SUPPORTED is true. A switch cannot list both as case labels, because
    /// duplicate case values do not compile.
    /// </summary>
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
    /// <summary>
    /// NlsParameterNotSupported is the target of the alias NLSParameterNotSupported, which differs
    /// from it only in letter case. C# identifiers are case-sensitive, so both names can coexist.
    /// Enum.Parse with ignoreCase set matches either spelling and returns the same number whichever
    /// it picks.
    /// </summary>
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
    /// <summary>
    /// RowIdNotSupported is aliased by RowidNotSupported, another case-only variant, so the two are
    /// one value. RowidPseudocolumnNotSupported, RowidPseudocolumnNotSupportedInPg and
    /// RowidSupportNotReady are independent members with numbers of their own, not further
    /// spellings of this one.
    /// </summary>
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
    SequenceStartValueExceedsMaxValue,   // <%start>% <%max>%
    SequenceStartValueCanNotBeLimitValue, // <%start>% <%max>%
    SequenceCurrvalNotSupported,
    ComputedColumnTransformed,
    ComputedColumnTypeNotInferred,
    ViewCreatedForUnsupportedVirtualColumns,
    ProceduralMemberNotSupported, // <%package_name >%.<%member_name>%
    LabelsInStatementsNotSupported,
    /// <summary>
    /// SetQuantifierAllNotSupported and SetQuantifierAll, in the name-ordered block, are distinct
    /// members. The second is declared much later and so has the larger number, and code keyed on
    /// one does not see the other.
    /// </summary>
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
    /// <summary>
    /// XMLMethodNotSupported is the value behind the alias XmlMethodNotSupported. For a number with
    /// two names, Enum.ToString and Enum.GetName return one of them with no fixed rule for which.
    /// Text built from this value may therefore read either spelling, while comparing the values
    /// themselves always gives equality.
    /// </summary>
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
    /// <summary>
    /// A comment-only line follows this member, and comment lines take no number.
    /// InvalidParamsOpenXML, written under that comment, is this member's value plus one.
    /// </summary>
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
	/// <summary>
	/// AmbiguousQuotedFunctionOverload and AmbiguousQuotedFunctionIdentifier, in the name-ordered
	/// block, share a prefix but not a value. The second is a separate member declared well over a
	/// thousand positions later.
	/// </summary>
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
	/// <summary>
	/// UnloggedTableIsNotSupported and UnloggedTableNotSupported, in the name-ordered block, differ
	/// by one word, and their numbers differ by more than two thousand. Neither stands in for the
	/// other in a comparison, a switch or a parse.
	/// </summary>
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
    /// <summary>
    /// GotoNotSupported, GotoToNestedLabelNotSupported just below it, and GotoUnsupported,
    /// GotoDeletedNoComplement and GotoLabelDeletedNoComplement in the name-ordered block are all
    /// separate members. A switch or set that covers all of them has to name each one.
    /// </summary>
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
    /// The blank line above does not break the chain, and neither do the comment lines elsewhere in
    /// this enum. This member is still the one above it plus one.
    /// </summary>
    InformaticaPcAssignmentTypeMayDiffer, // <%variable%>
    InformaticaPcLookupTableOverrideUsesUnresolvedVariable, // <%lookup%>, <%expression%>
    InformaticaPcNotNullUnconnectedPortOmitted, // <%mapplet%>, <%port%>
    InformaticaPcTargetFieldsMissing, // <%mapping%>, <%target%>, <%table%>
    InformaticaPcLookupSourceFilterNotConverted, // <%lookup%>
    InformaticaPcSelfReferentialAccumulatorTranslated, // <%transformation_name%>, <%port_name%>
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
	/// <summary>
	/// BteqOmitNotAppliedToExport is aliased by BTEQOmitNotAppliedToExport at the end. The alias is
	/// written as "= BteqOmitNotAppliedToExport", not as a literal number, so renumbering this
	/// member carries the alias along with it.
	/// </summary>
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
	/// DEFAULT is an ordinary member numbered by its position in the middle of the list. Its value
	/// is well above 0, so it is not default(IssueName), which is _first_conversion_issue. The
	/// members after it count on from its number. Its alias Default, at the end, differs only in
	/// case and shares that number.
	/// </summary>
	DEFAULT,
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
    /// <summary>
    /// XmlTableStrtokSplitDoesNotEncodeSpecialChars is distinct from
    /// XmlTableStringSplitDowngradedToStrtokSplitToTable in the closing sections. The latter is
    /// declared after the whole name-ordered block, so its number is among the highest in the enum.
    /// </summary>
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
	/// <summary>
	/// DateTimeFromPartsUsesTimestampNtzFromParts and DateTimeFromPartsToTimestampNtzFromParts, in
	/// the name-ordered block, differ by a single word. They are still two members with two
	/// numbers, and an equality test on one is false for the other.
	/// </summary>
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
    /// <summary>
    /// CallBindingNotEstablished and BindingNotEstablished, in the name-ordered block, are
    /// unrelated numbers. The closing alias section is the only place where two names are made
    /// equal.
    /// </summary>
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
	/// <summary>
	/// QuoteNameOneArgumentReturnsDoubleQuotedIdentifier and QuotenameOneArgument, in the
	/// name-ordered block, are separate members. Enum.Parse with ignoreCase does not match one from
	/// the other, because the texts differ beyond letter case.
	/// </summary>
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
    /// <summary>
    /// BteqFootingNotWrittenToExport is the target of the case-only alias
    /// BTEQFootingNotWrittenToExport. Enum.Parse without ignoreCase accepts each exact spelling and
    /// maps both to this value. Any other casing, such as "bteqfootingnotwrittentoexport", fails
    /// unless ignoreCase is set.
    /// </summary>
    BteqFootingNotWrittenToExport, // <%line>%
	JsonShredIntegerFromTextAcceptsInvalidNumber, // <%column%>,<%path%>
    LikeEscapeClauseMayMatchDifferentRows, // <%escape_character>
	DatabaseSnapshotNotSupported,
	DbmsSchedulerEnableTranslatedToTaskResume, // <%blank>
	IsNullDatetimeNumericFallbackNotResolved, // <%line_number%> <%column_name%>
	SymmetricKeySessionStatementNotSupported,
	InformaticaPcSeqGenStringKeyCollation, // <%sequence_generator%>, <%generated_value%>, <%port%>
	/// <summary>
	/// ExecutionNotSupported comes after the /// summary that follows this member and is this
	/// member's value plus one, because documentation comments take no number. Anything inserted
	/// above this point renumbers ExecutionNotSupported and the whole name-ordered block after it.
	/// </summary>
	InformaticaPcLocalReadBeforeAssignmentNotTranslated, // <%mapplet_or_session%>, <%transformation%>, <%variable%>, <%expression%>
    /// <summary>
    /// Default kind of <see cref="EwiInfo.Builder"/> (an issue built without a kind).
    /// </summary>
    ExecutionNotSupported,
    // Issue kinds the converters and tools report that the list above lacks, written from their callers in
    // name order; a spelling variant of a kind is an alias of it.
    ACTIVITY_COUNT_PositionLimitation,
    /// <summary>
    /// From ACTIVITY_COUNT_PositionLimitation on, the names run in ordinal character-code order:
    /// capital letters come before the underscore, and the underscore before lower-case letters. So
    /// ACTIVITY_COUNT_PositionLimitation precedes this member, ANSINullsAlwaysSet precedes
    /// ANSI_SQL_REPLACE_WARNING ('N' before '_'), and ASTElementNotConfigured precedes
    /// AccumulatorShapeUnrecognized ('S' before 'c'). A name added here in sorted position
    /// renumbers every name after it, in this block and in the sections below.
    /// </summary>
    ADDITIONAL_COLUMN_SCROWID_RECONDITIONING_EXTERNAL_ORDERING_ENABLED,
    AGGREGATION_PROJECT_MULTIPLE_COLUMNS,
    ALTER_ASSEMBLY_IS_NOT_SUPPORTED,
    ALTER_COLUMN_DEFAULT_OPTIONS_TSQL_NOT_SUPPORTED,
    ALTER_SCHEMA_TRANSFER,
    ANSINullsAlwaysSet,
    ANSI_SQL_REPLACE_WARNING,
    APPROXIMATION,
    ASTElementNotConfigured,
    AccumulatorShapeUnrecognized,
    AddColumnTableConstraintNotValid,
    AddFeatureDynamicTableCluster,
    AddingMissingDependencies,
    AdditionalLabelsDropped,
    AgentJobCategoryClassUnsupported,
    AgentJobCategoryTranslated,
    AgentJobCreatedByMiberia,
    AgentJobDropped,
    AgentJobManualReview,
    AgentJobNotEquivalentStep,
    AgentJobScheduleNotEquivalentEwi,
    AgentJobSsisStepCommentedOut,
    AgentJobSsrsUnsupported,
    AgentJobUnknownJobRefEwi,
    AggregateEmptyGroupNull,
    AggregateReadOverStorageMetadata,
    AggregationArgumentReferencesNondeterministicFunction,
    AggregationMarkedAsNullBecauseItRequiresCustomResolution,
    AggregatorResultNondeterministic,
    AlterAddDefaultElement,
    AlterAssemblyNotSupported,
    AlterColumnMaskingPolicyTransform,
    AlterFunctionOwner,
    AlterTableOwnerNotSupported,
    AmbiguousQuotedFunctionIdentifier,
    AnalyzeNotSupported,
    AnsiColumnDefinitionOptionNotSupported,
    AnsiContinueHandler,
    AnsiLanguage,
    AnsiQueryLevelCollationCaseSensitivity,
    AnsiSpecialCharactersIdentifier,
    AnsiSqlDefinitionError,
    AntiselectDistributionClauseIgnored,
    ApexSubprogramPropertyUnsupported,
    ApiNotSupported,
    AppNameConvertedToCurrentClient,
    ApplyNotSupported,
    ApplyOperatorConverted,
    ArbitraryFirstRowOfGroupChosenFromUpstreamBlock,
    ArrayContainsForeignActionDr,
    ArrayIndexAdjustedNORVEVEX,
    ArrayIntervalDatatypeNotSupported,
    ArrayOfStructsRequiresExplode,
    ArraySliceZeroBasedDr,
    Assessment1011,
    AssessmentChange_24,
    AssessmentChange_243,
    AssessmentChange_64,
    AssessmentMissingSkdDependency,
    AssumedCurrentSchemaObjectId,
    AtLocationNotSupported,
    AtTimeZoneUnknownZone,
    AutoincrementColumStartIncrement,
    AutomaticCommitReminder,
    BQAliasForPivotExpressionWasFound,
    BQEwi086_InvalidSyntaxForTableValuedFunctionReturnType,
    BQEwi406_UdfBodyNotSupported,
    BQEwi616_TableGenericRepaced,
    BQForLoopRecordFieldInSqlStatement,
    BQTupleInUnpivotOnlyFirstValueProcessed,
    BSBackSpaceCharacterhasBeenReplaced,
    BTEQUnsupportedExport,
    BackwardAndOneLineCommentsNotSupported,
    BatchAbortingGotoCommentedOut,
    BigSum,
    BinaryAndVarBinaryTypes,
    BinaryParameterPassingContract,
    BindingMissingAlterAddDefaultElement,
    BindingMissingGraph,
    BindingNotEstablished,
    BitwiseConvert,
    BlockNotConvertedTimeChanged,
    BodyCouldNotBeTranspiled,
    BooleanIntegerToDateOffset,
    BooleanReturnMayDifferForEmptyString,
    BpReview,
    BqCurrentDatetimeTimezoneNotConvertible,
    BqCurrentTimeTimezoneNotConvertible,
    BqCurrentTimezoneNotConvertible,
    BqlsNotValidForSnowflake,
    BteqImportOrExportNeedsTranslation,
    BteqWarningErrorCodeMismatch,
    BuiltInFunctionPseudoColumnProfileReplacement,
    BuiltInPackageFunctionalityNotFound,
    BuiltInProcedureCallNotSupported,
    BuiltInViewOrTableAlias,
    BuiltInViewOrTableUsed,
    BulkCollectAtomicTargetReplacementNotSupported,
    BulkCollectIntoValueCoercion,
    BulkCollectPerElementErrorContainmentNotSupported,
    ByExpressionNotSupported,
    CAT_019,
    COLUMN_PROPERTY_VIEW_COLUMNS,
    CONNECT_BY_NOCYCLE,
    CONVERSION_FA_JSON_TO_VARIANT_U,
    CREATE_ASSEMBLY_IS_NOT_SUPPORTED,
    CalculatedColumnDetected,
    CalledOnNullInputDoesNotExist,
    CallingProceduresInsideQueries,
    CallsInsideQueries,
    CancellationLevelStageNoSQLAvailable,
    CannotBeResolved,
    CapturedResultSetRowsReturnedPositionally,
    CaseInsensitiveCollation,
    CaseInsensitiveComparisonApproximation,
    CaseInsensitiveComparisonNotSupported,
    CaseInsensitiveSortOrder,
    CaseSpecificConstraint,
    CaseSpecificUsageNotSupported,
    CaseSpecificationOverWholeRangeIsDiscarded,
    CastFormatUnsupported,
    CastTemporalWithFormatToVarchar,
    CatalogViewDataSpacesRelation,
    ChangingFunctionBehavior,
    CharNotEscapedRemoved,
    CharToBitConversionRequired,
    CharacterSpelledIntegerOffset,
    CheckConstraintSemanticDifference,
    CheckpointStatementNotSupported,
    ClrProcedureRemoved,
    ClusterByClause,
    CodeUnitUnsupported,
    CollateClauseRemoved,
    CollateFound,
    CollationIgnoredSupplementalMode,
    CollationIgnoredSupplementalModeFormat,
    CollationReferenceDbDefaultIgnored,
    CollationRemoved,
    CollectionInitialized,
    CollectionMethod,
    CollectionNotTransformed,
    CollectionUnsupported,
    ColumnEncrypted,
    ColumnNotSupported,
    ColumnPropertyIsIdentityFromInformationSchema,
    ColumnPropertyOrdinalFromInformationSchema,
    ColumnStoreIndex,
    ColumnValueNullWarning,
    CommandCommentedOut,
    CommentOutTriggerAlterTrigger,
    CommentedDblinkOrPartitionInUpdateStatement,
    CommentedOutOwner,
    ComparisonSemanticsIssue,
    ComplexTransformation,
    ComponentConvertedWithWarnings,
    CompressionChanged,
    ComputedColumnIifTruncatedDivision,
    ComputedColumnNonComputedAttributeRemoved,
    ComputedColumnOptionsRemoved,
    ConditionalStatementWithErrorCheck,
    ConnectorTransformationNotapplicable,
    ConstantFillSubqueryReadMayFailAtPerRowCall,
    ConstantRowsAntiJoinNotTransformed,
    ConstantRowsAntiJoinTransformed,
    ConstraintExclusionRemoved,
    ConstraintNotSupported,
    ConstructorTransformationNotSupported,
    ContainerWithPriority,
    ContinueHandler,
    ControlFlowConstruct,
    ControlStatementOutsideAutonomousTransaction,
    ConversionError,
    ConversionGapEqualsToCheckOnUnsupportedSystemCatalogColumn,
    ConversionNotImplemented,
    ConversionStatus,
    ConvertIntervalImplicitCast,
    Convert_UnsupportedValuesCall,
    ConvertedArrayToVariant,
    ConvertedCodeDoNotHaveQualifiedNames,
    ConvertedDatabaseCollation,
    ConvertedFloat4CastUseFloat8,
    ConvertedFunctionNameCaseInvariance,
    ConvertingCharacterDatatypeToVarchar,
    CopyIntoExportOnly,
    CopyIntoStagePathPlaceholder,
    CopyIntoUntranslatableExecuteUsingBindFailure,
    CopyIntoUntranslated,
    CorrectnessOfCtasColumnName,
    CorrelatedCollectionTableFunctionNotSupported,
    CorrelatedKeepRankLimitation,
    CorrelatedSubqueryWithAnyValue,
    CouldNotResolveVariableName,
    Crc32FunctionUsed,
    CreateAssemblyNotSupported,
    CreateExternalTableCopyIntoWarning,
    CreateGlobalTemporaryTableConversion,
    CreateIndexNotSupportedInSnowflake,
    CreateIndexReplacerEwi,
    CreateSetTableWarning,
    CreateStatisticsStatementIssue,
    CreateSynonymStatementIssue,
    CreateTypeFromCommonLanguageRuntimeObject,
    CreateUserStatementIssue,
    Created_CTE_Cycle_Clause,
    Created_CTE_Search_Clause,
    CrossApplyUnsupported,
    CrossLoopLeave,
    CumeFunctionApproximation,
    CurrentTimestampWillAlwaysMatchUtcCurrentTime,
    CursorDataChangeFactorNotSupported,
    CursorFactorNotSupported,
    CursorForLoopLabelIgnored,
    CursorWithSimilarNameDetected,
    CustomCollection,
    CustomDataTypeNotConverted,
    CustomDataTypeNotSupported,
    CustomReplacerChangesSemantics,
    DATABASE_ADAPTATION_REQUIRED,
    DATEINTERVAL,
    DB2_003_DIFFERENTSEMANTICS_MODIFYINGINCLUDEDCOLUMNS,
    DB2_009_DIFFERENTSEMANTICS_WITHROWMOVEMENT,
    DB2_CREATE_STAGING_TABLE,
    DB2_CREATE_TABLE_OF_TYPE_NAME,
    DB2_CREATE_VIEW_OF_TYPE_NAME,
    DEFF,
    DEFINED_WINDOW_WITHOUT_ORDER_BY,
    DMLUnsupportedClause,
    DMV_DMF_CALL_ALWAYS_NULL,
    DMV_FUNCTION_NO_EQUIVALENT,
    DOLLAR_SIGN,
    DR_PARSE_LONG_CONVERTED,
    DR_PARSE_LONG_UNSUPPORTED_RADIX,
    DR_REGEXP_LIKE_PARTIAL_MATCH,
    DYNAMIC_SQL_ALL_BRANCHES_COMMENTED_OUT,
    DYNAMIC_SQL_SET_STATEMENT_UNTRANSLATED,
    DYNAMIC_SQL_SOME_BRANCHES_COMMENTED_OUT,
    DataConversionRemoveSetNocountStatement,
    DataDefinitionColumnListNotResolvable,
    DataDrivenFunctionNameNotLiftedToCase,
    DataExchange_DataMigration_OptionNotSupported,
    DataPipelineTaskUnappliedPropertyExpressionsAssessment,
    DataSketchFunction,
    DataStageExpressiTransformationUnknownFunction,
    DataStageJoinUnsupportedShape,
    DataStageLookupMultipleIncomingEntities,
    DataStagePxLookupDecodingFailure,
    DataTypeConvertedToAnotherDataType,
    DataTypeDifferenceT12,
    DataTypeSpecialHandlingRequired,
    DataTypeTranslated,
    DatabaseIngestionConfigurationRejected,
    DatabaseIngestionSourceNotTemplated,
    DatabaseLandingDdlValidationFailed,
    DataflowDefinitionError,
    DateFormatMayNotBeIdentical,
    DateFormattingDependsOnSession,
    DateFormattingDependsOnSessionBreaking,
    DateLiteralCutoffAssumesSqlServer,
    DateNotReady,
    DateTimeFormatMayBehaveDifferently,
    DateTimeFromPartsToTimestampNtzFromParts,
    DateTimeIntervalYearsMonthsFunctionsNotSupported,
    DateTypeMapping,
    DateformatNotLosslessForStoredFormat,
    DateliteralAssumesCreationDateformat,
    DatetimeFormatConversionStatus,
    Db2CreateTablespace,
    Db2CreateType2,
    Db2PeriodForSystemColumnsNotSupported,
    Db2TableClauseDataCaptureInDeclareStatement,
    Db2WarningTableLevelCheckConstraint,
    DbFunctionCall,
    DbLinksWereConnected,
    DbModifierObjectVersioningNotSupported,
    DbcIndicesVPrimaryIndexTable,
    DbcViewNotSupportedEwi,
    DbccEwi,
    DbmsOutputNotSupportedInUdf,
    DbmsSqlCursorProtocolTransformed,
    DbtBindingsValidationFallback,
    DdlStatementNotParsedValid,
    DdlToProcedureNotConverted,
    DeallocateCursorNotSupported,
    DecfloatInStoredDDL,
    DecimalFlowControlInLoopStatement,
    DeclarationConditionalHandler,
    DeclareAfterReferencingCursor,
    DecodingBase64,
    DedupCompanionReviewRequired,
    DedupDeleteQualifyReplacement,
    DefaultConstraintUnconvertible,
    DefaultDateTimeInaccuratelyTransformed,
    DefaultEqualsConstraintTransform,
    DefaultInlinedLossyNumericType,
    DefaultNotAllowed,
    DefaultParamMissing,
    DefaultTranslation,
    DefaultValueProblems,
    DefectiveTransformation,
    DeleteOnMaterializedView,
    DeprecatedExternalTable,
    DeprecatedIntervalType,
    DerivedPeriodAsDatatypeRemoved,
    Detected_DataBase_Construction_ModInquiry,
    Detected_Function_NotSupported,
    DigitTimestampCast3596,
    DirectUDFReplacement,
    DirectUDFReplacementWithoutOriginal,
    DisabledConstraintDropped,
    DisabledConstraintNotSupported,
    DisabledTaskNotSupported,
    DiscardedUnsupportedIssue,
    DmlClauseNotMigrated1,
    DmlTargetTableNotSupported,
    DocumentElementType,
    DontAnalyzeXmlByteOrder,
    DrSnowTimeFormat,
    DrTableAppend,
    DrTimeCeil,
    DrUnsupportedSystemSchema,
    Dr_Unsupported_UnfulfiledRequirements_DrNativeQuery,
    DropColumnAsDerived,
    DropDatabaseNotCovered,
    DropPartitionSchemeReplaced,
    DroppedMissingObjectOrConstraint,
    DsxExceptionHandlerUnsupported,
    DsxNotSupported,
    DsxPxPivotStageUnsupported,
    DsxStageNotYetImplemented,
    DtUnsupported,
    DualTable,
    DummyIssue,
    DuplicatePrimaryIndexClauseRemoved,
    DuplicateTargets,
    DynamicAccessModeNotSupported,
    DynamicContentNotTransformed,
    DynamicContentNotTransformedBranchLimit,
    DynamicDataTypeUndetectedForSnowScript,
    DynamicDatePartDateAdd,
    DynamicExcelConnectionString,
    DynamicExceptionMessage,
    DynamicPathParsingError,
    DynamicSqlBackPropagationFailure,
    DynamicSqlCreateUserRemoved,
    DynamicSqlNotTranslated,
    DynamicSqlOrScriptNotParsed,
    DynamicSqlReplacementFailure,
    DynamicSqlUsage,
    DynamicSqlUsageDetected,
    DynamicTableCustomParamsRequired,
    ELEMENT_RENAMED,
    ERROR_OUTPUT_NOT_SUPPORTED,
    ETL_ABORT_STATEMENT_COMMENTED,
    EWI_Feature_NotSupportedBySnowflake,
    EWI_II106_AlterTypeMemberUdfTypedMembersLost,
    EWI_II107_AlterTypeNestedMembersOnInlinedVariant,
    EWI_II97_AlterTypeSignatureRetyped,
    EWI_SPRC_COMPLEX_STATMENT,
    EXEC_IMMEDIATE,
    EXTERNALTABLEConvertedToEXTERNAL_TABLE,
    EXTERNAL_DATATYPE_FOR_ASSIGNMENT,
    ElementNotConverted,
    EmailRecipientsInputDoesNotExist,
    EmailUsingVariablesInSubjectOrBody,
    EmbeddedCode,
    EmbeddedCodeUnknownStatement,
    EmbeddedQueryNotFullyConverted,
    EmptyProcedure,
    EmptyTableDefinition,
    EmptyingControlTableSuppressed,
    EquivalentBehaviorWithContextVariability,
    ErrorFunctionOutsideCatch,
    ErrorInInput,
    ErrorOnTransformation,
    ErrorParsingAllProgressEvent,
    ErrorSeverityNotSupported,
    ErrorTableDdlWithDmlCommentedOut,
    ErrorTableDdlWithDmlCompanion,
    ErrorTable_ErrorCodeMayDiffer,
    ErrorTable_FromDecorationsNoCheckpointColumns,
    EtlConnectorReadUnspecified,
    EtlErrorFunctionNotSupported,
    EtlGenericTablePathDiscardedQuery,
    EtlGenericTablePathNoOutputColumns,
    EtlOrchestrator_Unsupported_Enumerator,
    EtlSelfRefOverrideFailed,
    EtlSourceQualifierSqlOverrideWithNondefaultDialectSnowConvert,
    EtlSqlQueryFailedDueToLanguageIdentification,
    EtlSqlQueryTransformationFailed,
    EtlTableIdentityParameterized,
    EtlUnconnectedOutputMappedToNull,
    EtlUnsupportedComponent,
    Etl_QUERY_QS_UNSUPPORTED_NORVEVEX,
    Etl_SORTER_CASE_INSENSITIVE_SURVIVOR_NORVEVEX,
    EverywhereCursorUsage,
    Ewi0830,
    Ewi0831,
    EwiCs0261ImplicitNumericConversion,
    EwiJayaDbmsRandomValue,
    EwiJayaPackageWrapperUsage,
    EwiJayaRemovedDatabaseLinkCallNoOp,
    EwiJayaRemovedDbmsSessionFreeUnusedUserMemoryCallNoOp,
    EwiJayaRemovedResourceManagerCallNoOp,
    EwiJayaUtilFileFopenFunctionUsage,
    EwiSnMaDr027,
    EwiSnMaDr030,
    EwiSnMaDr031,
    EwiSnMaDr032,
    EwiSnMaDr033,
    EwiSnMaDr054,
    EwiSqlInvalidClause,
    EwiSsisExpressionNotSupported,
    EwiTransactSqlStatementNotSupported,
    Ewi_QueryOrTableNamesInUpdateNotSupported,
    Ewi_SfCtxVariablesAreNotAvailable,
    Ewi_SfUpdateElementMustContainOneColumn,
    Ewi_Transact_ForClause,
    ExceedingNestedProcedureLimit,
    ExcelLegacyOrBinaryFormat,
    ExcelParameterMappingConverted,
    ExcelSqlCommandAccessMode,
    ExceptionCanOnlyBeUsedInPLSQLCode,
    ExceptionLoadingFile,
    ExceptionPragmaInitIsNotSupported,
    ExceptionThown,
    ExecInfileOrOutfileWasNotSupported,
    ExecJobComponentReplatformed,
    ExecuteAsNotSupported,
    ExecuteIntoNoSupported,
    ExecutedForReplicationIsNotSupported,
    ExitLoop,
    ExpandOnEwi,
    ExportDataFormatedWasNotSupported,
    ExportWithUserDefineNameNotSupported,
    ExpressionConversionFailed,
    ExpressionConversionPartial,
    ExpressionGenerationFailed,
    ExpressionNotConverted,
    ExpressionNotSuported,
    ExpressionPositionTransforms,
    ExpressionSimilarToSFlksFuncs,
    ExtendedPropertyValueTransformedToComment,
    ExternQueryDefinition,
    ExternalCalloutNotSupported,
    ExternalProgramsNotSupported,
    ExternalTableHasLocation,
    ExternalTableIncludesPolybaseOptions,
    ExternalTableIsDeltaBacked,
    FailedTransformation,
    FastLoadCommandNotSupported,
    FeatureNotAvailableInTargetPlatform,
    FeatureNotSupported,
    FeatureNotSupportedInSnowFlake,
    FetchActionNotSupported,
    FetchOrientationNotSupported,
    FetchStatusCursorImplemented,
    FetchTimeNotSupported,
    FileNotGenerated,
    FirstFunctionApproximation,
    Fmd623,
    ForAllErrorLoggingDetected,
    ForAllSaveExceptionsErrorLogging,
    ForEachFileEnumeratorUnboundStagePath,
    ForEachLoopWithVariableMapping,
    ForUpdateSelectRemoved,
    ForXmlPathElementDocument,
    ForeignKeyNotSupported,
    FormatFunctionResultMayDiffer,
    FormatNotSupported,
    FormatNotSupportedRemoved,
    FormatOptionIgnored,
    FormatOptionTransformedByHelper,
    FormatPatternNotSupported,
    FormatRemovedInCalculation,
    FormatRemovedOnCastOfUnknownType,
    FormatRenderedByEnclosingCast,
    FormatSpecifierNotSupported,
    FormattingValuePartiallySupported,
    FoundExpressionWithLocalVariable,
    FowardOnlyCursor,
    FractionalSourceToIntegerCast,
    FullReplaceDataFlowPromotedToDynamicTable,
    FullTextContainedPredicate,
    FuncXmlelementAttributesOrContent,
    FuncXmlforestTransformMay,
    FuncXmlpiTransformMay,
    FunctionAttributesRemoved,
    FunctionBehaviorChange,
    FunctionConversionEwi,
    FunctionCurrentDatabaseMappedToCurrentDatabase,
    FunctionDefMayVary,
    FunctionDefaultMapping,
    FunctionMappedWithTransformations,
    FunctionMappingDiffers,
    FunctionNoTransformWithName,
    FunctionNotAvailable,
    FunctionNotConvertedUnrecognized,
    FunctionNotSupportedArg1,
    FunctionNotSupportedBecauseObjectIsMissing,
    FunctionOutOfDeclareContext,
    FunctionParametersNotSupported,
    FunctionPreserved,
    FunctionReplacedByEquivalent,
    FunctionStatementCommentedOutAsCte,
    FunctionToProcedureReplacementWithoutReturns,
    FunctionTransformed,
    FunctionWillBeCemented,
    FunctionWithoutEquivalenceDatetimeConversion,
    FunctionWithoutEquivalenceInSnowflake,
    Functional,
    FunctionalDifferenceEWI,
    FunctionalEquivalence,
    FunctionalityNotPresent,
    FunctionalityNotYetImplemented,
    FutureElementFound,
    GeneralDataMovementConsiderations,
    GeneralInvalidSubquery,
    GeneralSyntaxEwi,
    GeneralWarning,
    GeneratedAlwaysAddUnsupported,
    GeneratedColumnExpressionIsOutsideTableDefinition,
    GenericFunctionChange,
    GenericNotTransformedIssue,
    GenericSemanticFunctionAlreadyTransformed,
    GenericTransformedWithIssue,
    GenericUnSupportedStructureOrBuiltInPackage,
    GeographySqrtSupportedPartiallyEwi,
    GeographyTextPointCodomain,
    GetDiagnosticsRowCountDetail,
    GlobalTempoaryTableUsed,
    GlobalTemporaryTable,
    GotoDeletedNoComplement,
    GotoLabelDeletedNoComplement,
    GotoUnsupported,
    GrantStatementMigrationEWI,
    HashBytesCharacterWrapperUnknown,
    HashBytesVarcharEwi,
    HashRowCompRequiresConfimation,
    HashTypeAlgorithmUnsupported,
    Hv_FromUnixTime_EmptyStringsFormat,
    HybridIndexColumnDataTypeNotSupported,
    HybridTableClusteringClauseNotApplicable,
    HybridTableForeignKeyNotNullConstraintAdded,
    HybridTableForeignKeyReferentialActionNotSupported,
    HybridTableIndexedColumnCollationNotSupported,
    HybridTableInvalidIndexedColumnDataType,
    HybridTableTemporaryScopeNotSupported,
    HybridTableTemporaryTablesNotSupported,
    I19_FunctionNotSupported,
    I532_LoopMayContainNonExecutableStatements,
    INTERVAL_SECONDS,
    IOStatementMissingDependency,
    ISDATEFormatNotSpecifiedWasEnabled,
    ISDATEFormatWithoutDayTranslationIssue,
    ISDATEYearHalfAwayFromZeroBehaviorDifference,
    ISSPACESFunctionAsBooleanExpressionNotSupported,
    IcebergGeometryUnsupported,
    IcebergUuidUnsupported,
    IdentityColUnsupported,
    IdentityColumnLastInsertedNoIdentityColumn,
    IdentityColumnLastInsertedNotFound,
    IdentityColumnLastInsertedUnresolvableTable,
    IgnoredWidgetPassthroughProjectedAsNull,
    IifWithoutFalseValue,
    ImplicitCursorAttribute_RowCount,
    IncompatibleFunctionNextDay,
    InconsistentConversionBehavior,
    IndexPartitionByConvertedToCluster,
    IndexedXmlModification,
    Inf0021ConnectedSpUnsupportedConnection,
    InfPC_UnconnectedColumnScdMergeFiltering,
    InfPcAssignmentExpressionTranslationFailed,
    InfPcAssignmentRiskyTypeMapping,
    InfPcDecisionMissingCondition,
    InfPcDeleteEmitsUnconditionalMerge,
    InfPcFileDestinationRejectSemanticsUnavailable,
    InfPcFlatFileListedFilesDeleteUnsupported,
    InfPcFlatFileTargetFixedShapeNotSupported,
    InfPcLookupMultiMatchPolicyIssue,
    InfPcLookupOverrideCoverageIssue,
    InfPcMappingEmptyBody,
    InfPcMergeStatementEmittedWithDownstreamEwi,
    InfPcNoProjection,
    InfPcSchemaVariableFallbackIgnored,
    InfPcSchemaVariableUnresolved,
    InfPcSelfReferentialAccumulatorNotSupported,
    InfPcSessionCommandAssessment,
    InfPcSourceFileUnresolvableAtTranslation,
    InfPcSqlTransformationExecuteScriptModeDetected,
    InfPcTargetTableOverQualifiedReference,
    InfPcTaskPropertyFailedToTranslate,
    InfPcUnreplaceableExpression,
    InfPcUpdateStrategyInsertDefaultsConnectedPortOnSiblingInstance,
    InfPcUpdateStrategyMultipleOverridesRejectedRowsPortDropped,
    InfPcUpdateStrategyOverriddenByWorkflowConfigNotRead,
    InfPcUpdateStrategyRejectNotForwardedTargetSkipped,
    InfPcUpdateStrategyUnionAllConsolidatedMergeGuardNotEmitted,
    InfPc_MappletColumnDefaultNotEvaluated,
    Infa4200UnsupportedFeature,
    Infa4202AggregatorOrphanedPassthroughUnspecifiedRow,
    InformaticaBuiltinVariableNotMapped,
    InformaticaPcConnectionOverrideRequiresMigrationNorvevex,
    InformaticaPcRelationalTargetLandingRedirected,
    InformaticaPcWorkflowTaskNeedsDecisionFailureEvaluation,
    InformaticaPcWorkflowTaskNotSupported,
    InformaticaPmFolderNameIsNotMapped,
    InformaticaPmRepUserNameIsNotMapped,
    InformaticaPmRepositoryServiceNameIsNotMapped,
    InformaticaPowerCenterDuplicateTargetsWithUnionAll,
    InformaticaPowerCenterExpressionConversionTransformationNotFound,
    InformaticaPowerCenterMultipleTargetCaseSensitiveModelName,
    InformaticaPowerCenterTransformationException,
    InformaticaPowerCenterUnsupportedTransformationType,
    InformaticaSequenceGeneratorCycleEndMax,
    InformaticaSequenceGeneratorCycleMismatch,
    InformaticaSequenceGeneratorRangeTooLarge,
    InformaticaSequenceGeneratorShared,
    InformaticaSequenceGeneratorSingleConsumer,
    InformaticaWorkflowRunIdIsNotMapped,
    InformationalPreOrPostLoadSP,
    InlineCheckConstraintEwi,
    InlineProcedureBodyNotEligible,
    InputTransformOnUpperCaseColumns,
    InsertOneByOne,
    InstrNonBinaryComparisonNotSupported,
    IntegerCastFractionHandlingNotApplied,
    IntegerCastOperandTypeNotResolved,
    IntervalDataTypeMigratedToVarchar,
    IntervalDelegate,
    IntervalFormatWithAutomaticFix,
    IntervalFormatWithoutAutomaticFix,
    IntervalLiteralInSelectClause,
    IntervalLiteralUnsupportedSyntax,
    IntervalTypeNotSupported,
    IntervalUnsupported,
    InvalidAuditValue,
    InvalidFunctionParameters,
    InvalidRegexEscapeSequence,
    InvalidSnowflakeDatatypeUsed,
    InvocationConflict,
    Ipv6Match,
    IsNullDatetimeFallbackUnresolved,
    IsaCommentLogErrors,
    IsaNotSupportedLogErrorsDeleteSf,
    IsolatedLoadingDroppedEwi,
    IssueEWI3I053UPDATE_DELETE_INSERT,
    Issues_RS_EXTERNALTABLE_COMMENTEDOUT,
    Issues_RS_MLFUNC_FUNCTION_COMMENTEDOUT,
    ItemNotSavedUsingCustomType,
    ItemRemovedFromCodebase,
    JsonPaths,
    JsonTableUnsupportedColumns_165,
    KeyJoin,
    KeywordNotSupportedWithoutEffect,
    LATERAL_SUBQUERY_REFERENCE_TO_COLUMNS,
    LEAD_RESPECT_NEW_OPTION,
    LOGON_STATEMENT,
    LabelQualifiedVariableNames,
    LabelReferencedAsQualifier,
    LagDefaultValuesPositionMissplaced,
    LaggerAccumulatorStateNotPersisted,
    LaggerNonLaggedPortReference,
    LaggerRowOrderInferredFromSource,
    LaggerRowOrderMayBeNondeterministic,
    LaggerSectionCounterOrderMayBeNondeterministic,
    LaggerUnsupportedLocalVariable,
    LastFunctionApproximation,
    LikeEscapeNotSupported,
    LineageIdNotFound,
    LinkedServerObjectNameFallback,
    LinkedServerReferenceUnsupported,
    LkpMultipleMatchUnordered,
    LkpReturnAllUnordered,
    LkpUnsupportedCondition,
    LocalCursor,
    LocalSessionVariableOrData,
    LocalVariablesInPutStatement,
    LockEscalationNotSupported,
    LockTimeoutWasSet,
    LoginPropertyNotSupported,
    LookupCallInsideTransformation,
    LookupConditionUnsupported,
    LookupDependentTransformationNotMigrated,
    LookupDollarPortReplaced,
    LookupFilterUnsupported,
    LookupFlatFileSourceMapped,
    LookupOverrideUnparseable,
    LookupOverrideUnresolvedVariable,
    LoopCommentedOut,
    LoopConvertedToForeach,
    LossyStringEqualityComparison,
    MERGE_JOIN_NOT_FULLY_SUPPORTED_YET,
    MSCEWI,
    MSCEWI_DbmsUtilityFormatErrorBacktraceCallStackToCurrentStackTrace,
    MSCEWI_DbmsUtilityFormatErrorStackToSqlerrm,
    MSCEWI_OraDbmsStatsOperationNoSnowflakeEquivalent,
    MULTI_MATCHPOLICY_ANY_VALUE_FOUND,
    MULTI_MATCHPOLICY_FOUND,
    MaintainedTableNotSupported,
    ManualReviewRequired,
    MappingVariablesInMappletsAreNotYetSupported,
    MappletNeedsManualCheck,
    MarkerUsageUnsupportedReplacerIssue,
    MaskedPolicyUsage,
    MaskingPolicy,
    MayEffectToPerformance,
    Md5HashFunctionUsed,
    MedianFunctionApproximation,
    MergeStatementWithNoMatch,
    MethodNotMigratedYet,
    MightBeReviewedSSQuirkEwi,
    MigratedWithAssumptions,
    MigrationError,
    MissingDependency,
    MissingDetails,
    MissingElementInTarget,
    MissingFilePathAtCreateExternalTable,
    MissingObjectReferences,
    MissingPgRoutines,
    MissingRecoveryStrategyOrderCriteria,
    MissingUserDefinedType,
    MultipleClusteringKeysDoesNotExists,
    MultipleDefinitionsDetected,
    MultipleOpenCursorsInStoredprocedure,
    MultipleStrategyOverridesInPipeline,
    MultipleTargetsMergedIntoSingleModel,
    N0,
    N0190_MODEL_SPREADSHEET_ENGINE,
    NECOLLATIONNOTAPPLIED,
    NECURSOREXPRESSION,
    NENESTEDROUTINES,
    NORVEVEX_CHECK_CONSTRAINTS,
    NO_PARTITIONING_CONSTRUCTS,
    NameMissingReferences,
    NamedScriptParametersNotSupported,
    Native1016,
    NativeAggregationFunctionReturnsNullRatherThanZero,
    NegativePositionArgument,
    NegativeScaleArbitrated,
    NestedCursorConversionNotSupported,
    NestedCursorFixTemporaryFor,
    NestedForXmlAutoConversion,
    NestedTypeInlinedAsObject,
    NewJsonFromBinaryNotSupported,
    NewJsonWithCharacterSet,
    NmParameterTransformFailWithContext,
    NmParameterTransformSearchCond,
    NoDataFoundEmulationShadowed,
    NoDifferentialPrivacy,
    NoEquivalence,
    NoEquivalentDirective,
    NoEquivalentForSessionTimeZone,
    NoIncomingEntity,
    NoIntervalEquivalent,
    NoMappletReusableVariableSupport,
    NoSnowflakeSessionIdentifier,
    NodeWithLimitations,
    NonAccesibleDatabaseObject,
    NonInlineProcedureSkeleton,
    NonLiteralRegexPattern,
    NonLiteralRegexpPattern,
    NonRelationalObjectAct,
    NonSqlAssignmentInPivotClause,
    NoneStatusReturnNotRemoved,
    NormalizeClauseNotConvered,
    NormalizeNotFoundPeriodColumn,
    NorveVexFunctionMissing,
    Norvevex2181_ToCharFormatVarargsDoesNotMatchVariableType,
    NotApplicableClause,
    NotCaseSpecificOptionIgnored,
    NotConvertedIfStatement,
    NotDefinedNode,
    NotDefinedScopeClosure,
    NotImplementedSession,
    NotLogged_EXTRACTVALUE_XMLTYPE_SOURCE_ASSUMED,
    NotLogged_XMLAGG,
    NotLogged_XMLTYPE_FUNCTION,
    NotLogged_XMLTYPE_WITH_ELEMENT_NAME,
    NotMigratedOutputClause,
    NotNeccesaryKeyword,
    NotReimplementable,
    /// <summary>
    /// NotSet is a regular member numbered by its position in this block, not 0. An IssueName that
    /// has never been assigned equals _first_conversion_issue, so a test for NotSet does not detect
    /// an unassigned value.
    /// </summary>
    NotSet,
    NotStandarFunctionReplaced,
    NotSupported,
    NotSupportedCorrelatedScalarOffsetExpression,
    NotSupportedCorrelatedScalarSubquery,
    NotSupportedCreateTableOptionWarning,
    NotSupportedFunction,
    NotSupportedFunctionOrNaming,
    NotSupportedFunctionOrSyntax,
    NotSupportedInSnowflake,
    NotSupportedMissingRefreshTask,
    NotSupportedNestedProcFuncOracle,
    NotSupportedNode,
    NotSupportedSpecification,
    NotSupportedStatement,
    NotSupportedStatementSideTitles,
    NotSupportedSyntax,
    NotSupportedTableIndex,
    NotSupportedYet,
    NotSupported_ColumnOptionKeyword,
    NotSupported_InlineConstraint,
    NotTransformedColumnOption,
    NotTransformedOperations,
    NotTransformedStatement,
    NotYetSupportedTask,
    NullComment,
    NullFunctionEWI,
    NumberedProcedureVersionNotNameable,
    NumericColumnMappedToText,
    NumericDefaultForCharacterColumn,
    NumericIntegerToDateOffset,
    NumericPrecisionScaleOutOfRange,
    NumericalPrecisionChanged,
    NvarcharDataTypeEquivalence,
    NvpNonLiteralArguments,
    OPEN_IF_STRING_DROPPED_MARKERS,
    OPLUnsupportedCollectionMethod,
    OPLUnsupportedCollectionType,
    OR0253_OSON_FORMAT_NOT_SUPPORTED,
    OR0258_VIEW_REWRITE_ERROR_TYPES,
    OR0263_CONSTRAINT_STATE_COMMENTED_OUT,
    ORACLE_LOADER_EXTERNAL_TABLE,
    ORACLE_NOT_SUPPORTED_CUSTOM_FUNCTION,
    ORDERBYUSEDINTABLEDEFINITION,
    OUTER_JOIN_ORDER_PROBLEM,
    ObjectAlias,
    ObjectCommentedOutNotSupportedPgSFlsk,
    ObjectElementAccessNotSupported,
    ObjectNameCasingDiscovery,
    ObjectNameChange,
    ObjectNotSupported,
    ObjectOrTableHasDifferences,
    ObjectOraFunctionReplaced,
    ObjectReferenceNotResolvedForHybridInlineSqlTable,
    ObjectTypeNotSupported,
    ObjectTypeUnsupported,
    ObsoleteAdminFunction,
    ObsoleteDatetimePlusString,
    OccurrenceOverlapMayDiffer,
    OctalCharacterCanNotBeConverted,
    OdbcEscapeSpecifierUnsupported,
    OdbcFunctionUDF,
    OmittedFilePath,
    OnlyCurrentWarehouousAndConditionsAreSupported,
    OpenCursorUsingClause,
    OpenRowsetBulkSingleLob,
    OpenStringTableFactor,
    OpenSymmetricKeyOnSnowflake,
    OperationWithIntervalEWI,
    OperationWithRuntimeValue,
    OperatorSignNotSupported,
    OptionNotSupportedInSnowflakeWArgument,
    OptionOffNeedsTreatment,
    Ora213,
    Ora503,
    OraAlterSessionParameterCommentedOut,
    OraBitFieldChanged,
    OraBuiltInPackageNestedTableUsedAsParameterType,
    OraCalculatedArrayCollectAggCalculatedOrAggregated,
    OraCalculatedArrayCollectAggNulls,
    OraCastInvalidInputValue,
    OraCastNoSupport,
    OraCollectExistsMethod,
    OraColumnDefinitionDefaultSysDate,
    OraConditionalCompilation,
    OraCursorAttrNotHandLedEXPSNW001,
    OraDenseCollectionAsObject,
    OraDynamicSleepDuration,
    OraErrorTableDeleteWithWhere,
    OraExceptionInitPragma,
    OraGotoStatementNotSupportedPlusCalleesAnalysisUsage,
    OraImplicitCursorBuiltInNotImplementedSNW002,
    OraIndistinctTypesReferenceColumns,
    OraIssueDynamicSqlIsCommentedOut,
    OraJsonValueReturningClauseNotSupported,
    OraLoopUsingUnknownBoundType,
    OraNestedProcedureFunctionNotSupported,
    OraOsonCheckOutOfLineConstraint,
    OraPackageNoEquivalent,
    OraPartitionCursorLoopRecovered,
    OraPlSqlUntranslatedStructure,
    OraPlTypeDefinitionNotReplaced,
    OraRecordFieldAccessInSqlDml,
    OraRecordTypeDefinition,
    OraRefCursorDeclarationEmitted,
    OraRefCursorDeclarationNotResolved,
    OraReferentialConstraintReferencesView,
    OraRowIdConversionNotGeneratedSNW003,
    OraSqlErrmArbitraryErrorCode,
    OraSqlErrmException,
    OraSqlNlssortParamNotConverted,
    OraSqlNotSupported,
    OraSystemViewMappingRestrictions,
    OraToDateReturnValueV2,
    OraType,
    OraTypeNotSupported4X,
    OraUnsupportedConversionExceptionCode,
    OraUnsupportedConversionFormat,
    OraVirtualColumnDefinitionTypeAbsent,
    Ora_DeleteCurrentOf_NotMigrated,
    Ora_PreProcess_DbmsErrlog_TableNotFound,
    OracleAlterTypeAttributeNoBaseline,
    OracleBfileReplaced,
    OracleConstraintStateClausesEwi,
    OracleConstraintStateUnimplementedFeature,
    OracleEnableValidateDisableValidateConsSemantics,
    OracleErrorProcedureRemoved,
    OracleForLoopConversion,
    OracleMultisetOperationEwi,
    OracleOperatorNotSupported,
    OraclePhysicalPropertyUnimplementedFeature,
    OracleRowidTypeConvertedAsVarcharWithMaxLength,
    OracleTriggerStateUnimplementedFeature,
    OracleUdtBaselineAndBodyUnavailable,
    OracleUdtBaselineUnavailable,
    OracleUdtInlineNestedExpansionDepthLimit,
    OracleUdtInlineNestedExpansionRefCycle,
    OracleUdtObjectTypeConverted,
    OracleUdtSubtypeConverted,
    OrchestratorModuleNotImplementedYet,
    OutOfRangeTypeSize,
    OutOrInOutCallParameters,
    OutParameter,
    OuterApplyStringSplitNonAscii,
    OuterOnlyClauseRemoved,
    OutputClauseNotSupported,
    OutputFormatMissingDigit,
    OutputParameterDefaultValueRemoved,
    OverflowRiskNarrowVarcharParameter,
    OverloadingAlreadyDefined,
    P0_INFPC_CONVERSION_MAPPING_TRANSLATION_FAILED,
    P0_POST_INGESTION_TARGET_LANDING_UNRESOLVED,
    PLS_00204,
    PLS_00597,
    PROCEDURE_CALL_NOT_SUPPORTED,
    PROC_NLS,
    PROPERTY_FUNCTION_NOT_SUPPORTED,
    PackageRoutineWithNestedRoutinesReference,
    PackageStateInvalidationAssumed,
    ParameterBindingNotSupported,
    ParameterFileNotFound,
    ParameterGetQueryBandValueNotDefault,
    ParameterIsNotSupported,
    ParameterSetConflict,
    ParameterSetFieldNotFound,
    ParameterSetNotFound,
    Parsing,
    ParsingError,
    PartialDdlFunctionality,
    PartialFunctionConversion,
    PartialFunctionFormatSupport,
    PartialSupport,
    PartiallySupported,
    PartiallyUnsupportedFunction,
    PartiallyUnsupportedOption,
    PartitionByClause,
    PartitionColumnsToAdd,
    PartitionNullSkipped,
    PartitionPseudoColumnNotSupported,
    PartitionsRemoved,
    PatternNotResolved,
    PendingFunctionalEquivalence,
    PercentageOutOfRange,
    PeriodCasting,
    PeriodDataTypeDetected,
    PeriodLastGranuleApproximation,
    PeriodMaxBoundLiteralNotResolved,
    PeriodUntilClosedRequiresIntervalShift,
    PeriodUserDefinedFunctionRequiresReview,
    PgAgeFunctionDifferentBehavior,
    PgBitwiseOperatorOperands,
    PgBitwiseTypeNotSupported,
    PgClockTimestampDifferentBehavior,
    PgConstantOption,
    PgDatePartNotFixed,
    PgFunctionNotSupported,
    PgRpLa1006,
    PgRpLc1018,
    PgUniqueConstraintIndexParametersNotSupported,
    PgUnsupportedDatatypePendingFunctionalReview,
    PinnedModeGlobalMicrosoftVersionSpoofed,
    PinnedModeGlobalNumericRoundAbortSpoofed,
    PipelineContainerNotConverted,
    PipelineNotConvertedIntoDbt,
    PlSql64055,
    PlSql64056,
    PlSqlNotNullFunctionalEquivalence,
    PlSqlRecordToStructLowering,
    PlTypeAttributeUnsupported,
    PlsGeneralDataError,
    PolybaseToSnowflakeCompatibilityUnknown,
    PortingWarning,
    PositionalArgsInFunction,
    PossibleIssuesWithFullJoinInSnowflake,
    PossibleIssuesWithOuterJoinInSnowflake,
    PossibleRowMembershipTest,
    PostfixNullPredicateNotSupported,
    PotentialStorageSizeChange,
    PrecisionBelowScale,
    PreparedStatement,
    PreparedStatementUsingClauseCommented,
    PreparedStatementUsingClauseSimplified,
    PreserveRedshiftTimestampFormrat3597,
    PrimaryIndicesNotSupported,
    PrintStatementApplied,
    PriorCycleDateLoopNotTransformed,
    ProanaSourceCleanReplacedCodeUnreachableCode,
    ProcedureBodyCouldNotBeTranspiled,
    ProcedureConvertedFromVoidFunction,
    ProcedureOptionNotSupported,
    ProcedureSection,
    ProcedureVersionFlattened,
    Q270D_SnowflakeLacksDirectEquivalentError,
    QualifiedJoinUnsupported,
    QualifiedUntranslated,
    QuantifierAllNotSupported,
    QuantifierPeriodConversion,
    QueryLevelCollationConvertedToColumnLevel,
    QueryTagTransactionalSet,
    QueryXmlFieldUnsupported,
    QuestionableTypeAssumed,
    QueueTable,
    QuotenameOneArgument,
    RELATIONAL_LANDING_DIRECT_LOAD,
    REMOVECOLLATION,
    REPLACECHROldCharSetRequiresPerCharLoop,
    REPLACE_INTO_CLUSTEREDBY,
    REPLACE_INTO_OVERWRITE_WHERE,
    REPLACE_INTO_PARTITIONEDBY,
    REQUIRES_POST_CHANGES,
    RESOURCE_NOT_ADDED_TO_MAP,
    ROLLBACK_RETURN_PROCESSED,
    ROW_COUNT,
    RS0002,
    RSMaterializedViewCascadeRefreshPlaceholder,
    RSMaterializedViewRefreshUnsupportedOption,
    RSMaterializedViewRestrictRefreshPlaceholder,
    RSMergeRemoveDuplicatesEwi,
    RSNonatomicReplacer,
    RSProcedureNameQualifierSanitizedEwi,
    RSProcedureNameRewriteCollisionEwi,
    RSProcedureNameSanitizedEwi,
    RSRedshiftFunctionLeadSupport,
    RSRollbackOfDdlStatements,
    RSToSnowUnsupportedCreateTableDistKey,
    RSToSnowUnsupportedForeignKeyConstraint,
    RSTypeConversion,
    RS_RST_8003_UNTRANSLATED_COPY_INTO,
    RS_RST_8008_VARCHAR_WIDTH_CUT_OUTSIDE_ASCII,
    RaiseApplicationErrorCodeOutOfSnowFlakeRange,
    RaiseErrorTODO,
    RaiseStatement,
    RaiseStatementNotSupportedInSnow,
    ReadOnlyCursor,
    RecordCollectionsDependency,
    RecordModeCommandEWI,
    RecordModeKeyConflict,
    RecordUnpack,
    RecoverablePartitionClauseRewritten,
    RedirectDispositionNotSupported,
    RedundantWarning,
    RegExtractUnsupportedArgument,
    RegReplaceCountNotSupported,
    RegexPCREFlagsUnsupported,
    RegexpExtractDynamicPattern,
    RegexpExtractIncompatiblePattern,
    RelQualifiedNameWithDbName,
    RemoveForCursorLoop,
    RemovedBase,
    RemovedCheckClause,
    RemovedObjectWontBeCreated,
    ReplacedIdentifiers,
    Replacer_SelectTopOrSetRowCount,
    RequiredStoredProcedureBodyReplacementIgnoredForTableFunction,
    ReservedColumnNameInDefinition,
    ReservedColumnNameQueryBehaviorChanges,
    ReservedKeywordAsSqlObjectName,
    ResetNotSupported,
    ResetWhenUnsupported,
    ResponseDiffers,
    RestartNotSupported,
    ResultAccessVariable,
    ResultBindingNotSupported,
    RetainedOption,
    ReturnResult,
    ReturnResultsetsApproximation,
    ReturnStatementMissing,
    ReturningArgument,
    ReturningClause,
    ReturningClauseInForall,
    RoundHalfAwayFromZeroMissingCastArg,
    RoundModeArgumentNotSupported,
    RoundRaisingArgumentNull,
    RoutedColumnIssueReadDownstreamFailed,
    RouterCommentOnlyGroupPlaceholder,
    RoutineClusterNotFound,
    RoutineExecutedAsOwnerNotSupported,
    RoutineReplatformed,
    RowAccessOptionMsgOnlyOneAllowed,
    RowTypeOfBuiltInType,
    RowVersionIsNotSupported,
    RowcountLimitNotTranslated,
    RowidSupportNotReady,
    RrElementNotSupported,
    RsCtasClusterKeysNotSupported,
    RsDeploymentIdPlaceholderUnit,
    RsMergeNotSupportedEwi,
    RsSetClauseRoutine,
    RsTableSortkeyAuto,
    RsUpperLowercasesNonAscii,
    RunWithIgnore,
    RuntimeCodeIsRiskyAndResultsNotGuaranteed,
    RuntimeMessageNotAvailableInNonHandlerContext,
    RuntimeObjectCreatedViaSysExecSql,
    SAME_FUNCTION_AS_DESTINATION,
    SC0417,
    SCC_23784_PERIOD_FUNCTION,
    SCC_24435_INTERVAL_DATATYPE_NOT_SUPPORTED,
    SCConvertOpenForCursor,
    SCForSimulatedFromCursorTransformation,
    SCInitialReplaceFetchInsideWhileStatement,
    SC_DYNAMIC_SQL_NOT_PARSED,
    SC_INVALID_QUERYSTRING,
    SC_SYSTEM_TABLES_SPECIAL_CHARACTERS,
    SCpLOCALS_DECLARATION,
    SCpLOCKED_MODE,
    SCpORDER_IMPLICIT,
    SCpSELECT_PARTITIONS,
    SCpUNSUPPORTED_ARGUMENT,
    SEWFunctionNotSupported,
    SF1372_DBMS_SCHEDULER_STOP_JOB_ABORT,
    SF1384_DBMS_SCHEDULER_ENABLE_TASK_RESUME_CONTEXT,
    SFCTFunctionFormatMappingsIssue,
    SHELLVARIABLE_530,
    SINTAX_ERROR_XMLSMDT_148,
    SNOW_SYBASE10501,
    SNOW_SYBASE10503,
    SNOW_SYBASE10504,
    SNOW_SYBASE10505,
    SPEXECUTESQLWITHOUTPUT_NOTALLPARAMETERSRECOGNIZED_452,
    SQLERROR_TEXT_UNDER_CAPTURED,
    SQLEWI0391,
    SSCCursorForLoopSubstituted,
    SSCCursorRowCountSelectCountsAllRows,
    SSCGlobalCursorStatementRemoved,
    SSCOpenNestedCursorAssumedLocal,
    SSC_EWI_0073,
    SSC_EWI_SSIS0001,
    SSC_EWI_SSIS_MergeNoSortedInput,
    SSC_EWI_TSQL0001NotTransformedStatement,
    SSC_NORVEVEX_0041,
    SSC_NORVEVEX_TS0029,
    SSC_ParsingUnrepresentableNode53,
    SSC_ParsingUnrepresentableNode54,
    SSC_ParsingWarning29,
    SSC_ParsingWarning69,
    SSISDataConversionUnsupported,
    SSISDataConversionUntranslated,
    SSISMail_Bcc,
    SSISMail_Cc,
    SSISMail_FileAttachments,
    SSISMail_FileConnection,
    SSISMail_From,
    SSISMail_HTMLFormat,
    SSISMail_Priority,
    SSISMail_SmtpConnection,
    SSISPackageComponentDidNotTranslate,
    SSISSequenceContainer_UnSupportedSequenceConstraint,
    SSISTransformationAttributeNotSupported,
    SSIS_BulkInsertTask,
    SSIS_BulkInsert_BatchSize,
    SSIS_BulkInsert_CheckConstraints,
    SSIS_BulkInsert_DataFileType,
    SSIS_BulkInsert_FieldTerminator,
    SSIS_BulkInsert_FireTriggers,
    SSIS_BulkInsert_FormatFile,
    SSIS_BulkInsert_KeepIdentity,
    SSIS_BulkInsert_LastRow,
    SSIS_BulkInsert_MaximumErrors,
    SSIS_BulkInsert_RowTerminator,
    SSIS_BulkInsert_SortedData,
    SSIS_BulkInsert_TableLock,
    SSIS_TaskNotConvertedYet,
    SSP_NOT_CONVERTED_UNSUPPORTED,
    SSQuirkEwiInLoopBy,
    STRING_WITH_DEFAULT_VALUE_IN_FUNCTION,
    SUserNameFunctionReplaced,
    SYBASE_IDENTITY_COLUMN_REQUIRES_MANUAL_MIGRATION,
    SYBASE_IDENTITY_FUNCTION_REQUIRES_MANUAL_MIGRATION,
    SYBASE_IDENTITY_TABLE_REQUIRES_MANUAL_MIGRATION,
    SameDatabaseThreePartReference,
    SameDatatypeSplit,
    SampleAggregateZeroGuardNotEmitted,
    SampleSizeWithoutPercent,
    SchemaAssumedFromConnectionContext,
    SchemaMapping,
    SchemaWith,
    SchemaWithCiCollationIgnored,
    ScopedVariableAssignmentWithComplexDataType,
    ScriptNotSupported,
    ScriptStatNotSupported,
    ScriptStatementNotSupported,
    ScriptTemplateUnsupported,
    ScriptUdfInvocation,
    ScriptUnsupported,
    SelectAsteriskWithMultipleUnnestTabes,
    SelectClauseColumnWithTable,
    SelectConsume,
    SelectCustomTypeColumnNoExpansion,
    SelectIntoIdentityFmd,
    SelectIntoIntegerKeyFormatDifference,
    SelectIntoNonBindableTarget,
    SelectIntoStageReadSemantics,
    SelectMultipleResultsets,
    SelectSymbolNotFound,
    SemanticDistinctGroupConcat,
    SemanticError,
    SemanticExceptionHandlerActionLowered,
    SemanticSeverityErrorToWarningConversion,
    SemanticWarningInlineConversion,
    SemanticsChangeDataTypeDetainedBecauseOfTextOperations,
    SendDbMailBodyFormatHtmlNotSupported,
    SendDbMailParameterNotImplemented,
    SequenceCreateUnsupportedOptions,
    SequenceFunctionsStoringPattern,
    SequenceGeneratorCvOnly,
    SequenceGeneratorCycle,
    SequenceGeneratorShared,
    ServiceBrokerNotCovered,
    SessionTableDependencyCreationSedDdlModified,
    SessionTableScopeQualification,
    SessionTableWithDifferentScope,
    SetAnsiNullsOffNoSafeEqualityEquivalent,
    SetAnsiNullsOffNotConvertedInsideProcedure,
    SetCountVariableNotSupported,
    SetDeadLockPriorityRemoval,
    SetErrorOutCommandEWIMessageChange,
    SetIsolationLevelRemoval,
    SetLanguageChanged,
    SetMaxMinVariableNotSupported,
    SetOptionNotSupported_448,
    SetQuantifierAll,
    SetRowcount1Ignored,
    SetStatisticsRemoval,
    SetTemporaryOption,
    SetTimeZone,
    SetTimeZoneUnset,
    Sf1324InlineConnectedSpCallLifted,
    Sf1326ConstantSpCallLifted,
    SfUnsupportedComplexFT,
    SharedProjectConnectionManager,
    Signal,
    SignalItemConditionInformationItemIsNotSupported,
    SignalItemNotSupported,
    SignatureDifferences,
    SingleDeleteConvertedToTruncate,
    Snow1081,
    Snow1091,
    SnowConvertAddedTODO,
    SnowConvertEtlNotNullInputFieldIgnored,
    SnowConvertEtlTargetTableNameReference,
    SnowCurrentUserFunctionParenthesesEwi,
    SnowEmptyStringNotSupportedInTemporalType,
    SnowFileStreamNotSupported,
    SnowSupportedFunctionWithPartialSupportEwi,
    SnowSupportedFunctionWithSemanticDifferenceEwi,
    SnowTimeDoesNotSupportTimeZone,
    Snow_ETL_UNH_005,
    Snow_ETL_UNH_671,
    SnowflakeDoesNotInvokeEmailBuiltIn,
    SnowflakeDoesntSupportIntervalDatatypeForStreamsDTs,
    SnowflakeIntegerTypeCannotHoldDayFractionsSupported,
    SnowflakeTableValuedParameter,
    SortKeysMissing,
    SourceMergeUsingTableValuedParameter,
    SourceNotAvailable,
    SpDropserverNotSupported,
    SpExecuteSqlFunctionalityRemoved,
    SpSendDbMailNotSupported,
    SpStartJobReplaced,
    SpStopJobReplaced,
    SpUpdateJobReplaced,
    SpaceTrimAsSpace,
    SparkInsertByName,
    SparkTableNameOnlyCreation,
    SpecialClauseNotSupported,
    SpecialRegisterMayNotMap,
    SpecificFunction,
    SpecifyingSparseColumnNotSupported,
    SphericalDistanceWithCast,
    SpreadsheetFileType,
    SqlAgentNotMigrated,
    SqlCodeUnitNotTransformed,
    SqlElementNotSupported,
    SqlNonQueryStatExecute,
    SqlNotSupported,
    SqlParserMissingInformation,
    SqlPlusStatementSpoil,
    SqlProcedureParameterDefaultValue,
    SqlServerConversionTool_Error116,
    SqlTransformFail,
    SqlXmlFunctionsNotSupported,
    SqlxSPReplacedByBuiltInSP,
    SqlxStructureNotSupported,
    Ss2dsFieldReferenceCommentAdded,
    SsVariableDefaultNotNull,
    SsisControlFlowPackageNotConvertibleValidationError,
    SsisDataFlowComponentNotSupported,
    SsisDisableExpressionNotTranslated,
    SsisDisabledExecutable,
    SsisDynamicSqlExpressionParsingFail,
    SsisEventHandlerPropagationUnsupportedHandled,
    SsisEventHandlerRaisedExternally,
    SsisFileSystemConnectionManagerUnresolved,
    SsisFileSystemCopyTargetFileNameApproximation,
    SsisFileSystemCreateDirectoryMarkerApproximation,
    SsisFileSystemDestinationExistsGuardApproximation,
    SsisFileSystemDirectorySemanticsApproximation,
    SsisFileSystemExternalConnectionManagerPath,
    SsisFileSystemOperationNotSupported,
    SsisFileSystemOverwriteNotSupported,
    SsisFileSystemVariablePathRequiresStageMapping,
    SsisFuzzyLookupApproximated,
    SsisFuzzyLookupExactJoinColumns,
    SsisFuzzyLookupMultipleFuzzyJoinColumns,
    SsisFuzzyLookupWithoutLookupColumns,
    SsisMappingFatalError,
    SsisMergeJoinArtificialSenderIdRenamed,
    SsisNoExecutableTasksFound,
    SsisOnErrorHandlerForcedExecutionResultNotApplied,
    SsisPackageConnectionNotReferencedInPackages,
    SsisPivotPassThroughUnmatchedPivotKeysMixedTemplate,
    SsisPrecedenceExpressionDropped,
    SsisPrecedenceIsCompletionOnly,
    SsisPrecedenceOrDropped,
    SsisPropertyExpressionNotAppliedToOrchestration,
    SsisSourceCouldNotModifyExtractionQuery,
    SsisSystemVariableDependencyOrNotHandled,
    SsisSystemVariableNotMapped,
    SsisUnsupportedSystemVariable,
    StDistanceUseSpheroidNotSupported,
    StGeogfromGeojsonWith2ArgumentsNotSupported,
    StLengthUseSpheroidNotSupported,
    StMakelineWithOneArgumentNotSupported,
    StSphericalDistanceArgumentCastRemoved,
    StageTargetNamed,
    StageTargetUnresolved,
    StaleDynamicSqlCommentedOut,
    StatWithExceptionVariables,
    StatementCommentedIssue,
    StatementCommentedOut,
    StatementHasMissingDependencies,
    StatementSemanticsNotPreserved,
    StatusCode_00020,
    StddevSingleRecordSampleSetApproximation,
    StorageIntegrationNeeded,
    StoredAsFdkStatement,
    StoredProcedureAssignmentOutputParameterReadFromDatabase,
    StoredProcedureNotSupported,
    StringAccumulatorNotTransformed,
    StringAccumulatorReadsInformationSchema,
    StringAccumulatorTallyRowCount,
    StringAccumulatorWithoutTally,
    StringFormat,
    StructNotFullNameLiteral,
    StyleConvertApproxNumericToText,
    StyleConvertDecimalToText,
    StyleConvertMoneyOrBinary,
    SubqueryExpectsSingleColumn,
    SubqueryInjoinNotSupported,
    SubstrReceiverContainsCharAndLob,
    SupportedOutArgumentParameters,
    SwitchTableCopySourceNotFound,
    SymantecTechConstructNotSupported,
    SymmetricKeyDdlStatementNotSupported,
    SyntaxError,
    SysSchemaViewHasChangedInSnowflakeFollowUp,
    SystemCatalog0033,
    SystemCatalog1022,
    SystemColumnsRemap,
    SystemObjectNotMapped,
    SystemObjectStorageSizeColumnsHaveImportDifferences,
    SystemProcedureNotSupported,
    SystemTablesTypeUnmappedValue,
    SystemTypeCatalogDataTypeValuesDifferFromSqlServer,
    SystemTypeCatalogJoinChangesRowCardinality,
    SystemViewReplacement,
    T0028,
    T0048,
    T12DictProtoUnsupportedDotName,
    T12EnterpriseHierarchyNotSupported,
    T12EnterprisePermissionsNotSupported,
    T12ExtractTimezoneOnTimestampDiffUdf,
    T12ReleaseRows,
    T12ScriptBashOutsideUnitsProcessingError,
    T12TdStatsVRowCount,
    T12ToSfEwi_StringFunction,
    T12ToSn_BteqDotCommandUncategorized,
    T12ToSn_OsRmExportCleanupHygiene,
    T12UnitLevelParsingError,
    T12_19_CASE_NFunction,
    T12_21_BytesFunctionBehavior,
    T12_PERIOD_TYPE,
    T533,
    TD0636CopyIntoUnspecifiedMode,
    TDBeginRequestAndEndRequestCheck,
    TEMPORARY_TABLE_IS_GLOBAL,
    TEMP_COMMENTED_CODE_FROM_ORACLE_DBMS_LOB,
    TODOEwiMessageComment,
    TSQL0001_CONVERT_STYLE_NOT_SUPPORTED,
    TSQL1161_FUNCTION_TRANSLATION_MIGHT_NOT_BE_FUNCTIONALLY_EQUIVALENT,
    TSQLCHANGETABLE_UNSUPPORTED,
    TSQLDynamicSQLWillNotBeExecuted,
    TSRF001TsqlScalarUdf,
    TSqlConstantTableVariableColumnRead,
    TSqlCurrentDatabaseCalled,
    TSqlFunctionNotHaveEquivalentInSnowflake,
    TSqlGotoStatementIsNotSupported,
    TSqlIfConversionTextStoredIntoInteger,
    TSqlIncompatibleScalarSubquery,
    TSqlOpenQueryNotSupported,
    TSqlReferenceExpressionNotMigratable,
    TSqlRevertNotApplicable,
    TSqlRollbackNotApplicable,
    TSqlRowCountInWhileConditionAfterSelectInto,
    TSqlSaveTransactionSnowflakeNotSupported,
    TSqlScalarUdfLookupPatternEliminated,
    TSqlSemanticPartialSupport,
    TSqlSetAnsiWarningsOff,
    TSqlSetQuotedIdentifier,
    TSqlSetQuotedIdentifierOff,
    TSqlSqlAgentJobsUsage,
    TSqlSubqueryNotCompliantWithPlacement,
    TSqlSysAlertsUsage,
    TSqlSysAllParametersViewUsage,
    TSqlSysColumnUsage,
    TSqlSysCommentsUsage,
    TSqlSysDataSpacesUsage,
    TSqlSysDatabaseFilesUsage,
    TSqlSysDatabaseMirroringEndpointsUsage,
    TSqlSysDatabasePrincipalsUsage,
    TSqlSysDatabasesUsage,
    TSqlSysDestinationDataSpacesUsage,
    TSqlSysDmExecProcedureStatsUsage,
    TSqlSysDmExecQueryMemoryGrantsUsage,
    TSqlSysDmOsSysInfoUsage,
    TSqlSysDmServerServicesUsage,
    TSqlSysDmTranActiveTransactionsUsage,
    TSqlSysDmTranDatabaseTransactionsUsage,
    TSqlSysDmTranSessionTransactionsUsage,
    TSqlSysExtendedPropertiesUsage,
    TSqlSysFilegroupsUsage,
    TSqlSysIndexColumnUsage,
    TSqlSysIndexUsage,
    TSqlSysJobActivityUsage,
    TSqlSysJobHistoryUsage,
    TSqlSysLockInfoUsage,
    TSqlSysMailAccountUsage,
    TSqlSysMailProfileUsage,
    TSqlSysMasterFilesUsage,
    TSqlSysOperatorsUsage,
    TSqlSysPartitionRangeValuesUsage,
    TSqlSysPartitionsUsage,
    TSqlSysProcessesUsage,
    TSqlSysQueryViewUsage,
    TSqlSysSecurityPoliciesUsage,
    TSqlSysServersUsage,
    TSqlSysSessionsUsage,
    TSqlSysSqlLoginsUsage,
    TSqlSysSsisPackagesUsage,
    TSqlSysTableUsage,
    TSqlSysTracesUsage,
    TSqlSysTypesUsage,
    TSqlSysobjectsUsage,
    TSqlTranslationComment,
    TSqlTruncatedIfSubqueryMayReturnMoreThanOneRow,
    TSqlUpdateStatistics,
    TSqlValidReferenceChanged,
    TSqlWaitForTime,
    TSqlWaitForUnitValue,
    TSqlWaitForUnsupportedExpression,
    TV_DbDefinition_NotSupported,
    TableDefinitionReplatformed,
    TableFeatureAttributeAsFixedValue,
    TableFunction,
    TableFunctionOver,
    TableFunctionRemoved,
    TableSuffixPseudoColumnNotSupported,
    TableTypeUniqueConstraintLowered,
    TableTypeVariableNotLowerableToTable,
    TableValuedFunctionBodyNotEmitted,
    TableValuedFunctionFromStoredProcedure,
    TableValuedFunctionNotSupported,
    TableValuedFunctionUnknown,
    TableValuedParameterReference,
    TargetMissingRequiredDataColumn,
    TaskConversionError,
    TaskPropertyNotSupported,
    TaskTypeNotSupported,
    TaskWorkflowParameterImport,
    TaskWorkflowSchedulerNotSupported,
    TaskWorkflowTimezoneImplicitDefault,
    TdApproximateColumnsCatalogMapping,
    TdApproximateDbcMapping,
    TdCharStringCastToCharactersTransformation,
    TdDiagnosticTemplateTransformation,
    TdFormatDataTypeAttribute,
    TdJsonPublish,
    TdNamedParameter,
    TdProcedureTargetNotResolved,
    TdTemporalAbort,
    TdUnpivotWithNullsNotSupported,
    TdUnreconciledQuotedDerivedTableColumnAlias,
    TechSpecificSysFunctionUndocumented,
    TempTableAsPermTable,
    TempdbSpaceUsageViewMapped,
    TemporalSessionMode,
    TemporalTableAttributeAsFixedValue,
    TeradataCastNumericPictureTransformed,
    TeradataFormatCastNotSupported,
    TeradataOnlyCastOnly,
    TeradataSemanticFunctionDoubleUse,
    TerminalStatement,
    TextToNumericEmptyTextZero,
    TextUsesDefaultCollation,
    TheFollowingExternalTableOptionIsNotSupportedWithSoToOaOptions,
    TimeDimensionColumnAsAsClauseNotSupported,
    TimeDimensionReplacedWithInstant,
    TimeWithTimeZoneNotSupported,
    TimeZoneIntervalLiteralRounded,
    TimezoneFunctionReplacement,
    TimezoneNeedsTransformation,
    TimezoneOffsetOnlyFormatDoesNotTransform,
    ToDateConvertedToTryToDate,
    ToDateFormatContainsUnsupportedElements,
    ToDateFormatNotSupported,
    ToDateWithNonStringLiteralFormat,
    ToDateWithoutFormat,
    ToSnowUnsupportedStatement,
    TobeManuallyMigrated,
    TokenNotSupported,
    TopOrderRewriteStaleLoss,
    TradingDayLoopNotTransformed,
    Tran_SortGenerated,
    TransactAnsiPaddingOffToSnowAnsiPaddingOff,
    TransactAnsiPaddingOnToSnowAnsiPaddingOn,
    TransactAnsiWarningsToSnowAnsiWarnings,
    TransactArithabortToSnowDateFormat,
    TransactFmtOnlyToImplicitTransaction,
    TransactQuotedIdentifierToImplicitTransaction,
    TransactRegistrationProcedureIsRemoved,
    TransactRelocationInsertIdentityOptionNotSupported,
    TransactRowcountOnToSnowowrapping,
    TransactSqlOptionLabel,
    TransactSqlTrim3WithCollation,
    TransactionIsolationLevelAuto,
    TransactionMarkNotSupported,
    TransactionRollbackConvertedToBlockGrainRollback,
    TransactionWithNestedTransactionsEmulationRequired,
    TransformInfPcConditionBoundaryParse,
    TransformInfPcUpdateStrategyControlColumnDispatch,
    TransformObjectIdToSchemaImpact,
    TransformReplicated,
    TransformationFailed,
    TransformationFailure,
    TransformationGeneralError,
    TransformationNotAvailable,
    TransformedBlockWithIssues,
    TranslationErrorDsx,
    TriggerCommentedOut,
    TriggersWereCommentedOut,
    TruncDateNeedsMoreInformation,
    TruncStringApproximated,
    TruncUnsupportedArgument,
    TruncateTableMaterializedView,
    TryRebindingPreserved,
    Tsql0702_ObjectPropertyNotSupported,
    Tsql0703_ObjectPropertyNotConverted,
    Tsql0708_FunctionNotConverted,
    Tsql0709_OptionalArgumentNotSupported,
    Tsql0712_ValueNotResolvedFromColumnCatalog,
    TsqlFunctionReadDuringAssign,
    TsqlFunctionVariableInlining,
    TypeMultiplePossibilities,
    TypeNotAvailableInCSharp,
    TypeNotSupportedWithParam,
    TypeOrFunctionNotSupported,
    TzOffsetWithSecondsBase,
    UCMAnalysisISNotImplemented,
    UDFDefaultValueColumn,
    UNCARRIED_BRANCH_VARIABLE,
    UNICODE_UESCAPE_UNSUPPORTED_CHAR,
    UNRECOGNIZED_SYMBOL_CHAR,
    UNSPECIFIEDRADIXWASENABLED,
    /// <summary>
    /// UNSUPPORTEDTRANSFORMATION is the target of the alias UnsupportedTransformation.
    /// UnsupportedTransform, further down, is a separate member whose name ends differently, and it
    /// has its own number.
    /// </summary>
    UNSUPPORTEDTRANSFORMATION,
    UNSUPPORTED_ASSOCIATIVE_ARRAY_ELEMENT_ACCESS,
    UNSUPPORTED_COLLECTIONS,
    UNSUPPORTED_COLLECTION_ELEMENT_MEMBER_ACCESS,
    UNSUPPORTED_TABLE_FUNCTION,
    USED_STATISTICS_USER_METADATA,
    UnSupportedUnnestOperatorInCollectionTableOperator,
    UnableToGenerateOrchestration,
    UnableToTranslateDynamicSQLex,
    UnaffectedTriggerChange,
    UncapturedDynamicSqlRecordset,
    UncertainConcatenationTransformation,
    UncollatedWhitespaceComparison,
    UnconnectedNotNullColumnWithoutDefault,
    UnconvertibleTsqlTableOrViewUsage,
    UndeclaredTypeAnchor,
    UndefinedImportedSymbolOrSubprogram,
    /// <summary>
    /// UndefinedIssue is an ordinary, defined member: Enum.IsDefined reports true for it, and its
    /// number is far from 0. It has no tie to numbers that no member carries, which are the values
    /// Enum.IsDefined reports as undefined.
    /// </summary>
    UndefinedIssue,
    UndocumentedAntiselect,
    UnexpectedElement,
    UnhandledCollationValue,
    UnhandledIdentifierExpression,
    UnhandledSyntax,
    UnicodeCharacterNameCouldNotbeProcessed,
    UnicodeCharacterNameHasBmpEscape,
    UnimplementedBodyLabel,
    UnimplementedGoToStatement,
    UniqueNotSupportedFunction,
    Unknow,
    UnknownCast,
    UnknownCollationSpecifier,
    UnknownDataStageTransformation,
    UnknownDateDiffFormat,
    UnknownDefaultCharacterSensitivityForLiteral,
    UnknownExpressionType,
    UnknownExternalTableFileType,
    UnknownPackageDatatype,
    UnknownSource,
    UnknownSourceRowDispositionCountersMightBeMissing,
    UnknownSqlServerExternalLocation,
    UnknownType,
    UnknownVariablePath,
    UnknownVariableTypeForCallOutArgument,
    UnloadNotSupported,
    UnloggedTableNotSupported,
    UnmappedItemJustOrder,
    UnorderedWindowFunctionUsedToRecoverLastRowFromGroupFromUpstreamBlock,
    UnparsedSyntax,
    UnpivotTypesNotUnifiedEwi,
    UnpivotTypesNotUnifiedNorvevex,
    UnprocessableTdDatetimeFormatElement,
    UnqalificatedTableAnotherDbInst,
    UnquotedFormat,
    UnrecognizedCharacterSignature,
    UnrecognizedConstruct,
    UnrecognizedDatePattern,
    UnrecognizedFunction,
    UnrecognizedSystemFunction,
    UnrecognizedTranslation,
    UnreferencedWhereClauseStruct,
    UnrepresentedRaiseApplicationErrorKeepErrors,
    UnresolvableCollectionElement,
    UnresolvableObjectAttribute,
    UnresolvedStoredProcedureConnection,
    UnresolvedVariableForCallOutArgument,
    UnresolvedVariablePlaceholder,
    UnsignedExternalTableColumn,
    UnsuportedXmlFunction,
    Unsupported,
    UnsupportedAlterSchemaTransfer,
    UnsupportedArgumentsForHash,
    UnsupportedBackup,
    UnsupportedCharacterRequiresQuotes,
    UnsupportedCloneToSnowflakeAlternative,
    UnsupportedCompoundExecuteStatement,
    UnsupportedComputedByNotNull,
    UnsupportedConsoleCommand,
    UnsupportedConstruct,
    UnsupportedCreateExternalTableAsHv,
    UnsupportedCreateXmlSchemaCollection,
    UnsupportedCurrentVersionInSnowflake,
    UnsupportedDataStageTransformation,
    UnsupportedDataType,
    UnsupportedDbtModel,
    UnsupportedDecimalPrecision,
    UnsupportedDefaultBinaryValues,
    UnsupportedDefaultCurrentOutFloat,
    UnsupportedDenyStatement,
    UnsupportedDropDatabase,
    UnsupportedDtsxTransformation,
    UnsupportedElementConverted,
    UnsupportedExclusionConstraintAlterTable,
    UnsupportedExternalTableFileType,
    UnsupportedFeature,
    UnsupportedFeatureFatal,
    UnsupportedForThisScenario,
    UnsupportedFunction,
    UnsupportedFunctionArgumentsRemoved,
    UnsupportedFunctionKeep,
    UnsupportedFunctionOccurrence,
    UnsupportedFunctionTdWorkloadManagement,
    UnsupportedJobStepSubsytem,
    UnsupportedKeywordTemporary,
    UnsupportedLanguageClauseFunction,
    UnsupportedLanguageClauseProcedure,
    UnsupportedLikeRegexWithTargetLanguage,
    UnsupportedMergeOutputClause,
    UnsupportedNode,
    UnsupportedOptionLabel,
    UnsupportedOracleSyntax,
    UnsupportedPartition,
    UnsupportedPartitionBy,
    UnsupportedPostOverScope,
    UnsupportedPreSessionVariableAssignmentDetected,
    UnsupportedProcedureConversion,
    UnsupportedProperty,
    UnsupportedPsqlCommand,
    UnsupportedQueryConstruct,
    UnsupportedRaiseInstructions,
    UnsupportedRecursiveAliasReference,
    UnsupportedRowFormat,
    UnsupportedSemanticMultiSetStatement,
    UnsupportedSeqCurRef,
    UnsupportedSequenceItem,
    UnsupportedSequenceOptions,
    UnsupportedSetCommand,
    UnsupportedSnowflakeTempSequence,
    UnsupportedStatement,
    UnsupportedStatementAlterAddingComputedColumnItem40,
    UnsupportedStatementByTSql,
    UnsupportedStatementStandAloneAlterIndex,
    UnsupportedStatementSyntax,
    UnsupportedStructTuple,
    UnsupportedSyntax,
    UnsupportedSyntaxError,
    UnsupportedSysContextArgument,
    UnsupportedSystemFunctionConvertedToCommentedOut,
    UnsupportedSystemVariableInSnowflake,
    UnsupportedSystimestampPrecision,
    UnsupportedTSqlScopeResolution,
    UnsupportedTableFactor,
    UnsupportedTransform,
    UnsupportedTranspilationCommand,
    UnsupportedTriggerEnableDisable,
    UnsupportedTypeResolveForVariable,
    UnsupportedUtlFileBuiltInPackage,
    UnsupportedUtlSmtpBuiltInPackage,
    UnsupportedUtlTcpBuiltInPackage,
    UnsupportedVirtualColumn,
    UntranslatedCopyIntoReason,
    UntranslatedDataTypeSizeArgument,
    UnusableCallUnknownType,
    UnusableCallUnsupportedType,
    UpdatableViewModifiedToTable,
    UpdateStatementPartitionPredicateMovedToWhereClause,
    UpdateStrategyTranslatedToDbt,
    UsageOfFunctionWithUnknownclassificationResult,
    UsageOfNegativeStartingPosition,
    UseConvertTimezoneInsteadOfTimeSliceWithOrigin,
    UserDefinedFunctionConvertedToStoreProcedureMessage,
    UserDefinedFunctionNotConvertedToSnowflake,
    UserDefinedInstructionNotSupported,
    UserDefinedTypeVariableReference,
    UserIdRequiresSnowflakeSideMapping,
    UsingRowSet,
    UsingSsUdWithUdfEwi,
    VALUE_LEVEL_FUNCTION_RESULT_TYPE_UNDECLARED,
    VT0040I_PRIVILEGE_IS_IGNORED,
    ValidationErrorAqMessageTypeReplaced,
    VarcharAndPotentiallyIncompatible,
    VarcharMaxMigrationWarning,
    VarcharTypesLengthsDifferentBehavior,
    VariableDynamicSQLNotManualNeeds,
    VariableReferenceExtractionFailed,
    VarianceSingleRecordSampleSetApproximation,
    VariantConversion,
    VarrayLimitIgnored,
    ViewContainsSelectAsterisk,
    ViewPartitionMetadataUnsupported,
    ViewSchedulerMetadataUnsupported,
    ViewTablesDictionaryViewPartiallyApproximated,
    VolatileTable,
    VtUnsupportedProcedureAttribute,
    WITH_CLAUSE_IS_NOT_SUPPORTED,
    WITH_PARTITIONS_IS_NOT_SUPPORTED,
    WITH_POSSIBLE_ROUNDED_VALUES,
    WITH_UNSUPPORTED_OPTION,
    WaitForNotMappable,
    WarnTransferingNotSupported,
    Warning,
    WarningIssues348,
    WhenAndWhilePredicatesNotSupportedInSSQuirkEwi,
    WideReturnInResultSetProcedure,
    WindowClause,
    /// <summary>
    /// With, like Default at the end, is not a C# keyword as written, since keywords such as with
    /// and default are lower-case and identifiers are case-sensitive. The member needs no @ prefix.
    /// </summary>
    With,
    WithCTENotImplemented,
    WithDefaultNotGenerated,
    WithDifferentialPrivacy,
    WithNoCheckRootEwi,
    WithQueryNotSupporteInSnowFlake,
    WithXmlNamespaces,
    WrongDateFormatValue,
    XMLQueryNotSupported,
    XPGSS0093_SOURCE_ERROR_CODE_MAY_HAVE_CHANGED_SINCE_THE_LAST_STATEMENT,
    XQueryLimitedSupport,
    XactAbortNotApplicableOutsideCallerTransaction_1356,
    XactAbortOnDominatedByCatch_450,
    XactAbortRollbackInsideExceptionHandler,
    XactAbortRollbackSemanticChange,
    XactStateUnsupported,
    XmlConversionToStringNoSupported,
    XmlDataTypeComment,
    XmlExistPresenceCheck,
    XmlModifyInsertAttribute,
    XmlModifyInsertElementPartiallyConverted,
    XmlSchemaCollectionNotCovered,
    XmlTypeMemberNotSupported,
    XpLogininfoRedesignRequired,
    YearMonthIntervalAdditionClampsInvalidDate,
    /// <summary>
    /// A C# identifier cannot start with a digit, and the leading underscore is what makes _0008
    /// through _993 legal names. In ordinal order '_' sorts after every capital letter, so this run
    /// follows YearMonthIntervalAdditionClampsInvalidDate. The digits then sort by character: _0008
    /// precedes _00134 ('0' before '1' at the fourth character), and _131 precedes _3013 and _407.
    /// </summary>
    _0008,
    _00134,
    _00135,
    _00139,
    _00331,
    _00338,
    _00420,
    _00421,
    _00423,
    _01115,
    _131,
    _3013,
    _407,
    _93_CONVERTING_TO_ICEBERG_TABLES_UNSUPPORTED_COLUMN_TYPE,
    _993,
    /// <summary>
    /// Lower-case names close the sorted block because lower-case letters come after both capitals
    /// and the underscore in ordinal order. That puts implicit_sorting, json_extract_path,
    /// lookup_recreation, of and regex_semantics_differences last, in that order.
    /// </summary>
    implicit_sorting,
    json_extract_path,
    lookup_recreation,
    /// <summary>
    /// of is a plain identifier, not a C# keyword, so it works as a member name as it stands and is
    /// written IssueName.of.
    /// </summary>
    of,
    /// <summary>
    /// The members below this one sit in short sections after the sorted block and follow no name
    /// order. Because they come after the block, none of them changed a number inside it. A member
    /// added inside the block in sorted position, by contrast, raises the number of everything in
    /// these sections by one.
    /// </summary>
    regex_semantics_differences,
    // Issues the shared ANSI replacers of 187 report (labels, XMLTABLE splitting, named parameter reordering).
    UnsupportedLabel,
    /// <summary>
    /// This member and XmlTableStringSplitDowngradedToSplitToTable below differ only by Strtok in
    /// the middle of the name. They carry consecutive numbers, the second exactly one above the
    /// first, so an arithmetic step on the number moves from one to the other.
    /// </summary>
    XmlTableStringSplitDowngradedToStrtokSplitToTable,
    XmlTableStringSplitDowngradedToSplitToTable,
    ReorderedNamedParameterList,
    UnknownNodeReached,
    IssueDB2XmlTableFunction,
    // Issues 186's Oracle assignment replacer reports (a target ambiguous between function, scalar and record
    // member, left as it is; a record field whose record type is not found, with the type's name).
    ReplaceAssigmentWithAmbiguousFunctionScalarRecordMember,
    ObjectContainingMemberNotFound,
    // Issues of 186's BULK COLLECT and synonym replacers (the ARRAY_AGG of a BULK COLLECT into an object/record
    // array whose target is not confirmed marker-free; a synonym not found in its own schema, replaced by the one
    // object of that name in another schema).
    BulkCollectObjectTargetAggregateMarkerUnverified,
    /// <summary>
    /// SynonymLeftUnresolved and SynonymReferencesRenamed, declared much earlier, are separate
    /// members with unrelated numbers. Being in the same closing section as
    /// BulkCollectObjectTargetAggregateMarkerUnverified gives it no link to that member beyond the
    /// next consecutive number.
    /// </summary>
    SynonymLeftUnresolved, // <%synonym_name%> <%referenced_object%>
    // Issues of 032's BTEQ EXECUTE transformer (a "don't execute" procedure's EXECUTE, commented out as not
    // recoverable) and SET-variable name replacer (a %VAR% placeholder name where IDENTIFIER() cannot stand, kept).
    T12_SR003_BTEQ_NOT_RECOVERABLE_STATEMENT,
    UnhandledPercentEwi, // <%name%>
    // Issue of 186's TABLE(collection) replacer: a collection in table position lowered to FLATTEN.
    CollectionExpressionFlattened,
    // Issues of 032's type replacers: a CLOB turned into VARCHAR, an IMAGE/VARBINARY turned into BINARY.
    ClobTypeNotSupported,
    TeradataVarbinaryTypeNotSupported,
    // Issues of 032's BTEQ .RUN FILE transformer (TdsToSSRunTransformer), one per kind of .RUN it resolves.
    RunSkipClause,
    /// <summary>
    /// LogonNotRequired and LOGON_STATEMENT, in the sorted block, are different members with
    /// different numbers. They are not aliases of each other, unlike the case-variant pairs at the
    /// end.
    /// </summary>
    LogonNotRequired,
    RunRestartCheckpoint,
    RunDynamicDispatch,
    ExecuteScriptFileProcessed,
    RunChainedScript,
    // Issue of 099's geometry STCentroid().ToString() replacer (TSqlGeometryCentroid.REPLACER.cs): the text built as WKT.
    GeometryConversion, // <%format%>
    // Issues of 099's group-first select rewrite (TSqlGroupFirstSelectReplacer), on a projection whose subquery it declines.
    SubqueryOrderByDirectionRemoved,
    /// <summary>
    /// GroupByFunctionTransformed is the last member without an initializer, so it carries the
    /// largest number in the enum, and every alias after it reuses a smaller number. A member
    /// appended directly after this one, ahead of the aliases, would take this number plus one and
    /// leave every existing value unchanged.
    /// </summary>
    GroupByFunctionTransformed,
    /// <summary>
    /// This is a second name for BteqFootingNotWrittenToExport's number. Because the right side
    /// names the target, the alias keeps matching it however the list above is renumbered. A
    /// HashSet&lt;IssueName&gt; holding both names keeps a single element.
    /// </summary>
    BTEQFootingNotWrittenToExport = BteqFootingNotWrittenToExport,
    /// <summary>
    /// This is the case-only alias of BteqOmitNotAppliedToExport. Used as two
    /// Dictionary&lt;IssueName, T&gt; keys, both spellings are the same key, so a second Add with
    /// the other name throws for a duplicate key instead of storing a new entry.
    /// </summary>
    BTEQOmitNotAppliedToExport = BteqOmitNotAppliedToExport,
    /// <summary>
    /// Default and DEFAULT share one number, so Enum.Parse("default", ignoreCase: true) gives the
    /// same result whichever name it matches. That number is DEFAULT's position in the list, not 0,
    /// so IssueName.Default != default(IssueName).
    /// </summary>
    Default = DEFAULT,
    /// <summary>
    /// This differs from FunctionNotSupported by underscores as well as case, so Enum.Parse tells
    /// the two texts apart even with ignoreCase set, yet both parse to one value. For that value,
    /// ToString may print either name.
    /// </summary>
    FUNCTION_NOT_SUPPORTED = FunctionNotSupported,
    /// <summary>
    /// This is the case-only alias of NlsParameterNotSupported. Equality, ordering comparisons and
    /// GetHashCode all see one value, so the two names are interchangeable wherever the number is
    /// used.
    /// </summary>
    NLSParameterNotSupported = NlsParameterNotSupported,
    /// <summary>
    /// This is the case-only alias of RowIdNotSupported. Enum.GetNames lists both names, while the
    /// shared number appears twice when iterating Enum.GetValues. Code that counts kinds by
    /// iterating values therefore counts this kind twice unless it removes duplicates.
    /// </summary>
    RowidNotSupported = RowIdNotSupported,
    /// <summary>
    /// This is the alias of UNSUPPORTEDTRANSFORMATION. It is a compile-time constant like any enum
    /// member, so it is valid in case labels and attribute arguments, but not in the same switch as
    /// its target.
    /// </summary>
    UnsupportedTransformation = UNSUPPORTEDTRANSFORMATION,
    /// <summary>
    /// This is the alias of XMLMethodNotSupported, and it is the last member. A member without an
    /// initializer placed directly after an alias would take the alias target's number plus one.
    /// Placed after this alias, for example, it would share XmlNamespacesNotSupported's number,
    /// because that member follows XMLMethodNotSupported in the chain.
    /// </summary>
    XmlMethodNotSupported = XMLMethodNotSupported,
}
