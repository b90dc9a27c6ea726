/*
 * Builds, in a Setup override, a table that maps string keys to arrays of SfConstants values. Keys
 * such as "Keyword", "DataType" and "Compound" each name one group of SnowFlake constants. The
 * groups overlap: one constant can be filed under several keys at once, so the table is a
 * many-to-many relation rather than a partition. A maintainer adding a constant has to decide by
 * hand which keys list it, because nothing here derives the arrays.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Provides additional parsing of general nodes into SnowFlake specific nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SfTemplateReader: SqlTemplateReader
	{
		/// <summary>
		/// Setup builds a new dictionary and new arrays on every call and keeps no cached copy, so
		/// editing one returned table cannot change the table returned by another call.
		/// </summary>
		protected override Dictionary<string, int[]> Setup()
		{
			// Keys go in through Add, which throws ArgumentException when a key is repeated, so
			// each group name may appear only once; to grow a group, extend its existing array
			// rather than adding a second entry with the same key.
			Dictionary<string, int[]> dict = new Dictionary<string, int[]>();
			dict.Add("AlterStatement", new int[] { SfConstants.AlterDatabase, SfConstants.AlterDynamicTable, SfConstants.AlterSchema, SfConstants.AlterTable, SfConstants.AlterTask });
			// Keyword gathers twelve keyword constants, and none of them is repeated under
			// Compound, so a new keyword constant only needs to be listed here.
			dict.Add("Keyword", new int[] { SfConstants.AtBeforeKeyword, SfConstants.CascadeRestrictKeyword, SfConstants.DdlConfigurationKeyword, SfConstants.FileTypeKeyword, SfConstants.FirstAllKeyword, SfConstants.LanguagueNameKeyword, SfConstants.ObjectConstructKeyword, SfConstants.RefreshModeTypeKeyword, SfConstants.SystemFunctionNameKeyword, SfConstants.TimestampOffsetStatementKeyword, SfConstants.ShowObjectKindKeyword, SfConstants.StorageKindKeyword });
			dict.Add("StageQueryOption", new int[] { SfConstants.StageFileFormatOption });
			// Every DcmClause member, and every DcmSignature member on the next line, is also
			// listed under Compound, so renaming or removing one of these Dcm constants means
			// editing both entries.
			dict.Add("DcmClause", new int[] { SfConstants.DcmAfter, SfConstants.DcmAllowedValues, SfConstants.DcmAsCopy, SfConstants.DcmAsQuery, SfConstants.DcmAsRoutine, SfConstants.DcmAssignment, SfConstants.DcmFromClause, SfConstants.DcmIfAction, SfConstants.DcmLanguage, SfConstants.DcmOnTable, SfConstants.DcmReturns, SfConstants.DcmSemanticDimensions, SfConstants.DcmSemanticMetrics, SfConstants.DcmSemanticRelationships, SfConstants.DcmSemanticTables, SfConstants.DcmTaskDefaults, SfConstants.DcmWord });
			dict.Add("DcmSignature", new int[] { SfConstants.DcmMetricParameters, SfConstants.DcmParameters, SfConstants.DcmTableColumns, SfConstants.DcmViewColumns });
			dict.Add("Set", new int[] { SfConstants.SetMultipleVariables, SfConstants.SetSingleVariable });
			dict.Add("DdlConfigurationValue", new int[] { SfConstants.DdlIdentConfigurationValue, SfConstants.DdlIdentSequenceConfigurationValue, SfConstants.DdlLiteralConfigurationValue, SfConstants.DownstreamConfigurationValue, SfConstants.RefreshModeConfigurationValue });
			// DataType lists seven type constants, from DoubleType to TextType, and none of them
			// appears under any other key.
			dict.Add("DataType", new int[] { SfConstants.DoubleType, SfConstants.NumberType, SfConstants.ArrayType, SfConstants.ObjectType, SfConstants.BinaryType, SfConstants.StringType, SfConstants.TextType });
			dict.Add("ScopeType", new int[] { SfConstants.ProcedureScopedType, SfConstants.SessionScopedType });
			dict.Add("AlterSessionSetOrUnset", new int[] { SfConstants.AlterSessionSet, SfConstants.AlterSessionUnset });
			dict.Add("CreateStreamSource", new int[] { SfConstants.CreateStreamSourceStage, SfConstants.CreateStreamSourceTable });

            // AddColumnDefinition and AlterTableDropColumn appear both here and under
            // ColumnAction, and AddOutOfLineConstraint both here and under ConstraintAction; one
            // constant can therefore sit under this broader key and a narrower key at the same
            // time.
            dict.Add("AlterTableAction", new int[] { SfConstants.AddColumnDefinition, SfConstants.AddOutOfLineConstraint, SfConstants.AlterColumnDefinition, SfConstants.AlterTableDropColumn, SfConstants.AlterTableSwapAction });
			dict.Add("AlterTableStatement", new int[] { SfConstants.AlterTableRename });
			dict.Add("ColumnAction", new int[] { SfConstants.AddColumnDefinition, SfConstants.AlterTableDropColumn });
			dict.Add("ConstraintAction", new int[] { SfConstants.AddOutOfLineConstraint });

            dict.Add("InlineViewConstraint", new int[] { SfConstants.InlineViewUniqueConstraint, SfConstants.InlineViewPrimaryKeyConstraint, SfConstants.InlineViewReferencesConstraint });
			dict.Add("CopyIntoSourceElement", new int[] { SfConstants.CopyIntoFromClause, SfConstants.CopyIntoFromLiteral, SfConstants.CopyIntoStagePath });
			dict.Add("MultiTableInsertValues", new int[] { SfConstants.ConditionalMultiTableInsertValues, SfConstants.UnconditionalMultiTableInsertValues });
			// Compound is the widest entry. It repeats every member of StageQueryOption,
			// DcmClause, DcmSignature, DdlConfigurationValue, ScopeType, AlterSessionSetOrUnset,
			// CreateStreamSource, InlineViewConstraint, CopyIntoSourceElement,
			// MultiTableInsertValues, GetOption, PutOption, Sentence and VariableDeclarationMode.
			// It holds no member of Keyword, DataType, Set, AlterStatement, the alter-table keys,
			// FetchLimit, BaseTransaction, CallerOrOwner or GlobalOrLocal. To keep that overlap, a
			// constant added to one of the repeated groups has to be added here too.
			dict.Add("Compound", new int[] { SfConstants.AlterColumn, SfConstants.AlterSetObjectProperties, SfConstants.RefreshAlterAction, SfConstants.ResumeAlterAction, SfConstants.AfterClause, SfConstants.ArgumentsClause, SfConstants.CommentClause, SfConstants.ConfigClause, SfConstants.FileFormat, SfConstants.FileFormatClause, SfConstants.FileFormatName, SfConstants.RetryLastClause, SfConstants.StageFileFormatOption, SfConstants.StageQueryOptions, SfConstants.WhenClause, SfConstants.DcmAfter, SfConstants.DcmAllowedValues, SfConstants.DcmAsCopy, SfConstants.DcmAsQuery, SfConstants.DcmAsRoutine, SfConstants.DcmAssignment, SfConstants.DcmFrom, SfConstants.DcmFromClause, SfConstants.DcmIfAction, SfConstants.DcmLanguage, SfConstants.DcmMetricParameters, SfConstants.DcmOnTable, SfConstants.DcmParameters, SfConstants.DcmReturns, SfConstants.DcmSelect, SfConstants.DcmSelectList, SfConstants.DcmSemanticDimension, SfConstants.DcmSemanticDimensions, SfConstants.DcmSemanticMetric, SfConstants.DcmSemanticMetrics, SfConstants.DcmSemanticRelationship, SfConstants.DcmSemanticRelationships, SfConstants.DcmSemanticTable, SfConstants.DcmSemanticTables, SfConstants.DcmTableColumn, SfConstants.DcmTableColumns, SfConstants.DcmTaskDefaults, SfConstants.DcmViewColumn, SfConstants.DcmViewColumns, SfConstants.DcmWhere, SfConstants.DcmWord, SfConstants.CopyTags, SfConstants.DdlIdentConfigurationValue, SfConstants.DdlIdentSequenceConfigurationValue, SfConstants.DdlLiteralConfigurationValue, SfConstants.WithProvision, SfConstants.DefineTableStart, SfConstants.DownstreamConfigurationValue, SfConstants.RefreshModeConfigurationValue, SfConstants.CalledOnNullInput, SfConstants.MemoizableOption, SfConstants.NullInput, SfConstants.ReturnsNullOnNullInput, SfConstants.ProcedureScopedType, SfConstants.SessionScopedType, SfConstants.StrictOption, SfConstants.MaskingPolicyBody, SfConstants.NameDataType, SfConstants.ColumnWithMaskingPolicy, SfConstants.ColumnWithProjectionPolicy, SfConstants.ColumnWithTokenizationPolicy, SfConstants.ContactPurposePair, SfConstants.PrivacyPolicyEntityKey, SfConstants.WithAggregationPolicy, SfConstants.WithContactClause, SfConstants.WithJoinPolicy, SfConstants.WithPrivacyDomain, SfConstants.WithPrivacyPolicy, SfConstants.WithStorageLifecyclePolicy, SfConstants.AlterSessionSet, SfConstants.AlterSessionSetParameter, SfConstants.AlterSessionUnset, SfConstants.DefaultNotNull, SfConstants.CreateStreamSourceStage, SfConstants.CreateStreamSourceTable, SfConstants.AlterColumnDefinitionElement, SfConstants.AtBeforeTimeTravel, SfConstants.CollateClause, SfConstants.EnableDisableConstraintOption, SfConstants.SearchOptimizationClause, SfConstants.TimeTravelOption, SfConstants.WithPriorNames, SfConstants.InlineViewUniqueConstraint, SfConstants.InlineViewPrimaryKeyConstraint, SfConstants.InlineViewReferencesConstraint, SfConstants.OutOfLineViewConstraint, SfConstants.ViewColumnSpecification, SfConstants.ViewConstraintProperties, SfConstants.WithTagOption, SfConstants.CopyIntoColNames, SfConstants.CopyIntoFromClause, SfConstants.CopyIntoFromLiteral, SfConstants.CopyIntoOnError, SfConstants.CopyIntoPartitionBy, SfConstants.CopyIntoStagePath, SfConstants.ConditionalMultiTableInsertValues, SfConstants.GetPathSegment, SfConstants.UnconditionalMultiTableInsertValues, SfConstants.NestedProcedureDefinition, SfConstants.NestedProcedureHeading, SfConstants.PivotAnyOrderBy, SfConstants.PivotDefaultOnNull, SfConstants.PivotInItem, SfConstants.Offset, SfConstants.WithManagedAccess, SfConstants.ColonAssign, SfConstants.CommentOnDynamicTable, SfConstants.DefaultDDLCollation, SfConstants.DefaultMode, SfConstants.DefaultSequenceColumnOption, SfConstants.ExceptionData, SfConstants.File, SfConstants.FileLiteral, SfConstants.FileUri, SfConstants.NameExprGetOption, SfConstants.NameExprPutOption, SfConstants.ObjectConstructEntry, SfConstants.Query, SfConstants.UsingTemplateTableSource, SfConstants.VariableDeclarationSpecification });
			dict.Add("FetchLimit", new int[] { SfConstants.Fetch, SfConstants.Limit });
			dict.Add("BaseTransaction", new int[] { SfConstants.Begin, SfConstants.Commit });
			// CallerOrOwner holds three constants and GlobalOrLocal, two lines down, holds two;
			// none of these five is listed under Compound.
			dict.Add("CallerOrOwner", new int[] { SfConstants.RestrictedCaller, SfConstants.Caller, SfConstants.Owner });
			dict.Add("GetOption", new int[] { SfConstants.NameExprGetOption });
			dict.Add("GlobalOrLocal", new int[] { SfConstants.Global, SfConstants.Local });
			dict.Add("PutOption", new int[] { SfConstants.NameExprPutOption });
			dict.Add("Sentence", new int[] { SfConstants.Query });
			dict.Add("VariableDeclarationMode", new int[] { SfConstants.ColonAssign, SfConstants.DefaultMode });
			// The returned table has 27 keys. Six of them hold a single constant each:
			// StageQueryOption, AlterTableStatement, ConstraintAction, GetOption, PutOption and
			// Sentence.
			return dict;
		} //) Setup
	} //) SfTemplateReader
} //) Miberia.SnowFlake.Sql.Ast
