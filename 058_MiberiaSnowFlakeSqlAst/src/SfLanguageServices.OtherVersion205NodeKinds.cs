/*
 * Describes the Snowflake SQL dialect to a shared language-services layer as an extension of the
 * base SQL language. It supplies the dialect's display name, comment delimiters, line-break
 * characters and pretty-printer hooks. Most of the code is one static method that builds a large
 * node-kind table: one-tag sets for 191 named compound kinds and for 15 further kinds, groupings
 * of tags, a name list with its reverse map, and a flat record list keyed by base SQL tags. The
 * static constructor creates the single instance first, and only then passes the count of 15 extra
 * kinds to the base class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.SnowFlake.Sql.Tools.PrettyPrinter;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using SfTags = Miberia.SnowFlake.Sql.Ast.SfTaggedConstants;
using SqlTags = Miberia.AnsiSql.AST.SqlTaggedConstants;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// Snowflake language services. Each override hands one piece of dialect data to the
/// LanguageServices base. The node-kind tables are assembled in CreateLanguageSetup, whose setup
/// names SqlLanguageServices.Instance as its Parent. Instance and InitToken are filled once by the
/// static constructor at the bottom. Both of them, and the template field used by
/// GetPrettyPrinterTemplate, are declared outside this file.
/// </summary>
public class SfLanguageServices : LanguageServices
{
	/// <inheritdoc/>
	protected override string InitName => "SnowSQL";

	/// <summary>
	/// Returns a one-element array, because the double dash is the only line-comment mark this
	/// dialect declares. ImmutableArray.Create builds a new immutable array from its arguments, so
	/// callers get a value they cannot modify.
	/// </summary>
	protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create(
		"--"
	);

	/// <summary>
	/// Block comments are declared as start/end pairs, and this dialect has exactly one pair:
	/// slash-star opens and star-slash closes. The tuple literal has no element names but converts
	/// by position to the declared (Start, End) return type.
	/// </summary>
	protected override ImmutableArray<(string Start, string End)> InitBlockCommentMarks() => ImmutableArray.Create(
		("/*", "*/")
	);

	/// <summary>
	/// Marks for AST text that is written out as a comment. Prefix and Suffix are both the double
	/// dash, and the Terminator slot is null, so no closing text is declared. The third element of
	/// the literal carries no name and fills Terminator by position in the declared return tuple.
	/// </summary>
	protected override (string Prefix, string Suffix, string Terminator) InitCommentedAstMarks() => (Prefix: "--", Suffix: "--", null);

	/// <summary>
	/// Line breaks are recognised with the Unicode and extended options on, over five characters:
	/// carriage return, line feed, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH SEPARATOR
	/// (U+2029). The three Unicode terminators are listed alongside CR and LF, not in place of
	/// them. Target-typed new takes EolFinder from the method's return type.
	/// </summary>
	protected override EolFinder CreateEolFinder() => new(useUnicode: true, extended: true, new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });

	/// <summary>
	/// Builds the complete node-kind description for the dialect, stores it in the caller's out
	/// variable, then returns a reference to that same variable. Out parameters are implicitly
	/// scoped in current C#, and UnscopedRef on the parameter is what lets a ref to it be returned.
	/// Four local tables are filled first and then moved into the setup by one object initializer,
	/// so setup is assigned exactly once. The tables are plain literals and nothing here
	/// cross-checks them, so their alignment holds only as long as the literals are edited
	/// together.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static ref LanguageSetup CreateLanguageSetup(
		[UnscopedRef] out LanguageSetup setup
	)
	{
		System.Array.Empty<int>();
		// Sets of node tags, one int array per set. The first 191 entries are one-tag sets in
		// exactly the order of compoundNames: set i holds the tag whose name is compoundNames[i].
		// For example, index 92 holds SfTags.Delete, compoundNames[92] is "Delete", and
		// compoundMap maps "Delete" to 92. The next 15 one-tag sets, AtBeforeKeyword through
		// StorageKindKeyword, are the kinds counted by RegisterNonCompoundCount(15). The 19 sets
		// after that hold several tags each, and one tag can sit in more than one of them. For
		// instance, AddColumnDefinition is in the four-tag group and again in a two-tag group with
		// AlterTableDropColumn.
		int[][] compoundSets = new int[][]
		{
			new int[]
			{
				SfTags.AlterColumn
			},
			new int[]
			{
				SfTags.AlterDatabase
			},
			new int[]
			{
				SfTags.AlterSchema
			},
			new int[]
			{
				SfTags.AlterSetObjectProperties
			},
			new int[]
			{
				SfTags.AfterClause
			},
			new int[]
			{
				SfTags.ArgumentsClause
			},
			new int[]
			{
				SfTags.CommentClause
			},
			new int[]
			{
				SfTags.ConfigClause
			},
			new int[]
			{
				SfTags.FileFormat
			},
			new int[]
			{
				SfTags.FileFormatClause
			},
			new int[]
			{
				SfTags.FileFormatName
			},
			new int[]
			{
				SfTags.RetryLastClause
			},
			new int[]
			{
				SfTags.WhenClause
			},
			new int[]
			{
				SfTags.SetMultipleVariables
			},
			new int[]
			{
				SfTags.SetSingleVariable
			},
			new int[]
			{
				SfTags.CopyGrants
			},
			new int[]
			{
				SfTags.DdlIdentConfigurationValue
			},
			new int[]
			{
				SfTags.DdlIdentSequenceConfigurationValue
			},
			new int[]
			{
				SfTags.DdlLiteralConfigurationValue
			},
			new int[]
			{
				SfTags.SimpleDdlConfigurationElement
			},
			new int[]
			{
				SfTags.CreateStandardDatabase
			},
			new int[]
			{
				SfTags.CreateSchema
			},
			new int[]
			{
				SfTags.DataRetentionTime
			},
			new int[]
			{
				SfTags.DropSchema
			},
			new int[]
			{
				SfTags.TimestampTZ
			},
			new int[]
			{
				SfTags.DoubleType
			},
			new int[]
			{
				SfTags.NumberType
			},
			new int[]
			{
				SfTags.ArrayType
			},
			new int[]
			{
				SfTags.ObjectType
			},
			new int[]
			{
				SfTags.BinaryType
			},
			new int[]
			{
				SfTags.StringType
			},
			new int[]
			{
				SfTags.TextType
			},
			new int[]
			{
				SfTags.CreateDynamicTable
			},
			new int[]
			{
				SfTags.DownstreamConfigurationValue
			},
			new int[]
			{
				SfTags.RefreshModeConfigurationValue
			},
			new int[]
			{
				SfTags.CreateFileFormat
			},
			new int[]
			{
				SfTags.CreateFunction
			},
			new int[]
			{
				SfTags.CreateProcedure
			},
			new int[]
			{
				SfTags.ExecuteAsClause
			},
			new int[]
			{
				SfTags.NotNull
			},
			new int[]
			{
				SfTags.RoutineBody
			},
			new int[]
			{
				SfTags.CreateMaskingPolicy
			},
			new int[]
			{
				SfTags.MaskingPolicyBody
			},
			new int[]
			{
				SfTags.NameDataType
			},
			new int[]
			{
				SfTags.AlterSession
			},
			new int[]
			{
				SfTags.AlterSessionSet
			},
			new int[]
			{
				SfTags.AlterSessionSetParameter
			},
			new int[]
			{
				SfTags.AlterSessionUnset
			},
			new int[]
			{
				SfTags.CreateTag
			},
			new int[]
			{
				SfTags.DefaultNotNull
			},
			new int[]
			{
				SfTags.CreateStage
			},
			new int[]
			{
				SfTags.NameExprStageOption
			},
			new int[]
			{
				SfTags.Secure
			},
			new int[]
			{
				SfTags.CreateStream
			},
			new int[]
			{
				SfTags.CreateStreamSourceStage
			},
			new int[]
			{
				SfTags.CreateStreamSourceTable
			},
			new int[]
			{
				SfTags.CreateSequence
			},
			new int[]
			{
				SfTags.SequenceGeneratorIncrementByOption
			},
			new int[]
			{
				SfTags.SequenceGeneratorStartWithOption
			},
			new int[]
			{
				SfTags.ClusterBy
			},
			new int[]
			{
				SfTags.AddColumnDefinition
			},
			new int[]
			{
				SfTags.AddOutOfLineConstraint
			},
			new int[]
			{
				SfTags.AlterColumnDefinition
			},
			new int[]
			{
				SfTags.AlterColumnDefinitionElement
			},
			new int[]
			{
				SfTags.AlterTableDropColumn
			},
			new int[]
			{
				SfTags.AlterTableRename
			},
			new int[]
			{
				SfTags.AlterTableStatement
			},
			new int[]
			{
				SfTags.AtBeforeTimeTravel
			},
			new int[]
			{
				SfTags.AutoincrementColumnOption
			},
			new int[]
			{
				SfTags.CloneTableSource
			},
			new int[]
			{
				SfTags.CollateClause
			},
			new int[]
			{
				SfTags.ColumnDefinitionAsValue
			},
			new int[]
			{
				SfTags.CreateTableLikeClause
			},
			new int[]
			{
				SfTags.EnableDisableConstraintOption
			},
			new int[]
			{
				SfTags.IdentityColumnOption
			},
			new int[]
			{
				SfTags.SetMaskingPolicy
			},
			new int[]
			{
				SfTags.TableContentsSourceOption
			},
			new int[]
			{
				SfTags.TimeTravelOption
			},
			new int[]
			{
				SfTags.TransientTableScope
			},
			new int[]
			{
				SfTags.VolatileTableScope
			},
			new int[]
			{
				SfTags.ColumnNameComment
			},
			new int[]
			{
				SfTags.ViewClusterBy
			},
			new int[]
			{
				SfTags.ViewCopyGrants
			},
			new int[]
			{
				SfTags.WithTagOption
			},
			new int[]
			{
				SfTags.CreateTask
			},
			new int[]
			{
				SfTags.CopyInto
			},
			new int[]
			{
				SfTags.CopyIntoColNames
			},
			new int[]
			{
				SfTags.CopyIntoFromClause
			},
			new int[]
			{
				SfTags.CopyIntoFromLiteral
			},
			new int[]
			{
				SfTags.NameExprValue
			},
			new int[]
			{
				SfTags.CopyIntoStagePath
			},
			new int[]
			{
				SfTags.ConditionalMultiTableInsertValues
			},
			new int[]
			{
				SfTags.Delete
			},
			new int[]
			{
				SfTags.InsertMultiTableStatementBody
			},
			new int[]
			{
				SfTags.InsertStatementStart
			},
			new int[]
			{
				SfTags.InsertValuesConstructor
			},
			new int[]
			{
				SfTags.MergeUsing
			},
			new int[]
			{
				SfTags.MultiTableInsert
			},
			new int[]
			{
				SfTags.TruncateTableStatement
			},
			new int[]
			{
				SfTags.UnconditionalMultiTableInsertValues
			},
			new int[]
			{
				SfTags.CliVariableNameExpr
			},
			new int[]
			{
				SfTags.SelectAsterisk
			},
			new int[]
			{
				SfTags.SemiStructuredAccessExpression
			},
			new int[]
			{
				SfTags.DataTypeSize
			},
			new int[]
			{
				SfTags.Ltrim
			},
			new int[]
			{
				SfTags.Rtrim
			},
			new int[]
			{
				SfTags.SampleClause
			},
			new int[]
			{
				SfTags.SampleSequence
			},
			new int[]
			{
				SfTags.Trim
			},
			new int[]
			{
				SfTags.NestedProcedureBody
			},
			new int[]
			{
				SfTags.NestedProcedureDefinition
			},
			new int[]
			{
				SfTags.NestedProcedureHeading
			},
			new int[]
			{
				SfTags.PivotInItem
			},
			new int[]
			{
				SfTags.CharacterSubstringFunctionExpr
			},
			new int[]
			{
				SfTags.CommaLengthExpr
			},
			new int[]
			{
				SfTags.TryCastFunction
			},
			new int[]
			{
				SfTags.EmptyQuery
			},
			new int[]
			{
				SfTags.Fetch
			},
			new int[]
			{
				SfTags.Limit
			},
			new int[]
			{
				SfTags.NestedQuerySyntax
			},
			new int[]
			{
				SfTags.Offset
			},
			new int[]
			{
				SfTags.QuerySyntax
			},
			new int[]
			{
				SfTags.SelectBody
			},
			new int[]
			{
				SfTags.Top
			},
			new int[]
			{
				SfTags.ViewQuerySyntax
			},
			new int[]
			{
				SfTags.WithManagedAccess
			},
			new int[]
			{
				SfTags.ScriptingBlock
			},
			new int[]
			{
				SfTags.AssignStat
			},
			new int[]
			{
				SfTags.AsStringBody
			},
			new int[]
			{
				SfTags.AtName
			},
			new int[]
			{
				SfTags.Begin
			},
			new int[]
			{
				SfTags.Caller
			},
			new int[]
			{
				SfTags.Owner
			},
			new int[]
			{
				SfTags.CloneStatement
			},
			new int[]
			{
				SfTags.ColonAssign
			},
			new int[]
			{
				SfTags.CommentOn
			},
			new int[]
			{
				SfTags.Commit
			},
			new int[]
			{
				SfTags.CompoundStat
			},
			new int[]
			{
				SfTags.ComputedColumnDefinition
			},
			new int[]
			{
				SfTags.CreateIcebergTableStart
			},
			new int[]
			{
				SfTags.CursorDeclaration
			},
			new int[]
			{
				SfTags.DefaultDDLCollation
			},
			new int[]
			{
				SfTags.DefaultMode
			},
			new int[]
			{
				SfTags.DefaultSequenceColumnOption
			},
			new int[]
			{
				SfTags.DollarCharacterExpression
			},
			new int[]
			{
				SfTags.DoubleDollarSignBody
			},
			new int[]
			{
				SfTags.DropFunction
			},
			new int[]
			{
				SfTags.DropProcedure
			},
			new int[]
			{
				SfTags.DummyColumnDefinition
			},
			new int[]
			{
				SfTags.ElseIf
			},
			new int[]
			{
				SfTags.ElseIntoStatement
			},
			new int[]
			{
				SfTags.ErrorStateCondition
			},
			new int[]
			{
				SfTags.ExceptionData
			},
			new int[]
			{
				SfTags.ExceptionDeclaration
			},
			new int[]
			{
				SfTags.ExceptionHandler
			},
			new int[]
			{
				SfTags.ExceptionOther
			},
			new int[]
			{
				SfTags.ExecuteDbtProjectStat
			},
			new int[]
			{
				SfTags.ExecuteDollarSignBody
			},
			new int[]
			{
				SfTags.ExecuteTaskStatement
			},
			new int[]
			{
				SfTags.ExprOuterJoin
			},
			new int[]
			{
				SfTags.File
			},
			new int[]
			{
				SfTags.FileLiteral
			},
			new int[]
			{
				SfTags.ForCursorBody
			},
			new int[]
			{
				SfTags.ForRangeBody
			},
			new int[]
			{
				SfTags.ForWithDeclarationStat
			},
			new int[]
			{
				SfTags.Global
			},
			new int[]
			{
				SfTags.Local
			},
			new int[]
			{
				SfTags.IfStatement
			},
			new int[]
			{
				SfTags.InlineDeclaration
			},
			new int[]
			{
				SfTags.List
			},
			new int[]
			{
				SfTags.MaxDataExtensionTime
			},
			new int[]
			{
				SfTags.NameExprPutOption
			},
			new int[]
			{
				SfTags.ObjectConstruct
			},
			new int[]
			{
				SfTags.ObjectConstructEntry
			},
			new int[]
			{
				SfTags.ParameterDeclaration
			},
			new int[]
			{
				SfTags.ProcedureJsBody
			},
			new int[]
			{
				SfTags.Put
			},
			new int[]
			{
				SfTags.Query
			},
			new int[]
			{
				SfTags.Raise
			},
			new int[]
			{
				SfTags.ResultsetDeclaration
			},
			new int[]
			{
				SfTags.RowAccessPolicy
			},
			new int[]
			{
				SfTags.SpecificLanguague
			},
			new int[]
			{
				SfTags.Stat
			},
			new int[]
			{
				SfTags.TableScope
			},
			new int[]
			{
				SfTags.Unpivot
			},
			new int[]
			{
				SfTags.UseStatement
			},
			new int[]
			{
				SfTags.Using
			},
			new int[]
			{
				SfTags.UsingTemplateTableSource
			},
			new int[]
			{
				SfTags.VariableDeclarationSpecification
			},
			new int[]
			{
				SfTags.WhenIntoStatement
			},
			new int[]
			{
				SfTags.While
			},
			new int[]
			{
				SfTags.AtBeforeKeyword
			},
			new int[]
			{
				SfTags.CascadeRestrictKeyword
			},
			new int[]
			{
				SfTags.DdlConfigurationKeyword
			},
			new int[]
			{
				SfTags.DollarQuotedString
			},
			new int[]
			{
				SfTags.FileTypeKeyword
			},
			new int[]
			{
				SfTags.FirstAllKeyword
			},
			new int[]
			{
				SfTags.Keyword
			},
			new int[]
			{
				SfTags.LanguagueNameKeyword
			},
			new int[]
			{
				SfTags.ObjectConstructKeyword
			},
			new int[]
			{
				SfTags.Operator
			},
			new int[]
			{
				SfTags.ProcedureBodyString
			},
			new int[]
			{
				SfTags.Punctuator
			},
			new int[]
			{
				SfTags.RefreshModeTypeKeyword
			},
			new int[]
			{
				SfTags.TimestampOffsetStatementKeyword
			},
			new int[]
			{
				SfTags.StorageKindKeyword
			},
			new[]
			{
				SfTags.AlterDatabase,
				SfTags.AlterSchema
			},
			new[]
			{
				SfTags.SetMultipleVariables,
				SfTags.SetSingleVariable
			},
			new[]
			{
				SfTags.DdlIdentConfigurationValue,
				SfTags.DdlIdentSequenceConfigurationValue,
				SfTags.DdlLiteralConfigurationValue,
				SfTags.DownstreamConfigurationValue,
				SfTags.RefreshModeConfigurationValue
			},
			new[]
			{
				SfTags.DoubleType,
				SfTags.NumberType,
				SfTags.ArrayType,
				SfTags.ObjectType,
				SfTags.BinaryType,
				SfTags.StringType,
				SfTags.TextType
			},
			new[]
			{
				SfTags.AlterSessionSet,
				SfTags.AlterSessionUnset
			},
			new[]
			{
				SfTags.CreateStreamSourceStage,
				SfTags.CreateStreamSourceTable
			},
			new[]
			{
				SfTags.AddColumnDefinition,
				SfTags.AddOutOfLineConstraint,
				SfTags.AlterColumnDefinition,
				SfTags.AlterTableDropColumn
			},
			new[]
			{
				SfTags.AddColumnDefinition,
				SfTags.AlterTableDropColumn
			},
			new[]
			{
				SfTags.AddOutOfLineConstraint
			},
			new[]
			{
				SfTags.CopyIntoFromClause,
				SfTags.CopyIntoFromLiteral,
				SfTags.CopyIntoStagePath
			},
			new[]
			{
				SfTags.ConditionalMultiTableInsertValues,
				SfTags.UnconditionalMultiTableInsertValues
			},
			new[]
			{
				SfTags.AlterColumn,
				SfTags.AlterSetObjectProperties,
				SfTags.AfterClause,
				SfTags.ArgumentsClause,
				SfTags.CommentClause,
				SfTags.ConfigClause,
				SfTags.FileFormat,
				SfTags.FileFormatClause,
				SfTags.FileFormatName,
				SfTags.RetryLastClause,
				SfTags.WhenClause,
				SfTags.DdlIdentConfigurationValue,
				SfTags.DdlIdentSequenceConfigurationValue,
				SfTags.DdlLiteralConfigurationValue,
				SfTags.DownstreamConfigurationValue,
				SfTags.RefreshModeConfigurationValue,
				SfTags.MaskingPolicyBody,
				SfTags.NameDataType,
				SfTags.AlterSessionSet,
				SfTags.AlterSessionSetParameter,
				SfTags.AlterSessionUnset,
				SfTags.DefaultNotNull,
				SfTags.CreateStreamSourceStage,
				SfTags.CreateStreamSourceTable,
				SfTags.AlterColumnDefinitionElement,
				SfTags.AtBeforeTimeTravel,
				SfTags.CollateClause,
				SfTags.EnableDisableConstraintOption,
				SfTags.TimeTravelOption,
				SfTags.WithTagOption,
				SfTags.CopyIntoColNames,
				SfTags.CopyIntoFromClause,
				SfTags.CopyIntoFromLiteral,
				SfTags.CopyIntoStagePath,
				SfTags.ConditionalMultiTableInsertValues,
				SfTags.UnconditionalMultiTableInsertValues,
				SfTags.NestedProcedureDefinition,
				SfTags.NestedProcedureHeading,
				SfTags.PivotInItem,
				SfTags.Offset,
				SfTags.WithManagedAccess,
				SfTags.ColonAssign,
				SfTags.DefaultDDLCollation,
				SfTags.DefaultMode,
				SfTags.DefaultSequenceColumnOption,
				SfTags.ExceptionData,
				SfTags.File,
				SfTags.FileLiteral,
				SfTags.NameExprPutOption,
				SfTags.ObjectConstructEntry,
				SfTags.Query,
				SfTags.UsingTemplateTableSource,
				SfTags.VariableDeclarationSpecification
			},
			new[]
			{
				SfTags.Fetch,
				SfTags.Limit
			},
			new[]
			{
				SfTags.Begin,
				SfTags.Commit
			},
			new[]
			{
				SfTags.Caller,
				SfTags.Owner
			},
			new[]
			{
				SfTags.Global,
				SfTags.Local
			},
			new[]
			{
				SfTags.NameExprPutOption
			},
			new[]
			{
				SfTags.Query
			},
			new[]
			{
				SfTags.ColonAssign,
				SfTags.DefaultMode
			}
		};
		// A flat run of records, each laid out as a key tag, a count n, then n tags. Keys are base
		// SqlTags such as Atom, Compound, Stat and Expr, and the n tags after each key are
		// Snowflake tags. Trace: at SqlTags.RoutineBody the count is 5, so RoutineBody,
		// NestedProcedureBody, AsStringBody, DoubleDollarSignBody and ProcedureJsBody belong to
		// it, and the next record starts at SqlTags.AlterStatement, 2. No separator exists between
		// records, so each count must equal the number of tags after it. One Snowflake tag may
		// appear under several keys; TimestampTZ, for example, appears under both TimestampTime
		// and DateTime.
		int[] compoundDescendants = new int[]
		{
			SqlTags.Atom,
			5,
			SfTags.DollarQuotedString,
			SfTags.Keyword,
			SfTags.Operator,
			SfTags.ProcedureBodyString,
			SfTags.Punctuator,
			SqlTags.Compound,
			123,
			SfTags.CopyGrants,
			SfTags.SimpleDdlConfigurationElement,
			SfTags.CreateStandardDatabase,
			SfTags.CreateSchema,
			SfTags.DataRetentionTime,
			SfTags.DropSchema,
			SfTags.TimestampTZ,
			SfTags.CreateDynamicTable,
			SfTags.CreateFileFormat,
			SfTags.CreateFunction,
			SfTags.CreateProcedure,
			SfTags.ExecuteAsClause,
			SfTags.NotNull,
			SfTags.RoutineBody,
			SfTags.CreateMaskingPolicy,
			SfTags.AlterSession,
			SfTags.CreateTag,
			SfTags.CreateStage,
			SfTags.NameExprStageOption,
			SfTags.Secure,
			SfTags.CreateStream,
			SfTags.CreateSequence,
			SfTags.SequenceGeneratorIncrementByOption,
			SfTags.SequenceGeneratorStartWithOption,
			SfTags.ClusterBy,
			SfTags.AlterTableStatement,
			SfTags.AutoincrementColumnOption,
			SfTags.CloneTableSource,
			SfTags.ColumnDefinitionAsValue,
			SfTags.CreateTableLikeClause,
			SfTags.IdentityColumnOption,
			SfTags.SetMaskingPolicy,
			SfTags.TableContentsSourceOption,
			SfTags.TransientTableScope,
			SfTags.VolatileTableScope,
			SfTags.ColumnNameComment,
			SfTags.ViewClusterBy,
			SfTags.ViewCopyGrants,
			SfTags.CreateTask,
			SfTags.CopyInto,
			SfTags.NameExprValue,
			SfTags.Delete,
			SfTags.InsertMultiTableStatementBody,
			SfTags.InsertStatementStart,
			SfTags.InsertValuesConstructor,
			SfTags.MergeUsing,
			SfTags.MultiTableInsert,
			SfTags.TruncateTableStatement,
			SfTags.CliVariableNameExpr,
			SfTags.SelectAsterisk,
			SfTags.SemiStructuredAccessExpression,
			SfTags.DataTypeSize,
			SfTags.Ltrim,
			SfTags.Rtrim,
			SfTags.SampleClause,
			SfTags.SampleSequence,
			SfTags.Trim,
			SfTags.NestedProcedureBody,
			SfTags.CharacterSubstringFunctionExpr,
			SfTags.CommaLengthExpr,
			SfTags.TryCastFunction,
			SfTags.EmptyQuery,
			SfTags.NestedQuerySyntax,
			SfTags.QuerySyntax,
			SfTags.SelectBody,
			SfTags.Top,
			SfTags.ViewQuerySyntax,
			SfTags.ScriptingBlock,
			SfTags.AssignStat,
			SfTags.AsStringBody,
			SfTags.AtName,
			SfTags.CloneStatement,
			SfTags.CommentOn,
			SfTags.CompoundStat,
			SfTags.ComputedColumnDefinition,
			SfTags.CreateIcebergTableStart,
			SfTags.CursorDeclaration,
			SfTags.DollarCharacterExpression,
			SfTags.DoubleDollarSignBody,
			SfTags.DropFunction,
			SfTags.DropProcedure,
			SfTags.DummyColumnDefinition,
			SfTags.ElseIf,
			SfTags.ElseIntoStatement,
			SfTags.ErrorStateCondition,
			SfTags.ExceptionDeclaration,
			SfTags.ExceptionHandler,
			SfTags.ExceptionOther,
			SfTags.ExecuteDbtProjectStat,
			SfTags.ExecuteDollarSignBody,
			SfTags.ExecuteTaskStatement,
			SfTags.ExprOuterJoin,
			SfTags.ForCursorBody,
			SfTags.ForRangeBody,
			SfTags.ForWithDeclarationStat,
			SfTags.IfStatement,
			SfTags.InlineDeclaration,
			SfTags.List,
			SfTags.MaxDataExtensionTime,
			SfTags.ObjectConstruct,
			SfTags.ParameterDeclaration,
			SfTags.ProcedureJsBody,
			SfTags.Put,
			SfTags.Raise,
			SfTags.ResultsetDeclaration,
			SfTags.RowAccessPolicy,
			SfTags.SpecificLanguague,
			SfTags.Stat,
			SfTags.TableScope,
			SfTags.Unpivot,
			SfTags.UseStatement,
			SfTags.Using,
			SfTags.WhenIntoStatement,
			SfTags.While,
			SfTags.AlterStatement,
			SfTags.Set,
			SfTags.DataType,
			SfTags.AlterTableAction,
			SfTags.Compound,
			SfTags.FetchLimit,
			SfTags.BaseTransaction,
			SfTags.CallerOrOwner,
			SfTags.GlobalOrLocal,
			SqlTags.CreateDatabase,
			1,
			SfTags.CreateStandardDatabase,
			SqlTags.DataDefinitionLanguage,
			18,
			SfTags.CreateStandardDatabase,
			SfTags.CreateSchema,
			SfTags.DropSchema,
			SfTags.CreateDynamicTable,
			SfTags.CreateFileFormat,
			SfTags.CreateFunction,
			SfTags.CreateProcedure,
			SfTags.CreateMaskingPolicy,
			SfTags.AlterSession,
			SfTags.CreateTag,
			SfTags.CreateStage,
			SfTags.CreateStream,
			SfTags.CreateSequence,
			SfTags.AlterTableStatement,
			SfTags.DropFunction,
			SfTags.DropProcedure,
			SfTags.AlterStatement,
			SfTags.Set,
			SqlTags.Stat,
			42,
			SfTags.CreateStandardDatabase,
			SfTags.CreateSchema,
			SfTags.DropSchema,
			SfTags.CreateDynamicTable,
			SfTags.CreateFileFormat,
			SfTags.CreateFunction,
			SfTags.CreateProcedure,
			SfTags.CreateMaskingPolicy,
			SfTags.AlterSession,
			SfTags.CreateTag,
			SfTags.CreateStage,
			SfTags.CreateStream,
			SfTags.CreateSequence,
			SfTags.AlterTableStatement,
			SfTags.CreateTask,
			SfTags.CopyInto,
			SfTags.Delete,
			SfTags.MultiTableInsert,
			SfTags.TruncateTableStatement,
			SfTags.EmptyQuery,
			SfTags.NestedQuerySyntax,
			SfTags.QuerySyntax,
			SfTags.ScriptingBlock,
			SfTags.AssignStat,
			SfTags.CommentOn,
			SfTags.CompoundStat,
			SfTags.DropFunction,
			SfTags.DropProcedure,
			SfTags.ExecuteDbtProjectStat,
			SfTags.ExecuteTaskStatement,
			SfTags.ForWithDeclarationStat,
			SfTags.IfStatement,
			SfTags.InlineDeclaration,
			SfTags.List,
			SfTags.Put,
			SfTags.Raise,
			SfTags.Stat,
			SfTags.UseStatement,
			SfTags.While,
			SfTags.AlterStatement,
			SfTags.Set,
			SfTags.BaseTransaction,
			SqlTags.CreateSchema,
			1,
			SfTags.CreateSchema,
			SqlTags.TimestampTime,
			1,
			SfTags.TimestampTZ,
			SqlTags.DateTime,
			1,
			SfTags.TimestampTZ,
			SqlTags.CreateFunction,
			1,
			SfTags.CreateFunction,
			SqlTags.CreateProcedure,
			1,
			SfTags.CreateProcedure,
			SqlTags.RoutineBody,
			5,
			SfTags.RoutineBody,
			SfTags.NestedProcedureBody,
			SfTags.AsStringBody,
			SfTags.DoubleDollarSignBody,
			SfTags.ProcedureJsBody,
			SqlTags.AlterStatement,
			2,
			SfTags.AlterSession,
			SfTags.AlterTableStatement,
			SqlTags.StartOption,
			1,
			SfTags.Secure,
			SqlTags.SequenceGeneratorDefinition,
			1,
			SfTags.CreateSequence,
			SqlTags.SequenceGeneratorIncrementByOption,
			1,
			SfTags.SequenceGeneratorIncrementByOption,
			SqlTags.BasicSequenceGeneratorOption,
			1,
			SfTags.SequenceGeneratorIncrementByOption,
			SqlTags.SequenceGeneratorStartWithOption,
			1,
			SfTags.SequenceGeneratorStartWithOption,
			SqlTags.ClusterBy,
			1,
			SfTags.ClusterBy,
			SqlTags.AlterTableStatement,
			1,
			SfTags.AlterTableStatement,
			SqlTags.TableContentsSource,
			2,
			SfTags.CloneTableSource,
			SfTags.CreateTableLikeClause,
			SqlTags.TableElement,
			3,
			SfTags.ColumnDefinitionAsValue,
			SfTags.ComputedColumnDefinition,
			SfTags.DummyColumnDefinition,
			SqlTags.IdentityColumnOption,
			1,
			SfTags.IdentityColumnOption,
			SqlTags.AlterColumnAction,
			1,
			SfTags.SetMaskingPolicy,
			SqlTags.TableScope,
			3,
			SfTags.TransientTableScope,
			SfTags.VolatileTableScope,
			SfTags.TableScope,
			SqlTags.Name,
			2,
			SfTags.ColumnNameComment,
			SfTags.AtName,
			SqlTags.ViewSpecification,
			2,
			SfTags.ViewClusterBy,
			SfTags.ViewCopyGrants,
			SqlTags.NameExprValue,
			1,
			SfTags.NameExprValue,
			SqlTags.Delete,
			1,
			SfTags.Delete,
			SqlTags.DataManipulationLanguage,
			6,
			SfTags.Delete,
			SfTags.MultiTableInsert,
			SfTags.TruncateTableStatement,
			SfTags.NestedQuerySyntax,
			SfTags.QuerySyntax,
			SfTags.CommentOn,
			SqlTags.InsertStatementBody,
			1,
			SfTags.InsertMultiTableStatementBody,
			SqlTags.InsertStatementStart,
			1,
			SfTags.InsertStatementStart,
			SqlTags.InsertIntoValues,
			1,
			SfTags.InsertValuesConstructor,
			SqlTags.MergeUsing,
			1,
			SfTags.MergeUsing,
			SqlTags.InsertStatement,
			1,
			SfTags.MultiTableInsert,
			SqlTags.TruncateTableStatement,
			1,
			SfTags.TruncateTableStatement,
			SqlTags.ExprName,
			2,
			SfTags.CliVariableNameExpr,
			SfTags.SemiStructuredAccessExpression,
			SqlTags.Expr,
			13,
			SfTags.CliVariableNameExpr,
			SfTags.SelectAsterisk,
			SfTags.SemiStructuredAccessExpression,
			SfTags.DataTypeSize,
			SfTags.Ltrim,
			SfTags.Rtrim,
			SfTags.SampleSequence,
			SfTags.Trim,
			SfTags.CharacterSubstringFunctionExpr,
			SfTags.TryCastFunction,
			SfTags.DollarCharacterExpression,
			SfTags.ExprOuterJoin,
			SfTags.ObjectConstruct,
			SqlTags.ArgumentBase,
			1,
			SfTags.DataTypeSize,
			SqlTags.StringValueFunctionExpr,
			4,
			SfTags.Ltrim,
			SfTags.Rtrim,
			SfTags.Trim,
			SfTags.CharacterSubstringFunctionExpr,
			SqlTags.SelectBodyClause,
			4,
			SfTags.SampleClause,
			SfTags.Top,
			SfTags.Using,
			SfTags.FetchLimit,
			SqlTags.ParenthesizedExpr,
			1,
			SfTags.SampleSequence,
			SqlTags.TrimFunction,
			1,
			SfTags.Trim,
			SqlTags.Query,
			2,
			SfTags.NestedQuerySyntax,
			SfTags.QuerySyntax,
			SqlTags.SetQuery,
			1,
			SfTags.QuerySyntax,
			SqlTags.SelectBody,
			1,
			SfTags.SelectBody,
			SqlTags.ViewQuery,
			1,
			SfTags.ViewQuerySyntax,
			SqlTags.CompoundStat,
			1,
			SfTags.CompoundStat,
			SqlTags.CreateTableStart,
			1,
			SfTags.CreateIcebergTableStart,
			SqlTags.CreateTableStartBase,
			1,
			SfTags.CreateIcebergTableStart,
			SqlTags.DropFunction,
			1,
			SfTags.DropFunction,
			SqlTags.DropStatement,
			2,
			SfTags.DropFunction,
			SfTags.DropProcedure,
			SqlTags.DropProcedure,
			1,
			SfTags.DropProcedure,
			SqlTags.ElseIf,
			1,
			SfTags.ElseIf,
			SqlTags.CaseOption,
			2,
			SfTags.ElseIntoStatement,
			SfTags.WhenIntoStatement,
			SqlTags.ErrorStateCondition,
			1,
			SfTags.ErrorStateCondition,
			SqlTags.ExceptionHandler,
			1,
			SfTags.ExceptionHandler,
			SqlTags.ExceptionCondition,
			1,
			SfTags.ExceptionOther,
			SqlTags.ExecuteBody,
			1,
			SfTags.ExecuteDollarSignBody,
			SqlTags.BaseForBody,
			2,
			SfTags.ForCursorBody,
			SfTags.ForRangeBody,
			SqlTags.ForRangeBody,
			1,
			SfTags.ForRangeBody,
			SqlTags.IfStatement,
			1,
			SfTags.IfStatement,
			SqlTags.BaseIf,
			1,
			SfTags.IfStatement,
			SqlTags.ParameterDeclaration,
			1,
			SfTags.ParameterDeclaration,
			SqlTags.LanguageName,
			1,
			SfTags.SpecificLanguague,
			SqlTags.FromElement,
			1,
			SfTags.Unpivot,
			SqlTags.Using,
			1,
			SfTags.Using,
			SqlTags.While,
			1,
			SfTags.While,
			SqlTags.DataType,
			1,
			SfTags.DataType,
			SqlTags.AlterTableAction,
			1,
			SfTags.AlterTableAction,
			SqlTags.TransactionControlLanguage,
			1,
			SfTags.BaseTransaction
		};
		// Names of the 191 compound kinds, at indexes 0 to 190. Each string equals the SfTags
		// member name of the one-tag set at the same index of compoundSets. Each string is also
		// the key that compoundMap maps back to that index. The 15 non-compound sets at indexes
		// 191 to 205 of compoundSets have no name here. Inserting a name anywhere but at the end
		// shifts every later index. The same insertion is then needed in compoundSets, and every
		// later value in compoundMap has to be renumbered.
		string[] compoundNames = new[]
		{
			"AlterColumn",
			"AlterDatabase",
			"AlterSchema",
			"AlterSetObjectProperties",
			"AfterClause",
			"ArgumentsClause",
			"CommentClause",
			"ConfigClause",
			"FileFormat",
			"FileFormatClause",
			"FileFormatName",
			"RetryLastClause",
			"WhenClause",
			"SetMultipleVariables",
			"SetSingleVariable",
			"CopyGrants",
			"DdlIdentConfigurationValue",
			"DdlIdentSequenceConfigurationValue",
			"DdlLiteralConfigurationValue",
			"SimpleDdlConfigurationElement",
			"CreateStandardDatabase",
			"CreateSchema",
			"DataRetentionTime",
			"DropSchema",
			"TimestampTZ",
			"DoubleType",
			"NumberType",
			"ArrayType",
			"ObjectType",
			"BinaryType",
			"StringType",
			"TextType",
			"CreateDynamicTable",
			"DownstreamConfigurationValue",
			"RefreshModeConfigurationValue",
			"CreateFileFormat",
			"CreateFunction",
			"CreateProcedure",
			"ExecuteAsClause",
			"NotNull",
			"RoutineBody",
			"CreateMaskingPolicy",
			"MaskingPolicyBody",
			"NameDataType",
			"AlterSession",
			"AlterSessionSet",
			"AlterSessionSetParameter",
			"AlterSessionUnset",
			"CreateTag",
			"DefaultNotNull",
			"CreateStage",
			"NameExprStageOption",
			"Secure",
			"CreateStream",
			"CreateStreamSourceStage",
			"CreateStreamSourceTable",
			"CreateSequence",
			"SequenceGeneratorIncrementByOption",
			"SequenceGeneratorStartWithOption",
			"ClusterBy",
			"AddColumnDefinition",
			"AddOutOfLineConstraint",
			"AlterColumnDefinition",
			"AlterColumnDefinitionElement",
			"AlterTableDropColumn",
			"AlterTableRename",
			"AlterTableStatement",
			"AtBeforeTimeTravel",
			"AutoincrementColumnOption",
			"CloneTableSource",
			"CollateClause",
			"ColumnDefinitionAsValue",
			"CreateTableLikeClause",
			"EnableDisableConstraintOption",
			"IdentityColumnOption",
			"SetMaskingPolicy",
			"TableContentsSourceOption",
			"TimeTravelOption",
			"TransientTableScope",
			"VolatileTableScope",
			"ColumnNameComment",
			"ViewClusterBy",
			"ViewCopyGrants",
			"WithTagOption",
			"CreateTask",
			"CopyInto",
			"CopyIntoColNames",
			"CopyIntoFromClause",
			"CopyIntoFromLiteral",
			"NameExprValue",
			"CopyIntoStagePath",
			"ConditionalMultiTableInsertValues",
			"Delete",
			"InsertMultiTableStatementBody",
			"InsertStatementStart",
			"InsertValuesConstructor",
			"MergeUsing",
			"MultiTableInsert",
			"TruncateTableStatement",
			"UnconditionalMultiTableInsertValues",
			"CliVariableNameExpr",
			"SelectAsterisk",
			"SemiStructuredAccessExpression",
			"DataTypeSize",
			"Ltrim",
			"Rtrim",
			"SampleClause",
			"SampleSequence",
			"Trim",
			"NestedProcedureBody",
			"NestedProcedureDefinition",
			"NestedProcedureHeading",
			"PivotInItem",
			"CharacterSubstringFunctionExpr",
			"CommaLengthExpr",
			"TryCastFunction",
			"EmptyQuery",
			"Fetch",
			"Limit",
			"NestedQuerySyntax",
			"Offset",
			"QuerySyntax",
			"SelectBody",
			"Top",
			"ViewQuerySyntax",
			"WithManagedAccess",
			"ScriptingBlock",
			"AssignStat",
			"AsStringBody",
			"AtName",
			"Begin",
			"Caller",
			"Owner",
			"CloneStatement",
			"ColonAssign",
			"CommentOn",
			"Commit",
			"CompoundStat",
			"ComputedColumnDefinition",
			"CreateIcebergTableStart",
			"CursorDeclaration",
			"DefaultDDLCollation",
			"DefaultMode",
			"DefaultSequenceColumnOption",
			"DollarCharacterExpression",
			"DoubleDollarSignBody",
			"DropFunction",
			"DropProcedure",
			"DummyColumnDefinition",
			"ElseIf",
			"ElseIntoStatement",
			"ErrorStateCondition",
			"ExceptionData",
			"ExceptionDeclaration",
			"ExceptionHandler",
			"ExceptionOther",
			"ExecuteDbtProjectStat",
			"ExecuteDollarSignBody",
			"ExecuteTaskStatement",
			"ExprOuterJoin",
			"File",
			"FileLiteral",
			"ForCursorBody",
			"ForRangeBody",
			"ForWithDeclarationStat",
			"Global",
			"Local",
			"IfStatement",
			"InlineDeclaration",
			"List",
			"MaxDataExtensionTime",
			"NameExprPutOption",
			"ObjectConstruct",
			"ObjectConstructEntry",
			"ParameterDeclaration",
			"ProcedureJsBody",
			"Put",
			"Query",
			"Raise",
			"ResultsetDeclaration",
			"RowAccessPolicy",
			"SpecificLanguague",
			"Stat",
			"TableScope",
			"Unpivot",
			"UseStatement",
			"Using",
			"UsingTemplateTableSource",
			"VariableDeclarationSpecification",
			"WhenIntoStatement",
			"While"
		};
		// Reverse lookup from a compound's name to its index in compoundNames and compoundSets.
		// Keys come from nameof, which yields only the member identifier, so nameof(SfTags.Delete)
		// is "Delete" and maps to 92, where compoundNames[92] is also "Delete". Renaming an SfTags
		// member changes the key here at compile time, while the matching string in compoundNames
		// stays as written. The collection initializer calls Dictionary.Add, so a repeated name
		// throws ArgumentException when the setup is built.
		var compoundMap = new System.Collections.Generic.Dictionary<string, int>
		{
			{ nameof(SfTags.AlterColumn), 0 },
			{ nameof(SfTags.AlterDatabase), 1 },
			{ nameof(SfTags.AlterSchema), 2 },
			{ nameof(SfTags.AlterSetObjectProperties), 3 },
			{ nameof(SfTags.AfterClause), 4 },
			{ nameof(SfTags.ArgumentsClause), 5 },
			{ nameof(SfTags.CommentClause), 6 },
			{ nameof(SfTags.ConfigClause), 7 },
			{ nameof(SfTags.FileFormat), 8 },
			{ nameof(SfTags.FileFormatClause), 9 },
			{ nameof(SfTags.FileFormatName), 10 },
			{ nameof(SfTags.RetryLastClause), 11 },
			{ nameof(SfTags.WhenClause), 12 },
			{ nameof(SfTags.SetMultipleVariables), 13 },
			{ nameof(SfTags.SetSingleVariable), 14 },
			{ nameof(SfTags.CopyGrants), 15 },
			{ nameof(SfTags.DdlIdentConfigurationValue), 16 },
			{ nameof(SfTags.DdlIdentSequenceConfigurationValue), 17 },
			{ nameof(SfTags.DdlLiteralConfigurationValue), 18 },
			{ nameof(SfTags.SimpleDdlConfigurationElement), 19 },
			{ nameof(SfTags.CreateStandardDatabase), 20 },
			{ nameof(SfTags.CreateSchema), 21 },
			{ nameof(SfTags.DataRetentionTime), 22 },
			{ nameof(SfTags.DropSchema), 23 },
			{ nameof(SfTags.TimestampTZ), 24 },
			{ nameof(SfTags.DoubleType), 25 },
			{ nameof(SfTags.NumberType), 26 },
			{ nameof(SfTags.ArrayType), 27 },
			{ nameof(SfTags.ObjectType), 28 },
			{ nameof(SfTags.BinaryType), 29 },
			{ nameof(SfTags.StringType), 30 },
			{ nameof(SfTags.TextType), 31 },
			{ nameof(SfTags.CreateDynamicTable), 32 },
			{ nameof(SfTags.DownstreamConfigurationValue), 33 },
			{ nameof(SfTags.RefreshModeConfigurationValue), 34 },
			{ nameof(SfTags.CreateFileFormat), 35 },
			{ nameof(SfTags.CreateFunction), 36 },
			{ nameof(SfTags.CreateProcedure), 37 },
			{ nameof(SfTags.ExecuteAsClause), 38 },
			{ nameof(SfTags.NotNull), 39 },
			{ nameof(SfTags.RoutineBody), 40 },
			{ nameof(SfTags.CreateMaskingPolicy), 41 },
			{ nameof(SfTags.MaskingPolicyBody), 42 },
			{ nameof(SfTags.NameDataType), 43 },
			{ nameof(SfTags.AlterSession), 44 },
			{ nameof(SfTags.AlterSessionSet), 45 },
			{ nameof(SfTags.AlterSessionSetParameter), 46 },
			{ nameof(SfTags.AlterSessionUnset), 47 },
			{ nameof(SfTags.CreateTag), 48 },
			{ nameof(SfTags.DefaultNotNull), 49 },
			{ nameof(SfTags.CreateStage), 50 },
			{ nameof(SfTags.NameExprStageOption), 51 },
			{ nameof(SfTags.Secure), 52 },
			{ nameof(SfTags.CreateStream), 53 },
			{ nameof(SfTags.CreateStreamSourceStage), 54 },
			{ nameof(SfTags.CreateStreamSourceTable), 55 },
			{ nameof(SfTags.CreateSequence), 56 },
			{ nameof(SfTags.SequenceGeneratorIncrementByOption), 57 },
			{ nameof(SfTags.SequenceGeneratorStartWithOption), 58 },
			{ nameof(SfTags.ClusterBy), 59 },
			{ nameof(SfTags.AddColumnDefinition), 60 },
			{ nameof(SfTags.AddOutOfLineConstraint), 61 },
			{ nameof(SfTags.AlterColumnDefinition), 62 },
			{ nameof(SfTags.AlterColumnDefinitionElement), 63 },
			{ nameof(SfTags.AlterTableDropColumn), 64 },
			{ nameof(SfTags.AlterTableRename), 65 },
			{ nameof(SfTags.AlterTableStatement), 66 },
			{ nameof(SfTags.AtBeforeTimeTravel), 67 },
			{ nameof(SfTags.AutoincrementColumnOption), 68 },
			{ nameof(SfTags.CloneTableSource), 69 },
			{ nameof(SfTags.CollateClause), 70 },
			{ nameof(SfTags.ColumnDefinitionAsValue), 71 },
			{ nameof(SfTags.CreateTableLikeClause), 72 },
			{ nameof(SfTags.EnableDisableConstraintOption), 73 },
			{ nameof(SfTags.IdentityColumnOption), 74 },
			{ nameof(SfTags.SetMaskingPolicy), 75 },
			{ nameof(SfTags.TableContentsSourceOption), 76 },
			{ nameof(SfTags.TimeTravelOption), 77 },
			{ nameof(SfTags.TransientTableScope), 78 },
			{ nameof(SfTags.VolatileTableScope), 79 },
			{ nameof(SfTags.ColumnNameComment), 80 },
			{ nameof(SfTags.ViewClusterBy), 81 },
			{ nameof(SfTags.ViewCopyGrants), 82 },
			{ nameof(SfTags.WithTagOption), 83 },
			{ nameof(SfTags.CreateTask), 84 },
			{ nameof(SfTags.CopyInto), 85 },
			{ nameof(SfTags.CopyIntoColNames), 86 },
			{ nameof(SfTags.CopyIntoFromClause), 87 },
			{ nameof(SfTags.CopyIntoFromLiteral), 88 },
			{ nameof(SfTags.NameExprValue), 89 },
			{ nameof(SfTags.CopyIntoStagePath), 90 },
			{ nameof(SfTags.ConditionalMultiTableInsertValues), 91 },
			{ nameof(SfTags.Delete), 92 },
			{ nameof(SfTags.InsertMultiTableStatementBody), 93 },
			{ nameof(SfTags.InsertStatementStart), 94 },
			{ nameof(SfTags.InsertValuesConstructor), 95 },
			{ nameof(SfTags.MergeUsing), 96 },
			{ nameof(SfTags.MultiTableInsert), 97 },
			{ nameof(SfTags.TruncateTableStatement), 98 },
			{ nameof(SfTags.UnconditionalMultiTableInsertValues), 99 },
			{ nameof(SfTags.CliVariableNameExpr), 100 },
			{ nameof(SfTags.SelectAsterisk), 101 },
			{ nameof(SfTags.SemiStructuredAccessExpression), 102 },
			{ nameof(SfTags.DataTypeSize), 103 },
			{ nameof(SfTags.Ltrim), 104 },
			{ nameof(SfTags.Rtrim), 105 },
			{ nameof(SfTags.SampleClause), 106 },
			{ nameof(SfTags.SampleSequence), 107 },
			{ nameof(SfTags.Trim), 108 },
			{ nameof(SfTags.NestedProcedureBody), 109 },
			{ nameof(SfTags.NestedProcedureDefinition), 110 },
			{ nameof(SfTags.NestedProcedureHeading), 111 },
			{ nameof(SfTags.PivotInItem), 112 },
			{ nameof(SfTags.CharacterSubstringFunctionExpr), 113 },
			{ nameof(SfTags.CommaLengthExpr), 114 },
			{ nameof(SfTags.TryCastFunction), 115 },
			{ nameof(SfTags.EmptyQuery), 116 },
			{ nameof(SfTags.Fetch), 117 },
			{ nameof(SfTags.Limit), 118 },
			{ nameof(SfTags.NestedQuerySyntax), 119 },
			{ nameof(SfTags.Offset), 120 },
			{ nameof(SfTags.QuerySyntax), 121 },
			{ nameof(SfTags.SelectBody), 122 },
			{ nameof(SfTags.Top), 123 },
			{ nameof(SfTags.ViewQuerySyntax), 124 },
			{ nameof(SfTags.WithManagedAccess), 125 },
			{ nameof(SfTags.ScriptingBlock), 126 },
			{ nameof(SfTags.AssignStat), 127 },
			{ nameof(SfTags.AsStringBody), 128 },
			{ nameof(SfTags.AtName), 129 },
			{ nameof(SfTags.Begin), 130 },
			{ nameof(SfTags.Caller), 131 },
			{ nameof(SfTags.Owner), 132 },
			{ nameof(SfTags.CloneStatement), 133 },
			{ nameof(SfTags.ColonAssign), 134 },
			{ nameof(SfTags.CommentOn), 135 },
			{ nameof(SfTags.Commit), 136 },
			{ nameof(SfTags.CompoundStat), 137 },
			{ nameof(SfTags.ComputedColumnDefinition), 138 },
			{ nameof(SfTags.CreateIcebergTableStart), 139 },
			{ nameof(SfTags.CursorDeclaration), 140 },
			{ nameof(SfTags.DefaultDDLCollation), 141 },
			{ nameof(SfTags.DefaultMode), 142 },
			{ nameof(SfTags.DefaultSequenceColumnOption), 143 },
			{ nameof(SfTags.DollarCharacterExpression), 144 },
			{ nameof(SfTags.DoubleDollarSignBody), 145 },
			{ nameof(SfTags.DropFunction), 146 },
			{ nameof(SfTags.DropProcedure), 147 },
			{ nameof(SfTags.DummyColumnDefinition), 148 },
			{ nameof(SfTags.ElseIf), 149 },
			{ nameof(SfTags.ElseIntoStatement), 150 },
			{ nameof(SfTags.ErrorStateCondition), 151 },
			{ nameof(SfTags.ExceptionData), 152 },
			{ nameof(SfTags.ExceptionDeclaration), 153 },
			{ nameof(SfTags.ExceptionHandler), 154 },
			{ nameof(SfTags.ExceptionOther), 155 },
			{ nameof(SfTags.ExecuteDbtProjectStat), 156 },
			{ nameof(SfTags.ExecuteDollarSignBody), 157 },
			{ nameof(SfTags.ExecuteTaskStatement), 158 },
			{ nameof(SfTags.ExprOuterJoin), 159 },
			{ nameof(SfTags.File), 160 },
			{ nameof(SfTags.FileLiteral), 161 },
			{ nameof(SfTags.ForCursorBody), 162 },
			{ nameof(SfTags.ForRangeBody), 163 },
			{ nameof(SfTags.ForWithDeclarationStat), 164 },
			{ nameof(SfTags.Global), 165 },
			{ nameof(SfTags.Local), 166 },
			{ nameof(SfTags.IfStatement), 167 },
			{ nameof(SfTags.InlineDeclaration), 168 },
			{ nameof(SfTags.List), 169 },
			{ nameof(SfTags.MaxDataExtensionTime), 170 },
			{ nameof(SfTags.NameExprPutOption), 171 },
			{ nameof(SfTags.ObjectConstruct), 172 },
			{ nameof(SfTags.ObjectConstructEntry), 173 },
			{ nameof(SfTags.ParameterDeclaration), 174 },
			{ nameof(SfTags.ProcedureJsBody), 175 },
			{ nameof(SfTags.Put), 176 },
			{ nameof(SfTags.Query), 177 },
			{ nameof(SfTags.Raise), 178 },
			{ nameof(SfTags.ResultsetDeclaration), 179 },
			{ nameof(SfTags.RowAccessPolicy), 180 },
			{ nameof(SfTags.SpecificLanguague), 181 },
			{ nameof(SfTags.Stat), 182 },
			{ nameof(SfTags.TableScope), 183 },
			{ nameof(SfTags.Unpivot), 184 },
			{ nameof(SfTags.UseStatement), 185 },
			{ nameof(SfTags.Using), 186 },
			{ nameof(SfTags.UsingTemplateTableSource), 187 },
			{ nameof(SfTags.VariableDeclarationSpecification), 188 },
			{ nameof(SfTags.WhenIntoStatement), 189 },
			{ nameof(SfTags.While), 190 }
		};
		// The four local tables become CompoundSets, DescendantsInfo, CompoundNames and
		// CompoundMap in a single object initializer, so the out variable is assigned once and
		// complete. Parent is SqlLanguageServices.Instance, and the record keys in DescendantsInfo
		// are SqlTags from the AnsiSql namespace. LastNodeType 205 agrees with the one-tag run at
		// the head of compoundSets: 191 compound sets plus 15 non-compound sets make 206 single
		// sets, indexed 0 to 205. Adding a node kind therefore moves this figure as well as the
		// tables.
		setup = new()
		{
			Parent = SqlLanguageServices.Instance,
			Extent = 1,
			LastNodeType = 205,
			CompoundSets = compoundSets,
			DescendantsInfo = compoundDescendants,
			CompoundNames = compoundNames,
			CompoundMap = compoundMap,
			Prefix = "Sf",
		};
		// Returns a ref to the caller's own out variable, not a copy of it. The caller can use the
		// result as an alias for the variable it passed as setup, and writes through that ref land
		// in that variable.
		return ref setup;
	}

	/// <summary>
	/// Called once, from the static constructor. It returns default(Nil) only so that the call can
	/// be written as the initializer of InitToken. ExcludeFromCodeCoverage on this and the members
	/// below only affects coverage tools, not behaviour.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static Zenletia.Common.Nil Init()
	{
		// The 15 equals the number of non-compound one-tag sets that follow the 191 compound sets
		// in compoundSets, AtBeforeKeyword through StorageKindKeyword. Adding or removing such a
		// kind means changing this count together with that run and with LastNodeType.
		LanguageServices.RegisterNonCompoundCount(15);
		return default;
	}

	/// <summary>
	/// Creates a new SfTemplateReader on every call. Nothing is cached here, unlike the template in
	/// GetPrettyPrinterTemplate below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override TemplateReader GetTemplateReader() => new SfTemplateReader();

	/// <summary>
	/// Loads the pretty-printer template lazily. The first call reads SfTemplate.pp through
	/// ReadTemplate, with SfPrettyPrinter as the type argument, and stores the result in template.
	/// Later calls return the stored value without reading again. If ReadTemplate returned null,
	/// ??= would leave the field null, and the next call would read the file again.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
		template ??= ReadTemplate<SfPrettyPrinter>("SfTemplate.pp");

	/// <summary>
	/// Each time the base class reports a language-set update, the static SfPrettyPrinter is reset.
	/// This override adds no other work, and it does not clear the cached template field.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override void OnLanguageSetUpdated() => SfPrettyPrinter.Reset();

	/// <summary>
	/// An expression-bodied property, evaluated on each read, that returns the static
	/// SfPrettyPrinter.Instance instead of creating a printer. The same SfPrettyPrinter type is
	/// what OnLanguageSetUpdated resets and what GetPrettyPrinterTemplate passes to ReadTemplate.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override IPrettyPrinter PrettyPrinter => SfPrettyPrinter.Instance;

	/// <summary>
	/// Runs once per application domain, before the type is first used, under the C# rules for
	/// static constructors. Its two steps run in a fixed order: the instance is created and stored
	/// first, and Init follows.
	/// </summary>
	static SfLanguageServices()
	{
		// Instance is assigned before Init runs, so it is already set when
		// RegisterNonCompoundCount is called. Swapping these two lines would run that call while
		// Instance still holds its prior value.
		Instance = new SfLanguageServices();
		// Storing Init's result in InitToken is what runs the non-compound registration during
		// static initialization. The stored token is not read anywhere in this type.
		InitToken = Init();
	}
}
