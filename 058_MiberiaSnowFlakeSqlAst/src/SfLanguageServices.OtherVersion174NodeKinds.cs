/*
 * Sets up the "SnowSQL" language service, a SQL dialect built on the shared language-service base.
 * It supplies comment markers, end-of-line characters, a template reader and pretty-printer hooks,
 * and it builds a LanguageSetup table that describes the dialect's node kinds. CreateLanguageSetup
 * builds four parallel structures: the compound sets, a descendants table, a name array and a
 * name-to-index map. It puts them in a LanguageSetup whose parent is SqlLanguageServices.Instance,
 * stores that object in an out parameter and returns a reference to it. The static constructor
 * creates the single Instance first, then runs Init, which registers 12 non-compound kinds and
 * yields the value kept in InitToken. Pretty-printing uses SfPrettyPrinter, whose template is read
 * from "SfTemplate.pp" on first use and cached, and whose state is reset from
 * OnLanguageSetUpdated.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.SnowFlake.Sql.Tools.PrettyPrinter;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// This is language service interface that implements the rules to 
/// recognize each language construct.
/// </summary>
public class SfLanguageServices
    : LanguageServices
{
	/// <summary>
	/// Return the name of the language support.
	/// </summary>
	protected override string InitName => "SnowSQL";

	/// <summary>
	/// Return the list of strings that mark a line comment. Usually this
	/// list has just one element, still it is returned as a list. The beginning 
	/// of a line comment is marked by the position returned by the FindLineCommentMark 
	/// method, the end by a line break position found by the FindLineBreak method.
	/// This marks can include the line break. If CommentLineMarks().Count == 0, there are
	/// no line comments in the language.
	/// </summary>
	protected override ImmutableArray<string> InitLineCommentMarks()
		=> [ "--" ];

	/// <summary>
	/// Returns the list of pairs of strings that mark the begining and the end of a multi-line comment.
	/// These marks can not be nested into them. If CommentBlockMarks().Count == 0, there are
	/// no multi-line comments in the language. This marks can be inside a line comment (from the start
	/// of line character to the character that marks the end of the line, usualy \n, unless such
	/// line break character it is itself inside the block comment). Defaults to a list with [ "/*", "*/" ],
	///the C++ style comment pair.
	/// </summary>
	protected override ImmutableArray<(string begin, string end)> InitBlockCommentMarks()
		=> [ ("/*", "*/") ];

	/// <summary>
	/// This property returns the marks for comments of this language.
	/// Each triple has the mark to introduce a comment and the mark of the corresponding termination, if one exists.
	/// </summary>
	protected override (string commentAlongMark, string commentTerminateMark, string? commentMidMark)
		InitCommentedAstMarks()
		=> ("--", "--", default(string));

	/// <summary>
	/// Returns an "EolFinder", a class to deal with end of lines characters in the text buffers.
	/// </summary>
	protected override EolFinder CreateEolFinder()
		=> new(true, true, ['\r', '\n', '\u0085', '\u2028', '\u2029'] );

	/// <summary>
	/// Builds every table for the LanguageSetup, stores the object in the out parameter and returns
	/// a reference to that same variable. The [UnscopedRef] attribute is what lets C# return an out
	/// parameter by ref, because out parameters are otherwise scoped to the method. The arrays and
	/// the map are parallel: positions 0 to 162 of compousefulSets, of compoundNames and of the map
	/// values all denote the same 163 compound kinds in the same order. Adding or removing a kind
	/// therefore means editing each of them at the same position.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
	{
		// The array opens with one single-member set per kind: first the 163 compound kinds in
		// compoundNames order, then 12 kinds that are not in compoundNames (nine keyword kinds
		// plus Operator, ProcedureBodyString and Punctuator). After those 175 singletons come 22
		// more sets that group related kinds, such as the three timestamp kinds or the nine
		// data-type kinds. A kind can sit in several sets. AddColumnDefinition is in a four-member
		// ALTER TABLE set and again in a pair with AlterTableDropColumn, and
		// NameExprFileFormatOption and Query each get a second singleton among the trailing sets.
		int[][] compousefulSets = [
			[ SfTaggedConstants.CommentClause ],
			[ SfTaggedConstants.SetMultipleVariables ],
			[ SfTaggedConstants.SetSingleVariable ],
			[ SfTaggedConstants.CopyGrants ],
			[ SfTaggedConstants.DdlIdentConfigurationValue ],
			[ SfTaggedConstants.DdlLiteralConfigurationValue ],
			[ SfTaggedConstants.SimpleDdlConfigurationElement ],
			[ SfTaggedConstants.CreateStandardDatabase ],
			[ SfTaggedConstants.CreateSchema ],
			[ SfTaggedConstants.DataRetentionTime ],
			[ SfTaggedConstants.DropSchema ],
			[ SfTaggedConstants.TimestampLTZ ],
			[ SfTaggedConstants.TimestampNTZ ],
			[ SfTaggedConstants.TimestampTZ ],
			[ SfTaggedConstants.ByteintType ],
			[ SfTaggedConstants.DoubleType ],
			[ SfTaggedConstants.NumberType ],
			[ SfTaggedConstants.ArrayType ],
			[ SfTaggedConstants.ObjectType ],
			[ SfTaggedConstants.VariantType ],
			[ SfTaggedConstants.BinaryType ],
			[ SfTaggedConstants.StringType ],
			[ SfTaggedConstants.TextType ],
			[ SfTaggedConstants.CreateDynamicTable ],
			[ SfTaggedConstants.DownstreamConfigurationValue ],
			[ SfTaggedConstants.CreateFileFormat ],
			[ SfTaggedConstants.NameExprFileFormatOption ],
			[ SfTaggedConstants.CreateFunction ],
			[ SfTaggedConstants.CreateProcedure ],
			[ SfTaggedConstants.ExecuteAsClause ],
			[ SfTaggedConstants.NotNull ],
			[ SfTaggedConstants.RoutineBody ],
			[ SfTaggedConstants.CreateMaskingPolicy ],
			[ SfTaggedConstants.MaskingPolicyBody ],
			[ SfTaggedConstants.NameDataType ],
			[ SfTaggedConstants.AlterSession ],
			[ SfTaggedConstants.AlterSessionSet ],
			[ SfTaggedConstants.AlterSessionSetParameter ],
			[ SfTaggedConstants.AlterSessionUnset ],
			[ SfTaggedConstants.CreateTag ],
			[ SfTaggedConstants.DefaultNotNull ],
			[ SfTaggedConstants.CreateStage ],
			[ SfTaggedConstants.NameExprStageOption ],
			[ SfTaggedConstants.Secure ],
			[ SfTaggedConstants.CreateStream ],
			[ SfTaggedConstants.CreateStreamSourceStage ],
			[ SfTaggedConstants.CreateStreamSourceTable ],
			[ SfTaggedConstants.CreateSequence ],
			[ SfTaggedConstants.SequenceGeneratorIncrementByOption ],
			[ SfTaggedConstants.SequenceGeneratorStartWithOption ],
			[ SfTaggedConstants.ClusterBy ],
			[ SfTaggedConstants.AddColumnDefinition ],
			[ SfTaggedConstants.AddOutOfLineConstraint ],
			[ SfTaggedConstants.AlterColumnDefinition ],
			[ SfTaggedConstants.AlterColumnDefinitionElement ],
			[ SfTaggedConstants.AlterTableDropColumn ],
			[ SfTaggedConstants.AlterTableRename ],
			[ SfTaggedConstants.AlterTableStatement ],
			[ SfTaggedConstants.AtBeforeTimeTravel ],
			[ SfTaggedConstants.CloneTableSource ],
			[ SfTaggedConstants.CollateClause ],
			[ SfTaggedConstants.ColumnDefinitionAsValue ],
			[ SfTaggedConstants.CreateTable ],
			[ SfTaggedConstants.CreateTableLikeClause ],
			[ SfTaggedConstants.SetMaskingPolicy ],
			[ SfTaggedConstants.TableContentsSourceOption ],
			[ SfTaggedConstants.TimeTravelOption ],
			[ SfTaggedConstants.TransientTableScope ],
			[ SfTaggedConstants.VolatileTableScope ],
			[ SfTaggedConstants.ColumnNameComment ],
			[ SfTaggedConstants.ViewClusterBy ],
			[ SfTaggedConstants.ViewCopyGrants ],
			[ SfTaggedConstants.WithTagOption ],
			[ SfTaggedConstants.CopyInto ],
			[ SfTaggedConstants.CopyIntoColNames ],
			[ SfTaggedConstants.CopyIntoFromClause ],
			[ SfTaggedConstants.FileFormatCopyIntoOption ],
			[ SfTaggedConstants.CopyIntoStagePath ],
			[ SfTaggedConstants.FileFormat ],
			[ SfTaggedConstants.FileFormatName ],
			[ SfTaggedConstants.ConditionalMultiTableInsertValues ],
			[ SfTaggedConstants.Delete ],
			[ SfTaggedConstants.InsertMultiTableStatementBody ],
			[ SfTaggedConstants.InsertStatementStart ],
			[ SfTaggedConstants.InsertValuesConstructor ],
			[ SfTaggedConstants.MergeUsing ],
			[ SfTaggedConstants.MultiTableInsert ],
			[ SfTaggedConstants.TruncateTable ],
			[ SfTaggedConstants.UnconditionalMultiTableInsertValues ],
			[ SfTaggedConstants.SemiStructuredAccessExpression ],
			[ SfTaggedConstants.DataTypeSize ],
			[ SfTaggedConstants.Ltrim ],
			[ SfTaggedConstants.Rtrim ],
			[ SfTaggedConstants.Trim ],
			[ SfTaggedConstants.CharacterSubstringFunctionExpr ],
			[ SfTaggedConstants.CommaLengthExpr ],
			[ SfTaggedConstants.TryCastFunction ],
			[ SfTaggedConstants.EmptyQuery ],
			[ SfTaggedConstants.Fetch ],
			[ SfTaggedConstants.Limit ],
			[ SfTaggedConstants.NestedQuerySyntax ],
			[ SfTaggedConstants.Offset ],
			[ SfTaggedConstants.QuerySyntax ],
			[ SfTaggedConstants.SelectBody ],
			[ SfTaggedConstants.Top ],
			[ SfTaggedConstants.ViewQuerySyntax ],
			[ SfTaggedConstants.WithManagedAccess ],
			[ SfTaggedConstants.ScriptingBlock ],
			[ SfTaggedConstants.AssignStat ],
			[ SfTaggedConstants.AsStringBody ],
			[ SfTaggedConstants.AtName ],
			[ SfTaggedConstants.Begin ],
			[ SfTaggedConstants.Caller ],
			[ SfTaggedConstants.Owner ],
			[ SfTaggedConstants.CloneStatement ],
			[ SfTaggedConstants.ColonAssign ],
			[ SfTaggedConstants.CommentOn ],
			[ SfTaggedConstants.Commit ],
			[ SfTaggedConstants.CompoundStat ],
			[ SfTaggedConstants.ComputedColumnDefinition ],
			[ SfTaggedConstants.CursorDeclaration ],
			[ SfTaggedConstants.DefaultDDLCollation ],
			[ SfTaggedConstants.DefaultMode ],
			[ SfTaggedConstants.DefaultParameterDeclaration ],
			[ SfTaggedConstants.DefaultSequenceColumnOption ],
			[ SfTaggedConstants.DollarCharacterExpression ],
			[ SfTaggedConstants.DoubleDollarSignBody ],
			[ SfTaggedConstants.DropFunction ],
			[ SfTaggedConstants.DropProcedure ],
			[ SfTaggedConstants.DummyColumnDefinition ],
			[ SfTaggedConstants.ElseIf ],
			[ SfTaggedConstants.ElseIntoStatement ],
			[ SfTaggedConstants.ExceptionData ],
			[ SfTaggedConstants.ExceptionDeclaration ],
			[ SfTaggedConstants.ExceptionOther ],
			[ SfTaggedConstants.ExecuteDollarSignBody ],
			[ SfTaggedConstants.ExprOuterJoin ],
			[ SfTaggedConstants.File ],
			[ SfTaggedConstants.ForCursorBody ],
			[ SfTaggedConstants.ForRangeBody ],
			[ SfTaggedConstants.ForWithDeclarationStat ],
			[ SfTaggedConstants.Global ],
			[ SfTaggedConstants.Local ],
			[ SfTaggedConstants.IfStatement ],
			[ SfTaggedConstants.InlineDeclaration ],
			[ SfTaggedConstants.MaxDataExtensionTime ],
			[ SfTaggedConstants.NameExprPutOption ],
			[ SfTaggedConstants.ProcedureJsBody ],
			[ SfTaggedConstants.Put ],
			[ SfTaggedConstants.Query ],
			[ SfTaggedConstants.Raise ],
			[ SfTaggedConstants.ResultsetDeclaration ],
			[ SfTaggedConstants.ReturnStat ],
			[ SfTaggedConstants.RowAccessPolicy ],
			[ SfTaggedConstants.SpecificLanguague ],
			[ SfTaggedConstants.Stat ],
			[ SfTaggedConstants.TableScope ],
			[ SfTaggedConstants.Unpivot ],
			[ SfTaggedConstants.UseStatement ],
			[ SfTaggedConstants.Using ],
			[ SfTaggedConstants.VariableDeclarationSpecification ],
			[ SfTaggedConstants.WhenIntoStatement ],
			[ SfTaggedConstants.While ],
			[ SfTaggedConstants.AtBeforeKeyword ],
			[ SfTaggedConstants.CascadeRestrictKeyword ],
			[ SfTaggedConstants.DdlConfigurationKeyword ],
			[ SfTaggedConstants.FileTypeKeyword ],
			[ SfTaggedConstants.FirstAllKeyword ],
			[ SfTaggedConstants.Keyword ],
			[ SfTaggedConstants.LanguagueNameKeyword ],
			[ SfTaggedConstants.Operator ],
			[ SfTaggedConstants.ProcedureBodyString ],
			[ SfTaggedConstants.Punctuator ],
			[ SfTaggedConstants.TimestampOffsetStatementKeyword ],
			[ SfTaggedConstants.StorageKindKeyword ],
			[SfTaggedConstants.SetMultipleVariables,SfTaggedConstants.SetSingleVariable],
			[SfTaggedConstants.DdlIdentConfigurationValue,SfTaggedConstants.DdlLiteralConfigurationValue,SfTaggedConstants.DownstreamConfigurationValue],
			[SfTaggedConstants.TimestampLTZ,SfTaggedConstants.TimestampNTZ,SfTaggedConstants.TimestampTZ],
			[SfTaggedConstants.ByteintType,SfTaggedConstants.DoubleType,SfTaggedConstants.NumberType,SfTaggedConstants.ArrayType,SfTaggedConstants.ObjectType,SfTaggedConstants.VariantType,SfTaggedConstants.BinaryType,SfTaggedConstants.StringType,SfTaggedConstants.TextType],
			[SfTaggedConstants.NameExprFileFormatOption],
			[SfTaggedConstants.AlterSessionSet,SfTaggedConstants.AlterSessionUnset],
			[SfTaggedConstants.CreateStreamSourceStage,SfTaggedConstants.CreateStreamSourceTable],
			[SfTaggedConstants.AddColumnDefinition,SfTaggedConstants.AddOutOfLineConstraint,SfTaggedConstants.AlterColumnDefinition,SfTaggedConstants.AlterTableDropColumn],
			[SfTaggedConstants.AddColumnDefinition,SfTaggedConstants.AlterTableDropColumn],
			[SfTaggedConstants.AddOutOfLineConstraint],
			[SfTaggedConstants.FileFormatCopyIntoOption],
			[SfTaggedConstants.CopyIntoFromClause,SfTaggedConstants.CopyIntoStagePath],
			[SfTaggedConstants.ConditionalMultiTableInsertValues,SfTaggedConstants.UnconditionalMultiTableInsertValues],
			[SfTaggedConstants.DdlIdentConfigurationValue,SfTaggedConstants.DdlLiteralConfigurationValue,SfTaggedConstants.DownstreamConfigurationValue,SfTaggedConstants.NameExprFileFormatOption,SfTaggedConstants.MaskingPolicyBody,SfTaggedConstants.NameDataType,SfTaggedConstants.AlterSessionSet,SfTaggedConstants.AlterSessionSetParameter,SfTaggedConstants.AlterSessionUnset,SfTaggedConstants.DefaultNotNull,SfTaggedConstants.CreateStreamSourceStage,SfTaggedConstants.CreateStreamSourceTable,SfTaggedConstants.AlterColumnDefinitionElement,SfTaggedConstants.AtBeforeTimeTravel,SfTaggedConstants.CollateClause,SfTaggedConstants.TimeTravelOption,SfTaggedConstants.WithTagOption,SfTaggedConstants.CopyIntoColNames,SfTaggedConstants.CopyIntoFromClause,SfTaggedConstants.FileFormatCopyIntoOption,SfTaggedConstants.CopyIntoStagePath,SfTaggedConstants.FileFormatName,SfTaggedConstants.ConditionalMultiTableInsertValues,SfTaggedConstants.UnconditionalMultiTableInsertValues,SfTaggedConstants.Offset,SfTaggedConstants.WithManagedAccess,SfTaggedConstants.ColonAssign,SfTaggedConstants.DefaultDDLCollation,SfTaggedConstants.DefaultMode,SfTaggedConstants.DefaultSequenceColumnOption,SfTaggedConstants.ExceptionData,SfTaggedConstants.File,SfTaggedConstants.NameExprPutOption,SfTaggedConstants.Query,SfTaggedConstants.VariableDeclarationSpecification],
			[SfTaggedConstants.Fetch,SfTaggedConstants.Limit],
			[SfTaggedConstants.Begin,SfTaggedConstants.Commit],
			[SfTaggedConstants.Caller,SfTaggedConstants.Owner],
			[],
			[SfTaggedConstants.Global,SfTaggedConstants.Local],
			[SfTaggedConstants.NameExprPutOption],
			[SfTaggedConstants.Query],
			[SfTaggedConstants.ColonAssign,SfTaggedConstants.DefaultMode],
		];

		// Holds a flat run of records with no separators. Each record is a parent-language kind
		// from SqlTaggedConstants, then a count n, then n SnowSQL kinds. For example,
		// "SqlTaggedConstants.TrimFunction, 1, SfTaggedConstants.Trim" fills three slots, and
		// "SqlTaggedConstants.Expr, 9, ..." fills eleven. A count that disagrees with the entries
		// after it misaligns every later record, so change the count whenever a list grows or
		// shrinks; DataDefinitionLanguage lists 19 kinds and says 19. One kind may appear under
		// many parents: CreateSchema is listed under Compound, DataDefinitionLanguage, Stat and
		// CreateSchema.
		int[] descendantsInfo =
		[
			SqlTaggedConstants.Atom, 4, SfTaggedConstants.Keyword, SfTaggedConstants.Operator, SfTaggedConstants.ProcedureBodyString, SfTaggedConstants.Punctuator,
			SqlTaggedConstants.CommentClause, 1, SfTaggedConstants.CommentClause,
			SqlTaggedConstants.Compound, 110, SfTaggedConstants.CommentClause, SfTaggedConstants.CopyGrants, SfTaggedConstants.SimpleDdlConfigurationElement, SfTaggedConstants.CreateStandardDatabase, SfTaggedConstants.CreateSchema, SfTaggedConstants.DataRetentionTime, SfTaggedConstants.DropSchema, SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction, SfTaggedConstants.CreateProcedure, SfTaggedConstants.ExecuteAsClause, SfTaggedConstants.NotNull, SfTaggedConstants.RoutineBody, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession, SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.NameExprStageOption, SfTaggedConstants.Secure, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence, SfTaggedConstants.SequenceGeneratorIncrementByOption, SfTaggedConstants.SequenceGeneratorStartWithOption, SfTaggedConstants.ClusterBy, SfTaggedConstants.AlterTableStatement, SfTaggedConstants.CloneTableSource, SfTaggedConstants.ColumnDefinitionAsValue, SfTaggedConstants.CreateTable, SfTaggedConstants.CreateTableLikeClause, SfTaggedConstants.SetMaskingPolicy, SfTaggedConstants.TableContentsSourceOption, SfTaggedConstants.TransientTableScope, SfTaggedConstants.VolatileTableScope, SfTaggedConstants.ColumnNameComment, SfTaggedConstants.ViewClusterBy, SfTaggedConstants.ViewCopyGrants, SfTaggedConstants.CopyInto, SfTaggedConstants.FileFormat, SfTaggedConstants.Delete, SfTaggedConstants.InsertMultiTableStatementBody, SfTaggedConstants.InsertStatementStart, SfTaggedConstants.InsertValuesConstructor, SfTaggedConstants.MergeUsing, SfTaggedConstants.MultiTableInsert, SfTaggedConstants.TruncateTable, SfTaggedConstants.SemiStructuredAccessExpression, SfTaggedConstants.DataTypeSize, SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim, SfTaggedConstants.CharacterSubstringFunctionExpr, SfTaggedConstants.CommaLengthExpr, SfTaggedConstants.TryCastFunction, SfTaggedConstants.EmptyQuery, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax, SfTaggedConstants.SelectBody, SfTaggedConstants.Top, SfTaggedConstants.ViewQuerySyntax, SfTaggedConstants.ScriptingBlock, SfTaggedConstants.AssignStat, SfTaggedConstants.AsStringBody, SfTaggedConstants.AtName, SfTaggedConstants.CloneStatement, SfTaggedConstants.CommentOn, SfTaggedConstants.CompoundStat, SfTaggedConstants.ComputedColumnDefinition, SfTaggedConstants.CursorDeclaration, SfTaggedConstants.DefaultParameterDeclaration, SfTaggedConstants.DollarCharacterExpression, SfTaggedConstants.DoubleDollarSignBody, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure, SfTaggedConstants.DummyColumnDefinition, SfTaggedConstants.ElseIf, SfTaggedConstants.ElseIntoStatement, SfTaggedConstants.ExceptionDeclaration, SfTaggedConstants.ExceptionOther, SfTaggedConstants.ExecuteDollarSignBody, SfTaggedConstants.ExprOuterJoin, SfTaggedConstants.ForCursorBody, SfTaggedConstants.ForRangeBody, SfTaggedConstants.ForWithDeclarationStat, SfTaggedConstants.IfStatement, SfTaggedConstants.InlineDeclaration, SfTaggedConstants.MaxDataExtensionTime, SfTaggedConstants.ProcedureJsBody, SfTaggedConstants.Put, SfTaggedConstants.Raise, SfTaggedConstants.ResultsetDeclaration, SfTaggedConstants.ReturnStat, SfTaggedConstants.RowAccessPolicy, SfTaggedConstants.SpecificLanguague, SfTaggedConstants.Stat, SfTaggedConstants.TableScope, SfTaggedConstants.Unpivot, SfTaggedConstants.UseStatement, SfTaggedConstants.Using, SfTaggedConstants.WhenIntoStatement, SfTaggedConstants.While, SfTaggedConstants.Set, SfTaggedConstants.TimestampTime, SfTaggedConstants.DataType, SfTaggedConstants.AlterTableAction, SfTaggedConstants.Compound, SfTaggedConstants.FetchLimit, SfTaggedConstants.BaseTransaction, SfTaggedConstants.CallerOrOwner, SfTaggedConstants.GlobalOrLocal,
			SqlTaggedConstants.CreateDatabase, 1, SfTaggedConstants.CreateStandardDatabase,
			SqlTaggedConstants.DataDefinitionLanguage, 19, SfTaggedConstants.CreateStandardDatabase, SfTaggedConstants.CreateSchema, SfTaggedConstants.DropSchema, SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction, SfTaggedConstants.CreateProcedure, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession, SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence, SfTaggedConstants.AlterTableStatement, SfTaggedConstants.CreateTable, SfTaggedConstants.TruncateTable, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure, SfTaggedConstants.Set,
			SqlTaggedConstants.Stat, 39, SfTaggedConstants.CreateStandardDatabase, SfTaggedConstants.CreateSchema, SfTaggedConstants.DropSchema, SfTaggedConstants.CreateDynamicTable, SfTaggedConstants.CreateFileFormat, SfTaggedConstants.CreateFunction, SfTaggedConstants.CreateProcedure, SfTaggedConstants.CreateMaskingPolicy, SfTaggedConstants.AlterSession, SfTaggedConstants.CreateTag, SfTaggedConstants.CreateStage, SfTaggedConstants.CreateStream, SfTaggedConstants.CreateSequence, SfTaggedConstants.AlterTableStatement, SfTaggedConstants.CreateTable, SfTaggedConstants.CopyInto, SfTaggedConstants.Delete, SfTaggedConstants.MultiTableInsert, SfTaggedConstants.TruncateTable, SfTaggedConstants.EmptyQuery, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax, SfTaggedConstants.ScriptingBlock, SfTaggedConstants.AssignStat, SfTaggedConstants.CommentOn, SfTaggedConstants.CompoundStat, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure, SfTaggedConstants.ForWithDeclarationStat, SfTaggedConstants.IfStatement, SfTaggedConstants.InlineDeclaration, SfTaggedConstants.Put, SfTaggedConstants.Raise, SfTaggedConstants.ReturnStat, SfTaggedConstants.Stat, SfTaggedConstants.UseStatement, SfTaggedConstants.While, SfTaggedConstants.Set, SfTaggedConstants.BaseTransaction,
			SqlTaggedConstants.CreateSchema, 1, SfTaggedConstants.CreateSchema,
			SqlTaggedConstants.CreateFunction, 1, SfTaggedConstants.CreateFunction,
			SqlTaggedConstants.CreateProcedure, 1, SfTaggedConstants.CreateProcedure,
			SqlTaggedConstants.RoutineBody, 4, SfTaggedConstants.RoutineBody, SfTaggedConstants.AsStringBody, SfTaggedConstants.DoubleDollarSignBody, SfTaggedConstants.ProcedureJsBody,
			SqlTaggedConstants.AlterStatement, 2, SfTaggedConstants.AlterSession, SfTaggedConstants.AlterTableStatement,
			SqlTaggedConstants.StartOption, 1, SfTaggedConstants.Secure,
			SqlTaggedConstants.SequenceGeneratorDefinition, 1, SfTaggedConstants.CreateSequence,
			SqlTaggedConstants.SequenceGeneratorIncrementByOption, 1, SfTaggedConstants.SequenceGeneratorIncrementByOption,
			SqlTaggedConstants.BasicSequenceGeneratorOption, 1, SfTaggedConstants.SequenceGeneratorIncrementByOption,
			SqlTaggedConstants.SequenceGeneratorStartWithOption, 1, SfTaggedConstants.SequenceGeneratorStartWithOption,
			SqlTaggedConstants.ClusterBy, 1, SfTaggedConstants.ClusterBy,
			SqlTaggedConstants.AlterTableStatement, 1, SfTaggedConstants.AlterTableStatement,
			SqlTaggedConstants.TableContentsSource, 2, SfTaggedConstants.CloneTableSource, SfTaggedConstants.CreateTableLikeClause,
			SqlTaggedConstants.TableElement, 3, SfTaggedConstants.ColumnDefinitionAsValue, SfTaggedConstants.ComputedColumnDefinition, SfTaggedConstants.DummyColumnDefinition,
			SqlTaggedConstants.CreateTable, 1, SfTaggedConstants.CreateTable,
			SqlTaggedConstants.AlterColumnAction, 1, SfTaggedConstants.SetMaskingPolicy,
			SqlTaggedConstants.TableScope, 3, SfTaggedConstants.TransientTableScope, SfTaggedConstants.VolatileTableScope, SfTaggedConstants.TableScope,
			SqlTaggedConstants.Name, 2, SfTaggedConstants.ColumnNameComment, SfTaggedConstants.AtName,
			SqlTaggedConstants.ViewSpecification, 2, SfTaggedConstants.ViewClusterBy, SfTaggedConstants.ViewCopyGrants,
			SqlTaggedConstants.Delete, 1, SfTaggedConstants.Delete,
			SqlTaggedConstants.DataManipulationLanguage, 5, SfTaggedConstants.Delete, SfTaggedConstants.MultiTableInsert, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax, SfTaggedConstants.CommentOn,
			SqlTaggedConstants.InsertStatementBody, 1, SfTaggedConstants.InsertMultiTableStatementBody,
			SqlTaggedConstants.InsertStatementStart, 1, SfTaggedConstants.InsertStatementStart,
			SqlTaggedConstants.InsertIntoValues, 1, SfTaggedConstants.InsertValuesConstructor,
			SqlTaggedConstants.MergeUsing, 1, SfTaggedConstants.MergeUsing,
			SqlTaggedConstants.InsertStatement, 1, SfTaggedConstants.MultiTableInsert,
			SqlTaggedConstants.ExprName, 1, SfTaggedConstants.SemiStructuredAccessExpression,
			SqlTaggedConstants.Expr, 9, SfTaggedConstants.SemiStructuredAccessExpression, SfTaggedConstants.DataTypeSize, SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim, SfTaggedConstants.CharacterSubstringFunctionExpr, SfTaggedConstants.TryCastFunction, SfTaggedConstants.DollarCharacterExpression, SfTaggedConstants.ExprOuterJoin,
			SqlTaggedConstants.ArgumentBase, 1, SfTaggedConstants.DataTypeSize,
			SqlTaggedConstants.StringValueFunctionExpr, 4, SfTaggedConstants.Ltrim, SfTaggedConstants.Rtrim, SfTaggedConstants.Trim, SfTaggedConstants.CharacterSubstringFunctionExpr,
			SqlTaggedConstants.TrimFunction, 1, SfTaggedConstants.Trim,
			SqlTaggedConstants.Query, 2, SfTaggedConstants.NestedQuerySyntax, SfTaggedConstants.QuerySyntax,
			SqlTaggedConstants.SetQuery, 1, SfTaggedConstants.QuerySyntax,
			SqlTaggedConstants.SelectBody, 1, SfTaggedConstants.SelectBody,
			SqlTaggedConstants.SelectBodyClause, 3, SfTaggedConstants.Top, SfTaggedConstants.Using, SfTaggedConstants.FetchLimit,
			SqlTaggedConstants.ViewQuery, 1, SfTaggedConstants.ViewQuerySyntax,
			SqlTaggedConstants.CompoundStat, 1, SfTaggedConstants.CompoundStat,
			SqlTaggedConstants.ParameterDeclaration, 1, SfTaggedConstants.DefaultParameterDeclaration,
			SqlTaggedConstants.DropFunction, 1, SfTaggedConstants.DropFunction,
			SqlTaggedConstants.DropStatement, 2, SfTaggedConstants.DropFunction, SfTaggedConstants.DropProcedure,
			SqlTaggedConstants.DropProcedure, 1, SfTaggedConstants.DropProcedure,
			SqlTaggedConstants.ElseIf, 1, SfTaggedConstants.ElseIf,
			SqlTaggedConstants.CaseOption, 2, SfTaggedConstants.ElseIntoStatement, SfTaggedConstants.WhenIntoStatement,
			SqlTaggedConstants.ExceptionCondition, 1, SfTaggedConstants.ExceptionOther,
			SqlTaggedConstants.ExecuteBody, 1, SfTaggedConstants.ExecuteDollarSignBody,
			SqlTaggedConstants.BaseForBody, 2, SfTaggedConstants.ForCursorBody, SfTaggedConstants.ForRangeBody,
			SqlTaggedConstants.ForRangeBody, 1, SfTaggedConstants.ForRangeBody,
			SqlTaggedConstants.IfStatement, 1, SfTaggedConstants.IfStatement,
			SqlTaggedConstants.BaseIf, 1, SfTaggedConstants.IfStatement,
			SqlTaggedConstants.LanguageName, 1, SfTaggedConstants.SpecificLanguague,
			SqlTaggedConstants.FromElement, 1, SfTaggedConstants.Unpivot,
			SqlTaggedConstants.Using, 1, SfTaggedConstants.Using,
			SqlTaggedConstants.While, 1, SfTaggedConstants.While,
			SqlTaggedConstants.DateTime, 1, SfTaggedConstants.TimestampTime,
			SqlTaggedConstants.DataType, 1, SfTaggedConstants.DataType,
			SqlTaggedConstants.AlterTableAction, 1, SfTaggedConstants.AlterTableAction,
			SqlTaggedConstants.TransactionControlLanguage, 1, SfTaggedConstants.BaseTransaction
		];

		// Holds the 163 compound kind names as plain strings, one for each index from 0 to 162.
		// Their order matches the first 163 singleton sets in compousefulSets and the values in
		// compoundMap, so index i names the same kind in all three. Each spelling follows the
		// constant name exactly, including "SpecificLanguague" and "LanguagueNameKeyword"'s
		// sibling kinds, because compoundMap builds its keys from those constant names with
		// nameof.
		string[] compoundNames = [
			"CommentClause",
			"SetMultipleVariables",
			"SetSingleVariable",
			"CopyGrants",
			"DdlIdentConfigurationValue",
			"DdlLiteralConfigurationValue",
			"SimpleDdlConfigurationElement",
			"CreateStandardDatabase",
			"CreateSchema",
			"DataRetentionTime",
			"DropSchema",
			"TimestampLTZ",
			"TimestampNTZ",
			"TimestampTZ",
			"ByteintType",
			"DoubleType",
			"NumberType",
			"ArrayType",
			"ObjectType",
			"VariantType",
			"BinaryType",
			"StringType",
			"TextType",
			"CreateDynamicTable",
			"DownstreamConfigurationValue",
			"CreateFileFormat",
			"NameExprFileFormatOption",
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
			"CloneTableSource",
			"CollateClause",
			"ColumnDefinitionAsValue",
			"CreateTable",
			"CreateTableLikeClause",
			"SetMaskingPolicy",
			"TableContentsSourceOption",
			"TimeTravelOption",
			"TransientTableScope",
			"VolatileTableScope",
			"ColumnNameComment",
			"ViewClusterBy",
			"ViewCopyGrants",
			"WithTagOption",
			"CopyInto",
			"CopyIntoColNames",
			"CopyIntoFromClause",
			"FileFormatCopyIntoOption",
			"CopyIntoStagePath",
			"FileFormat",
			"FileFormatName",
			"ConditionalMultiTableInsertValues",
			"Delete",
			"InsertMultiTableStatementBody",
			"InsertStatementStart",
			"InsertValuesConstructor",
			"MergeUsing",
			"MultiTableInsert",
			"TruncateTable",
			"UnconditionalMultiTableInsertValues",
			"SemiStructuredAccessExpression",
			"DataTypeSize",
			"Ltrim",
			"Rtrim",
			"Trim",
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
			"CursorDeclaration",
			"DefaultDDLCollation",
			"DefaultMode",
			"DefaultParameterDeclaration",
			"DefaultSequenceColumnOption",
			"DollarCharacterExpression",
			"DoubleDollarSignBody",
			"DropFunction",
			"DropProcedure",
			"DummyColumnDefinition",
			"ElseIf",
			"ElseIntoStatement",
			"ExceptionData",
			"ExceptionDeclaration",
			"ExceptionOther",
			"ExecuteDollarSignBody",
			"ExprOuterJoin",
			"File",
			"ForCursorBody",
			"ForRangeBody",
			"ForWithDeclarationStat",
			"Global",
			"Local",
			"IfStatement",
			"InlineDeclaration",
			"MaxDataExtensionTime",
			"NameExprPutOption",
			"ProcedureJsBody",
			"Put",
			"Query",
			"Raise",
			"ResultsetDeclaration",
			"ReturnStat",
			"RowAccessPolicy",
			"SpecificLanguague",
			"Stat",
			"TableScope",
			"Unpivot",
			"UseStatement",
			"Using",
			"VariableDeclarationSpecification",
			"WhenIntoStatement",
			"While"
		];

		// Gives the reverse lookup of compoundNames, from name to index. Its keys come from
		// nameof, which yields the member's simple name as a compile-time string. So renaming a
		// constant changes its key here but leaves the literal in compoundNames as written.
		// Dictionary.Add throws ArgumentException on a repeated key, so a duplicated name makes
		// setup fail rather than quietly overwriting an index.
		var compoundMap = new Dictionary<string, int>();
		// Index 0 is CommentClause, which is also compoundNames[0] and the first singleton in
		// compousefulSets. Each later entry is one higher, so every value equals the name's
		// position in compoundNames.
		compoundMap.Add(nameof( SfTaggedConstants.CommentClause ), 0);
		// SetMultipleVariables (1) and SetSingleVariable (2) form the first of the grouped sets
		// that follow the singletons in compousefulSets.
		compoundMap.Add(nameof( SfTaggedConstants.SetMultipleVariables ), 1);
		compoundMap.Add(nameof( SfTaggedConstants.SetSingleVariable ), 2);
		compoundMap.Add(nameof( SfTaggedConstants.CopyGrants ), 3);
		// DdlIdentConfigurationValue (4) and DdlLiteralConfigurationValue (5) are grouped with
		// DownstreamConfigurationValue (24) in a three-member set. All three also appear in the
		// large mixed set, so a kind's grouping doesn't depend on how close its indices are.
		compoundMap.Add(nameof( SfTaggedConstants.DdlIdentConfigurationValue ), 4);
		compoundMap.Add(nameof( SfTaggedConstants.DdlLiteralConfigurationValue ), 5);
		compoundMap.Add(nameof( SfTaggedConstants.SimpleDdlConfigurationElement ), 6);
		compoundMap.Add(nameof( SfTaggedConstants.CreateStandardDatabase ), 7);
		compoundMap.Add(nameof( SfTaggedConstants.CreateSchema ), 8);
		compoundMap.Add(nameof( SfTaggedConstants.DataRetentionTime ), 9);
		compoundMap.Add(nameof( SfTaggedConstants.DropSchema ), 10);
		// Indices 11, 12 and 13 are the three timestamp kinds, which compousefulSets gathers into
		// one three-member set.
		compoundMap.Add(nameof( SfTaggedConstants.TimestampLTZ ), 11);
		compoundMap.Add(nameof( SfTaggedConstants.TimestampNTZ ), 12);
		compoundMap.Add(nameof( SfTaggedConstants.TimestampTZ ), 13);
		// Indices 14 through 22 are the nine data-type kinds, from ByteintType to TextType, which
		// share one nine-member set in compousefulSets.
		compoundMap.Add(nameof( SfTaggedConstants.ByteintType ), 14);
		compoundMap.Add(nameof( SfTaggedConstants.DoubleType ), 15);
		compoundMap.Add(nameof( SfTaggedConstants.NumberType ), 16);
		compoundMap.Add(nameof( SfTaggedConstants.ArrayType ), 17);
		compoundMap.Add(nameof( SfTaggedConstants.ObjectType ), 18);
		compoundMap.Add(nameof( SfTaggedConstants.VariantType ), 19);
		compoundMap.Add(nameof( SfTaggedConstants.BinaryType ), 20);
		compoundMap.Add(nameof( SfTaggedConstants.StringType ), 21);
		compoundMap.Add(nameof( SfTaggedConstants.TextType ), 22);
		compoundMap.Add(nameof( SfTaggedConstants.CreateDynamicTable ), 23);
		compoundMap.Add(nameof( SfTaggedConstants.DownstreamConfigurationValue ), 24);
		compoundMap.Add(nameof( SfTaggedConstants.CreateFileFormat ), 25);
		// NameExprFileFormatOption (26) has a singleton in the leading block, another singleton
		// among the trailing sets, and a place in the large mixed set.
		compoundMap.Add(nameof( SfTaggedConstants.NameExprFileFormatOption ), 26);
		compoundMap.Add(nameof( SfTaggedConstants.CreateFunction ), 27);
		compoundMap.Add(nameof( SfTaggedConstants.CreateProcedure ), 28);
		compoundMap.Add(nameof( SfTaggedConstants.ExecuteAsClause ), 29);
		compoundMap.Add(nameof( SfTaggedConstants.NotNull ), 30);
		compoundMap.Add(nameof( SfTaggedConstants.RoutineBody ), 31);
		compoundMap.Add(nameof( SfTaggedConstants.CreateMaskingPolicy ), 32);
		compoundMap.Add(nameof( SfTaggedConstants.MaskingPolicyBody ), 33);
		compoundMap.Add(nameof( SfTaggedConstants.NameDataType ), 34);
		compoundMap.Add(nameof( SfTaggedConstants.AlterSession ), 35);
		// AlterSessionSet (36) and AlterSessionUnset (38) form a pair in compousefulSets.
		// AlterSessionSetParameter at 37, between them, is not in that pair but is in the large
		// mixed set together with both of them.
		compoundMap.Add(nameof( SfTaggedConstants.AlterSessionSet ), 36);
		compoundMap.Add(nameof( SfTaggedConstants.AlterSessionSetParameter ), 37);
		compoundMap.Add(nameof( SfTaggedConstants.AlterSessionUnset ), 38);
		compoundMap.Add(nameof( SfTaggedConstants.CreateTag ), 39);
		compoundMap.Add(nameof( SfTaggedConstants.DefaultNotNull ), 40);
		compoundMap.Add(nameof( SfTaggedConstants.CreateStage ), 41);
		compoundMap.Add(nameof( SfTaggedConstants.NameExprStageOption ), 42);
		compoundMap.Add(nameof( SfTaggedConstants.Secure ), 43);
		compoundMap.Add(nameof( SfTaggedConstants.CreateStream ), 44);
		// CreateStreamSourceStage (45) and CreateStreamSourceTable (46) form a pair of their own.
		compoundMap.Add(nameof( SfTaggedConstants.CreateStreamSourceStage ), 45);
		compoundMap.Add(nameof( SfTaggedConstants.CreateStreamSourceTable ), 46);
		compoundMap.Add(nameof( SfTaggedConstants.CreateSequence ), 47);
		compoundMap.Add(nameof( SfTaggedConstants.SequenceGeneratorIncrementByOption ), 48);
		compoundMap.Add(nameof( SfTaggedConstants.SequenceGeneratorStartWithOption ), 49);
		compoundMap.Add(nameof( SfTaggedConstants.ClusterBy ), 50);
		// Indices 51, 52, 53 and 55 form the four-member ALTER TABLE set, and 51 with 55 form a
		// separate pair. Index 52 also gets its own trailing singleton, so 51 and 52 each appear
		// in three sets.
		compoundMap.Add(nameof( SfTaggedConstants.AddColumnDefinition ), 51);
		compoundMap.Add(nameof( SfTaggedConstants.AddOutOfLineConstraint ), 52);
		compoundMap.Add(nameof( SfTaggedConstants.AlterColumnDefinition ), 53);
		compoundMap.Add(nameof( SfTaggedConstants.AlterColumnDefinitionElement ), 54);
		compoundMap.Add(nameof( SfTaggedConstants.AlterTableDropColumn ), 55);
		compoundMap.Add(nameof( SfTaggedConstants.AlterTableRename ), 56);
		compoundMap.Add(nameof( SfTaggedConstants.AlterTableStatement ), 57);
		compoundMap.Add(nameof( SfTaggedConstants.AtBeforeTimeTravel ), 58);
		compoundMap.Add(nameof( SfTaggedConstants.CloneTableSource ), 59);
		compoundMap.Add(nameof( SfTaggedConstants.CollateClause ), 60);
		compoundMap.Add(nameof( SfTaggedConstants.ColumnDefinitionAsValue ), 61);
		compoundMap.Add(nameof( SfTaggedConstants.CreateTable ), 62);
		compoundMap.Add(nameof( SfTaggedConstants.CreateTableLikeClause ), 63);
		compoundMap.Add(nameof( SfTaggedConstants.SetMaskingPolicy ), 64);
		compoundMap.Add(nameof( SfTaggedConstants.TableContentsSourceOption ), 65);
		compoundMap.Add(nameof( SfTaggedConstants.TimeTravelOption ), 66);
		compoundMap.Add(nameof( SfTaggedConstants.TransientTableScope ), 67);
		compoundMap.Add(nameof( SfTaggedConstants.VolatileTableScope ), 68);
		compoundMap.Add(nameof( SfTaggedConstants.ColumnNameComment ), 69);
		compoundMap.Add(nameof( SfTaggedConstants.ViewClusterBy ), 70);
		compoundMap.Add(nameof( SfTaggedConstants.ViewCopyGrants ), 71);
		compoundMap.Add(nameof( SfTaggedConstants.WithTagOption ), 72);
		compoundMap.Add(nameof( SfTaggedConstants.CopyInto ), 73);
		compoundMap.Add(nameof( SfTaggedConstants.CopyIntoColNames ), 74);
		compoundMap.Add(nameof( SfTaggedConstants.CopyIntoFromClause ), 75);
		// CopyIntoFromClause (75) and CopyIntoStagePath (77) form a pair. FileFormatCopyIntoOption
		// (76) instead gets a trailing singleton, and all three are in the large mixed set.
		compoundMap.Add(nameof( SfTaggedConstants.FileFormatCopyIntoOption ), 76);
		compoundMap.Add(nameof( SfTaggedConstants.CopyIntoStagePath ), 77);
		compoundMap.Add(nameof( SfTaggedConstants.FileFormat ), 78);
		compoundMap.Add(nameof( SfTaggedConstants.FileFormatName ), 79);
		// ConditionalMultiTableInsertValues (80) is paired with
		// UnconditionalMultiTableInsertValues at 88, eight indices later.
		compoundMap.Add(nameof( SfTaggedConstants.ConditionalMultiTableInsertValues ), 80);
		compoundMap.Add(nameof( SfTaggedConstants.Delete ), 81);
		compoundMap.Add(nameof( SfTaggedConstants.InsertMultiTableStatementBody ), 82);
		compoundMap.Add(nameof( SfTaggedConstants.InsertStatementStart ), 83);
		compoundMap.Add(nameof( SfTaggedConstants.InsertValuesConstructor ), 84);
		compoundMap.Add(nameof( SfTaggedConstants.MergeUsing ), 85);
		compoundMap.Add(nameof( SfTaggedConstants.MultiTableInsert ), 86);
		compoundMap.Add(nameof( SfTaggedConstants.TruncateTable ), 87);
		compoundMap.Add(nameof( SfTaggedConstants.UnconditionalMultiTableInsertValues ), 88);
		compoundMap.Add(nameof( SfTaggedConstants.SemiStructuredAccessExpression ), 89);
		compoundMap.Add(nameof( SfTaggedConstants.DataTypeSize ), 90);
		compoundMap.Add(nameof( SfTaggedConstants.Ltrim ), 91);
		compoundMap.Add(nameof( SfTaggedConstants.Rtrim ), 92);
		compoundMap.Add(nameof( SfTaggedConstants.Trim ), 93);
		compoundMap.Add(nameof( SfTaggedConstants.CharacterSubstringFunctionExpr ), 94);
		compoundMap.Add(nameof( SfTaggedConstants.CommaLengthExpr ), 95);
		compoundMap.Add(nameof( SfTaggedConstants.TryCastFunction ), 96);
		compoundMap.Add(nameof( SfTaggedConstants.EmptyQuery ), 97);
		// Fetch (98) and Limit (99) form a pair in compousefulSets. Offset at 101 is not in that
		// pair but sits in the large mixed set.
		compoundMap.Add(nameof( SfTaggedConstants.Fetch ), 98);
		compoundMap.Add(nameof( SfTaggedConstants.Limit ), 99);
		compoundMap.Add(nameof( SfTaggedConstants.NestedQuerySyntax ), 100);
		compoundMap.Add(nameof( SfTaggedConstants.Offset ), 101);
		compoundMap.Add(nameof( SfTaggedConstants.QuerySyntax ), 102);
		compoundMap.Add(nameof( SfTaggedConstants.SelectBody ), 103);
		compoundMap.Add(nameof( SfTaggedConstants.Top ), 104);
		compoundMap.Add(nameof( SfTaggedConstants.ViewQuerySyntax ), 105);
		compoundMap.Add(nameof( SfTaggedConstants.WithManagedAccess ), 106);
		compoundMap.Add(nameof( SfTaggedConstants.ScriptingBlock ), 107);
		compoundMap.Add(nameof( SfTaggedConstants.AssignStat ), 108);
		compoundMap.Add(nameof( SfTaggedConstants.AsStringBody ), 109);
		compoundMap.Add(nameof( SfTaggedConstants.AtName ), 110);
		// Begin (111) and Commit (117) are not adjacent here, yet they form one pair in
		// compousefulSets, which shows again that groups are listed explicitly and not taken from
		// index ranges.
		compoundMap.Add(nameof( SfTaggedConstants.Begin ), 111);
		// Caller (112) and Owner (113) form another pair.
		compoundMap.Add(nameof( SfTaggedConstants.Caller ), 112);
		compoundMap.Add(nameof( SfTaggedConstants.Owner ), 113);
		compoundMap.Add(nameof( SfTaggedConstants.CloneStatement ), 114);
		// ColonAssign (115) and DefaultMode (122) form the last trailing set. Both are also in the
		// large mixed set.
		compoundMap.Add(nameof( SfTaggedConstants.ColonAssign ), 115);
		compoundMap.Add(nameof( SfTaggedConstants.CommentOn ), 116);
		compoundMap.Add(nameof( SfTaggedConstants.Commit ), 117);
		compoundMap.Add(nameof( SfTaggedConstants.CompoundStat ), 118);
		compoundMap.Add(nameof( SfTaggedConstants.ComputedColumnDefinition ), 119);
		compoundMap.Add(nameof( SfTaggedConstants.CursorDeclaration ), 120);
		compoundMap.Add(nameof( SfTaggedConstants.DefaultDDLCollation ), 121);
		compoundMap.Add(nameof( SfTaggedConstants.DefaultMode ), 122);
		compoundMap.Add(nameof( SfTaggedConstants.DefaultParameterDeclaration ), 123);
		compoundMap.Add(nameof( SfTaggedConstants.DefaultSequenceColumnOption ), 124);
		compoundMap.Add(nameof( SfTaggedConstants.DollarCharacterExpression ), 125);
		compoundMap.Add(nameof( SfTaggedConstants.DoubleDollarSignBody ), 126);
		compoundMap.Add(nameof( SfTaggedConstants.DropFunction ), 127);
		compoundMap.Add(nameof( SfTaggedConstants.DropProcedure ), 128);
		compoundMap.Add(nameof( SfTaggedConstants.DummyColumnDefinition ), 129);
		compoundMap.Add(nameof( SfTaggedConstants.ElseIf ), 130);
		compoundMap.Add(nameof( SfTaggedConstants.ElseIntoStatement ), 131);
		compoundMap.Add(nameof( SfTaggedConstants.ExceptionData ), 132);
		compoundMap.Add(nameof( SfTaggedConstants.ExceptionDeclaration ), 133);
		compoundMap.Add(nameof( SfTaggedConstants.ExceptionOther ), 134);
		compoundMap.Add(nameof( SfTaggedConstants.ExecuteDollarSignBody ), 135);
		compoundMap.Add(nameof( SfTaggedConstants.ExprOuterJoin ), 136);
		compoundMap.Add(nameof( SfTaggedConstants.File ), 137);
		compoundMap.Add(nameof( SfTaggedConstants.ForCursorBody ), 138);
		compoundMap.Add(nameof( SfTaggedConstants.ForRangeBody ), 139);
		compoundMap.Add(nameof( SfTaggedConstants.ForWithDeclarationStat ), 140);
		// Global (141) and Local (142) form a pair in compousefulSets.
		compoundMap.Add(nameof( SfTaggedConstants.Global ), 141);
		compoundMap.Add(nameof( SfTaggedConstants.Local ), 142);
		compoundMap.Add(nameof( SfTaggedConstants.IfStatement ), 143);
		compoundMap.Add(nameof( SfTaggedConstants.InlineDeclaration ), 144);
		compoundMap.Add(nameof( SfTaggedConstants.MaxDataExtensionTime ), 145);
		compoundMap.Add(nameof( SfTaggedConstants.NameExprPutOption ), 146);
		compoundMap.Add(nameof( SfTaggedConstants.ProcedureJsBody ), 147);
		compoundMap.Add(nameof( SfTaggedConstants.Put ), 148);
		// Query (149) has a second singleton among the trailing sets and is also a member of the
		// large mixed set.
		compoundMap.Add(nameof( SfTaggedConstants.Query ), 149);
		compoundMap.Add(nameof( SfTaggedConstants.Raise ), 150);
		compoundMap.Add(nameof( SfTaggedConstants.ResultsetDeclaration ), 151);
		compoundMap.Add(nameof( SfTaggedConstants.ReturnStat ), 152);
		compoundMap.Add(nameof( SfTaggedConstants.RowAccessPolicy ), 153);
		compoundMap.Add(nameof( SfTaggedConstants.SpecificLanguague ), 154);
		compoundMap.Add(nameof( SfTaggedConstants.Stat ), 155);
		compoundMap.Add(nameof( SfTaggedConstants.TableScope ), 156);
		compoundMap.Add(nameof( SfTaggedConstants.Unpivot ), 157);
		compoundMap.Add(nameof( SfTaggedConstants.UseStatement ), 158);
		compoundMap.Add(nameof( SfTaggedConstants.Using ), 159);
		compoundMap.Add(nameof( SfTaggedConstants.VariableDeclarationSpecification ), 160);
		compoundMap.Add(nameof( SfTaggedConstants.WhenIntoStatement ), 161);
		// The final index is 162, so the map ends with 163 keys, the same as the number of entries
		// in compoundNames. A compound kind appended at the end would take 163 here and the
		// matching position in both arrays, ahead of the 12 non-compound singletons in
		// compousefulSets.
		compoundMap.Add(nameof( SfTaggedConstants.While ), 162);

		// Parent is SqlLanguageServices.Instance, the language whose SqlTaggedConstants kinds head
		// each record in descendantsInfo. LastNodeType is 174, one less than the 175 singleton
		// sets at the start of compousefulSets. Extent and Prefix are passed as literal values.
		setup = new LanguageSetup()
		{
			Parent = SqlLanguageServices.Instance,
			Extent = 1,
			LastNodeType = 174,
			CompoundSets = compousefulSets,
			DescendantsInfo = descendantsInfo,
			CompoundNames = compoundNames,
			CompoundMap = compoundMap,
			Prefix = "Sf"
		};

		// The returned reference points at the caller's out variable, not at a local, so the
		// object stays reachable after the method returns. The caller can use the ref and its own
		// variable interchangeably.
		return ref setup;
	}

	/// <summary>
	/// Registers 12 non-compound kinds with the base class and returns the default Nil, so that the
	/// static constructor can call it as the right-hand side of the InitToken assignment. Being
	/// private to a non-partial class, it is reachable only from this file, where the static
	/// constructor is its only caller.
	/// </summary>
	[ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // The 12 equals the number of singleton sets in compousefulSets that follow the 163
        // compound kinds: nine keyword kinds plus Operator, ProcedureBodyString and Punctuator.
        RegisterNonCompoundCount(12);
        return default;
    }

	/// <summary>
	/// Hands the base class a new SfTemplateReader on every call; no reader is cached here.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
    {
        return new SfTemplateReader();
    }

	/// <summary>
	/// Reads "SfTemplate.pp" through ReadTemplate, with SfPrettyPrinter as type argument, only
	/// while the inherited template field is null. The result is stored in that field, so later
	/// calls return it without reading the file again.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
			template ??= ReadTemplate<SfPrettyPrinter>("SfTemplate.pp");

	/// <summary>
	/// Overrides the base hook for language-set changes and forwards it to SfPrettyPrinter.Reset.
	/// The call is static, so it isn't tied to this SfLanguageServices object.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        SfPrettyPrinter.Reset();
    }

	/// <summary>
	/// Returns whatever the static SfPrettyPrinter.Instance member yields; no printer is created in
	/// this class, unlike the reader in GetTemplateReader.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => SfPrettyPrinter.Instance;

    /// <summary>
    /// Runs once, before the first access to a static member or the first instance is created. An
    /// exception thrown here would surface as a TypeInitializationException and leave the type
    /// unusable.
    /// </summary>
    static SfLanguageServices()
    {
		// Instance is assigned before Init runs, so anything triggered by Init already sees the
		// new object in Instance.
		Instance = new SfLanguageServices();
		// Keeping Init's Nil result in InitToken is what makes Init run as part of type
		// initialization, right after Instance is set.
		InitToken = Init();
	}
}
