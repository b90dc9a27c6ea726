/*
 * Builds a lookup table for the ANSI SQL template reader base class. The table maps string group
 * names to arrays of integer ids taken from Db2Constants. The class's only member, an override of
 * Setup, fills a new Dictionary with one Add call per group and returns it, keeping no state of
 * its own. Many ids belong to more than one group: narrow groups such as "ManagedBy" list a few
 * ids, while "Compound" gathers a long list that repeats ids from several narrower groups. Group
 * names must stay distinct, because Dictionary.Add throws when a key is repeated.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// The attribute tells code coverage tools to leave this class out of their figures; the class
    /// holds only data, one table built inside a single method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Db2TemplateReader : Miberia.AnsiSql.AST.SqlTemplateReader
    {
        /// <summary>
        /// Supplies the DB2 groups by overriding the base class hook. Each call allocates a new
        /// dictionary and new arrays, so separate calls never share mutable state. Keys use the
        /// default string comparer, which is ordinal and case-sensitive: a lookup of "keyword" will
        /// not find the "Keyword" group, and "compound" will not find "Compound".
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // Groups are added with Add rather than the indexer. Reusing a group name below
            // therefore raises an ArgumentException during Setup instead of silently replacing the
            // earlier list, so a new group needs a name that is not already in use.
            var res = new Dictionary<string, int[]>();
            // Two ids. Both also appear in the "Compound" group, which shows that an id can sit in
            // a narrow group and in the broad one at the same time. Removing an id from one of
            // these lists leaves its other memberships unchanged.
            res.Add("AlterTableAlterKeyword", new int[] {
                Db2Constants.AlterTableAlterCheck,
                Db2Constants.AlterTableAlterForeignKey });
            // Holds the two local-clause ids for nickname columns. Both ids are also listed in
            // "Compound", so any edit here has to be repeated there if the two lists are to stay
            // in step.
            res.Add("AlterNicknameColumnActions", new int[] {
                Db2Constants.AlterNicknameLocalNameClause,
                Db2Constants.AlterNicknameLocalTypeClause });
            // Five ids, and each of them also appears in "Compound". Compound additionally holds
            // AlterNicknameOption and AlterNicknameOptionClause, which are not listed here. This
            // group is therefore a subset of those entries, not a copy.
            res.Add("AlterNicknameRequiredStatements", new int[] {
                Db2Constants.AlterNicknameAddConstraint,
                Db2Constants.AlterNicknameAllowDisallowCaching,
                Db2Constants.AlterNicknameAlterColumn,
                Db2Constants.AlterNickNameAlterConstraint,
                Db2Constants.AlterNicknameDrop });
            // The largest group made of single-token choices. Most members have names ending in
            // Keyword or KeywordValue; DurationLabel and KeywordOnError are the exceptions. The
            // entries follow the alphabetical order of the member names, so a missing or doubled
            // entry is easy to spot, and a new keyword id belongs at its sorted position.
            res.Add("Keyword", new int[] {
                Db2Constants.ActivateDeactivateKeyword,
                Db2Constants.AddSetDropKeyword,
                Db2Constants.AllowDisallowKeyword,
                Db2Constants.AscDescRandomKeyword,
                Db2Constants.BeginEndKeyword,
                Db2Constants.BoolStyleKeyword,
                Db2Constants.ByOnKeyword,
                Db2Constants.CallerClientKeyword,
                Db2Constants.CcsiClauseKeywordValue,
                Db2Constants.ChangedAllKeyword,
                Db2Constants.CharCharacterIntIntegerKeyword,
                Db2Constants.CheckConstraintKeyword,
                Db2Constants.ClientKeywordValue,
                Db2Constants.CodeunitsKeyword,
                Db2Constants.CompressOptionKeyword,
                Db2Constants.ConditionInformationKeyword,
                Db2Constants.CurrentClientKeywordValue,
                Db2Constants.DateTimeSpecialRegisterKeyword,
                Db2Constants.DefaultConstantKeyword,
                Db2Constants.DeferredImmediateKeyword,
                Db2Constants.DropElementKeywordValue,
                Db2Constants.DurationLabel,
                Db2Constants.EncodingValueKeyword,
                Db2Constants.FileDeviceKeyword,
                Db2Constants.FormatFileFormatKeyword,
                Db2Constants.FoundOpenKeyword,
                Db2Constants.IgnoreZeroTrimNullsKeyword,
                Db2Constants.ImplicitlyNotKeyword,
                Db2Constants.IncludeHeaderColumnNamesKeyword,
                Db2Constants.InclusiveExclusiveKeyword,
                Db2Constants.IndexLongKeyword,
                Db2Constants.InheritNoneKeyword,
                Db2Constants.IsolationLevelKeyword,
                Db2Constants.JsonBsonKeyword,
                Db2Constants.KeywordOnError,
                Db2Constants.LargeRegularKeyword,
                Db2Constants.LcKeyword,
                Db2Constants.LeadingTrailingBothNoneKeyword,
                Db2Constants.LocalYesGZipLZ4Keyword,
                Db2Constants.LockTypeKeyword,
                Db2Constants.LoggedCompactKeyword,
                Db2Constants.MaintainedByKeyword,
                Db2Constants.MaxErrorsKeyword,
                Db2Constants.MaxRowsKeyword,
                Db2Constants.MinValueMaxValueKeyword,
                Db2Constants.NoneChangesKeyword,
                Db2Constants.NonePlusBlankKeyword,
                Db2Constants.NullValueKeyword,
                Db2Constants.OnOffModeKeyword,
                Db2Constants.OnOffTrueFalseKeepKeyword,
                Db2Constants.PartitionKeyword,
                Db2Constants.PartitionNumKeyword,
                Db2Constants.QuotedValueStringDelimiterKeyword,
                Db2Constants.ReadFetchKeyword,
                Db2Constants.RecordDelimKeyword,
                Db2Constants.ReplicationRandomKeyword,
                Db2Constants.RowColumnKeyword,
                Db2Constants.RowTableBlockinsertKeyword,
                Db2Constants.SampledUnsampledKeyword,
                Db2Constants.SingleYesDoubleNoKeyword,
                Db2Constants.SizeKindKeyword,
                Db2Constants.SkipRowsKeyword,
                Db2Constants.SqlstateSqlcodeKeyword,
                Db2Constants.StatementInformationKeyword,
                Db2Constants.StaticAdaptiveKeyword,
                Db2Constants.StringSubtypeKeyword,
                Db2Constants.SymmetricHighLowKeyword,
                Db2Constants.SystemUserKeyword,
                Db2Constants.TextInternalBinaryFixedKeyword,
                Db2Constants.TimeRoundNanosTimeExtraZerosKeyword,
                Db2Constants.TimestampTokenKeyword,
                Db2Constants.TreatXmlcastKeyword,
                Db2Constants.TruncStringKeyword,
                Db2Constants.UriLocationKeyword,
                Db2Constants.UserGroupRoleKeyword,
                Db2Constants.UserSchemaMemberKeyword,
                Db2Constants.YesNoKeyword });

            // A one-element group: Operator maps only to ComparisonOperator. The narrower
            // comparison ids, DiffB, GtEqB, GtEqC, LtEqB and LtEqC, live in "BinaryOperation" and
            // "EvaluationOperation" further down, not in this group.
            res.Add("Operator", new int[] {
                Db2Constants.ComparisonOperator });
            // CreateIndexOption holds a single id, Define. Define is also listed in "Compound"
            // among the index and storage options.
            res.Add("CreateIndexOption", new int[] {
                Db2Constants.Define });
            // Two alternatives, UsingStogroup and VcatCatalogName, and both also appear in
            // "Compound". UsingSpecification is listed in "Compound" too but is not part of this
            // group.
            res.Add("UsingSpecificationValue", new int[] {
                Db2Constants.UsingStogroup,
                Db2Constants.VcatCatalogName });
            // Three ids, EraseYesNo, Priqty and Secqty, and each also appears in "Compound".
            // Adding a further element id here does not add it to "Compound"; that list has to be
            // edited separately.
            res.Add("UsingStogroupElement", new int[] {
                Db2Constants.EraseYesNo,
                Db2Constants.Priqty,
                Db2Constants.Secqty });
            // DistributeByOn and PartitioningKey are the two members of this group, and both are
            // also present in "Compound".
            res.Add("Distribution", new int[] {
                Db2Constants.DistributeByOn,
                Db2Constants.PartitioningKey });
            // Of these two ids, only DistributionClause and Replicated make up this group. Neither
            // of them appears in the "Compound" list below, so they are reachable only through
            // this group name.
            res.Add("DistributionClauseOption", new int[] {
                Db2Constants.DistributionClause,
                Db2Constants.Replicated });
            // DistributionClauseColumnName and DistributionClauseKeyword form this group, and both
            // are also present in "Compound".
            res.Add("DistributionClauseValue", new int[] {
                Db2Constants.DistributionClauseColumnName,
                Db2Constants.DistributionClauseKeyword });
            // Two ids, EndingAt and Values, and both also appear in "Compound". StartingClause,
            // which is also in "Compound", is not part of this group.
            res.Add("EndingClause", new int[] {
                Db2Constants.EndingAt,
                Db2Constants.Values });
            // Three ids. The next group, "OrganizeByValue", repeats these same three and adds one
            // more, so the two lists overlap rather than nest by reference. Each is its own array.
            res.Add("OrganizeByRowUsing", new int[] {
                Db2Constants.OrganizeByDimensionsClause,
                Db2Constants.OrganizeByInsertTime,
                Db2Constants.OrganizeByKeySequence });
            // Four ids: the three from "OrganizeByRowUsing" plus OrganizeByRowColumn. All four
            // also appear in "Compound". A change to the three shared ids has to be made in both
            // arrays.
            res.Add("OrganizeByValue", new int[] {
                Db2Constants.OrganizeByDimensionsClause,
                Db2Constants.OrganizeByInsertTime,
                Db2Constants.OrganizeByKeySequence,
                Db2Constants.OrganizeByRowColumn });
            // PartitionRangeWidth and PartitionTablespace make up this group, and both are also
            // present in "Compound" next to the other partition ids.
            res.Add("PartitionProperty", new int[] {
                Db2Constants.PartitionRangeWidth,
                Db2Constants.PartitionTablespace });
            // Four ids, each also present in "Compound". "Compound" also holds RefreshableTable
            // and MaintainedBy, which are not part of this group.
            res.Add("RefreshableTableOption", new int[] {
                Db2Constants.DataInitiallyDeferred,
                Db2Constants.RefreshableTableMaintainedBy,
                Db2Constants.RefreshableTableOptimization,
                Db2Constants.RefreshDeferredImmediate });
            // Three ids: OIDColumnDefinition, TypedElementConstraint and WithOptions, each also
            // listed in "Compound".
            res.Add("TypedElement", new int[] {
                Db2Constants.OIDColumnDefinition,
                Db2Constants.TypedElementConstraint,
                Db2Constants.WithOptions });
            // Hierarchy and UnderClause form this group, and both are also present in "Compound".
            res.Add("TypedTableHierarchy", new int[] {
                Db2Constants.Hierarchy,
                Db2Constants.UnderClause });
            // RootViewDefinition and SubViewDefinition form this group, and both are also present
            // in "Compound".
            res.Add("ViewDefinition", new int[] {
                Db2Constants.RootViewDefinition,
                Db2Constants.SubViewDefinition });
            // The broadest group. It repeats ids from many narrower groups above and below: all
            // five "AlterNicknameRequiredStatements" ids, all three "ManagedBy" ids and every
            // "ImportingOption" id, among others. It also adds ids listed in no other group here,
            // such as CompressOff and CursorValueConstructor. Adding an id to a narrow group does
            // not add it to this one, so each list has to be edited on its own.
            res.Add("Compound", new int[] {
                Db2Constants.CompressOff,
                Db2Constants.AlterTableAlterCheck,
                Db2Constants.AlterTableAlterForeignKey,
                Db2Constants.AttachOption,
                Db2Constants.AlterNicknameLocalNameClause,
                Db2Constants.AlterNicknameLocalTypeClause,
                Db2Constants.AlterNicknameAddConstraint,
                Db2Constants.AlterNicknameAllowDisallowCaching,
                Db2Constants.AlterNicknameAlterColumn,
                Db2Constants.AlterNickNameAlterConstraint,
                Db2Constants.AlterNicknameDrop,
                Db2Constants.AlterNicknameOption,
                Db2Constants.AlterNicknameOptionClause,                                
                Db2Constants.CloseYesNo,
                Db2Constants.Cluster,
                Db2Constants.CollectStatistics,
                Db2Constants.CopyYesNo,
                Db2Constants.DeferYesNo,
                Db2Constants.Define,
                Db2Constants.Detailed,
                Db2Constants.EraseYesNo,
                Db2Constants.ExtendUsing,
                Db2Constants.FreePage,
                Db2Constants.Gbpcache,
                Db2Constants.IndexOptionPctfree,
                Db2Constants.InTablespace,
                Db2Constants.Minpctused,
                Db2Constants.NoneIndexOption,
                Db2Constants.NullKeys,
                Db2Constants.Padded,
                Db2Constants.PageSplit,
                Db2Constants.PartitionByIndexElement,
                Db2Constants.PartitionByIndexOption,
                Db2Constants.Partitioned,
                Db2Constants.PiecesizeInteger,
                Db2Constants.Priqty,
                Db2Constants.RandomOption,
                Db2Constants.ReverseScans,
                Db2Constants.Secqty,
                Db2Constants.SpecificationOnly,
                Db2Constants.UsingSpecification,
                Db2Constants.UsingStogroup,
                Db2Constants.VcatCatalogName,
                Db2Constants.ColumnOptionCompressSystem,
                Db2Constants.ColumnOptionHidden,
                Db2Constants.ColumnOptionInlineLength,
                Db2Constants.ColumnOptionScope,
                Db2Constants.ColumnOptionSecuredWith,
                Db2Constants.EnableDisableQueryOptimization,
                Db2Constants.LobOption,
                Db2Constants.TrustedKeyword,
                Db2Constants.ColumnAttributes,
                Db2Constants.BoundarySpec,
                Db2Constants.CreateTableOptionsElement,
                Db2Constants.DimensionsClause,
                Db2Constants.DimensionsClauseElement,
                Db2Constants.DistributeByOn,
                Db2Constants.DistributionClauseColumnName,
                Db2Constants.DistributionClauseKeyword,
                Db2Constants.EndingAt,
                Db2Constants.OrganizeByDimensionsClause,
                Db2Constants.OrganizeByInsertTime,
                Db2Constants.OrganizeByKeySequence,
                Db2Constants.OrganizeByRowColumn,
                Db2Constants.PartitionElement,
                Db2Constants.PartitionHashSpace,
                Db2Constants.PartitioningKey,
                Db2Constants.PartitionRangeWidth,
                Db2Constants.PartitionTablespace,
                Db2Constants.Pctfree,
                Db2Constants.RangePartitionSpec,
                Db2Constants.SequenceGeneratorElement,
                Db2Constants.SequenceKeySpec,
                Db2Constants.SequenceKeySpecElement,
                Db2Constants.StartingClause,
                Db2Constants.StartingEndingClauseElement,
                Db2Constants.StartingEndingOptions,
                Db2Constants.TablespaceDatabaseOption,
                Db2Constants.TablespaceDefinition,
                Db2Constants.Values,
                Db2Constants.CcsiClause,
                Db2Constants.DataInitiallyDeferred,
                Db2Constants.ForStringSubtypeData,
                Db2Constants.Hierarchy,
                Db2Constants.MaintainedBy,
                Db2Constants.OIDColumnDefinition,
                Db2Constants.RefreshableTable,
                Db2Constants.RefreshableTableMaintainedBy,
                Db2Constants.RefreshableTableOptimization,
                Db2Constants.RefreshDeferredImmediate,
                Db2Constants.TypedElementConstraint,
                Db2Constants.UnderClause,
                Db2Constants.WithOptions,
                Db2Constants.ColumnOptionReadOnly,
                Db2Constants.RootViewDefinition,
                Db2Constants.SubViewDefinition,
                Db2Constants.ParenthesizedTypedColumnList,
                Db2Constants.AllArgument,
                Db2Constants.AtomicOption,
                Db2Constants.BoolStyleOption,
                Db2Constants.BuildMissingIndexes,
                Db2Constants.ByRef,
                Db2Constants.CardinalityClause,
                Db2Constants.CardinalityOption,
                Db2Constants.Column,
                Db2Constants.ColumnDelimiterOption,
                Db2Constants.ColumnList,
                Db2Constants.CompressOption,
                Db2Constants.ConditionInformationItem,
                Db2Constants.ContainerOption,
                Db2Constants.ContinueHandler,
                Db2Constants.CrInStringOption,
                Db2Constants.CtrlCharsOption,
                Db2Constants.DataObjectOption,
                Db2Constants.DateDelimOption,
                Db2Constants.DateFormatOption,
                Db2Constants.DateStyleOption,
                Db2Constants.DateTimeDelimOption,
                Db2Constants.DecimalCharacterOption,
                Db2Constants.DecimalDelimOption,
                Db2Constants.DecPlusBlankOption,
                Db2Constants.DelimiterOption,
                Db2Constants.ElseIgnore,
                Db2Constants.EncodingOption,
                Db2Constants.FileNameOption,
                Db2Constants.FillRecordOption,
                Db2Constants.FormatFileFormatOption,
                Db2Constants.FunctionalDependency,
                Db2Constants.IgnoreZeroTrimNullsOption,
                Db2Constants.ImportingOptionWithSeparator,
                Db2Constants.IncludeColumns,
                Db2Constants.IncludeHeaderColumnNamesOption,
                Db2Constants.IncludeHiddenOption,
                Db2Constants.IncludeLongVarColumns,
                Db2Constants.LfInStringOption,
                Db2Constants.LockRequestClause,
                Db2Constants.MaxErrorsOption,
                Db2Constants.MaxRowsOption,
                Db2Constants.MeridianDelimOption,
                Db2Constants.NoLogOption,
                Db2Constants.NoWait,
                Db2Constants.NToNArgument,
                Db2Constants.NullValueOption,
                Db2Constants.PartitionList,
                Db2Constants.PartitionOption,
                Db2Constants.QuotedNullOption,
                Db2Constants.QuotedValueStringDelimiterOption,
                Db2Constants.RecordDelimOption,
                Db2Constants.RemoteSourceOption,
                Db2Constants.RequiredQuotesOption,
                Db2Constants.RequireMatchingIndexes,
                Db2Constants.SecuredWithSecurity,
                Db2Constants.SkipRowsOption,
                Db2Constants.SocketBufSizeOption,
                Db2Constants.SpecificContinueValue,
                Db2Constants.StrictNumericOption,
                Db2Constants.TableFunctionExpr,
                Db2Constants.TimeDelimOption,
                Db2Constants.TimeFormatOption,
                Db2Constants.TimeRoundNanosOrTimeExtraZerosOption,
                Db2Constants.TimestampFormatOption,
                Db2Constants.TrimBlanksOption,
                Db2Constants.TruncStringTrucateStringOption,
                Db2Constants.TypedTableOption,
                Db2Constants.WaitTimeSec,
                Db2Constants.WithEmptyTable,
                Db2Constants.WithIsolationLevel,
                Db2Constants.AccordingToClause,
                Db2Constants.AttributeAccess,
                Db2Constants.FormatJsonBson,
                Db2Constants.IndicatorParameter,
                Db2Constants.OnErrorClause,
                Db2Constants.XmlExistsPassing,
                Db2Constants.XmlSchemaIdName,
                Db2Constants.XmlSchemaNoNamespace,
                Db2Constants.XmlSchemaUriLocationValue,
                Db2Constants.XmlSchemaUriNoNamespaceLocation,
                Db2Constants.XQueryArgument,
                Db2Constants.ControlAction,
                Db2Constants.PrepareInputClause,
                Db2Constants.PrepareOutputClause,
                Db2Constants.ValuesClause,
                Db2Constants.SetVariableElement,
                Db2Constants.Autoresize,
                Db2Constants.BufferPool,
                Db2Constants.ContainerClause,
                Db2Constants.ContainerItem,
                Db2Constants.DatabaseContainer,
                Db2Constants.DataTag,
                Db2Constants.DroppedTableRecovery,
                Db2Constants.ExtentSize,
                Db2Constants.FileSystemCaching,
                Db2Constants.FromNToM,
                Db2Constants.IncreaseSize,
                Db2Constants.InDatabasePartitionGroup,
                Db2Constants.InitialSize,
                Db2Constants.LargeOrRegularMode,
                Db2Constants.ManagedByAutomaticStorage,
                Db2Constants.ManagedByDatabase,
                Db2Constants.ManagedBySystem,
                Db2Constants.Maxsize,
                Db2Constants.OnDBPartitionsClause,
                Db2Constants.Overhead,
                Db2Constants.PageSizeClause,
                Db2Constants.PrefetchSize,
                Db2Constants.SizeAttributes,
                Db2Constants.StorageGroup,
                Db2Constants.SystemContainer,
                Db2Constants.SystemUserTemporary,
                Db2Constants.Transferrate,
                Db2Constants.AssignConstant,
                Db2Constants.CursorParameterContainer,
                Db2Constants.CursorParameterDeclaration,
                Db2Constants.CursorValueConstructor
            });

            // An alphabetical list of option ids, each of which also appears in "Compound".
            // "Compound" holds further option-like ids, such as IncludeColumns and
            // IncludeLongVarColumns, that are absent from this list.
            res.Add("ImportingOption", new int[] {
                Db2Constants.BoolStyleOption,
                Db2Constants.CardinalityOption,
                Db2Constants.ColumnDelimiterOption,
                Db2Constants.CompressOption,
                Db2Constants.ContainerOption,
                Db2Constants.CrInStringOption,
                Db2Constants.CtrlCharsOption,
                Db2Constants.DataObjectOption,
                Db2Constants.DateDelimOption,
                Db2Constants.DateFormatOption,
                Db2Constants.DateStyleOption,
                Db2Constants.DateTimeDelimOption,
                Db2Constants.DecimalCharacterOption,
                Db2Constants.DecimalDelimOption,
                Db2Constants.DecPlusBlankOption,
                Db2Constants.DelimiterOption,
                Db2Constants.EncodingOption,
                Db2Constants.FileNameOption,
                Db2Constants.FillRecordOption,
                Db2Constants.FormatFileFormatOption,
                Db2Constants.IgnoreZeroTrimNullsOption,
                Db2Constants.ImportingOptionWithSeparator,
                Db2Constants.IncludeHeaderColumnNamesOption,
                Db2Constants.IncludeHiddenOption,
                Db2Constants.LfInStringOption,
                Db2Constants.MaxErrorsOption,
                Db2Constants.MaxRowsOption,
                Db2Constants.MeridianDelimOption,
                Db2Constants.NoLogOption,
                Db2Constants.NullValueOption,
                Db2Constants.PartitionOption,
                Db2Constants.QuotedNullOption,
                Db2Constants.QuotedValueStringDelimiterOption,
                Db2Constants.RecordDelimOption,
                Db2Constants.RemoteSourceOption,
                Db2Constants.RequiredQuotesOption,
                Db2Constants.SkipRowsOption,
                Db2Constants.SocketBufSizeOption,
                Db2Constants.StrictNumericOption,
                Db2Constants.TimeDelimOption,
                Db2Constants.TimeFormatOption,
                Db2Constants.TimeRoundNanosOrTimeExtraZerosOption,
                Db2Constants.TimestampFormatOption,
                Db2Constants.TrimBlanksOption,
                Db2Constants.TruncStringTrucateStringOption
            });

            // Three ids: AllArgument, NToNArgument and PartitionList. All three also appear in
            // "Compound", so the same id can be reached through either group name.
            res.Add("PartitionArgument", new int[] {
                Db2Constants.AllArgument,
                Db2Constants.NToNArgument,
                Db2Constants.PartitionList
            });
            // AsResultTable and MaterializedQueryDefinition form this group. Neither appears in
            // "Compound", so this name is the only group that lists them.
            res.Add("SubqueryTableDefinition", new int[] {
                Db2Constants.AsResultTable,
                Db2Constants.MaterializedQueryDefinition});
            // Four ids, each also listed in "Compound" among the other XML ids.
            res.Add("XmlSchemaElement", new int[] {
                Db2Constants.XmlSchemaIdName,
                Db2Constants.XmlSchemaNoNamespace,
                Db2Constants.XmlSchemaUriLocationValue,
                Db2Constants.XmlSchemaUriNoNamespaceLocation
            });
            // Five comparison ids. None of them appears in "Compound" or in "Operator" above.
            res.Add("BinaryOperation", new int[] { 
                Db2Constants.DiffB,
                Db2Constants.GtEqB,
                Db2Constants.GtEqC,
                Db2Constants.LtEqB,
                Db2Constants.LtEqC});
            // Holds the same five ids as "BinaryOperation", in the same order. The two arrays are
            // separate objects, so editing one list leaves the other as it was.
            res.Add("EvaluationOperation", new int[] {
                Db2Constants.DiffB,
                Db2Constants.GtEqB,
                Db2Constants.GtEqC,
                Db2Constants.LtEqB,
                Db2Constants.LtEqC });
            // DataFilter and IndexExploitation form this group. Neither appears in "Compound", so
            // this group name is the only one that lists them.
            res.Add("DataFilterOptions", new int[]{
                Db2Constants.DataFilter,
                Db2Constants.IndexExploitation});
            // LargeOrRegularMode and SystemUserTemporary form this group, and both are also listed
            // in "Compound".
            res.Add("CreateTablespaceMode", new int[] {
                Db2Constants.LargeOrRegularMode,
                Db2Constants.SystemUserTemporary });
            // Three ids. All of them also appear in "TablespaceBodyOption" just below and in
            // "Compound", so the same ids sit in three groups.
            res.Add("ManagedBy", new int[] {
                Db2Constants.ManagedByAutomaticStorage,
                Db2Constants.ManagedByDatabase,
                Db2Constants.ManagedBySystem });
            // Thirteen ids, including the three "ManagedBy" ids, and every one of them is also in
            // "Compound". "Compound" holds more tablespace ids, such as Autoresize, InitialSize,
            // IncreaseSize and Maxsize, that are not listed here.
            res.Add("TablespaceBodyOption", new int[] {
                Db2Constants.BufferPool,
                Db2Constants.DataTag,
                Db2Constants.DroppedTableRecovery,
                Db2Constants.ExtentSize,
                Db2Constants.FileSystemCaching,
                Db2Constants.InDatabasePartitionGroup,
                Db2Constants.ManagedByAutomaticStorage,
                Db2Constants.ManagedByDatabase,
                Db2Constants.ManagedBySystem,
                Db2Constants.Overhead,
                Db2Constants.PageSizeClause,
                Db2Constants.PrefetchSize,		
                Db2Constants.Transferrate,
            });
            // Returns the filled dictionary. The method keeps no reference to it, so whatever the
            // caller does with it does not affect the table built by a later call.
            return res;
        }
    }

}
