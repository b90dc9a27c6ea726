/*
 * Builds a lookup table, in the constructor of the abstract matcher processor, that maps each
 * SfConstants node-kind number to a delegate. Each delegate takes an ICompound node and an
 * IPrepareContext and returns an IMatcher. The table is a 335-slot array indexed directly by those
 * numbers, so finding the handler for a kind is a single array read, with no type test and no
 * dictionary search. The constructor makes 317 assignments, and every slot it does not assign
 * stays null. Each processor also gets its own ASTMatcherFactory through a field initializer.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG;

using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using ICompound = Zenletia.Common.AST.ICompound;
using SfConstants = Miberia.SnowFlake.Sql.Ast.SfConstants;
using SfAlterColumn = Miberia.SnowFlake.Sql.Ast.SfAlterColumn;
using SfAlterDatabase = Miberia.SnowFlake.Sql.Ast.SfAlterDatabase;
using SfAlterDynamicTable = Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTable;
using SfAlterDynamicTableRefresh = Miberia.SnowFlake.Sql.Ast.SfAlterDynamicTableRefresh;
using SfAlterSchema = Miberia.SnowFlake.Sql.Ast.SfAlterSchema;
using SfAlterSetObjectProperties = Miberia.SnowFlake.Sql.Ast.SfAlterSetObjectProperties;
using SfAlterTable = Miberia.SnowFlake.Sql.Ast.SfAlterTable;
using SfAlterTask = Miberia.SnowFlake.Sql.Ast.SfAlterTask;
using SfRefreshAlterAction = Miberia.SnowFlake.Sql.Ast.SfRefreshAlterAction;
using SfResumeAlterAction = Miberia.SnowFlake.Sql.Ast.SfResumeAlterAction;
using SfAfterClause = Miberia.SnowFlake.Sql.Ast.SfAfterClause;
using SfArgumentsClause = Miberia.SnowFlake.Sql.Ast.SfArgumentsClause;
using SfCommentClause = Miberia.SnowFlake.Sql.Ast.SfCommentClause;
using SfConfigClause = Miberia.SnowFlake.Sql.Ast.SfConfigClause;
using SfFileFormat = Miberia.SnowFlake.Sql.Ast.SfFileFormat;
using SfFileFormatClause = Miberia.SnowFlake.Sql.Ast.SfFileFormatClause;
using SfFileFormatName = Miberia.SnowFlake.Sql.Ast.SfFileFormatName;
using SfRetryLastClause = Miberia.SnowFlake.Sql.Ast.SfRetryLastClause;
using SfStageFileFormatOption = Miberia.SnowFlake.Sql.Ast.SfStageFileFormatOption;
using SfStageQueryOptions = Miberia.SnowFlake.Sql.Ast.SfStageQueryOptions;
using SfWhenClause = Miberia.SnowFlake.Sql.Ast.SfWhenClause;
using SfCreateDcmProject = Miberia.SnowFlake.Sql.Ast.SfCreateDcmProject;
using SfDcmAfter = Miberia.SnowFlake.Sql.Ast.SfDcmAfter;
using SfDcmAllowedValues = Miberia.SnowFlake.Sql.Ast.SfDcmAllowedValues;
using SfDcmAsCopy = Miberia.SnowFlake.Sql.Ast.SfDcmAsCopy;
using SfDcmAsQuery = Miberia.SnowFlake.Sql.Ast.SfDcmAsQuery;
using SfDcmAsRoutine = Miberia.SnowFlake.Sql.Ast.SfDcmAsRoutine;
using SfDcmAssignment = Miberia.SnowFlake.Sql.Ast.SfDcmAssignment;
using SfDcmDefine = Miberia.SnowFlake.Sql.Ast.SfDcmDefine;
using SfDcmFrom = Miberia.SnowFlake.Sql.Ast.SfDcmFrom;
using SfDcmFromClause = Miberia.SnowFlake.Sql.Ast.SfDcmFromClause;
using SfDcmIfAction = Miberia.SnowFlake.Sql.Ast.SfDcmIfAction;
using SfDcmLanguage = Miberia.SnowFlake.Sql.Ast.SfDcmLanguage;
using SfDcmMetricParameters = Miberia.SnowFlake.Sql.Ast.SfDcmMetricParameters;
using SfDcmOnTable = Miberia.SnowFlake.Sql.Ast.SfDcmOnTable;
using SfDcmParameters = Miberia.SnowFlake.Sql.Ast.SfDcmParameters;
using SfDcmRawBlock = Miberia.SnowFlake.Sql.Ast.SfDcmRawBlock;
using SfDcmReturns = Miberia.SnowFlake.Sql.Ast.SfDcmReturns;
using SfDcmSelect = Miberia.SnowFlake.Sql.Ast.SfDcmSelect;
using SfDcmSelectList = Miberia.SnowFlake.Sql.Ast.SfDcmSelectList;
using SfDcmSemanticDimension = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimension;
using SfDcmSemanticDimensions = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticDimensions;
using SfDcmSemanticMetric = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetric;
using SfDcmSemanticMetrics = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticMetrics;
using SfDcmSemanticRelationship = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticRelationship;
using SfDcmSemanticRelationships = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticRelationships;
using SfDcmSemanticTable = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticTable;
using SfDcmSemanticTables = Miberia.SnowFlake.Sql.Ast.SfDcmSemanticTables;
using SfDcmTableColumn = Miberia.SnowFlake.Sql.Ast.SfDcmTableColumn;
using SfDcmTableColumns = Miberia.SnowFlake.Sql.Ast.SfDcmTableColumns;
using SfDcmTaskDefaults = Miberia.SnowFlake.Sql.Ast.SfDcmTaskDefaults;
using SfDcmViewColumn = Miberia.SnowFlake.Sql.Ast.SfDcmViewColumn;
using SfDcmViewColumns = Miberia.SnowFlake.Sql.Ast.SfDcmViewColumns;
using SfDcmWhere = Miberia.SnowFlake.Sql.Ast.SfDcmWhere;
using SfDcmWord = Miberia.SnowFlake.Sql.Ast.SfDcmWord;
using SfGrantOwnership = Miberia.SnowFlake.Sql.Ast.SfGrantOwnership;
using SfSetMultipleVariables = Miberia.SnowFlake.Sql.Ast.SfSetMultipleVariables;
using SfSetSingleVariable = Miberia.SnowFlake.Sql.Ast.SfSetSingleVariable;
using SfCopyGrants = Miberia.SnowFlake.Sql.Ast.SfCopyGrants;
using SfCopyTags = Miberia.SnowFlake.Sql.Ast.SfCopyTags;
using SfDdlIdentConfigurationValue = Miberia.SnowFlake.Sql.Ast.SfDdlIdentConfigurationValue;
using SfDdlIdentSequenceConfigurationValue = Miberia.SnowFlake.Sql.Ast.SfDdlIdentSequenceConfigurationValue;
using SfDdlLiteralConfigurationValue = Miberia.SnowFlake.Sql.Ast.SfDdlLiteralConfigurationValue;
using SfSimpleDdlConfigurationElement = Miberia.SnowFlake.Sql.Ast.SfSimpleDdlConfigurationElement;
using SfWithProvision = Miberia.SnowFlake.Sql.Ast.SfWithProvision;
using SfCreateStandardDatabase = Miberia.SnowFlake.Sql.Ast.SfCreateStandardDatabase;
using SfCreateSchema = Miberia.SnowFlake.Sql.Ast.SfCreateSchema;
using SfDataRetentionTime = Miberia.SnowFlake.Sql.Ast.SfDataRetentionTime;
using SfDropSchema = Miberia.SnowFlake.Sql.Ast.SfDropSchema;
using SfTimestampTZ = Miberia.SnowFlake.Sql.Ast.SfTimestampTZ;
using SfDoubleType = Miberia.SnowFlake.Sql.Ast.SfDoubleType;
using SfNumberType = Miberia.SnowFlake.Sql.Ast.SfNumberType;
using SfArrayType = Miberia.SnowFlake.Sql.Ast.SfArrayType;
using SfObjectType = Miberia.SnowFlake.Sql.Ast.SfObjectType;
using SfTableDataType = Miberia.SnowFlake.Sql.Ast.SfTableDataType;
using SfBinaryType = Miberia.SnowFlake.Sql.Ast.SfBinaryType;
using SfStringType = Miberia.SnowFlake.Sql.Ast.SfStringType;
using SfTextType = Miberia.SnowFlake.Sql.Ast.SfTextType;
using SfDefineDatabase = Miberia.SnowFlake.Sql.Ast.SfDefineDatabase;
using SfDefineDynamicTable = Miberia.SnowFlake.Sql.Ast.SfDefineDynamicTable;
using SfDefineFunctionStart = Miberia.SnowFlake.Sql.Ast.SfDefineFunctionStart;
using SfDefineProcedureStart = Miberia.SnowFlake.Sql.Ast.SfDefineProcedureStart;
using SfDefineSchema = Miberia.SnowFlake.Sql.Ast.SfDefineSchema;
using SfDefineSequence = Miberia.SnowFlake.Sql.Ast.SfDefineSequence;
using SfDefineStage = Miberia.SnowFlake.Sql.Ast.SfDefineStage;
using SfDefineStream = Miberia.SnowFlake.Sql.Ast.SfDefineStream;
using SfDefineTableStart = Miberia.SnowFlake.Sql.Ast.SfDefineTableStart;
using SfDefineViewStart = Miberia.SnowFlake.Sql.Ast.SfDefineViewStart;
using SfCreateDynamicTable = Miberia.SnowFlake.Sql.Ast.SfCreateDynamicTable;
using SfDownstreamConfigurationValue = Miberia.SnowFlake.Sql.Ast.SfDownstreamConfigurationValue;
using SfRefreshModeConfigurationValue = Miberia.SnowFlake.Sql.Ast.SfRefreshModeConfigurationValue;
using SfCreateFileFormat = Miberia.SnowFlake.Sql.Ast.SfCreateFileFormat;
using SfAggregateOption = Miberia.SnowFlake.Sql.Ast.SfAggregateOption;
using SfCall = Miberia.SnowFlake.Sql.Ast.SfCall;
using SfCalledOnNullInput = Miberia.SnowFlake.Sql.Ast.SfCalledOnNullInput;
using SfCreateFunction = Miberia.SnowFlake.Sql.Ast.SfCreateFunction;
using SfCreateProcedure = Miberia.SnowFlake.Sql.Ast.SfCreateProcedure;
using SfDataMetricOption = Miberia.SnowFlake.Sql.Ast.SfDataMetricOption;
using SfExecuteAsClause = Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause;
using SfExternalOption = Miberia.SnowFlake.Sql.Ast.SfExternalOption;
using SfInlineOption = Miberia.SnowFlake.Sql.Ast.SfInlineOption;
using SfMemoizable = Miberia.SnowFlake.Sql.Ast.SfMemoizable;
using SfMemoizableOption = Miberia.SnowFlake.Sql.Ast.SfMemoizableOption;
using SfNotNull = Miberia.SnowFlake.Sql.Ast.SfNotNull;
using SfNullInput = Miberia.SnowFlake.Sql.Ast.SfNullInput;
using SfRestrictedCaller = Miberia.SnowFlake.Sql.Ast.SfRestrictedCaller;
using SfReturnsNullOnNullInput = Miberia.SnowFlake.Sql.Ast.SfReturnsNullOnNullInput;
using SfRoutineBody = Miberia.SnowFlake.Sql.Ast.SfRoutineBody;
using SfScopedTemporary = Miberia.SnowFlake.Sql.Ast.SfScopedTemporary;
using SfProcedureScopedType = Miberia.SnowFlake.Sql.Ast.SfProcedureScopedType;
using SfSessionScopedType = Miberia.SnowFlake.Sql.Ast.SfSessionScopedType;
using SfStrictOption = Miberia.SnowFlake.Sql.Ast.SfStrictOption;
using SfCreateStorageIntegration = Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration;
using SfCreateMaskingPolicy = Miberia.SnowFlake.Sql.Ast.SfCreateMaskingPolicy;
using SfMaskingPolicyBody = Miberia.SnowFlake.Sql.Ast.SfMaskingPolicyBody;
using SfNameDataType = Miberia.SnowFlake.Sql.Ast.SfNameDataType;
using SfColumnWithMaskingPolicy = Miberia.SnowFlake.Sql.Ast.SfColumnWithMaskingPolicy;
using SfColumnWithProjectionPolicy = Miberia.SnowFlake.Sql.Ast.SfColumnWithProjectionPolicy;
using SfColumnWithTokenizationPolicy = Miberia.SnowFlake.Sql.Ast.SfColumnWithTokenizationPolicy;
using SfContactPurposePair = Miberia.SnowFlake.Sql.Ast.SfContactPurposePair;
using SfPrivacyPolicyEntityKey = Miberia.SnowFlake.Sql.Ast.SfPrivacyPolicyEntityKey;
using SfWithAggregationPolicy = Miberia.SnowFlake.Sql.Ast.SfWithAggregationPolicy;
using SfWithContactClause = Miberia.SnowFlake.Sql.Ast.SfWithContactClause;
using SfWithJoinPolicy = Miberia.SnowFlake.Sql.Ast.SfWithJoinPolicy;
using SfWithPrivacyDomain = Miberia.SnowFlake.Sql.Ast.SfWithPrivacyDomain;
using SfWithPrivacyPolicy = Miberia.SnowFlake.Sql.Ast.SfWithPrivacyPolicy;
using SfWithStorageLifecyclePolicy = Miberia.SnowFlake.Sql.Ast.SfWithStorageLifecyclePolicy;
using SfAlterSession = Miberia.SnowFlake.Sql.Ast.SfAlterSession;
using SfAlterSessionSet = Miberia.SnowFlake.Sql.Ast.SfAlterSessionSet;
using SfAlterSessionSetParameter = Miberia.SnowFlake.Sql.Ast.SfAlterSessionSetParameter;
using SfAlterSessionUnset = Miberia.SnowFlake.Sql.Ast.SfAlterSessionUnset;
using SfCreateTag = Miberia.SnowFlake.Sql.Ast.SfCreateTag;
using SfDefaultNotNull = Miberia.SnowFlake.Sql.Ast.SfDefaultNotNull;
using SfCreateStage = Miberia.SnowFlake.Sql.Ast.SfCreateStage;
using SfNameExprStageOption = Miberia.SnowFlake.Sql.Ast.SfNameExprStageOption;
using SfForce = Miberia.SnowFlake.Sql.Ast.SfForce;
using SfOrAlter = Miberia.SnowFlake.Sql.Ast.SfOrAlter;
using SfSecure = Miberia.SnowFlake.Sql.Ast.SfSecure;
using SfTemporaryType = Miberia.SnowFlake.Sql.Ast.SfTemporaryType;
using SfCreateStream = Miberia.SnowFlake.Sql.Ast.SfCreateStream;
using SfCreateStreamSourceStage = Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage;
using SfCreateStreamSourceTable = Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable;
using SfCreateSequence = Miberia.SnowFlake.Sql.Ast.SfCreateSequence;
using SfSequenceGeneratorIncrementByOption = Miberia.SnowFlake.Sql.Ast.SfSequenceGeneratorIncrementByOption;
using SfSequenceGeneratorStartWithOption = Miberia.SnowFlake.Sql.Ast.SfSequenceGeneratorStartWithOption;
using SfClusterBy = Miberia.SnowFlake.Sql.Ast.SfClusterBy;
using SfAddColumnDefinition = Miberia.SnowFlake.Sql.Ast.SfAddColumnDefinition;
using SfAddOutOfLineConstraint = Miberia.SnowFlake.Sql.Ast.SfAddOutOfLineConstraint;
using SfAlterColumnDefinition = Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinition;
using SfAlterColumnDefinitionElement = Miberia.SnowFlake.Sql.Ast.SfAlterColumnDefinitionElement;
using SfAlterTableDropColumn = Miberia.SnowFlake.Sql.Ast.SfAlterTableDropColumn;
using SfAlterTableRename = Miberia.SnowFlake.Sql.Ast.SfAlterTableRename;
using SfAlterTableStatement = Miberia.SnowFlake.Sql.Ast.SfAlterTableStatement;
using SfAlterTableSwapAction = Miberia.SnowFlake.Sql.Ast.SfAlterTableSwapAction;
using SfAtBeforeTimeTravel = Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel;
using SfAutoincrementColumnOption = Miberia.SnowFlake.Sql.Ast.SfAutoincrementColumnOption;
using SfCloneTableSource = Miberia.SnowFlake.Sql.Ast.SfCloneTableSource;
using SfCollateClause = Miberia.SnowFlake.Sql.Ast.SfCollateClause;
using SfColumnDefinitionAsValue = Miberia.SnowFlake.Sql.Ast.SfColumnDefinitionAsValue;
using SfCreateTableLikeClause = Miberia.SnowFlake.Sql.Ast.SfCreateTableLikeClause;
using SfDescribeTable = Miberia.SnowFlake.Sql.Ast.SfDescribeTable;
using SfEnableDisableConstraintOption = Miberia.SnowFlake.Sql.Ast.SfEnableDisableConstraintOption;
using SfHybridTableType = Miberia.SnowFlake.Sql.Ast.SfHybridTableType;
using SfIdentityColumnOption = Miberia.SnowFlake.Sql.Ast.SfIdentityColumnOption;
using SfReadOnlyTableType = Miberia.SnowFlake.Sql.Ast.SfReadOnlyTableType;
using SfSearchOptimizationClause = Miberia.SnowFlake.Sql.Ast.SfSearchOptimizationClause;
using SfSetMaskingPolicy = Miberia.SnowFlake.Sql.Ast.SfSetMaskingPolicy;
using SfTableContentsSourceOption = Miberia.SnowFlake.Sql.Ast.SfTableContentsSourceOption;
using SfTimeTravelOption = Miberia.SnowFlake.Sql.Ast.SfTimeTravelOption;
using SfTransientTableScope = Miberia.SnowFlake.Sql.Ast.SfTransientTableScope;
using SfVolatileTableScope = Miberia.SnowFlake.Sql.Ast.SfVolatileTableScope;
using SfWithPriorNames = Miberia.SnowFlake.Sql.Ast.SfWithPriorNames;
using SfColumnNameComment = Miberia.SnowFlake.Sql.Ast.SfColumnNameComment;
using SfInlineViewUniqueConstraint = Miberia.SnowFlake.Sql.Ast.SfInlineViewUniqueConstraint;
using SfInlineViewPrimaryKeyConstraint = Miberia.SnowFlake.Sql.Ast.SfInlineViewPrimaryKeyConstraint;
using SfInlineViewReferencesConstraint = Miberia.SnowFlake.Sql.Ast.SfInlineViewReferencesConstraint;
using SfOutOfLineViewConstraint = Miberia.SnowFlake.Sql.Ast.SfOutOfLineViewConstraint;
using SfViewClusterBy = Miberia.SnowFlake.Sql.Ast.SfViewClusterBy;
using SfViewColumnSpecification = Miberia.SnowFlake.Sql.Ast.SfViewColumnSpecification;
using SfViewConstraintProperties = Miberia.SnowFlake.Sql.Ast.SfViewConstraintProperties;
using SfViewCopyGrants = Miberia.SnowFlake.Sql.Ast.SfViewCopyGrants;
using SfWithTagOption = Miberia.SnowFlake.Sql.Ast.SfWithTagOption;
using SfCreateTask = Miberia.SnowFlake.Sql.Ast.SfCreateTask;
using SfCopyInto = Miberia.SnowFlake.Sql.Ast.SfCopyInto;
using SfCopyIntoColNames = Miberia.SnowFlake.Sql.Ast.SfCopyIntoColNames;
using SfCopyIntoFromClause = Miberia.SnowFlake.Sql.Ast.SfCopyIntoFromClause;
using SfCopyIntoFromLiteral = Miberia.SnowFlake.Sql.Ast.SfCopyIntoFromLiteral;
using SfCopyIntoOnError = Miberia.SnowFlake.Sql.Ast.SfCopyIntoOnError;
using SfCopyIntoPartitionBy = Miberia.SnowFlake.Sql.Ast.SfCopyIntoPartitionBy;
using SfNameExprValue = Miberia.SnowFlake.Sql.Ast.SfNameExprValue;
using SfCopyIntoStagePath = Miberia.SnowFlake.Sql.Ast.SfCopyIntoStagePath;
using SfConditionalMultiTableInsertValues = Miberia.SnowFlake.Sql.Ast.SfConditionalMultiTableInsertValues;
using SfCopyFilesInto = Miberia.SnowFlake.Sql.Ast.SfCopyFilesInto;
using SfDelete = Miberia.SnowFlake.Sql.Ast.SfDelete;
using SfGetPathSegment = Miberia.SnowFlake.Sql.Ast.SfGetPathSegment;
using SfInsertMultiTableStatementBody = Miberia.SnowFlake.Sql.Ast.SfInsertMultiTableStatementBody;
using SfInsertStatementStart = Miberia.SnowFlake.Sql.Ast.SfInsertStatementStart;
using SfInsertValuesConstructor = Miberia.SnowFlake.Sql.Ast.SfInsertValuesConstructor;
using SfMergeUsing = Miberia.SnowFlake.Sql.Ast.SfMergeUsing;
using SfMultiTableInsert = Miberia.SnowFlake.Sql.Ast.SfMultiTableInsert;
using SfRemoveStage = Miberia.SnowFlake.Sql.Ast.SfRemoveStage;
using SfStageTableFactor = Miberia.SnowFlake.Sql.Ast.SfStageTableFactor;
using SfTruncateTableStatement = Miberia.SnowFlake.Sql.Ast.SfTruncateTableStatement;
using SfUnconditionalMultiTableInsertValues = Miberia.SnowFlake.Sql.Ast.SfUnconditionalMultiTableInsertValues;
using SfCliVariableNameExpr = Miberia.SnowFlake.Sql.Ast.SfCliVariableNameExpr;
using SfDecfloatLiteral = Miberia.SnowFlake.Sql.Ast.SfDecfloatLiteral;
using SfDollarQuotedStringExpr = Miberia.SnowFlake.Sql.Ast.SfDollarQuotedStringExpr;
using SfLambdaExpression = Miberia.SnowFlake.Sql.Ast.SfLambdaExpression;
using SfMultiLineLiteralExpr = Miberia.SnowFlake.Sql.Ast.SfMultiLineLiteralExpr;
using SfPeriodLiteral = Miberia.SnowFlake.Sql.Ast.SfPeriodLiteral;
using SfSelectAsterisk = Miberia.SnowFlake.Sql.Ast.SfSelectAsterisk;
using SfSemiStructuredAccessExpression = Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression;
using SfSpreadExpression = Miberia.SnowFlake.Sql.Ast.SfSpreadExpression;
using SfValueExpressionInterval = Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval;
using SfDataTypeSize = Miberia.SnowFlake.Sql.Ast.SfDataTypeSize;
using SfLtrim = Miberia.SnowFlake.Sql.Ast.SfLtrim;
using SfRtrim = Miberia.SnowFlake.Sql.Ast.SfRtrim;
using SfSampleClause = Miberia.SnowFlake.Sql.Ast.SfSampleClause;
using SfSampleSeed = Miberia.SnowFlake.Sql.Ast.SfSampleSeed;
using SfSampleSequence = Miberia.SnowFlake.Sql.Ast.SfSampleSequence;
using SfTrim = Miberia.SnowFlake.Sql.Ast.SfTrim;
using SfNestedProcedureBody = Miberia.SnowFlake.Sql.Ast.SfNestedProcedureBody;
using SfNestedProcedureDefinition = Miberia.SnowFlake.Sql.Ast.SfNestedProcedureDefinition;
using SfNestedProcedureHeading = Miberia.SnowFlake.Sql.Ast.SfNestedProcedureHeading;
using SfPivotAnyOrderBy = Miberia.SnowFlake.Sql.Ast.SfPivotAnyOrderBy;
using SfPivotDefaultOnNull = Miberia.SnowFlake.Sql.Ast.SfPivotDefaultOnNull;
using SfPivotInItem = Miberia.SnowFlake.Sql.Ast.SfPivotInItem;
using SfPivotOperation = Miberia.SnowFlake.Sql.Ast.SfPivotOperation;
using SfCharacterSubstringFunctionExpr = Miberia.SnowFlake.Sql.Ast.SfCharacterSubstringFunctionExpr;
using SfCommaLengthExpr = Miberia.SnowFlake.Sql.Ast.SfCommaLengthExpr;
using SfTryCastFunction = Miberia.SnowFlake.Sql.Ast.SfTryCastFunction;
using SfEmptyQuery = Miberia.SnowFlake.Sql.Ast.SfEmptyQuery;
using SfFetch = Miberia.SnowFlake.Sql.Ast.SfFetch;
using SfLimit = Miberia.SnowFlake.Sql.Ast.SfLimit;
using SfNestedQuerySyntax = Miberia.SnowFlake.Sql.Ast.SfNestedQuerySyntax;
using SfOffset = Miberia.SnowFlake.Sql.Ast.SfOffset;
using SfQuerySyntax = Miberia.SnowFlake.Sql.Ast.SfQuerySyntax;
using SfSelectBody = Miberia.SnowFlake.Sql.Ast.SfSelectBody;
using SfTop = Miberia.SnowFlake.Sql.Ast.SfTop;
using SfViewQuerySyntax = Miberia.SnowFlake.Sql.Ast.SfViewQuerySyntax;
using SfWithManagedAccess = Miberia.SnowFlake.Sql.Ast.SfWithManagedAccess;
using SfScriptingBlock = Miberia.SnowFlake.Sql.Ast.SfScriptingBlock;
using SfAssignStat = Miberia.SnowFlake.Sql.Ast.SfAssignStat;
using SfAsStringBody = Miberia.SnowFlake.Sql.Ast.SfAsStringBody;
using SfAtName = Miberia.SnowFlake.Sql.Ast.SfAtName;
using SfBegin = Miberia.SnowFlake.Sql.Ast.SfBegin;
using SfCaller = Miberia.SnowFlake.Sql.Ast.SfCaller;
using SfOwner = Miberia.SnowFlake.Sql.Ast.SfOwner;
using SfCloneStatement = Miberia.SnowFlake.Sql.Ast.SfCloneStatement;
using SfColonAssign = Miberia.SnowFlake.Sql.Ast.SfColonAssign;
using SfCommentOn = Miberia.SnowFlake.Sql.Ast.SfCommentOn;
using SfCommentOnDynamicTable = Miberia.SnowFlake.Sql.Ast.SfCommentOnDynamicTable;
using SfCommit = Miberia.SnowFlake.Sql.Ast.SfCommit;
using SfCompoundStat = Miberia.SnowFlake.Sql.Ast.SfCompoundStat;
using SfComputedColumnDefinition = Miberia.SnowFlake.Sql.Ast.SfComputedColumnDefinition;
using SfCreateIcebergTableStart = Miberia.SnowFlake.Sql.Ast.SfCreateIcebergTableStart;
using SfCursorDeclaration = Miberia.SnowFlake.Sql.Ast.SfCursorDeclaration;
using SfDefaultDDLCollation = Miberia.SnowFlake.Sql.Ast.SfDefaultDDLCollation;
using SfDefaultMode = Miberia.SnowFlake.Sql.Ast.SfDefaultMode;
using SfDefaultSequenceColumnOption = Miberia.SnowFlake.Sql.Ast.SfDefaultSequenceColumnOption;
using SfDollarCharacterExpression = Miberia.SnowFlake.Sql.Ast.SfDollarCharacterExpression;
using SfDoubleDollarSignBody = Miberia.SnowFlake.Sql.Ast.SfDoubleDollarSignBody;
using SfDropFunction = Miberia.SnowFlake.Sql.Ast.SfDropFunction;
using SfDropProcedure = Miberia.SnowFlake.Sql.Ast.SfDropProcedure;
using SfDummyColumnDefinition = Miberia.SnowFlake.Sql.Ast.SfDummyColumnDefinition;
using SfElseIf = Miberia.SnowFlake.Sql.Ast.SfElseIf;
using SfElseIntoStatement = Miberia.SnowFlake.Sql.Ast.SfElseIntoStatement;
using SfErrorStateCondition = Miberia.SnowFlake.Sql.Ast.SfErrorStateCondition;
using SfErrorTableName = Miberia.SnowFlake.Sql.Ast.SfErrorTableName;
using SfExceptionData = Miberia.SnowFlake.Sql.Ast.SfExceptionData;
using SfExceptionDeclaration = Miberia.SnowFlake.Sql.Ast.SfExceptionDeclaration;
using SfExceptionHandler = Miberia.SnowFlake.Sql.Ast.SfExceptionHandler;
using SfExceptionOther = Miberia.SnowFlake.Sql.Ast.SfExceptionOther;
using SfExecuteDbtProjectStat = Miberia.SnowFlake.Sql.Ast.SfExecuteDbtProjectStat;
using SfExecuteDollarSignBody = Miberia.SnowFlake.Sql.Ast.SfExecuteDollarSignBody;
using SfExecuteImmediateFromBody = Miberia.SnowFlake.Sql.Ast.SfExecuteImmediateFromBody;
using SfExecuteTaskStatement = Miberia.SnowFlake.Sql.Ast.SfExecuteTaskStatement;
using SfExprOuterJoin = Miberia.SnowFlake.Sql.Ast.SfExprOuterJoin;
using SfFile = Miberia.SnowFlake.Sql.Ast.SfFile;
using SfFileLiteral = Miberia.SnowFlake.Sql.Ast.SfFileLiteral;
using SfFileUri = Miberia.SnowFlake.Sql.Ast.SfFileUri;
using SfForCursorBody = Miberia.SnowFlake.Sql.Ast.SfForCursorBody;
using SfForRangeBody = Miberia.SnowFlake.Sql.Ast.SfForRangeBody;
using SfForWithDeclarationStat = Miberia.SnowFlake.Sql.Ast.SfForWithDeclarationStat;
using SfGet = Miberia.SnowFlake.Sql.Ast.SfGet;
using SfGlobal = Miberia.SnowFlake.Sql.Ast.SfGlobal;
using SfLocal = Miberia.SnowFlake.Sql.Ast.SfLocal;
using SfIdentifierName = Miberia.SnowFlake.Sql.Ast.SfIdentifierName;
using SfIfStatement = Miberia.SnowFlake.Sql.Ast.SfIfStatement;
using SfInlineDeclaration = Miberia.SnowFlake.Sql.Ast.SfInlineDeclaration;
using SfList = Miberia.SnowFlake.Sql.Ast.SfList;
using SfMaxDataExtensionTime = Miberia.SnowFlake.Sql.Ast.SfMaxDataExtensionTime;
using SfNameExprGetOption = Miberia.SnowFlake.Sql.Ast.SfNameExprGetOption;
using SfNameExprPutOption = Miberia.SnowFlake.Sql.Ast.SfNameExprPutOption;
using SfObjectConstruct = Miberia.SnowFlake.Sql.Ast.SfObjectConstruct;
using SfObjectConstructEntry = Miberia.SnowFlake.Sql.Ast.SfObjectConstructEntry;
using SfParameterDeclaration = Miberia.SnowFlake.Sql.Ast.SfParameterDeclaration;
using SfPipeStatement = Miberia.SnowFlake.Sql.Ast.SfPipeStatement;
using SfProcedureJsBody = Miberia.SnowFlake.Sql.Ast.SfProcedureJsBody;
using SfPut = Miberia.SnowFlake.Sql.Ast.SfPut;
using SfQuery = Miberia.SnowFlake.Sql.Ast.SfQuery;
using SfRaise = Miberia.SnowFlake.Sql.Ast.SfRaise;
using SfResultsetDeclaration = Miberia.SnowFlake.Sql.Ast.SfResultsetDeclaration;
using SfRowAccessPolicy = Miberia.SnowFlake.Sql.Ast.SfRowAccessPolicy;
using SfShowPrimaryKeysStatement = Miberia.SnowFlake.Sql.Ast.SfShowPrimaryKeysStatement;
using SfShowStatement = Miberia.SnowFlake.Sql.Ast.SfShowStatement;
using SfSpecificLanguague = Miberia.SnowFlake.Sql.Ast.SfSpecificLanguague;
using SfStat = Miberia.SnowFlake.Sql.Ast.SfStat;
using SfSystemFunctionCall = Miberia.SnowFlake.Sql.Ast.SfSystemFunctionCall;
using SfTableScope = Miberia.SnowFlake.Sql.Ast.SfTableScope;
using SfUnpivot = Miberia.SnowFlake.Sql.Ast.SfUnpivot;
using SfUseStatement = Miberia.SnowFlake.Sql.Ast.SfUseStatement;
using SfUsing = Miberia.SnowFlake.Sql.Ast.SfUsing;
using SfUsingTemplateTableSource = Miberia.SnowFlake.Sql.Ast.SfUsingTemplateTableSource;
using SfVariableDeclarationSpecification = Miberia.SnowFlake.Sql.Ast.SfVariableDeclarationSpecification;
using SfWhenIntoStatement = Miberia.SnowFlake.Sql.Ast.SfWhenIntoStatement;
using SfWhile = Miberia.SnowFlake.Sql.Ast.SfWhile;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

    /// <summary>
    /// Field initializers run before the BaseMatcherProcessor constructor and before the
    /// constructor body below, so this factory is already non-null in every constructor of the
    /// chain. Each MatcherProcessor instance gets its own ASTMatcherFactory. The field is public
    /// and not readonly, so any code holding the processor can replace it, and later readers see
    /// the replacement instead.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    /// <summary>
    /// Because the class is abstract, this constructor runs only while a derived processor is being
    /// built. It runs after the base constructor and before the derived constructor's body, so
    /// derived code already sees a filled table. Slots are written by index with no check that a
    /// slot was empty, so when two constants share a value, the delegate assigned last silently
    /// wins.
    /// </summary>
    public MatcherProcessor()
    {
        // A fresh array replaces whatever functions held before, including anything a base
        // constructor stored there. Valid indices are 0 through 334. A constant equal to 335, or a
        // negative one, would throw IndexOutOfRangeException on its assignment and abort
        // construction of the processor. The constructor makes 317 assignments, so at least 18 of
        // the 335 slots keep their default null, and a read at any unassigned kind number yields
        // null rather than a delegate.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[335];

        // Each line converts a method group to Func<ICompound, IPrepareContext, IMatcher>. The
        // named method must accept an ICompound and an IPrepareContext, or broader parameter
        // types, and return IMatcher or a reference type implicitly convertible to it; otherwise
        // the line does not compile. Invoking functions[SfConstants.AlterColumn] with a node and a
        // context after construction runs PrepareAlterColumnMatcher with those two arguments and
        // returns its result.
        functions[SfConstants.AlterColumn] = PrepareAlterColumnMatcher;
        // While every constant is distinct, the order of these lines does not change the finished
        // table. Order matters only when two names share a number, and then the later line wins.
        // For example, if AlterDatabase and AlterDynamicTable held the same value, that slot would
        // end up holding PrepareAlterDynamicTableMatcher.
        functions[SfConstants.AlterDatabase] = PrepareAlterDatabaseMatcher;
        functions[SfConstants.AlterDynamicTable] = PrepareAlterDynamicTableMatcher;
        // AlterDynamicTableRefresh has its own slot and handler, separate from AlterDynamicTable.
        // A lookup with the Refresh constant reaches PrepareAlterDynamicTableRefreshMatcher and
        // never the plain dynamic-table handler, unless the two constants hold the same number.
        functions[SfConstants.AlterDynamicTableRefresh] = PrepareAlterDynamicTableRefreshMatcher;
        functions[SfConstants.AlterSchema] = PrepareAlterSchemaMatcher;
        functions[SfConstants.AlterSetObjectProperties] = PrepareAlterSetObjectPropertiesMatcher;
        // If a Prepare method such as this one is an instance method, the delegate is bound to the
        // processor under construction. If that method is virtual, the delegate is bound to the
        // override of the most-derived type, because an object already has its final runtime type
        // while base constructors run.
        functions[SfConstants.AlterTable] = PrepareAlterTableMatcher;
        functions[SfConstants.AlterTask] = PrepareAlterTaskMatcher;
        // RefreshAlterAction and ResumeAlterAction are separate kinds. The array records no
        // grouping of related kinds, so each kind that needs a matcher must have its own line
        // here, or its slot stays null.
        functions[SfConstants.RefreshAlterAction] = PrepareRefreshAlterActionMatcher;
        functions[SfConstants.ResumeAlterAction] = PrepareResumeAlterActionMatcher;
        // Clause kinds such as AfterClause sit in the same flat array as statement kinds such as
        // AlterTable. Indexing does nothing to tell them apart: only the constant's numeric value
        // selects the slot.
        functions[SfConstants.AfterClause] = PrepareAfterClauseMatcher;
        functions[SfConstants.ArgumentsClause] = PrepareArgumentsClauseMatcher;
        functions[SfConstants.CommentClause] = PrepareCommentClauseMatcher;
        functions[SfConstants.ConfigClause] = PrepareConfigClauseMatcher;
        // FileFormat, FileFormatClause and FileFormatName are three distinct kinds with three
        // distinct handlers. A lookup with FileFormatClause reaches PrepareFileFormatClauseMatcher
        // and never PrepareFileFormatMatcher, so changing one of these handlers leaves the other
        // two untouched.
        functions[SfConstants.FileFormat] = PrepareFileFormatMatcher;
        functions[SfConstants.FileFormatClause] = PrepareFileFormatClauseMatcher;
        functions[SfConstants.FileFormatName] = PrepareFileFormatNameMatcher;
        functions[SfConstants.RetryLastClause] = PrepareRetryLastClauseMatcher;
        // StageFileFormatOption is registered separately from the three FileFormat kinds just
        // above. A node of this kind is dispatched only to its own handler, whatever its name
        // suggests.
        functions[SfConstants.StageFileFormatOption] = PrepareStageFileFormatOptionMatcher;
        functions[SfConstants.StageQueryOptions] = PrepareStageQueryOptionsMatcher;
        functions[SfConstants.WhenClause] = PrepareWhenClauseMatcher;
        // CreateDcmProject is followed by 33 kinds whose names begin with Dcm. To get its own
        // slot, each needs a distinct SfConstants value between 0 and 334. A new Dcm kind needs
        // both such a constant and a line in this block; without the line, its slot reads as null.
        functions[SfConstants.CreateDcmProject] = PrepareCreateDcmProjectMatcher;
        functions[SfConstants.DcmAfter] = PrepareDcmAfterMatcher;
        functions[SfConstants.DcmAllowedValues] = PrepareDcmAllowedValuesMatcher;
        functions[SfConstants.DcmAsCopy] = PrepareDcmAsCopyMatcher;
        functions[SfConstants.DcmAsQuery] = PrepareDcmAsQueryMatcher;
        functions[SfConstants.DcmAsRoutine] = PrepareDcmAsRoutineMatcher;
        functions[SfConstants.DcmAssignment] = PrepareDcmAssignmentMatcher;
        functions[SfConstants.DcmDefine] = PrepareDcmDefineMatcher;
        functions[SfConstants.DcmFrom] = PrepareDcmFromMatcher;
        functions[SfConstants.DcmFromClause] = PrepareDcmFromClauseMatcher;
        functions[SfConstants.DcmIfAction] = PrepareDcmIfActionMatcher;
        functions[SfConstants.DcmLanguage] = PrepareDcmLanguageMatcher;
        functions[SfConstants.DcmMetricParameters] = PrepareDcmMetricParametersMatcher;
        functions[SfConstants.DcmOnTable] = PrepareDcmOnTableMatcher;
        functions[SfConstants.DcmParameters] = PrepareDcmParametersMatcher;
        functions[SfConstants.DcmRawBlock] = PrepareDcmRawBlockMatcher;
        functions[SfConstants.DcmReturns] = PrepareDcmReturnsMatcher;
        functions[SfConstants.DcmSelect] = PrepareDcmSelectMatcher;
        functions[SfConstants.DcmSelectList] = PrepareDcmSelectListMatcher;
        // Singular and plural kinds, such as DcmSemanticDimension and DcmSemanticDimensions, are
        // separate entries with separate handlers. The array stores no link between them, so
        // deleting one line leaves that kind unmapped while its partner still resolves.
        functions[SfConstants.DcmSemanticDimension] = PrepareDcmSemanticDimensionMatcher;
        functions[SfConstants.DcmSemanticDimensions] = PrepareDcmSemanticDimensionsMatcher;
        functions[SfConstants.DcmSemanticMetric] = PrepareDcmSemanticMetricMatcher;
        functions[SfConstants.DcmSemanticMetrics] = PrepareDcmSemanticMetricsMatcher;
        functions[SfConstants.DcmSemanticRelationship] = PrepareDcmSemanticRelationshipMatcher;
        functions[SfConstants.DcmSemanticRelationships] = PrepareDcmSemanticRelationshipsMatcher;
        functions[SfConstants.DcmSemanticTable] = PrepareDcmSemanticTableMatcher;
        functions[SfConstants.DcmSemanticTables] = PrepareDcmSemanticTablesMatcher;
        // DcmTableColumn and DcmTableColumns, and below them DcmViewColumn and DcmViewColumns,
        // follow the same pattern. Each name is looked up on its own, so the table column and view
        // column handlers never share a slot unless the constants collide.
        functions[SfConstants.DcmTableColumn] = PrepareDcmTableColumnMatcher;
        functions[SfConstants.DcmTableColumns] = PrepareDcmTableColumnsMatcher;
        functions[SfConstants.DcmTaskDefaults] = PrepareDcmTaskDefaultsMatcher;
        functions[SfConstants.DcmViewColumn] = PrepareDcmViewColumnMatcher;
        functions[SfConstants.DcmViewColumns] = PrepareDcmViewColumnsMatcher;
        functions[SfConstants.DcmWhere] = PrepareDcmWhereMatcher;
        functions[SfConstants.DcmWord] = PrepareDcmWordMatcher;
        // GrantOwnership is the first registration after the Dcm block. Its position in the list
        // has no effect on its slot, which is fixed by the value of SfConstants.GrantOwnership
        // alone.
        functions[SfConstants.GrantOwnership] = PrepareGrantOwnershipMatcher;
        // SetMultipleVariables and SetSingleVariable are two kinds with two handlers. A node
        // carrying either kind number reaches only the method registered for that exact number.
        functions[SfConstants.SetMultipleVariables] = PrepareSetMultipleVariablesMatcher;
        functions[SfConstants.SetSingleVariable] = PrepareSetSingleVariableMatcher;
        functions[SfConstants.CopyGrants] = PrepareCopyGrantsMatcher;
        functions[SfConstants.CopyTags] = PrepareCopyTagsMatcher;
        // The three configuration-value kinds and SimpleDdlConfigurationElement each get their own
        // entry. If their constants were equal, the later assignment would overwrite the earlier
        // ones, and only PrepareSimpleDdlConfigurationElementMatcher would remain reachable.
        functions[SfConstants.DdlIdentConfigurationValue] = PrepareDdlIdentConfigurationValueMatcher;
        functions[SfConstants.DdlIdentSequenceConfigurationValue] = PrepareDdlIdentSequenceConfigurationValueMatcher;
        functions[SfConstants.DdlLiteralConfigurationValue] = PrepareDdlLiteralConfigurationValueMatcher;
        functions[SfConstants.SimpleDdlConfigurationElement] = PrepareSimpleDdlConfigurationElementMatcher;
        functions[SfConstants.WithProvision] = PrepareWithProvisionMatcher;
        // CreateStandardDatabase and CreateSchema sit next to DataRetentionTime and DropSchema.
        // The list does not have to follow any order of the constants, because each slot is
        // written directly by its index.
        functions[SfConstants.CreateStandardDatabase] = PrepareCreateStandardDatabaseMatcher;
        functions[SfConstants.CreateSchema] = PrepareCreateSchemaMatcher;
        functions[SfConstants.DataRetentionTime] = PrepareDataRetentionTimeMatcher;
        functions[SfConstants.DropSchema] = PrepareDropSchemaMatcher;
        // Nine consecutive entries, from TimestampTZ through TextType, register data-type kinds.
        // StringType and TextType have separate constants and separate handlers, so a node of
        // either kind reaches only its own Prepare method.
        functions[SfConstants.TimestampTZ] = PrepareTimestampTZMatcher;
        functions[SfConstants.DoubleType] = PrepareDoubleTypeMatcher;
        functions[SfConstants.NumberType] = PrepareNumberTypeMatcher;
        functions[SfConstants.ArrayType] = PrepareArrayTypeMatcher;
        functions[SfConstants.ObjectType] = PrepareObjectTypeMatcher;
        functions[SfConstants.TableDataType] = PrepareTableDataTypeMatcher;
        functions[SfConstants.BinaryType] = PrepareBinaryTypeMatcher;
        functions[SfConstants.StringType] = PrepareStringTypeMatcher;
        functions[SfConstants.TextType] = PrepareTextTypeMatcher;
        // Ten kinds whose names start with Define run through DefineViewStart. They are distinct
        // from the Create kinds: for example, DefineDynamicTable and the CreateDynamicTable entry
        // just below occupy different slots as long as their constants differ.
        functions[SfConstants.DefineDatabase] = PrepareDefineDatabaseMatcher;
        functions[SfConstants.DefineDynamicTable] = PrepareDefineDynamicTableMatcher;
        functions[SfConstants.DefineFunctionStart] = PrepareDefineFunctionStartMatcher;
        functions[SfConstants.DefineProcedureStart] = PrepareDefineProcedureStartMatcher;
        functions[SfConstants.DefineSchema] = PrepareDefineSchemaMatcher;
        functions[SfConstants.DefineSequence] = PrepareDefineSequenceMatcher;
        functions[SfConstants.DefineStage] = PrepareDefineStageMatcher;
        functions[SfConstants.DefineStream] = PrepareDefineStreamMatcher;
        functions[SfConstants.DefineTableStart] = PrepareDefineTableStartMatcher;
        functions[SfConstants.DefineViewStart] = PrepareDefineViewStartMatcher;
        functions[SfConstants.CreateDynamicTable] = PrepareCreateDynamicTableMatcher;
        // DownstreamConfigurationValue and RefreshModeConfigurationValue are registered next to
        // CreateDynamicTable, but that placement is only textual. Their slots come solely from
        // their own constant values.
        functions[SfConstants.DownstreamConfigurationValue] = PrepareDownstreamConfigurationValueMatcher;
        functions[SfConstants.RefreshModeConfigurationValue] = PrepareRefreshModeConfigurationValueMatcher;
        functions[SfConstants.CreateFileFormat] = PrepareCreateFileFormatMatcher;
        // Twenty entries, from AggregateOption through StrictOption, follow. NullInput,
        // CalledOnNullInput and ReturnsNullOnNullInput are three individual kinds, and a lookup
        // with any one of them returns the delegate for exactly that kind.
        functions[SfConstants.AggregateOption] = PrepareAggregateOptionMatcher;
        functions[SfConstants.Call] = PrepareCallMatcher;
        functions[SfConstants.CalledOnNullInput] = PrepareCalledOnNullInputMatcher;
        functions[SfConstants.CreateFunction] = PrepareCreateFunctionMatcher;
        functions[SfConstants.CreateProcedure] = PrepareCreateProcedureMatcher;
        functions[SfConstants.DataMetricOption] = PrepareDataMetricOptionMatcher;
        functions[SfConstants.ExecuteAsClause] = PrepareExecuteAsClauseMatcher;
        functions[SfConstants.ExternalOption] = PrepareExternalOptionMatcher;
        functions[SfConstants.InlineOption] = PrepareInlineOptionMatcher;
        // Memoizable and MemoizableOption are separate kinds with separate handlers. A node tagged
        // with one number is never routed to the other's Prepare method.
        functions[SfConstants.Memoizable] = PrepareMemoizableMatcher;
        functions[SfConstants.MemoizableOption] = PrepareMemoizableOptionMatcher;
        functions[SfConstants.NotNull] = PrepareNotNullMatcher;
        functions[SfConstants.NullInput] = PrepareNullInputMatcher;
        functions[SfConstants.RestrictedCaller] = PrepareRestrictedCallerMatcher;
        functions[SfConstants.ReturnsNullOnNullInput] = PrepareReturnsNullOnNullInputMatcher;
        functions[SfConstants.RoutineBody] = PrepareRoutineBodyMatcher;
        // ScopedTemporary, ProcedureScopedType and SessionScopedType each have their own slot.
        // TemporaryType, registered further down, is yet another distinct entry.
        functions[SfConstants.ScopedTemporary] = PrepareScopedTemporaryMatcher;
        functions[SfConstants.ProcedureScopedType] = PrepareProcedureScopedTypeMatcher;
        functions[SfConstants.SessionScopedType] = PrepareSessionScopedTypeMatcher;
        functions[SfConstants.StrictOption] = PrepareStrictOptionMatcher;
        functions[SfConstants.CreateStorageIntegration] = PrepareCreateStorageIntegrationMatcher;
        // CreateMaskingPolicy and MaskingPolicyBody are registered separately from
        // SetMaskingPolicy and ColumnWithMaskingPolicy, which appear elsewhere in the list. Four
        // kinds whose names mention a masking policy therefore resolve to four different
        // delegates.
        functions[SfConstants.CreateMaskingPolicy] = PrepareCreateMaskingPolicyMatcher;
        functions[SfConstants.MaskingPolicyBody] = PrepareMaskingPolicyBodyMatcher;
        functions[SfConstants.NameDataType] = PrepareNameDataTypeMatcher;
        // Eleven entries, from ColumnWithMaskingPolicy through WithStorageLifecyclePolicy,
        // register column-policy and With kinds. Each needs its own in-range constant; an index of
        // 335 or above would throw before any later line runs.
        functions[SfConstants.ColumnWithMaskingPolicy] = PrepareColumnWithMaskingPolicyMatcher;
        functions[SfConstants.ColumnWithProjectionPolicy] = PrepareColumnWithProjectionPolicyMatcher;
        functions[SfConstants.ColumnWithTokenizationPolicy] = PrepareColumnWithTokenizationPolicyMatcher;
        functions[SfConstants.ContactPurposePair] = PrepareContactPurposePairMatcher;
        functions[SfConstants.PrivacyPolicyEntityKey] = PreparePrivacyPolicyEntityKeyMatcher;
        functions[SfConstants.WithAggregationPolicy] = PrepareWithAggregationPolicyMatcher;
        functions[SfConstants.WithContactClause] = PrepareWithContactClauseMatcher;
        functions[SfConstants.WithJoinPolicy] = PrepareWithJoinPolicyMatcher;
        functions[SfConstants.WithPrivacyDomain] = PrepareWithPrivacyDomainMatcher;
        functions[SfConstants.WithPrivacyPolicy] = PrepareWithPrivacyPolicyMatcher;
        functions[SfConstants.WithStorageLifecyclePolicy] = PrepareWithStorageLifecyclePolicyMatcher;
        // AlterSession, AlterSessionSet, AlterSessionSetParameter and AlterSessionUnset are four
        // separate kinds. A lookup with AlterSessionSet returns PrepareAlterSessionSetMatcher, not
        // the handler for AlterSession.
        functions[SfConstants.AlterSession] = PrepareAlterSessionMatcher;
        functions[SfConstants.AlterSessionSet] = PrepareAlterSessionSetMatcher;
        functions[SfConstants.AlterSessionSetParameter] = PrepareAlterSessionSetParameterMatcher;
        functions[SfConstants.AlterSessionUnset] = PrepareAlterSessionUnsetMatcher;
        functions[SfConstants.CreateTag] = PrepareCreateTagMatcher;
        functions[SfConstants.DefaultNotNull] = PrepareDefaultNotNullMatcher;
        functions[SfConstants.CreateStage] = PrepareCreateStageMatcher;
        functions[SfConstants.NameExprStageOption] = PrepareNameExprStageOptionMatcher;
        // Force, OrAlter, Secure and TemporaryType each get their own handler. A kind with no line
        // here, even a closely related one, reads as null from the table.
        functions[SfConstants.Force] = PrepareForceMatcher;
        functions[SfConstants.OrAlter] = PrepareOrAlterMatcher;
        functions[SfConstants.Secure] = PrepareSecureMatcher;
        functions[SfConstants.TemporaryType] = PrepareTemporaryTypeMatcher;
        // CreateStream is followed by its two source kinds, CreateStreamSourceStage and
        // CreateStreamSourceTable, each with its own slot and delegate.
        functions[SfConstants.CreateStream] = PrepareCreateStreamMatcher;
        functions[SfConstants.CreateStreamSourceStage] = PrepareCreateStreamSourceStageMatcher;
        functions[SfConstants.CreateStreamSourceTable] = PrepareCreateStreamSourceTableMatcher;
        // CreateSequence and its two generator option kinds are three independent entries.
        // DefineSequence, registered earlier, is yet another separate kind.
        functions[SfConstants.CreateSequence] = PrepareCreateSequenceMatcher;
        functions[SfConstants.SequenceGeneratorIncrementByOption] = PrepareSequenceGeneratorIncrementByOptionMatcher;
        functions[SfConstants.SequenceGeneratorStartWithOption] = PrepareSequenceGeneratorStartWithOptionMatcher;
        // ClusterBy and ViewClusterBy, which is registered further down, are distinct kinds. A
        // view node carrying the ViewClusterBy number reaches PrepareViewClusterByMatcher, not
        // this handler.
        functions[SfConstants.ClusterBy] = PrepareClusterByMatcher;
        // Twenty-six entries, from AddColumnDefinition through WithPriorNames, register
        // table-level kinds. AlterColumnDefinition and AlterColumnDefinitionElement are distinct
        // from each other and from AlterColumn at the top of the constructor.
        functions[SfConstants.AddColumnDefinition] = PrepareAddColumnDefinitionMatcher;
        functions[SfConstants.AddOutOfLineConstraint] = PrepareAddOutOfLineConstraintMatcher;
        functions[SfConstants.AlterColumnDefinition] = PrepareAlterColumnDefinitionMatcher;
        functions[SfConstants.AlterColumnDefinitionElement] = PrepareAlterColumnDefinitionElementMatcher;
        functions[SfConstants.AlterTableDropColumn] = PrepareAlterTableDropColumnMatcher;
        functions[SfConstants.AlterTableRename] = PrepareAlterTableRenameMatcher;
        functions[SfConstants.AlterTableStatement] = PrepareAlterTableStatementMatcher;
        functions[SfConstants.AlterTableSwapAction] = PrepareAlterTableSwapActionMatcher;
        functions[SfConstants.AtBeforeTimeTravel] = PrepareAtBeforeTimeTravelMatcher;
        functions[SfConstants.AutoincrementColumnOption] = PrepareAutoincrementColumnOptionMatcher;
        functions[SfConstants.CloneTableSource] = PrepareCloneTableSourceMatcher;
        functions[SfConstants.CollateClause] = PrepareCollateClauseMatcher;
        functions[SfConstants.ColumnDefinitionAsValue] = PrepareColumnDefinitionAsValueMatcher;
        functions[SfConstants.CreateTableLikeClause] = PrepareCreateTableLikeClauseMatcher;
        functions[SfConstants.DescribeTable] = PrepareDescribeTableMatcher;
        functions[SfConstants.EnableDisableConstraintOption] = PrepareEnableDisableConstraintOptionMatcher;
        // HybridTableType and ReadOnlyTableType, and TransientTableScope and VolatileTableScope
        // just below them, are four separate kinds. TableScope, near the end of the list, is a
        // fifth entry with its own handler.
        functions[SfConstants.HybridTableType] = PrepareHybridTableTypeMatcher;
        functions[SfConstants.IdentityColumnOption] = PrepareIdentityColumnOptionMatcher;
        functions[SfConstants.ReadOnlyTableType] = PrepareReadOnlyTableTypeMatcher;
        functions[SfConstants.SearchOptimizationClause] = PrepareSearchOptimizationClauseMatcher;
        functions[SfConstants.SetMaskingPolicy] = PrepareSetMaskingPolicyMatcher;
        functions[SfConstants.TableContentsSourceOption] = PrepareTableContentsSourceOptionMatcher;
        functions[SfConstants.TimeTravelOption] = PrepareTimeTravelOptionMatcher;
        functions[SfConstants.TransientTableScope] = PrepareTransientTableScopeMatcher;
        functions[SfConstants.VolatileTableScope] = PrepareVolatileTableScopeMatcher;
        functions[SfConstants.WithPriorNames] = PrepareWithPriorNamesMatcher;
        // Ten view-related entries follow, from ColumnNameComment through WithTagOption.
        // InlineViewUniqueConstraint, InlineViewPrimaryKeyConstraint and
        // InlineViewReferencesConstraint each resolve to a different Prepare method.
        functions[SfConstants.ColumnNameComment] = PrepareColumnNameCommentMatcher;
        functions[SfConstants.InlineViewUniqueConstraint] = PrepareInlineViewUniqueConstraintMatcher;
        functions[SfConstants.InlineViewPrimaryKeyConstraint] = PrepareInlineViewPrimaryKeyConstraintMatcher;
        functions[SfConstants.InlineViewReferencesConstraint] = PrepareInlineViewReferencesConstraintMatcher;
        functions[SfConstants.OutOfLineViewConstraint] = PrepareOutOfLineViewConstraintMatcher;
        functions[SfConstants.ViewClusterBy] = PrepareViewClusterByMatcher;
        functions[SfConstants.ViewColumnSpecification] = PrepareViewColumnSpecificationMatcher;
        functions[SfConstants.ViewConstraintProperties] = PrepareViewConstraintPropertiesMatcher;
        // ViewCopyGrants has its own slot, separate from the CopyGrants entry registered earlier,
        // so changing one handler leaves the other unaffected.
        functions[SfConstants.ViewCopyGrants] = PrepareViewCopyGrantsMatcher;
        functions[SfConstants.WithTagOption] = PrepareWithTagOptionMatcher;
        functions[SfConstants.CreateTask] = PrepareCreateTaskMatcher;
        // Eight entries, from CopyInto through CopyIntoStagePath, follow. NameExprValue is
        // registered among them, but its slot depends only on its own constant, not on its
        // neighbours.
        functions[SfConstants.CopyInto] = PrepareCopyIntoMatcher;
        functions[SfConstants.CopyIntoColNames] = PrepareCopyIntoColNamesMatcher;
        functions[SfConstants.CopyIntoFromClause] = PrepareCopyIntoFromClauseMatcher;
        functions[SfConstants.CopyIntoFromLiteral] = PrepareCopyIntoFromLiteralMatcher;
        functions[SfConstants.CopyIntoOnError] = PrepareCopyIntoOnErrorMatcher;
        functions[SfConstants.CopyIntoPartitionBy] = PrepareCopyIntoPartitionByMatcher;
        functions[SfConstants.NameExprValue] = PrepareNameExprValueMatcher;
        functions[SfConstants.CopyIntoStagePath] = PrepareCopyIntoStagePathMatcher;
        // Thirteen entries, from ConditionalMultiTableInsertValues through
        // UnconditionalMultiTableInsertValues, register data-changing kinds. MultiTableInsert and
        // InsertMultiTableStatementBody are separate kinds with separate handlers.
        functions[SfConstants.ConditionalMultiTableInsertValues] = PrepareConditionalMultiTableInsertValuesMatcher;
        functions[SfConstants.CopyFilesInto] = PrepareCopyFilesIntoMatcher;
        functions[SfConstants.Delete] = PrepareDeleteMatcher;
        functions[SfConstants.GetPathSegment] = PrepareGetPathSegmentMatcher;
        functions[SfConstants.InsertMultiTableStatementBody] = PrepareInsertMultiTableStatementBodyMatcher;
        functions[SfConstants.InsertStatementStart] = PrepareInsertStatementStartMatcher;
        functions[SfConstants.InsertValuesConstructor] = PrepareInsertValuesConstructorMatcher;
        functions[SfConstants.MergeUsing] = PrepareMergeUsingMatcher;
        functions[SfConstants.MultiTableInsert] = PrepareMultiTableInsertMatcher;
        functions[SfConstants.RemoveStage] = PrepareRemoveStageMatcher;
        functions[SfConstants.StageTableFactor] = PrepareStageTableFactorMatcher;
        functions[SfConstants.TruncateTableStatement] = PrepareTruncateTableStatementMatcher;
        functions[SfConstants.UnconditionalMultiTableInsertValues] = PrepareUnconditionalMultiTableInsertValuesMatcher;
        // Ten expression and literal kinds follow, from CliVariableNameExpr through
        // ValueExpressionInterval. DollarQuotedStringExpr is distinct from
        // DollarCharacterExpression, which is registered later.
        functions[SfConstants.CliVariableNameExpr] = PrepareCliVariableNameExprMatcher;
        functions[SfConstants.DecfloatLiteral] = PrepareDecfloatLiteralMatcher;
        functions[SfConstants.DollarQuotedStringExpr] = PrepareDollarQuotedStringExprMatcher;
        functions[SfConstants.LambdaExpression] = PrepareLambdaExpressionMatcher;
        functions[SfConstants.MultiLineLiteralExpr] = PrepareMultiLineLiteralExprMatcher;
        functions[SfConstants.PeriodLiteral] = PreparePeriodLiteralMatcher;
        functions[SfConstants.SelectAsterisk] = PrepareSelectAsteriskMatcher;
        functions[SfConstants.SemiStructuredAccessExpression] = PrepareSemiStructuredAccessExpressionMatcher;
        functions[SfConstants.SpreadExpression] = PrepareSpreadExpressionMatcher;
        functions[SfConstants.ValueExpressionInterval] = PrepareValueExpressionIntervalMatcher;
        functions[SfConstants.DataTypeSize] = PrepareDataTypeSizeMatcher;
        // Ltrim, Rtrim and Trim are three separate kinds, even though Trim is registered after the
        // sample entries. Each lookup returns its own delegate.
        functions[SfConstants.Ltrim] = PrepareLtrimMatcher;
        functions[SfConstants.Rtrim] = PrepareRtrimMatcher;
        // SampleClause, SampleSeed and SampleSequence are independent entries. A node tagged
        // SampleSeed never reaches PrepareSampleClauseMatcher through this table.
        functions[SfConstants.SampleClause] = PrepareSampleClauseMatcher;
        functions[SfConstants.SampleSeed] = PrepareSampleSeedMatcher;
        functions[SfConstants.SampleSequence] = PrepareSampleSequenceMatcher;
        functions[SfConstants.Trim] = PrepareTrimMatcher;
        // NestedProcedureBody, NestedProcedureDefinition and NestedProcedureHeading each occupy
        // their own slot, so each needs its own constant below 335.
        functions[SfConstants.NestedProcedureBody] = PrepareNestedProcedureBodyMatcher;
        functions[SfConstants.NestedProcedureDefinition] = PrepareNestedProcedureDefinitionMatcher;
        functions[SfConstants.NestedProcedureHeading] = PrepareNestedProcedureHeadingMatcher;
        // Four pivot kinds are registered here. Unpivot, near the end of the list, is a separate
        // entry with its own handler.
        functions[SfConstants.PivotAnyOrderBy] = PreparePivotAnyOrderByMatcher;
        functions[SfConstants.PivotDefaultOnNull] = PreparePivotDefaultOnNullMatcher;
        functions[SfConstants.PivotInItem] = PreparePivotInItemMatcher;
        functions[SfConstants.PivotOperation] = PreparePivotOperationMatcher;
        functions[SfConstants.CharacterSubstringFunctionExpr] = PrepareCharacterSubstringFunctionExprMatcher;
        functions[SfConstants.CommaLengthExpr] = PrepareCommaLengthExprMatcher;
        functions[SfConstants.TryCastFunction] = PrepareTryCastFunctionMatcher;
        // Nine query-level kinds follow, from EmptyQuery through ViewQuerySyntax. QuerySyntax,
        // NestedQuerySyntax and ViewQuerySyntax are distinct from each other and from Query, which
        // is registered later.
        functions[SfConstants.EmptyQuery] = PrepareEmptyQueryMatcher;
        functions[SfConstants.Fetch] = PrepareFetchMatcher;
        // Limit, Offset, Fetch and Top are separate entries. A node of any one of these kinds is
        // routed only to the Prepare method registered for that exact number.
        functions[SfConstants.Limit] = PrepareLimitMatcher;
        functions[SfConstants.NestedQuerySyntax] = PrepareNestedQuerySyntaxMatcher;
        functions[SfConstants.Offset] = PrepareOffsetMatcher;
        functions[SfConstants.QuerySyntax] = PrepareQuerySyntaxMatcher;
        functions[SfConstants.SelectBody] = PrepareSelectBodyMatcher;
        functions[SfConstants.Top] = PrepareTopMatcher;
        functions[SfConstants.ViewQuerySyntax] = PrepareViewQuerySyntaxMatcher;
        functions[SfConstants.WithManagedAccess] = PrepareWithManagedAccessMatcher;
        // The last 76 entries, from ScriptingBlock through While, register block, statement and
        // declaration kinds. As everywhere else in the table, each one's slot comes only from its
        // constant's value.
        functions[SfConstants.ScriptingBlock] = PrepareScriptingBlockMatcher;
        functions[SfConstants.AssignStat] = PrepareAssignStatMatcher;
        functions[SfConstants.AsStringBody] = PrepareAsStringBodyMatcher;
        functions[SfConstants.AtName] = PrepareAtNameMatcher;
        functions[SfConstants.Begin] = PrepareBeginMatcher;
        // Caller and Owner are two kinds with two handlers, both separate from ExecuteAsClause,
        // which is registered earlier.
        functions[SfConstants.Caller] = PrepareCallerMatcher;
        functions[SfConstants.Owner] = PrepareOwnerMatcher;
        functions[SfConstants.CloneStatement] = PrepareCloneStatementMatcher;
        functions[SfConstants.ColonAssign] = PrepareColonAssignMatcher;
        functions[SfConstants.CommentOn] = PrepareCommentOnMatcher;
        functions[SfConstants.CommentOnDynamicTable] = PrepareCommentOnDynamicTableMatcher;
        functions[SfConstants.Commit] = PrepareCommitMatcher;
        // CompoundStat, AssignStat and Stat are three distinct entries. A lookup with Stat returns
        // PrepareStatMatcher, never the handler for a compound or assignment kind.
        functions[SfConstants.CompoundStat] = PrepareCompoundStatMatcher;
        functions[SfConstants.ComputedColumnDefinition] = PrepareComputedColumnDefinitionMatcher;
        functions[SfConstants.CreateIcebergTableStart] = PrepareCreateIcebergTableStartMatcher;
        functions[SfConstants.CursorDeclaration] = PrepareCursorDeclarationMatcher;
        functions[SfConstants.DefaultDDLCollation] = PrepareDefaultDDLCollationMatcher;
        functions[SfConstants.DefaultMode] = PrepareDefaultModeMatcher;
        functions[SfConstants.DefaultSequenceColumnOption] = PrepareDefaultSequenceColumnOptionMatcher;
        functions[SfConstants.DollarCharacterExpression] = PrepareDollarCharacterExpressionMatcher;
        // DoubleDollarSignBody, ExecuteDollarSignBody and ExecuteImmediateFromBody each map to
        // their own handler. AsStringBody and ProcedureJsBody are further separate body kinds in
        // this list.
        functions[SfConstants.DoubleDollarSignBody] = PrepareDoubleDollarSignBodyMatcher;
        functions[SfConstants.DropFunction] = PrepareDropFunctionMatcher;
        functions[SfConstants.DropProcedure] = PrepareDropProcedureMatcher;
        functions[SfConstants.DummyColumnDefinition] = PrepareDummyColumnDefinitionMatcher;
        functions[SfConstants.ElseIf] = PrepareElseIfMatcher;
        functions[SfConstants.ElseIntoStatement] = PrepareElseIntoStatementMatcher;
        functions[SfConstants.ErrorStateCondition] = PrepareErrorStateConditionMatcher;
        functions[SfConstants.ErrorTableName] = PrepareErrorTableNameMatcher;
        // Four exception kinds follow, from ExceptionData through ExceptionOther, plus
        // ErrorStateCondition and ErrorTableName just before them. Each is a separate slot and a
        // separate delegate.
        functions[SfConstants.ExceptionData] = PrepareExceptionDataMatcher;
        functions[SfConstants.ExceptionDeclaration] = PrepareExceptionDeclarationMatcher;
        functions[SfConstants.ExceptionHandler] = PrepareExceptionHandlerMatcher;
        functions[SfConstants.ExceptionOther] = PrepareExceptionOtherMatcher;
        functions[SfConstants.ExecuteDbtProjectStat] = PrepareExecuteDbtProjectStatMatcher;
        functions[SfConstants.ExecuteDollarSignBody] = PrepareExecuteDollarSignBodyMatcher;
        functions[SfConstants.ExecuteImmediateFromBody] = PrepareExecuteImmediateFromBodyMatcher;
        functions[SfConstants.ExecuteTaskStatement] = PrepareExecuteTaskStatementMatcher;
        functions[SfConstants.ExprOuterJoin] = PrepareExprOuterJoinMatcher;
        // File, FileLiteral and FileUri are three distinct kinds. A lookup with FileUri reaches
        // only PrepareFileUriMatcher.
        functions[SfConstants.File] = PrepareFileMatcher;
        functions[SfConstants.FileLiteral] = PrepareFileLiteralMatcher;
        functions[SfConstants.FileUri] = PrepareFileUriMatcher;
        // ForCursorBody, ForRangeBody and ForWithDeclarationStat are registered one after another
        // but are independent slots, so removing one leaves the other two still resolvable.
        functions[SfConstants.ForCursorBody] = PrepareForCursorBodyMatcher;
        functions[SfConstants.ForRangeBody] = PrepareForRangeBodyMatcher;
        functions[SfConstants.ForWithDeclarationStat] = PrepareForWithDeclarationStatMatcher;
        functions[SfConstants.Get] = PrepareGetMatcher;
        // Global and Local are two separate kinds. If their constants were equal, the Local line
        // would overwrite the Global one, and PrepareGlobalMatcher would be unreachable through
        // the table.
        functions[SfConstants.Global] = PrepareGlobalMatcher;
        functions[SfConstants.Local] = PrepareLocalMatcher;
        functions[SfConstants.IdentifierName] = PrepareIdentifierNameMatcher;
        functions[SfConstants.IfStatement] = PrepareIfStatementMatcher;
        functions[SfConstants.InlineDeclaration] = PrepareInlineDeclarationMatcher;
        functions[SfConstants.List] = PrepareListMatcher;
        functions[SfConstants.MaxDataExtensionTime] = PrepareMaxDataExtensionTimeMatcher;
        functions[SfConstants.NameExprGetOption] = PrepareNameExprGetOptionMatcher;
        functions[SfConstants.NameExprPutOption] = PrepareNameExprPutOptionMatcher;
        functions[SfConstants.ObjectConstruct] = PrepareObjectConstructMatcher;
        functions[SfConstants.ObjectConstructEntry] = PrepareObjectConstructEntryMatcher;
        functions[SfConstants.ParameterDeclaration] = PrepareParameterDeclarationMatcher;
        functions[SfConstants.PipeStatement] = PreparePipeStatementMatcher;
        functions[SfConstants.ProcedureJsBody] = PrepareProcedureJsBodyMatcher;
        // Put and Query are adjacent only in the text. Put is distinct from NameExprPutOption, and
        // Query from QuerySyntax; each has its own slot and handler.
        functions[SfConstants.Put] = PreparePutMatcher;
        functions[SfConstants.Query] = PrepareQueryMatcher;
        functions[SfConstants.Raise] = PrepareRaiseMatcher;
        functions[SfConstants.ResultsetDeclaration] = PrepareResultsetDeclarationMatcher;
        functions[SfConstants.RowAccessPolicy] = PrepareRowAccessPolicyMatcher;
        // ShowPrimaryKeysStatement and ShowStatement are separate kinds. A lookup with the
        // primary-keys constant returns its own delegate, not the general show handler.
        functions[SfConstants.ShowPrimaryKeysStatement] = PrepareShowPrimaryKeysStatementMatcher;
        functions[SfConstants.ShowStatement] = PrepareShowStatementMatcher;
        // The constant and the handler are used with the same spelling, SpecificLanguague, on both
        // sides. Renaming only one of them would break compilation.
        functions[SfConstants.SpecificLanguague] = PrepareSpecificLanguagueMatcher;
        functions[SfConstants.Stat] = PrepareStatMatcher;
        functions[SfConstants.SystemFunctionCall] = PrepareSystemFunctionCallMatcher;
        functions[SfConstants.TableScope] = PrepareTableScopeMatcher;
        functions[SfConstants.Unpivot] = PrepareUnpivotMatcher;
        functions[SfConstants.UseStatement] = PrepareUseStatementMatcher;
        functions[SfConstants.Using] = PrepareUsingMatcher;
        functions[SfConstants.UsingTemplateTableSource] = PrepareUsingTemplateTableSourceMatcher;
        functions[SfConstants.VariableDeclarationSpecification] = PrepareVariableDeclarationSpecificationMatcher;
        functions[SfConstants.WhenIntoStatement] = PrepareWhenIntoStatementMatcher;
        // This is the last assignment. When the constructor returns, every slot written above
        // holds a delegate, and any index not used here still holds null. Any caller reading the
        // table must therefore handle a null entry for unregistered kinds.
        functions[SfConstants.While] = PrepareWhileMatcher;
    }

}
