/*
 * Builds the lookup table that the SqlTemplateReader base type asks for through its Setup member:
 * each template key string maps to an array of TdConstants node-type codes grouped under that key.
 * The class has no fields. Its only data flow is a series of Add calls into a local dictionary,
 * followed by returning it. Keys are unique and compared exactly, but one code may sit under
 * several keys, so the groups overlap rather than split the codes cleanly. Compound is by far the
 * widest group and repeats the members of many of the smaller ones.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Code-coverage tools skip this class because of this attribute. The class holds no state, and
    /// Setup is its only member, so its whole behaviour is the table that Setup returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TdTemplateReader: SqlTemplateReader
    {
        /// <summary>
        /// Returns the key-to-codes table. Every entry is written out as a literal array, and none
        /// is computed from another entry. Adding a group means one more Add call here. Changing a
        /// group means editing its array in place, and any copies of the same codes under other
        /// keys must then be kept in step by hand.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // The dictionary uses the default string comparer, so keys match ordinally and
            // case-sensitively: a lookup for "keyword" would not find the "Keyword" entry below.
            // It is created locally on each call, so nothing is shared between calls or instances.
            Dictionary<string, int[]> dicTemplateKey_NodeType = new Dictionary<string, int[]>();
            // Dictionary.Add throws ArgumentException when the key is already present, so each key
            // string below may appear only once. A repeated key makes the whole Setup call fail
            // rather than merging or replacing arrays. Within an array the codes keep the order
            // written, and duplicates inside one array are not checked.
            dicTemplateKey_NodeType.Add("AbstractRangeExpression",new int[] {
                    TdConstants.RangeExpressionBetween,
                        TdConstants.RangeExpressionNoRange,
                        TdConstants.RangeExpressionUnknown,
                        TdConstants.RangeExpressionWhere,
                });
            // AlterPartitioning groups three partitioning codes. None of them is repeated under
            // Compound or any other key, so this array is the only place they are grouped.
            dicTemplateKey_NodeType.Add("AlterPartitioning",new int[] {
                    TdConstants.AddDropRangeExpressionWith,
                        TdConstants.AlterPartitioningPartition,
                        TdConstants.NotPartitioned,
                });
            // Eleven alter-table option codes, each listed only under this key. A new alter option
            // constant is not part of this group until it is appended to this array.
            dicTemplateKey_NodeType.Add("AlterTableAlterOptions",new int[] {
                    TdConstants.AlterOptionsAddColumnName,
                        TdConstants.AlterOptionsAddColumnNameConstraint,
                        TdConstants.AlterOptionsDropCheck,
                        TdConstants.AlterOptionsDropConstraintName,
                        TdConstants.AlterOptionsDropForeign,
                        TdConstants.AlterOptionsDropIdentity,
                        TdConstants.AlterOptionsDropInconsistent,
                        TdConstants.AlterOptionsDropPeriodFor,
                        TdConstants.AlterOptionsDropSequenceNameConstraint,
                        TdConstants.AlterOptionsModify,
                        TdConstants.AlterOptionsRename,
                });
            // The Keyword group mixes codes whose names end in Keyword with several ending in
            // Alias, such as ComputationalOperationAlias, CommentOnAlias and
            // HexadecimalLiteralAlias. Membership comes from this listing, not from the name.
            // Codes such as DateformKeyword here are separate constants from Dateform, which sits
            // under Option and Compound.
            dicTemplateKey_NodeType.Add("Keyword",new int[] {
                    TdConstants.AfterJournalValuesKeyword,
                        TdConstants.BeginOrEndKeyword,
                        TdConstants.BinaryJsonKeyword,
                        TdConstants.BlockCompressionValueKeyword,
                        TdConstants.CalendarValueKeyword,
                        TdConstants.CharacterSetKeyword,
                        TdConstants.CollationValueKeyword,
                        TdConstants.CurrentSequencedKeyword,
                        TdConstants.DatasetStorageFormatKeyword,
                        TdConstants.DateformKeyword,
                        TdConstants.DocumentContentKeyword,
                        TdConstants.DocumentContentSequenceKeyword,
                        TdConstants.FunctionActionsKeyword,
                        TdConstants.FunctionValuesKeyword,
                        TdConstants.InExCludingKeyword,
                        TdConstants.InsInsertKeyword,
                        TdConstants.IOUnitsKeyword,
                        TdConstants.LanguageNameKeyword,
                        TdConstants.LoggingOptionKeyword,
                        TdConstants.NoReadsModifiesKeyword,
                        TdConstants.NotationValueKeyword,
                        TdConstants.ObjectNameKeyword,
                        TdConstants.ParameterStyleKeyword,
                        TdConstants.PrivilegeKeyword,
                        TdConstants.SessionDebugTypeKeyword,
                        TdConstants.SetOrResetKeyword,
                        TdConstants.SetRoleValuesKeyword,
                        TdConstants.ShowObjectKeyword,
                        TdConstants.SingleOrMultipleKeyword,
                        TdConstants.SubstrFunctionSeparatorKeyword,
                        TdConstants.SubstrSubstringKeyword,
                        TdConstants.TemporaryVolatileKeyword,
                        TdConstants.TimeZoneKeywordEnum,
                        TdConstants.TransactionTimeValidTimeKeyword,
                        TdConstants.UdtGrantKeyword,
                        TdConstants.XmlCommonFunctionsKeywords,
                        TdConstants.XmlOrXmlTypeKeyword,
                        TdConstants.ComputationalOperationAlias,
                        TdConstants.JsonAggOrComposeAlias,
                        TdConstants.JsonShredBatchAlias,
                        TdConstants.HexadecimalLiteralAlias,
                        TdConstants.FlushOptionsKeyword,
                        TdConstants.CommentOnAlias,
                        TdConstants.ServerCharacterSetKeyword,
                        TdConstants.AsOrToKeyword,
                        TdConstants.TriggerExecutionStatusKeyword,
                });
            // A one-code group: DotDoubleDotOperator is the only code under Operator. It is still
            // written as an array so that every value has the int[] type that the dictionary
            // requires.
            dicTemplateKey_NodeType.Add("Operator",new int[] {
                    TdConstants.DotDoubleDotOperator,
                });
            // The three value codes under AtTimeZoneValue are repeated under Compound, which also
            // lists AtTimeZone itself. The two arrays are separate objects, so editing one does
            // not update the other.
            dicTemplateKey_NodeType.Add("AtTimeZoneValue",new int[] {
                    TdConstants.LocalValue,
                        TdConstants.SourceValue,
                        TdConstants.TimeZoneValue,
                });
            // Two cast-argument forms, by data attribute and by type. Neither appears under any
            // other key.
            dicTemplateKey_NodeType.Add("CastArgumentValue",new int[] {
                    TdConstants.CastArgumentByDataAttribute,
                        TdConstants.CastArgumentByType,
                });
            // Case-specific and not-case-specific column constraint codes, listed only here.
            // CaseSpecificAttribute under DataTypeAttribute and CaseSpecificKeyword under
            // CaseSpecificKeywordAbstract are different constants in other groups.
            dicTemplateKey_NodeType.Add("CaseSpecificColumnConstraintBase",new int[] {
                    TdConstants.CaseSpecificColumnConstraint,
                        TdConstants.NotCaseSpecificColumnConstraint,
                });
            // Both compress body codes are repeated in Compound. There they sit next to
            // CompressPhrase, CompressUsing and DecompressUsing, which only Compound lists.
            dicTemplateKey_NodeType.Add("CompressBody",new int[] {
                    TdConstants.CompressConstant,
                        TdConstants.CompressConstantSequence,
                });
            // The single-statement and multiple-statement handler codes. Both are repeated under
            // Compound in the same order.
            dicTemplateKey_NodeType.Add("ConditionHandlerStatement",new int[] {
                    TdConstants.HandlerMultipleStatements,
                        TdConstants.HandlerSingleStatement,
                });
            // CreateSetOption holds exactly MultiSet and Set, and both are repeated under
            // Compound.
            dicTemplateKey_NodeType.Add("CreateSetOption",new int[] {
                    TdConstants.MultiSet,
                        TdConstants.Set,
                });
            // The two scope-ordering codes for create-table attributes, listed only here.
            // CreateTableProperty, by contrast, appears only in Compound.
            dicTemplateKey_NodeType.Add("CreateTableAttributes",new int[] {
                    TdConstants.CreateTableOptionScope,
                        TdConstants.CreateTableScopeOption,
                });
            // AfterJournalValues lists AfterJournalValuesEnums and AfterJournalValuesNotLocal, and
            // both reappear under Compound. AfterJournalValuesKeyword is a different code and sits
            // under Keyword.
            dicTemplateKey_NodeType.Add("AfterJournalValues",new int[] {
                    TdConstants.AfterJournalValuesEnums,
                        TdConstants.AfterJournalValuesNotLocal,
                });
            // CDKeyword and CreateDatabaseKeyword, both repeated under Compound.
            dicTemplateKey_NodeType.Add("CreateDatabaseKeywordAbstract",new int[] {
                    TdConstants.CDKeyword,
                        TdConstants.CreateDatabaseKeyword,
                });
            // DataBaseName, DropDatabase and HelpDatabase, none of which appears under another
            // key. DropDatabaseGrant in Compound is a separate constant.
            dicTemplateKey_NodeType.Add("DataBaseNameBase",new int[] {
                    TdConstants.DataBaseName,
                        TdConstants.DropDatabase,
                        TdConstants.HelpDatabase,
                });
            // Fourteen data-type attribute codes, each also listed in Compound.
            // WithTimeZoneAttribute comes first here, but Compound places it beside its time-zone
            // codes, so the two lists are not in the same order.
            dicTemplateKey_NodeType.Add("DataTypeAttribute",new int[] {
                    TdConstants.WithTimeZoneAttribute,
                        TdConstants.AutoColumnAttribute,
                        TdConstants.CaseSpecificAttribute,
                        TdConstants.CharacterSetDataTypeAttribute,
                        TdConstants.ConstraintAttribute,
                        TdConstants.DefaultClauseAttribute,
                        TdConstants.FormatDataTypeAttribute,
                        TdConstants.NamedAttribute,
                        TdConstants.NoCompressAttribute,
                        TdConstants.NotNullAttribute,
                        TdConstants.TitleDataTypeAttribute,
                        TdConstants.UpperCaseAttribute,
                        TdConstants.WithDefaultAttribute,
                        TdConstants.WithSchemaAttribute,
                });
            // The key is MonitorPrivilegesList, but its only code is MonitorExcludePrivileges. The
            // TdConstants.MonitorPrivilegesList constant is not in this array; it appears only
            // under Compound.
            dicTemplateKey_NodeType.Add("MonitorPrivilegesList",new int[] {
                    TdConstants.MonitorExcludePrivileges,
                });
            // Two hash function codes that are not repeated under any other key. Compound lists
            // the separate Hash constant instead.
            dicTemplateKey_NodeType.Add("BaseHashFunction",new int[] {
                    TdConstants.HashampFunction,
                        TdConstants.HashbakampFunction,
                });
            // The name and query ON-option codes, both repeated under Compound.
            dicTemplateKey_NodeType.Add("OnOption",new int[] {
                    TdConstants.NameOnOption,
                        TdConstants.QueryOnOption,
                });
            // Strip is listed before Preserve. These two codes are the whole group, and neither
            // appears elsewhere.
            dicTemplateKey_NodeType.Add("PreserveOrStrip",new int[] {
                    TdConstants.StripKeyword,
                        TdConstants.PreserveKeyword,
                });
            // XmlAgg is the sole XmlFunction code. XmlCommonFunctionsKeywords is a separate code
            // under Keyword.
            dicTemplateKey_NodeType.Add("XmlFunction",new int[] {
                    TdConstants.XmlAgg,
                });
            // Three JSON access forms, all repeated in Compound. Compound also adds JsonArrayStep
            // and JsonArrayStepSlicePart, which are not part of this group.
            dicTemplateKey_NodeType.Add("JsonAccess",new int[] {
                    TdConstants.JsonArrayAccess,
                        TdConstants.JsonObjectMemberAccess,
                        TdConstants.JsonWildcardAccess,
                });
            // Four array-step element forms, all repeated under Compound. JsonArrayStep itself and
            // JsonArrayStepSlicePart are not members of this group, even though Compound lists
            // them next to these.
            dicTemplateKey_NodeType.Add("JsonArrayStepElement",new int[] {
                    TdConstants.JsonArrayStepIndexList,
                        TdConstants.JsonArrayStepInteger,
                        TdConstants.JsonArrayStepPointer,
                        TdConstants.JsonArrayStepSlice,
                });
            // Only the checkpoint and end forms. IsolatedLoadingInSession and the isolated-loading
            // purpose codes are grouped under other keys.
            dicTemplateKey_NodeType.Add("BaseIsolatedLoading",new int[] {
                    TdConstants.CheckpointIsolatedLoading,
                        TdConstants.EndIsolatedLoading,
                });
            // Three limit conditions, all repeated in Compound. The QueryLoggingLimit code in
            // Compound is not part of this group.
            dicTemplateKey_NodeType.Add("QueryLoggingLimitCondition",new int[] {
                    TdConstants.LoggingLimitSqlText,
                        TdConstants.LoggingLimitSummary,
                        TdConstants.LoggingLimitThreshold,
                });
            // Ten object kinds, all repeated under Compound. Compound also lists
            // OnLogAccessObjects, which is not a member here.
            dicTemplateKey_NodeType.Add("LogAccessObject",new int[] {
                    TdConstants.LogAccessAuthorization,
                        TdConstants.LogAccessDatabase,
                        TdConstants.LogAccessFunction,
                        TdConstants.LogAccessFunctionMapping,
                        TdConstants.LogAccessMacro,
                        TdConstants.LogAccessProcedure,
                        TdConstants.LogAccessTable,
                        TdConstants.LogAccessType,
                        TdConstants.LogAccessUser,
                        TdConstants.LogAccessView,
                });
            // Four frequency codes, all repeated under Compound. The key string has to be matched
            // exactly as written, because keys are compared ordinally.
            dicTemplateKey_NodeType.Add("LoggingFrecuency",new int[] {
                    TdConstants.LoggingFrecuencyEach,
                        TdConstants.LoggingFrecuencyFirst,
                        TdConstants.LoggingFrecuencyFirstAndLast,
                        TdConstants.LoggingFrecuencyLast,
                });
            // Five begin-query-logging option codes, all repeated in Compound.
            dicTemplateKey_NodeType.Add("BeginQueryLoggingOption",new int[] {
                    TdConstants.LoggingDetailedStatsUsageOption,
                        TdConstants.LoggingKeywordOption,
                        TdConstants.LoggingLockOption,
                        TdConstants.LoggingObjectsOption,
                        TdConstants.LoggingXmlPlanOption,
                });
            // Two query-capture WITH options, both repeated in Compound alongside
            // QueryCaptureWith, which this group omits.
            dicTemplateKey_NodeType.Add("QueryCaptureWithOption",new int[] {
                    TdConstants.QueryCaptureDetailedStatUsageOption,
                        TdConstants.QueryCaptureVerboseOption,
                });
            // The begin, end, replace and show query-logging codes. None is repeated in Compound,
            // which lists BegingQueryLoggingWithOptions instead.
            dicTemplateKey_NodeType.Add("BaseQueryLogging",new int[] {
                    TdConstants.BeginQueryLogging,
                        TdConstants.EndQueryLogging,
                        TdConstants.ReplaceQueryLogging,
                        TdConstants.ShowQueryLogging,
                });
            // BeginLogging and EndLogging only, listed nowhere else.
            dicTemplateKey_NodeType.Add("LoggingBase",new int[] {
                    TdConstants.BeginLogging,
                        TdConstants.EndLogging,
                });
            // Three ON forms, all repeated in Compound. Compound also lists
            // QueryLoggingOnAllUserAccount, which is not a member here.
            dicTemplateKey_NodeType.Add("QueryLoggingOn",new int[] {
                    TdConstants.QueryLoggingOnAllUser,
                        TdConstants.QueryLoggingOnApplName,
                        TdConstants.QueryLoggingOnUserOrDatabase,
                });
            // AllOperations, GrantOperation and OperationsList, all repeated in Compound. Compound
            // also lists Operation, which this group omits.
            dicTemplateKey_NodeType.Add("Operations",new int[] {
                    TdConstants.AllOperations,
                        TdConstants.GrantOperation,
                        TdConstants.OperationsList,
                });
            // Seven comparison codes. The same seven appear in the same order under
            // EvaluationOperation and as the first seven entries of BinaryOperation. A new
            // comparison code therefore has to be added to all three arrays to keep them matching.
            dicTemplateKey_NodeType.Add("ComparisonOperation",new int[] {
                    TdConstants.Eql,
                        TdConstants.Gt,
                        TdConstants.GtEq,
                        TdConstants.Lt,
                        TdConstants.LtEq,
                        TdConstants.Ne,
                        TdConstants.NotEq,
                });
            // BinaryOperation is the union of ComparisonOperation and CalculationOperation: the
            // seven comparison codes followed by Concatenation and PIntersectExpr. It is written
            // out rather than built from those arrays, so nothing keeps the three in step
            // automatically. For example, Gt ends up listed under three keys: ComparisonOperation,
            // BinaryOperation and EvaluationOperation.
            dicTemplateKey_NodeType.Add("BinaryOperation",new int[] {
                    TdConstants.Eql,
                        TdConstants.Gt,
                        TdConstants.GtEq,
                        TdConstants.Lt,
                        TdConstants.LtEq,
                        TdConstants.Ne,
                        TdConstants.NotEq,
                        TdConstants.Concatenation,
                        TdConstants.PIntersectExpr,
                });
            // The two non-comparison codes of BinaryOperation. Concatenation here is a different
            // constant from UnicodeConcatenation under ImplicitConcatenation.
            dicTemplateKey_NodeType.Add("CalculationOperation",new int[] {
                    TdConstants.Concatenation,
                        TdConstants.PIntersectExpr,
                });
            // Same content and order as ComparisonOperation, but held in a separate array under
            // its own key.
            dicTemplateKey_NodeType.Add("EvaluationOperation",new int[] {
                    TdConstants.Eql,
                        TdConstants.Gt,
                        TdConstants.GtEq,
                        TdConstants.Lt,
                        TdConstants.LtEq,
                        TdConstants.Ne,
                        TdConstants.NotEq,
                });
            // Five null-handling option codes, none repeated under another key. NullHandling in
            // Compound is a different constant.
            dicTemplateKey_NodeType.Add("OptionOnNull",new int[] {
                    TdConstants.OptionAbsentOnNull,
                        TdConstants.OptionEmptyOnNull,
                        TdConstants.OptionNilOnNoContent,
                        TdConstants.OptionNilOnNull,
                        TdConstants.OptionNullOnNull,
                });
            // CaseSpecificKeyword and CSKeyword. Compound repeats both and adds
            // CaseSpecificPhrase, which is not a member here.
            dicTemplateKey_NodeType.Add("CaseSpecificKeywordAbstract",new int[] {
                    TdConstants.CaseSpecificKeyword,
                        TdConstants.CSKeyword,
                });
            // Three character-set phrase codes, all repeated in Compound. CharacterSetKeyword
            // under Keyword and CharacterSetDataTypeAttribute under DataTypeAttribute are separate
            // constants.
            dicTemplateKey_NodeType.Add("AbstractCharacterDataType",new int[] {
                    TdConstants.CharacterSetPhrase,
                        TdConstants.CharactersSetPhrase,
                        TdConstants.CharSetPhrase,
                });
            // UcKeyword and UppercaseKeyword. Compound repeats both and adds UppercasePhrase.
            // UpperCaseAttribute under DataTypeAttribute is a different constant.
            dicTemplateKey_NodeType.Add("UppercaseKeywordAbstract",new int[] {
                    TdConstants.UcKeyword,
                        TdConstants.UppercaseKeyword,
                });
            // Three procedure-parameter attributes, all repeated in Compound.
            dicTemplateKey_NodeType.Add("ProcedureParameterAttribute",new int[] {
                    TdConstants.ProcedureParameterCaseSpecificAttribute,
                        TdConstants.ProcedureParameterCharacterSetAttribute,
                        TdConstants.ProcedureParameterLocatorAttribute,
                });
            // AlterFunctionAction and AlterValues. Compound also lists AlterFunctionValuesOption
            // and AlterValuesExpression, which are not part of this group.
            dicTemplateKey_NodeType.Add("AlterOption",new int[] {
                    TdConstants.AlterFunctionAction,
                        TdConstants.AlterValues,
                });
            // The session and transaction forms, both repeated in Compound.
            dicTemplateKey_NodeType.Add("ForSetQueryBand",new int[] {
                    TdConstants.ForSessionSetQueryBand,
                        TdConstants.ForTransactionSetQueryBand,
                });
            // The enabled and off trace options, both repeated in Compound.
            dicTemplateKey_NodeType.Add("FunctionTraceOption",new int[] {
                    TdConstants.FunctionTraceOptionEnabled,
                        TdConstants.FunctionTraceOptionOff,
                });
            // RequestKeyword before SessionKeyword. Neither appears under another key.
            dicTemplateKey_NodeType.Add("SessionOrRequestKeyword",new int[] {
                    TdConstants.RequestKeyword,
                        TdConstants.SessionKeyword,
                });
            // Four SET TIME ZONE value forms, all repeated in Compound. TimeZoneValues near the
            // end is a separate key with different codes.
            dicTemplateKey_NodeType.Add("SetTimeZoneValue",new int[] {
                    TdConstants.SetTimeZoneExpr,
                        TdConstants.SetTimeZoneLocal,
                        TdConstants.SetTimeZoneString,
                        TdConstants.SetTimeZoneUser,
                });
            // Three insert value shapes, none repeated elsewhere. ValuesSequence in Compound is a
            // different constant.
            dicTemplateKey_NodeType.Add("InsertIntoValues",new int[] {
                    TdConstants.InsertColumnsSelect,
                        TdConstants.InsertColumnsValuesSequence,
                        TdConstants.InsertValuesSequence,
                });
            // The delete and insert forms, both repeated in Compound.
            dicTemplateKey_NodeType.Add("AlterTableToCurrentWithValue",new int[] {
                    TdConstants.AlterTableWithDelete,
                        TdConstants.AlterTableWithInsert,
                });
            // The hash-index and join-index help codes, listed only here.
            dicTemplateKey_NodeType.Add("BaseHelpIndex",new int[] {
                    TdConstants.HelpHashIndex,
                        TdConstants.HelpJoinIndex,
                });
            // Two character literal forms, listed only here. HexadecimalLiteralAlias under Keyword
            // is a separate constant.
            dicTemplateKey_NodeType.Add("CharacterStringLiteral",new int[] {
                    TdConstants.CharsetSuffixedCharacterLiteral,
                        TdConstants.HexadecimalCharacterLiteral,
                });
            // Four collect-column options, all in Compound. Compound also lists
            // CollectColumnAsStatistics and CollectColumnSequenceData, which this group omits.
            dicTemplateKey_NodeType.Add("CollectColumnOptions",new int[] {
                    TdConstants.CollectColumnMultipleData,
                        TdConstants.CollectColumnPartition,
                        TdConstants.CollectColumnSingleData,
                        TdConstants.CollectColumnStatistics,
                });
            // CollectColumn, CollectIndex and CollectIndexDefinition, all repeated in Compound.
            dicTemplateKey_NodeType.Add("CollectExpr",new int[] {
                    TdConstants.CollectColumn,
                        TdConstants.CollectIndex,
                        TdConstants.CollectIndexDefinition,
                });
            // Four USING options, all repeated in Compound together with CollectUsing itself.
            dicTemplateKey_NodeType.Add("CollectUsingOptions",new int[] {
                    TdConstants.CollectUsingMaxIntervalsOption,
                        TdConstants.CollectUsingMaxValueLengthOption,
                        TdConstants.CollectUsingSampleOption,
                        TdConstants.CollectUsingThresholdOption,
                });
            // DaysKeyword and PercentKeyword, both repeated in Compound.
            dicTemplateKey_NodeType.Add("DaysOrPercent",new int[] {
                    TdConstants.DaysKeyword,
                        TdConstants.PercentKeyword,
                });
            // ColumnKeyword and RowKeyword only, neither of which is in Compound.
            dicTemplateKey_NodeType.Add("ColumnOrRowKeyword",new int[] {
                    TdConstants.ColumnKeyword,
                        TdConstants.RowKeyword,
                });
            // The same two codes as ColumnOrRowKeyword, with SystemKeyword placed between them.
            // The position of RowKeyword therefore differs between the two arrays.
            dicTemplateKey_NodeType.Add("ColumnRowSystemKeyword",new int[] {
                    TdConstants.ColumnKeyword,
                        TdConstants.SystemKeyword,
                        TdConstants.RowKeyword,
                });
            // The multiple-column and single-column partitioning codes, both repeated in Compound
            // alongside MultipleColumns.
            dicTemplateKey_NodeType.Add("ColumnsPartitioning",new int[] {
                    TdConstants.MultipleColumnsPartitioning,
                        TdConstants.SingleColumnPartitioning,
                });
            // Compound is the widest group. It is laid out in runs that copy many smaller keys,
            // such as time zone, compress, data-type attributes, JSON, logging, locking, options
            // and user settings. Between those runs sit codes that belong to no smaller key, such
            // as AtTimeZone, CT and the many codes ending in Grant. Because the runs are copies, a
            // code added to a smaller group is not in Compound until it is written here too. The
            // comparison, Keyword and index groups are not copied here.
            dicTemplateKey_NodeType.Add("Compound",new int[] {
                    TdConstants.AtTimeZone,
                        TdConstants.LocalValue,
                        TdConstants.SourceValue,
                        TdConstants.TimeZoneValue,
                        TdConstants.WithTimeZoneAttribute,
                        TdConstants.CommentOnObjectNameOnly,
                        TdConstants.ObjectName,
                        TdConstants.CompressConstant,
                        TdConstants.CompressConstantSequence,
                        TdConstants.CompressPhrase,
                        TdConstants.CompressUsing,
                        TdConstants.DecompressUsing,
                        TdConstants.HandlerMultipleStatements,
                        TdConstants.HandlerSingleStatement,
                        TdConstants.ReferencesClause,
                        TdConstants.VaryingClause,
                        TdConstants.VaryingColumnsOption,
                        TdConstants.VaryingUsingFunctionOption,
                        TdConstants.CreateForeignTableStart,
                        TdConstants.UsingExternalTable,
                        TdConstants.UsingExternalTableOption,
                        TdConstants.CreateTableProperty,
                        TdConstants.CT,
                        TdConstants.MultiSet,
                        TdConstants.Set,
                        TdConstants.AfterJournalValuesEnums,
                        TdConstants.AfterJournalValuesNotLocal,
                        TdConstants.CDKeyword,
                        TdConstants.CreateDatabaseKeyword,
                        TdConstants.OverrideOnError,
                        TdConstants.Skew,
                        TdConstants.StorageOption,
                        TdConstants.AutoColumnAttribute,
                        TdConstants.CaseSpecificAttribute,
                        TdConstants.CharacterSetDataTypeAttribute,
                        TdConstants.ConstraintAttribute,
                        TdConstants.DefaultClauseAttribute,
                        TdConstants.FormatDataTypeAttribute,
                        TdConstants.NamedAttribute,
                        TdConstants.NoCompressAttribute,
                        TdConstants.NotNullAttribute,
                        TdConstants.TitleDataTypeAttribute,
                        TdConstants.UpperCaseAttribute,
                        TdConstants.WithDefaultAttribute,
                        TdConstants.WithSchemaAttribute,
                        TdConstants.MonitorPrivilegesList,
                        TdConstants.MonitorExcludePrivileges,
                        TdConstants.MonitorPrivilege,
                        TdConstants.PermanentUsers,
                        TdConstants.PrivilegeAction,
                        TdConstants.PrivilegeOption,
                        TdConstants.WithProfile,
                        TdConstants.WithRoleNames,
                        TdConstants.ByExpressionSequence,
                        TdConstants.ExecuteMap,
                        TdConstants.HashOrPartitionOrDimension,
                        TdConstants.OutTable,
                        TdConstants.OutTableSequence,
                        TdConstants.TableOperatorOnClause,
                        TdConstants.CalcType,
                        TdConstants.ColumnNameDataTypeList,
                        TdConstants.HashBy,
                        TdConstants.LocalOrderBy,
                        TdConstants.NullHandling,
                        TdConstants.Output,
                        TdConstants.ReturnsNameOrList,
                        TdConstants.SysFnLibDot,
                        TdConstants.SysLibDot,
                        TdConstants.UsingPhase,
                        TdConstants.NameOnOption,
                        TdConstants.QueryOnOption,
                        TdConstants.AbortSession,
                        TdConstants.CheckpointGrant,
                        TdConstants.ConnectThrough,
                        TdConstants.ConstraintAssignment,
                        TdConstants.ConstraintDefinition,
                        TdConstants.CreateDatabaseGrant,
                        TdConstants.CreateDatasetSchemaGrant,
                        TdConstants.CreateGlopGrant,
                        TdConstants.CreateMacroGrant,
                        TdConstants.CreateMapGrant,
                        TdConstants.CreateOwnerProcedureGrant,
                        TdConstants.CreateServerGrant,
                        TdConstants.CreateZoneGrant,
                        TdConstants.DatabaseGrant,
                        TdConstants.DropDatabaseGrant,
                        TdConstants.DropDatasetSchemaGrant,
                        TdConstants.DropGlopGrant,
                        TdConstants.DropMacroGrant,
                        TdConstants.DropMapGrant,
                        TdConstants.DropServerGrant,
                        TdConstants.DropZoneGrant,
                        TdConstants.DumpGrant,
                        TdConstants.GlopMemberGrant,
                        TdConstants.MacroGrant,
                        TdConstants.MonitorResourceGrant,
                        TdConstants.MonitorSessionGrant,
                        TdConstants.OverrideDeleteGrant,
                        TdConstants.OverrideDumpGrant,
                        TdConstants.OverrideInsertGrant,
                        TdConstants.OverrideRestoreGrant,
                        TdConstants.OverrideSelectGrant,
                        TdConstants.OverrideUpdateGrant,
                        TdConstants.RestoreGrant,
                        TdConstants.RollbackDatabaseGrant,
                        TdConstants.RollforwardDatabaseGrant,
                        TdConstants.SetResourceRateGrant,
                        TdConstants.SetSessionRateGrant,
                        TdConstants.UdtGrant,
                        TdConstants.UdtmethodGrant,
                        TdConstants.UdttypeGrant,
                        TdConstants.UdtusageGrant,
                        TdConstants.WithDatasetSchemaGrant,
                        TdConstants.ZoneOverrideGrant,
                        TdConstants.JsonArrayAccess,
                        TdConstants.JsonArrayStep,
                        TdConstants.JsonArrayStepIndexList,
                        TdConstants.JsonArrayStepInteger,
                        TdConstants.JsonArrayStepPointer,
                        TdConstants.JsonArrayStepSlice,
                        TdConstants.JsonArrayStepSlicePart,
                        TdConstants.JsonObjectMemberAccess,
                        TdConstants.JsonWildcardAccess,
                        TdConstants.IsolatedLoadingInSession,
                        TdConstants.OverrideSession,
                        TdConstants.LoggingLimitSqlText,
                        TdConstants.LoggingLimitSummary,
                        TdConstants.LoggingLimitThreshold,
                        TdConstants.LogAccessAuthorization,
                        TdConstants.LogAccessDatabase,
                        TdConstants.LogAccessFunction,
                        TdConstants.LogAccessFunctionMapping,
                        TdConstants.LogAccessMacro,
                        TdConstants.LogAccessProcedure,
                        TdConstants.LogAccessTable,
                        TdConstants.LogAccessType,
                        TdConstants.LogAccessUser,
                        TdConstants.LogAccessView,
                        TdConstants.LoggingFrecuencyEach,
                        TdConstants.LoggingFrecuencyFirst,
                        TdConstants.LoggingFrecuencyFirstAndLast,
                        TdConstants.LoggingFrecuencyLast,
                        TdConstants.LoggingDetailedStatsUsageOption,
                        TdConstants.LoggingKeywordOption,
                        TdConstants.LoggingLockOption,
                        TdConstants.LoggingObjectsOption,
                        TdConstants.LoggingXmlPlanOption,
                        TdConstants.NoColumns,
                        TdConstants.QueryCaptureDetailedStatUsageOption,
                        TdConstants.QueryCaptureVerboseOption,
                        TdConstants.BegingQueryLoggingWithOptions,
                        TdConstants.ByUsers,
                        TdConstants.ForConstraint,
                        TdConstants.OnLogAccessObjects,
                        TdConstants.QueryCaptureAsWorkload,
                        TdConstants.QueryCaptureForIndezalnoTiais,
                        TdConstants.QueryCaptureInto,
                        TdConstants.QueryCaptureWith,
                        TdConstants.QueryLoggingLimit,
                        TdConstants.QueryLoggingMode,
                        TdConstants.QueryLoggingOnAllUser,
                        TdConstants.QueryLoggingOnAllUserAccount,
                        TdConstants.QueryLoggingOnApplName,
                        TdConstants.QueryLoggingOnUserOrDatabase,
                        TdConstants.AllOperations,
                        TdConstants.GrantOperation,
                        TdConstants.Operation,
                        TdConstants.OperationsList,
                        TdConstants.CaseSpecificKeyword,
                        TdConstants.CaseSpecificPhrase,
                        TdConstants.CSKeyword,
                        TdConstants.CharacterSetPhrase,
                        TdConstants.CharactersSetPhrase,
                        TdConstants.CharSetPhrase,
                        TdConstants.UcKeyword,
                        TdConstants.UppercaseKeyword,
                        TdConstants.UppercasePhrase,
                        TdConstants.ProcedureParameterCaseSpecificAttribute,
                        TdConstants.ProcedureParameterCharacterSetAttribute,
                        TdConstants.ProcedureParameterLocatorAttribute,
                        TdConstants.AlterFunctionAction,
                        TdConstants.AlterFunctionValuesOption,
                        TdConstants.AlterValues,
                        TdConstants.AlterValuesExpression,
                        TdConstants.ForSessionSetQueryBand,
                        TdConstants.ForTransactionSetQueryBand,
                        TdConstants.FunctionTraceOptionEnabled,
                        TdConstants.FunctionTraceOptionOff,
                        TdConstants.SetTimeZoneExpr,
                        TdConstants.SetTimeZoneLocal,
                        TdConstants.SetTimeZoneString,
                        TdConstants.SetTimeZoneUser,
                        TdConstants.ColumnNamesSequence,
                        TdConstants.ExpressionSequence,
                        TdConstants.JsonKeysUsingClause,
                        TdConstants.NameValuePair,
                        TdConstants.AddConstant,
                        TdConstants.AllBut,
                        TdConstants.AlterTableWithDelete,
                        TdConstants.AlterTableWithInsert,
                        TdConstants.AlterZoneAction,
                        TdConstants.AssignNumber,
                        TdConstants.AutoCompress,
                        TdConstants.ByMultipleColumns,
                        TdConstants.CollectColumn,
                        TdConstants.CollectColumnAsStatistics,
                        TdConstants.CollectColumnMultipleData,
                        TdConstants.CollectColumnPartition,
                        TdConstants.CollectColumnSequenceData,
                        TdConstants.CollectColumnSingleData,
                        TdConstants.CollectColumnStatistics,
                        TdConstants.CollectFromOption,
                        TdConstants.CollectIndex,
                        TdConstants.CollectIndexDefinition,
                        TdConstants.CollectUsing,
                        TdConstants.CollectUsingMaxIntervalsOption,
                        TdConstants.CollectUsingMaxValueLengthOption,
                        TdConstants.CollectUsingSampleOption,
                        TdConstants.CollectUsingThresholdOption,
                        TdConstants.DaysKeyword,
                        TdConstants.PercentKeyword,
                        TdConstants.ColumnPartition,
                        TdConstants.ColumnPartitionDefinition,
                        TdConstants.CursorToClientDestination,
                        TdConstants.CursorToCallerDestination,
                        TdConstants.EachRangeSize,
                        TdConstants.EndIsUntilChangedFunction,
                        TdConstants.EndIsUntilClosedFunction,
                        TdConstants.ExcludeKeyword,
                        TdConstants.ExpandInterval,
                        TdConstants.ExpandIntervalAnchor,
                        TdConstants.ExpandIntervalLiteral,
                        TdConstants.Expr,
                        TdConstants.NameAsterisk,
                        TdConstants.ForCurrent,
                        TdConstants.ForeignTable,
                        TdConstants.ForeignTableSubquery,
                        TdConstants.ForeignTableSubqueryOrName,
                        TdConstants.FromHelpTableName,
                        TdConstants.FromHelpErrorTable,
                        TdConstants.IncludeKeyword,
                        TdConstants.ColumnsPrimaryTimeIndex,
                        TdConstants.TimeBucketPrimaryTimeIndex,
                        TdConstants.TimeCodePrimaryTimeIndex,
                        TdConstants.TimeSeriesPrimaryTimeIndex,
                        TdConstants.TimeZeroDatePrimaryTimeIndex,
                        TdConstants.InXmlOption,
                        TdConstants.Loading,
                        TdConstants.Locking,
                        TdConstants.LockingSimpleConfig,
                        TdConstants.LockingRowConfig,
                        TdConstants.LockingTableConfig,
                        TdConstants.LockingViewConfig,
                        TdConstants.LockingDbConfig,
                        TdConstants.LockingForPreposition,
                        TdConstants.LockingInPreposition,
                        TdConstants.LockingAccessType,
                        TdConstants.LockingReadType,
                        TdConstants.LockingWriteType,
                        TdConstants.LockingExclusiveType,
                        TdConstants.LockingExclType,
                        TdConstants.LockingShareType,
                        TdConstants.LockingLoadCommittedType,
                        TdConstants.MultipleColumns,
                        TdConstants.MultipleColumnsPartitioning,
                        TdConstants.NoCase,
                        TdConstants.NoCaseUnknown,
                        TdConstants.NoRange,
                        TdConstants.NoRangeUnknown,
                        TdConstants.Options,
                        TdConstants.Account,
                        TdConstants.AfterJournal,
                        TdConstants.BlockCompressionAlgorithmOption,
                        TdConstants.BlockCompressionLevelOption,
                        TdConstants.BlockCompressionOption,
                        TdConstants.ChecksumOption,
                        TdConstants.DatabaseTemporary,
                        TdConstants.DataBlockSizeBytes,
                        TdConstants.DataBlockSizeKBytes,
                        TdConstants.DataBlockSizeKilobytes,
                        TdConstants.DataBlockSizeLimitMaximum,
                        TdConstants.DataBlockSizeLimitMinimum,
                        TdConstants.DataBlockSizeLimitDefault,
                        TdConstants.DefaultJournalTable,
                        TdConstants.DefaultMap,
                        TdConstants.DropDefaultJournalTable,
                        TdConstants.ExternalSecurity,
                        TdConstants.FallbackOption,
                        TdConstants.IdentNameOption,
                        TdConstants.IsolatedLoadingPurpose,
                        TdConstants.IsolatedLoadingAll,
                        TdConstants.IsolatedLoadingInsert,
                        TdConstants.IsolatedLoadingNone,
                        TdConstants.Journal,
                        TdConstants.MapOption,
                        TdConstants.Permanent,
                        TdConstants.Spool,
                        TdConstants.TableAfterJournalOption,
                        TdConstants.TableDataBlockSizeLimitOption,
                        TdConstants.TableDataBlockSizeOption,
                        TdConstants.TableFreeSpaceOption,
                        TdConstants.TableIsolatedLoadingOption,
                        TdConstants.TableJournalOption,
                        TdConstants.TableJournalTableOption,
                        TdConstants.TableLogOption,
                        TdConstants.TableMergeBlockRatioOption,
                        TdConstants.TableQueueOption,
                        TdConstants.OrderColumnName,
                        TdConstants.Ordering,
                        TdConstants.OrUnknown,
                        TdConstants.CommaUnknown,
                        TdConstants.ParenthesizedLiteral,
                        TdConstants.PartitionByColumnExpr,
                        TdConstants.PartitionByDerivedColumnLevel,
                        TdConstants.PartitionByExpr,
                        TdConstants.PivotInItem,
                        TdConstants.RdiffKeyword,
                        TdConstants.LdiffKeyword,
                        TdConstants.ReturnsStyleClause,
                        TdConstants.RollBackLiteral,
                        TdConstants.SingleColumnPartitioning,
                        TdConstants.ForQuery,
                        TdConstants.SampleId,
                        TdConstants.UsingModified,
                        TdConstants.StorageFormat,
                        TdConstants.Temporary,
                        TdConstants.TimeOptionExpression,
                        TdConstants.UnpivotInItem,
                        TdConstants.UsingSpec,
                        TdConstants.Values,
                        TdConstants.Hash,
                        TdConstants.ValuesSequence,
                        TdConstants.ZoneRoot,
                        TdConstants.TriggerOrder,
                        TdConstants.CurrentValidTimeOption,
                        TdConstants.NonSequencedValidTimeOption,
                        TdConstants.NonTemporalOption,
                        TdConstants.SequencedValidTimeOption,
                        TdConstants.CharacterSetOrStorageFormat,
                        TdConstants.AsProfileOptions,
                        TdConstants.Collation,
                        TdConstants.Constraint,
                        TdConstants.CostProfile,
                        TdConstants.CreateUserFirstOptions,
                        TdConstants.CreateUserLastOptions,
                        TdConstants.Dateform,
                        TdConstants.Dba,
                        TdConstants.DefaultCharacterSet,
                        TdConstants.DefaultDatabase,
                        TdConstants.DefaultRole,
                        TdConstants.DefaultRoleKeywordValue,
                        TdConstants.ExportWidth,
                        TdConstants.ExportWidthDefault,
                        TdConstants.ExportWidthString,
                        TdConstants.FromDatabase,
                        TdConstants.IgnoreQueryBand,
                        TdConstants.ModifyUserFirstOptions,
                        TdConstants.ModifyUserLastOptions,
                        TdConstants.NotDefault,
                        TdConstants.Password,
                        TdConstants.Profile,
                        TdConstants.ProfileIdent,
                        TdConstants.ProfileNull,
                        TdConstants.QueryBand,
                        TdConstants.RoleIdentValue,
                        TdConstants.SetRoleKeyword,
                        TdConstants.SetRoleName,
                        TdConstants.Startup,
                        TdConstants.TimeZone,
                        TdConstants.TimeZoneString,
                        TdConstants.TimeZoneValuesEnums,
                        TdConstants.Transform,
                });
            // The client and caller destinations, both repeated in Compound.
            dicTemplateKey_NodeType.Add("CursorReturnDestination",new int[] {
                    TdConstants.CursorToClientDestination,
                        TdConstants.CursorToCallerDestination,
                });
            // The two END IS UNTIL function codes, both repeated in Compound.
            dicTemplateKey_NodeType.Add("EndIsFunction",new int[] {
                    TdConstants.EndIsUntilChangedFunction,
                        TdConstants.EndIsUntilClosedFunction,
                });
            // The anchor and literal interval forms, both in Compound next to ExpandInterval,
            // which is not a member here.
            dicTemplateKey_NodeType.Add("ExpandIntervalExpression",new int[] {
                    TdConstants.ExpandIntervalAnchor,
                        TdConstants.ExpandIntervalLiteral,
                });
            // Expr and NameAsterisk, both repeated in Compound.
            dicTemplateKey_NodeType.Add("ExprOrNameAsterisk",new int[] {
                    TdConstants.Expr,
                        TdConstants.NameAsterisk,
                });
            // The table-name and error-table forms, both repeated in Compound.
            dicTemplateKey_NodeType.Add("FromHelpTable",new int[] {
                    TdConstants.FromHelpTableName,
                        TdConstants.FromHelpErrorTable,
                });
            // UnicodeConcatenation is the only code under this key and is listed nowhere else.
            dicTemplateKey_NodeType.Add("ImplicitConcatenation",new int[] {
                    TdConstants.UnicodeConcatenation,
                });
            // ExcludeKeyword before IncludeKeyword. Both are repeated in Compound, where other
            // entries separate them.
            dicTemplateKey_NodeType.Add("IncludeOrExcludeKeyword",new int[] {
                    TdConstants.ExcludeKeyword,
                        TdConstants.IncludeKeyword,
                });
            // Index, PrimaryAMP and PrimaryIndex. These are the three codes shared with
            // IndexDefinition and IndexDefinitionOrPartition, and none of them is listed in
            // Compound.
            dicTemplateKey_NodeType.Add("BaseOrPrimaryIndex",new int[] {
                    TdConstants.Index,
                        TdConstants.PrimaryAMP,
                        TdConstants.PrimaryIndex,
                });
            // IndexDefinition holds BaseOrPrimaryIndex's three codes plus DropIndexDefinition,
            // NoPrimaryIndex and PrimaryTimeIndex, interleaved in this order.
            dicTemplateKey_NodeType.Add("IndexDefinition",new int[] {
                    TdConstants.DropIndexDefinition,
                        TdConstants.Index,
                        TdConstants.NoPrimaryIndex,
                        TdConstants.PrimaryAMP,
                        TdConstants.PrimaryIndex,
                        TdConstants.PrimaryTimeIndex,
                });
            // The six IndexDefinition codes in the same order, plus PartitionBy at the end.
            // PartitionBy appears under no other key, so a new index code would need adding to
            // this array and IndexDefinition alike.
            dicTemplateKey_NodeType.Add("IndexDefinitionOrPartition",new int[] {
                    TdConstants.DropIndexDefinition,
                        TdConstants.Index,
                        TdConstants.NoPrimaryIndex,
                        TdConstants.PrimaryAMP,
                        TdConstants.PrimaryIndex,
                        TdConstants.PrimaryTimeIndex,
                        TdConstants.PartitionBy,
                });
            // Five locking config forms, all repeated in Compound.
            dicTemplateKey_NodeType.Add("LockingConfig",new int[] {
                    TdConstants.LockingSimpleConfig,
                        TdConstants.LockingRowConfig,
                        TdConstants.LockingTableConfig,
                        TdConstants.LockingViewConfig,
                        TdConstants.LockingDbConfig,
                });
            // The FOR and IN prepositions, both repeated in Compound.
            dicTemplateKey_NodeType.Add("LockingPreposition",new int[] {
                    TdConstants.LockingForPreposition,
                        TdConstants.LockingInPreposition,
                });
            // Seven lock types, repeated in Compound in the same order. LockingExclusiveType and
            // LockingExclType are separate codes and both must be kept.
            dicTemplateKey_NodeType.Add("LockingType",new int[] {
                    TdConstants.LockingAccessType,
                        TdConstants.LockingReadType,
                        TdConstants.LockingWriteType,
                        TdConstants.LockingExclusiveType,
                        TdConstants.LockingExclType,
                        TdConstants.LockingShareType,
                        TdConstants.LockingLoadCommittedType,
                });
            // LockKeyword and LockingKeyword only. Compound lists the separate Locking constant
            // instead.
            dicTemplateKey_NodeType.Add("LockOrLocking",new int[] {
                    TdConstants.LockKeyword,
                        TdConstants.LockingKeyword,
                });
            // CM, CreateMacroStart and ReplaceMacroStart, listed only here.
            dicTemplateKey_NodeType.Add("MacroStart",new int[] {
                    TdConstants.CM,
                        TdConstants.CreateMacroStart,
                        TdConstants.ReplaceMacroStart,
                });
            // NamespaceXML and NoNamespace, listed only here.
            dicTemplateKey_NodeType.Add("NamespaceOrNo",new int[] {
                    TdConstants.NamespaceXML,
                        TdConstants.NoNamespace,
                });
            // NullKeyword before EmptyKeyword, listed only here.
            dicTemplateKey_NodeType.Add("NullOrEmptyKeyword",new int[] {
                    TdConstants.NullKeyword,
                        TdConstants.EmptyKeyword,
                });
            // Three overlap forms, listed only here.
            dicTemplateKey_NodeType.Add("OnOverlapsValues",new int[] {
                    TdConstants.OnOverlaps,
                        TdConstants.OnMeetsOrOverlaps,
                        TdConstants.OnOverlapsOrMeets,
                });
            // Five checksum settings, listed only here. ChecksumOption under Option and Compound
            // is a different constant.
            dicTemplateKey_NodeType.Add("ChecksumIntegrityCheckingOption",new int[] {
                    TdConstants.ChecksumOnIntegrityCheckingOption,
                        TdConstants.ChecksumOffIntegrityCheckingOption,
                        TdConstants.ChecksumDefaultIntegrityCheckingOption,
                        TdConstants.ChecksumNoneIntegrityCheckingOption,
                        TdConstants.ChecksumAllIntegrityCheckingOption,
                });
            // The maximum, minimum and default forms, all repeated in Compound.
            dicTemplateKey_NodeType.Add("DataBlockSizeLimit",new int[] {
                    TdConstants.DataBlockSizeLimitMaximum,
                        TdConstants.DataBlockSizeLimitMinimum,
                        TdConstants.DataBlockSizeLimitDefault,
                });
            // Three size units, all repeated in Compound.
            dicTemplateKey_NodeType.Add("DataBlockSizeMeasure",new int[] {
                    TdConstants.DataBlockSizeBytes,
                        TdConstants.DataBlockSizeKBytes,
                        TdConstants.DataBlockSizeKilobytes,
                });
            // The key is DefaultJournalTable, but its only code is DropDefaultJournalTable.
            // TdConstants.DefaultJournalTable is not in this array; it appears under Option and
            // Compound instead.
            dicTemplateKey_NodeType.Add("DefaultJournalTable",new int[] {
                    TdConstants.DropDefaultJournalTable,
                });
            // The all, insert and none purposes, repeated in Compound alongside
            // IsolatedLoadingPurpose.
            dicTemplateKey_NodeType.Add("IsolatedLoadingPurposeValue",new int[] {
                    TdConstants.IsolatedLoadingAll,
                        TdConstants.IsolatedLoadingInsert,
                        TdConstants.IsolatedLoadingNone,
                });
            // Option holds the database-level and table-level option codes, followed by user-level
            // settings starting at Collation. Every code here is also in Compound, and the ten
            // table options are repeated again as TableOption. Value forms such as
            // ExportWidthDefault or ProfileIdent are not members; they sit under their own Value
            // keys and in Compound.
            dicTemplateKey_NodeType.Add("Option",new int[] {
                    TdConstants.Account,
                        TdConstants.AfterJournal,
                        TdConstants.BlockCompressionAlgorithmOption,
                        TdConstants.BlockCompressionLevelOption,
                        TdConstants.BlockCompressionOption,
                        TdConstants.ChecksumOption,
                        TdConstants.DatabaseTemporary,
                        TdConstants.DefaultJournalTable,
                        TdConstants.DefaultMap,
                        TdConstants.DropDefaultJournalTable,
                        TdConstants.ExternalSecurity,
                        TdConstants.FallbackOption,
                        TdConstants.IdentNameOption,
                        TdConstants.Journal,
                        TdConstants.MapOption,
                        TdConstants.Permanent,
                        TdConstants.Spool,
                        TdConstants.TableAfterJournalOption,
                        TdConstants.TableDataBlockSizeLimitOption,
                        TdConstants.TableDataBlockSizeOption,
                        TdConstants.TableFreeSpaceOption,
                        TdConstants.TableIsolatedLoadingOption,
                        TdConstants.TableJournalOption,
                        TdConstants.TableJournalTableOption,
                        TdConstants.TableLogOption,
                        TdConstants.TableMergeBlockRatioOption,
                        TdConstants.TableQueueOption,
                        TdConstants.Collation,
                        TdConstants.Constraint,
                        TdConstants.CostProfile,
                        TdConstants.Dateform,
                        TdConstants.Dba,
                        TdConstants.DefaultCharacterSet,
                        TdConstants.DefaultDatabase,
                        TdConstants.DefaultRole,
                        TdConstants.ExportWidth,
                        TdConstants.IgnoreQueryBand,
                        TdConstants.NotDefault,
                        TdConstants.Password,
                        TdConstants.Profile,
                        TdConstants.QueryBand,
                        TdConstants.Startup,
                        TdConstants.TimeZone,
                        TdConstants.Transform,
                });
            // The no-modifier, dual and local-or-not-local journal modifiers, listed only here.
            dicTemplateKey_NodeType.Add("TableJournalModifierOption",new int[] {
                    TdConstants.TableJournalNoModifierOption,
                        TdConstants.TableJournalDualModifierOption,
                        TdConstants.TableJournalLocalOrNotLocalModifierOption,
                });
            // A one-code group holding TableMergeBlockRatioOption, which also sits in TableOption,
            // Option and Compound, so it is listed under four keys.
            dicTemplateKey_NodeType.Add("TableBaseMergeBlockRatioOption",new int[] {
                    TdConstants.TableMergeBlockRatioOption,
                });
            // The ten table-level options, in the same order as their run inside Option and
            // Compound. All three lists have to be edited together.
            dicTemplateKey_NodeType.Add("TableOption",new int[] {
                    TdConstants.TableAfterJournalOption,
                        TdConstants.TableDataBlockSizeLimitOption,
                        TdConstants.TableDataBlockSizeOption,
                        TdConstants.TableFreeSpaceOption,
                        TdConstants.TableIsolatedLoadingOption,
                        TdConstants.TableJournalOption,
                        TdConstants.TableJournalTableOption,
                        TdConstants.TableLogOption,
                        TdConstants.TableMergeBlockRatioOption,
                        TdConstants.TableQueueOption,
                });
            // The no-modifier and default-modifier codes, listed only here.
            dicTemplateKey_NodeType.Add("TableOptionMergeBlockRatioModifier",new int[] {
                    TdConstants.TableOptionNoModifier,
                        TdConstants.TableOptionDefaultModifier,
                });
            // OrUnknown and CommaUnknown, both repeated in Compound.
            dicTemplateKey_NodeType.Add("OrUnknownCommaUnknown",new int[] {
                    TdConstants.OrUnknown,
                        TdConstants.CommaUnknown,
                });
            // Three partitioning levels, all repeated in Compound.
            dicTemplateKey_NodeType.Add("PartitioningLevel",new int[] {
                    TdConstants.PartitionByColumnExpr,
                        TdConstants.PartitionByDerivedColumnLevel,
                        TdConstants.PartitionByExpr,
                });
            // RdiffKeyword before LdiffKeyword, both repeated in Compound.
            dicTemplateKey_NodeType.Add("RdiffLdiffKeyword",new int[] {
                    TdConstants.RdiffKeyword,
                        TdConstants.LdiffKeyword,
                });
            // The default column definition and the path form, listed only here.
            dicTemplateKey_NodeType.Add("RegularColumnDefinitionElement",new int[] {
                    TdConstants.ColumnDefinitionDefault,
                        TdConstants.ColumnsDefinitionPath,
                });
            // The AS and TO rename keyword codes, listed only here. AsOrToKeyword under Keyword is
            // a separate constant.
            dicTemplateKey_NodeType.Add("RenameAsTo",new int[] {
                    TdConstants.RenameAsKeyword,
                        TdConstants.RenameToKeyword,
                });
            // HelpStatistics and HelpStatisticsQcd, listed only here.
            dicTemplateKey_NodeType.Add("HelpStatisticsBase",new int[] {
                    TdConstants.HelpStatistics,
                        TdConstants.HelpStatisticsQcd,
                });
            // ShowStatistics and ShowStatisticsQCD, listed only here.
            dicTemplateKey_NodeType.Add("ShowStatisticsBase",new int[] {
                    TdConstants.ShowStatistics,
                        TdConstants.ShowStatisticsQCD,
                });
            // StatisticsKeyword and StatKeyword, listed only here.
            dicTemplateKey_NodeType.Add("StatisticsStat",new int[] {
                    TdConstants.StatisticsKeyword,
                        TdConstants.StatKeyword,
                });
            // The as-of, transaction-time and valid-time qualifiers, listed only here.
            // TimeOptionExpression in Compound is not a member.
            dicTemplateKey_NodeType.Add("TimeOptionQualifier",new int[] {
                    TdConstants.TimeOptionAsOf,
                        TdConstants.TimeOptionTransactionTime,
                        TdConstants.TimeOptionValidTime,
                });
            // The host-parameter and literal-expression forms, listed only here.
            dicTemplateKey_NodeType.Add("TopSetValue",new int[] {
                    TdConstants.TopSetValueHostParameter,
                        TdConstants.TopSetValueLiteralExpr,
                });
            // ValidTime, TransactionTime and SystemTime, listed only here.
            dicTemplateKey_NodeType.Add("ValidOrTransactionTime",new int[] {
                    TdConstants.ValidTime,
                        TdConstants.TransactionTime,
                        TdConstants.SystemTime,
                });
            // Values and Hash, both repeated in Compound.
            dicTemplateKey_NodeType.Add("ValuesHash",new int[] {
                    TdConstants.Values,
                        TdConstants.Hash,
                });
            // WithInsertInto and WithDelete, listed only here. AlterTableWithInsert and
            // AlterTableWithDelete are separate codes under AlterTableToCurrentWithValue.
            dicTemplateKey_NodeType.Add("WithInsertDelete",new int[] {
                    TdConstants.WithInsertInto,
                        TdConstants.WithDelete,
                });
            // The ordinality and regular column forms, listed only here.
            dicTemplateKey_NodeType.Add("XmlColumnsElement",new int[] {
                    TdConstants.ColumnsForOrdinality,
                        TdConstants.XmlRegularColumnDefinition,
                });
            // Four temporal options, all repeated in Compound.
            dicTemplateKey_NodeType.Add("TemporalOption",new int[] {
                    TdConstants.CurrentValidTimeOption,
                        TdConstants.NonSequencedValidTimeOption,
                        TdConstants.NonTemporalOption,
                        TdConstants.SequencedValidTimeOption,
                });
            // The keyword and identifier forms, both in Compound next to DefaultRole. DefaultRole
            // belongs to Option rather than this group.
            dicTemplateKey_NodeType.Add("DefaultRoleValue",new int[] {
                    TdConstants.DefaultRoleKeywordValue,
                        TdConstants.RoleIdentValue,
                });
            // The default and string forms, both in Compound. ExportWidth itself is under Option.
            dicTemplateKey_NodeType.Add("ExportWidthValue",new int[] {
                    TdConstants.ExportWidthDefault,
                        TdConstants.ExportWidthString,
                });
            // The identifier and null forms, both in Compound. Profile itself is under Option.
            dicTemplateKey_NodeType.Add("ProfileValue",new int[] {
                    TdConstants.ProfileIdent,
                        TdConstants.ProfileNull,
                });
            // IgnoreQueryBand and QueryBand are also both under Option and Compound, so each is
            // listed under three keys.
            dicTemplateKey_NodeType.Add("QueryBandBase",new int[] {
                    TdConstants.IgnoreQueryBand,
                        TdConstants.QueryBand,
                });
            // DropRole is the only code under RoleBase and is listed nowhere else.
            dicTemplateKey_NodeType.Add("RoleBase",new int[] {
                    TdConstants.DropRole,
                });
            // The keyword and name forms, both repeated in Compound. SetRoleValuesKeyword under
            // Keyword is a separate code.
            dicTemplateKey_NodeType.Add("SetRoleOption",new int[] {
                    TdConstants.SetRoleKeyword,
                        TdConstants.SetRoleName,
                });
            // TimeZoneString and TimeZoneValuesEnums, both in Compound. TimeZone itself is under
            // Option, and TimeZoneValue is under AtTimeZoneValue.
            dicTemplateKey_NodeType.Add("TimeZoneValues",new int[] {
                    TdConstants.TimeZoneString,
                        TdConstants.TimeZoneValuesEnums,
                });
            // Returns the dictionary just built. Each call creates a new dictionary and new
            // arrays, so changes a caller makes to one result do not carry over into the next
            // call.
            return dicTemplateKey_NodeType;
        }

    }
}
