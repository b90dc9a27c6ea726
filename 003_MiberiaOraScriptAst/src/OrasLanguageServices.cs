/*
 * Sets up the OraScript language services as a child of the SQL language services: comment
 * markers, end-of-line characters, node-type tables and the pretty printer. The static constructor
 * builds the shared Instance and then calls Init, which registers the count of 24 non-compound
 * node types. CreateLanguageSetup fills a LanguageSetup whose Parent is the SQL singleton and
 * whose tables list 85 compound node types by index and by name. The pretty-printer template is
 * read once and cached, and an update of the language set calls OrasPrettyPrinter.Reset.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Miberia.Ora.Script.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Miberia.Ora.Sql.Ast.OraLanguageServices;

namespace Miberia.Ora.Script.Ast;

public partial class OrasLanguageServices : LanguageServices
{
	#region abstract implementation

	protected override string InitName
		=> "OraScript" ;


	protected override ImmutableArray<string> InitLineCommentMarks() 
		=> ImmutableArray.Create("--") ;


	/// <summary>
	/// A single block-comment pair is supplied, opener first and closer second.
	/// </summary>
	protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
		=> ImmutableArray.Create(
			("/*", "*/")
			) ;


	/// <summary>
	/// The two-dash line mark fills both of the first two slots and the third slot is null; the
	/// base class decides what each slot is used for.
	/// </summary>
	protected override (string, string, string) InitCommentedAstMarks()
		=> ("--", "--", null);


	/// <summary>
	/// Besides CR and LF, the Unicode next-line (U+0085), line separator (U+2028) and paragraph
	/// separator (U+2029) characters are passed as line ends; the meaning of the two leading flags
	/// is set by EolFinder.
	/// </summary>
	protected override EolFinder CreateEolFinder()
		=> new(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');


	#endregion abstract implementation

	/// <summary>
	/// Assigned in the static constructor before Init runs, so it is already set by the time any
	/// code outside this class can reach a static member.
	/// </summary>
	public static OrasLanguageServices Instance;
	/// <summary>
	/// Holds only Init's result; the assignment exists so that Init runs during type
	/// initialization, and the value itself carries no data.
	/// </summary>
	internal static Zenletia.Common.Nil InitToken;

	/// <summary>
	/// Runs once, on the first use of the class. The instance constructor runs inside this
	/// constructor before Init, so at that point InitToken is still at its default and the
	/// non-compound count is not yet registered.
	/// </summary>
	static OrasLanguageServices()
	{
		Instance = new OrasLanguageServices();
		InitToken = Init();
	}

	/// <summary>
	/// Builds the full node-type description in the caller's variable and returns a reference to
	/// that same variable. [UnscopedRef] is needed because C# treats an out parameter as scoped and
	/// would otherwise reject returning it by reference.
	/// </summary>
	[ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
	{
		// Each inner array is a set of node-type tags. Entries 0 to 84 hold one compound node
		// each, in the same order as compoundNames. Entries 85 to 108 hold the 24 basic nodes, one
		// each, ending with Whitespace. Eleven group sets follow: basic nodes (23 tags, with
		// Keyword moved first and Whitespace not listed), all 85 compound nodes, statements,
		// accept, attribute and column options, break actions, commands, show options and
		// error-object arguments. Statements are the 20 Commands plus DeclarationItemStat,
		// CreateWrappedElement, EmptyStat and StatWithTermination.
		var compoundSets = new int[][]
		{
			#region Compound nodes

			// DeclarationItemStat
			[OrasTaggedConstants.DeclarationItemStat],

			// CreateWrappedElement
			[OrasTaggedConstants.CreateWrappedElement],

			// EmptyStat
			[OrasTaggedConstants.EmptyStat],

			// StatWithTermination
			[OrasTaggedConstants.StatWithTermination],

			// Unit
			[OrasTaggedConstants.Unit],

			// WrappedBody
			[OrasTaggedConstants.WrappedBody],

			// WrappedLineCompound
			[OrasTaggedConstants.WrappedLineCompound],

			// AcceptFormatOption
			[OrasTaggedConstants.AcceptFormatOption],

			// AcceptPromptClause
			[OrasTaggedConstants.AcceptPromptClause],

			// DataTypeOption
			[OrasTaggedConstants.DataTypeOption],

			// DefaultClause
			[OrasTaggedConstants.DefaultClause],

			// HideClause
			[OrasTaggedConstants.HideClause],

			// PromptOption
			[OrasTaggedConstants.PromptOption],

			// AttributeAliasOption
			[OrasTaggedConstants.AttributeAliasOption],

			// AttributeClearOption
			[OrasTaggedConstants.AttributeClearOption],

			// AttributeFormatOption
			[OrasTaggedConstants.AttributeFormatOption],

			// AttributeLikeOption
			[OrasTaggedConstants.AttributeLikeOption],

			// AttributeOnOffOption
			[OrasTaggedConstants.AttributeOnOffOption],

			// DuplicatesAction
			[OrasTaggedConstants.DuplicatesAction],

			// SkipAction
			[OrasTaggedConstants.SkipAction],

			// ColumnAliasOption
			[OrasTaggedConstants.ColumnAliasOption],

			// ColumnClearOption
			[OrasTaggedConstants.ColumnClearOption],

			// ColumnFormatOption
			[OrasTaggedConstants.ColumnFormatOption],

			// ColumnLikeOption
			[OrasTaggedConstants.ColumnLikeOption],

			// ColumnOnOffOption
			[OrasTaggedConstants.ColumnOnOffOption],

			// EntmapClause
			[OrasTaggedConstants.EntmapClause],

			// FoldAfterClause
			[OrasTaggedConstants.FoldAfterClause],

			// FoldBeforeClause
			[OrasTaggedConstants.FoldBeforeClause],

			// HeadingClause
			[OrasTaggedConstants.HeadingClause],

			// JustifyClause
			[OrasTaggedConstants.JustifyClause],

			// NewLineClause
			[OrasTaggedConstants.NewLineClause],

			// NewValueClause
			[OrasTaggedConstants.NewValueClause],

			// NullClause
			[OrasTaggedConstants.NullClause],

			// OldValueClause
			[OrasTaggedConstants.OldValueClause],

			// PrintOptionClause
			[OrasTaggedConstants.PrintOptionClause],

			// WrappedTruncatedClause
			[OrasTaggedConstants.WrappedTruncatedClause],

			// ComputeFunctionOption
			[OrasTaggedConstants.ComputeFunctionOption],

			// ComputeLabelClause
			[OrasTaggedConstants.ComputeLabelClause],

			// ComputeOfOption
			[OrasTaggedConstants.ComputeOfOption],

			// ComputeOnOption
			[OrasTaggedConstants.ComputeOnOption],

			// ComputeOption
			[OrasTaggedConstants.ComputeOption],

			// ComputeReportClause
			[OrasTaggedConstants.ComputeReportClause],

			// Accept
			[OrasTaggedConstants.Accept],

			// AliasClause
			[OrasTaggedConstants.AliasClause],

			// Append
			[OrasTaggedConstants.Append],

			// ArchiveLog
			[OrasTaggedConstants.ArchiveLog],

			// AssignmentStatement
			[OrasTaggedConstants.AssignmentStatement],

			// Attribute
			[OrasTaggedConstants.Attribute],

			// Break
			[OrasTaggedConstants.Break],

			// BreakAction
			[OrasTaggedConstants.BreakAction],

			// Btitle
			[OrasTaggedConstants.Btitle],

			// Change
			[OrasTaggedConstants.Change],

			// Clear
			[OrasTaggedConstants.Clear],

			// ClearClause
			[OrasTaggedConstants.ClearClause],

			// Column
			[OrasTaggedConstants.Column],

			// Compute
			[OrasTaggedConstants.Compute],

			// ContinueClause
			[OrasTaggedConstants.ContinueClause],

			// Define
			[OrasTaggedConstants.Define],

			// ExitClause
			[OrasTaggedConstants.ExitClause],

			// ExitClauseArgument
			[OrasTaggedConstants.ExitClauseArgument],

			// FormatClause
			[OrasTaggedConstants.FormatClause],

			// Host
			[OrasTaggedConstants.Host],

			// LikeClause
			[OrasTaggedConstants.LikeClause],

			// LiteralExpr
			[OrasTaggedConstants.LiteralExpr],

			// OnOffClause
			[OrasTaggedConstants.OnOffClause],

			// PrintSpecFormatOption
			[OrasTaggedConstants.PrintSpecFormatOption],

			// Prompt
			[OrasTaggedConstants.Prompt],

			// Remark
			[OrasTaggedConstants.Remark],

			// Set
			[OrasTaggedConstants.Set],

			// SetArgument
			[OrasTaggedConstants.SetArgument],

			// Show
			[OrasTaggedConstants.Show],

			// Spool
			[OrasTaggedConstants.Spool],

			// Start
			[OrasTaggedConstants.Start],

			// TitleOption
			[OrasTaggedConstants.TitleOption],

			// WheneverError
			[OrasTaggedConstants.WheneverError],

			// AnalyticViewOption
			[OrasTaggedConstants.AnalyticViewOption],

			// AttributeDimensionOption
			[OrasTaggedConstants.AttributeDimensionOption],

			// JavaClassOption
			[OrasTaggedConstants.JavaClassOption],

			// PackageBodyOption
			[OrasTaggedConstants.PackageBodyOption],

			// ShowErrorOption
			[OrasTaggedConstants.ShowErrorOption],

			// ShowParameterOption
			[OrasTaggedConstants.ShowParameterOption],

			// ShowRecyclebinOption
			[OrasTaggedConstants.ShowRecyclebinOption],

			// ShowSingleOption
			[OrasTaggedConstants.ShowSingleOption],

			// SingleNameErrorArgument
			[OrasTaggedConstants.SingleNameErrorArgument],

			// TypeBodyOption
			[OrasTaggedConstants.TypeBodyOption],

			#endregion Compound nodes

			#region Basic nodes

			// AcceptDataTypeOption
			[OrasTaggedConstants.AcceptDataTypeOption],

			// BreakKeyword
			[OrasTaggedConstants.BreakKeyword],

			// ClearOption
			[OrasTaggedConstants.ClearOption],

			// CommitRollbackNone
			[OrasTaggedConstants.CommitRollbackNone],

			// ErrorObject
			[OrasTaggedConstants.ErrorObject],

			// ExitQuitKeyword
			[OrasTaggedConstants.ExitQuitKeyword],

			// FunctionKeyword
			[OrasTaggedConstants.FunctionKeyword],

			// Ident
			[OrasTaggedConstants.Ident],

			// Keyword
			[OrasTaggedConstants.Keyword],

			// OnOffKeyword
			[OrasTaggedConstants.OnOffKeyword],

			// ParameterKind
			[OrasTaggedConstants.ParameterKind],

			// PositionKeyword
			[OrasTaggedConstants.PositionKeyword],

			// PrintKeyword
			[OrasTaggedConstants.PrintKeyword],

			// PrintSpecKeyword
			[OrasTaggedConstants.PrintSpecKeyword],

			// Punctuator
			[OrasTaggedConstants.Punctuator],

			// ShowOptionKeyword
			[OrasTaggedConstants.ShowOptionKeyword],

			// SpoolKeyword
			[OrasTaggedConstants.SpoolKeyword],

			// StatementTermination
			[OrasTaggedConstants.StatementTermination],

			// SuccessFailureWarning
			[OrasTaggedConstants.SuccessFailureWarning],

			// TextArgument
			[OrasTaggedConstants.TextArgument],

			// WheneverErrorKind
			[OrasTaggedConstants.WheneverErrorKind],

			// WrappedLine
			[OrasTaggedConstants.WrappedLine],

			// WrappedTruncatedKeyword
			[OrasTaggedConstants.WrappedTruncatedKeyword],

			// Whitespace
			[OrasTaggedConstants.Whitespace],

			#endregion Basic nodes

			#region Node groups

			// Basic nodes
			[
				OrasTaggedConstants.Keyword,
				OrasTaggedConstants.AcceptDataTypeOption,
				OrasTaggedConstants.BreakKeyword,
				OrasTaggedConstants.ClearOption,
				OrasTaggedConstants.CommitRollbackNone,
				OrasTaggedConstants.ErrorObject,
				OrasTaggedConstants.ExitQuitKeyword,
				OrasTaggedConstants.FunctionKeyword,
				OrasTaggedConstants.Ident,
				OrasTaggedConstants.OnOffKeyword,
				OrasTaggedConstants.ParameterKind,
				OrasTaggedConstants.PositionKeyword,
				OrasTaggedConstants.PrintKeyword,
				OrasTaggedConstants.PrintSpecKeyword,
				OrasTaggedConstants.Punctuator,
				OrasTaggedConstants.ShowOptionKeyword,
				OrasTaggedConstants.SpoolKeyword,
				OrasTaggedConstants.StatementTermination,
				OrasTaggedConstants.SuccessFailureWarning,
				OrasTaggedConstants.TextArgument,
				OrasTaggedConstants.WheneverErrorKind,
				OrasTaggedConstants.WrappedLine,
				OrasTaggedConstants.WrappedTruncatedKeyword,
			],

			// Compound nodes
			[
				OrasTaggedConstants.DeclarationItemStat,
				OrasTaggedConstants.CreateWrappedElement,
				OrasTaggedConstants.EmptyStat,
				OrasTaggedConstants.StatWithTermination,
				OrasTaggedConstants.Unit,
				OrasTaggedConstants.WrappedBody,
				OrasTaggedConstants.WrappedLineCompound,
				OrasTaggedConstants.AcceptFormatOption,
				OrasTaggedConstants.AcceptPromptClause,
				OrasTaggedConstants.DataTypeOption,
				OrasTaggedConstants.DefaultClause,
				OrasTaggedConstants.HideClause,
				OrasTaggedConstants.PromptOption,
				OrasTaggedConstants.AttributeAliasOption,
				OrasTaggedConstants.AttributeClearOption,
				OrasTaggedConstants.AttributeFormatOption,
				OrasTaggedConstants.AttributeLikeOption,
				OrasTaggedConstants.AttributeOnOffOption,
				OrasTaggedConstants.DuplicatesAction,
				OrasTaggedConstants.SkipAction,
				OrasTaggedConstants.ColumnAliasOption,
				OrasTaggedConstants.ColumnClearOption,
				OrasTaggedConstants.ColumnFormatOption,
				OrasTaggedConstants.ColumnLikeOption,
				OrasTaggedConstants.ColumnOnOffOption,
				OrasTaggedConstants.EntmapClause,
				OrasTaggedConstants.FoldAfterClause,
				OrasTaggedConstants.FoldBeforeClause,
				OrasTaggedConstants.HeadingClause,
				OrasTaggedConstants.JustifyClause,
				OrasTaggedConstants.NewLineClause,
				OrasTaggedConstants.NewValueClause,
				OrasTaggedConstants.NullClause,
				OrasTaggedConstants.OldValueClause,
				OrasTaggedConstants.PrintOptionClause,
				OrasTaggedConstants.WrappedTruncatedClause,
				OrasTaggedConstants.ComputeFunctionOption,
				OrasTaggedConstants.ComputeLabelClause,
				OrasTaggedConstants.ComputeOfOption,
				OrasTaggedConstants.ComputeOnOption,
				OrasTaggedConstants.ComputeOption,
				OrasTaggedConstants.ComputeReportClause,
				OrasTaggedConstants.Accept,
				OrasTaggedConstants.AliasClause,
				OrasTaggedConstants.Append,
				OrasTaggedConstants.ArchiveLog,
				OrasTaggedConstants.AssignmentStatement,
				OrasTaggedConstants.Attribute,
				OrasTaggedConstants.Break,
				OrasTaggedConstants.BreakAction,
				OrasTaggedConstants.Btitle,
				OrasTaggedConstants.Change,
				OrasTaggedConstants.Clear,
				OrasTaggedConstants.ClearClause,
				OrasTaggedConstants.Column,
				OrasTaggedConstants.Compute,
				OrasTaggedConstants.ContinueClause,
				OrasTaggedConstants.Define,
				OrasTaggedConstants.ExitClause,
				OrasTaggedConstants.ExitClauseArgument,
				OrasTaggedConstants.FormatClause,
				OrasTaggedConstants.Host,
				OrasTaggedConstants.LikeClause,
				OrasTaggedConstants.LiteralExpr,
				OrasTaggedConstants.OnOffClause,
				OrasTaggedConstants.PrintSpecFormatOption,
				OrasTaggedConstants.Prompt,
				OrasTaggedConstants.Remark,
				OrasTaggedConstants.Set,
				OrasTaggedConstants.SetArgument,
				OrasTaggedConstants.Show,
				OrasTaggedConstants.Spool,
				OrasTaggedConstants.Start,
				OrasTaggedConstants.TitleOption,
				OrasTaggedConstants.WheneverError,
				OrasTaggedConstants.AnalyticViewOption,
				OrasTaggedConstants.AttributeDimensionOption,
				OrasTaggedConstants.JavaClassOption,
				OrasTaggedConstants.PackageBodyOption,
				OrasTaggedConstants.ShowErrorOption,
				OrasTaggedConstants.ShowParameterOption,
				OrasTaggedConstants.ShowRecyclebinOption,
				OrasTaggedConstants.ShowSingleOption,
				OrasTaggedConstants.SingleNameErrorArgument,
				OrasTaggedConstants.TypeBodyOption,
			],

			// Statements
			[
				OrasTaggedConstants.DeclarationItemStat,
				OrasTaggedConstants.CreateWrappedElement,
				OrasTaggedConstants.EmptyStat,
				OrasTaggedConstants.StatWithTermination,
				OrasTaggedConstants.Accept,
				OrasTaggedConstants.Append,
				OrasTaggedConstants.ArchiveLog,
				OrasTaggedConstants.Attribute,
				OrasTaggedConstants.Break,
				OrasTaggedConstants.Btitle,
				OrasTaggedConstants.Change,
				OrasTaggedConstants.Clear,
				OrasTaggedConstants.Column,
				OrasTaggedConstants.Compute,
				OrasTaggedConstants.Define,
				OrasTaggedConstants.ExitClause,
				OrasTaggedConstants.Host,
				OrasTaggedConstants.Prompt,
				OrasTaggedConstants.Remark,
				OrasTaggedConstants.Set,
				OrasTaggedConstants.Show,
				OrasTaggedConstants.Spool,
				OrasTaggedConstants.Start,
				OrasTaggedConstants.WheneverError,
			],

			// Accept options
			[
				OrasTaggedConstants.AcceptFormatOption,
				OrasTaggedConstants.AcceptPromptClause,
				OrasTaggedConstants.DataTypeOption,
				OrasTaggedConstants.DefaultClause,
				OrasTaggedConstants.HideClause,
				OrasTaggedConstants.PromptOption,
			],

			// Attribute options
			[
				OrasTaggedConstants.AttributeAliasOption,
				OrasTaggedConstants.AttributeClearOption,
				OrasTaggedConstants.AttributeFormatOption,
				OrasTaggedConstants.AttributeLikeOption,
				OrasTaggedConstants.AttributeOnOffOption,
			],

			// Break actions
			[
				OrasTaggedConstants.DuplicatesAction,
				OrasTaggedConstants.SkipAction,
			],

			// Column options
			[
				OrasTaggedConstants.ColumnAliasOption,
				OrasTaggedConstants.ColumnClearOption,
				OrasTaggedConstants.ColumnFormatOption,
				OrasTaggedConstants.ColumnLikeOption,
				OrasTaggedConstants.ColumnOnOffOption,
				OrasTaggedConstants.EntmapClause,
				OrasTaggedConstants.FoldAfterClause,
				OrasTaggedConstants.FoldBeforeClause,
				OrasTaggedConstants.HeadingClause,
				OrasTaggedConstants.JustifyClause,
				OrasTaggedConstants.NewLineClause,
				OrasTaggedConstants.NewValueClause,
				OrasTaggedConstants.NullClause,
				OrasTaggedConstants.OldValueClause,
				OrasTaggedConstants.PrintOptionClause,
				OrasTaggedConstants.WrappedTruncatedClause,
			],

			// Commands
			[
				OrasTaggedConstants.Accept,
				OrasTaggedConstants.Append,
				OrasTaggedConstants.ArchiveLog,
				OrasTaggedConstants.Attribute,
				OrasTaggedConstants.Break,
				OrasTaggedConstants.Btitle,
				OrasTaggedConstants.Change,
				OrasTaggedConstants.Clear,
				OrasTaggedConstants.Column,
				OrasTaggedConstants.Compute,
				OrasTaggedConstants.Define,
				OrasTaggedConstants.ExitClause,
				OrasTaggedConstants.Host,
				OrasTaggedConstants.Prompt,
				OrasTaggedConstants.Remark,
				OrasTaggedConstants.Set,
				OrasTaggedConstants.Show,
				OrasTaggedConstants.Spool,
				OrasTaggedConstants.Start,
				OrasTaggedConstants.WheneverError,
			],

			// Show options
			[
				OrasTaggedConstants.ShowErrorOption,
				OrasTaggedConstants.ShowParameterOption,
				OrasTaggedConstants.ShowRecyclebinOption,
				OrasTaggedConstants.ShowSingleOption,
			],

			// Error object arguments
			[
				OrasTaggedConstants.AnalyticViewOption,
				OrasTaggedConstants.AttributeDimensionOption,
				OrasTaggedConstants.JavaClassOption,
				OrasTaggedConstants.PackageBodyOption,
				OrasTaggedConstants.SingleNameErrorArgument,
				OrasTaggedConstants.TypeBodyOption,
			],

			#endregion Node groups
		};

		// No descendants table is built here; the null goes straight into setup.DescendantsInfo.
		int[] descendantsInfo = null;

		// Index i names compound node i. This order must match both the first 85 entries of
		// compoundSets and the values in compoundMap; for example, index 42 is Accept in all
		// three. A new compound type therefore needs its single set, its groups, its name and its
		// map entry added in matching positions.
		var compoundNames = new string[]
		{
			// OraScript language
			"DeclarationItemStat",
			"CreateWrappedElement",
			"EmptyStat",
			"StatWithTermination",
			"Unit",
			"WrappedBody",
			"WrappedLineCompound",
			"AcceptFormatOption",
			"AcceptPromptClause",
			"DataTypeOption",
			"DefaultClause",
			"HideClause",
			"PromptOption",
			"AttributeAliasOption",
			"AttributeClearOption",
			"AttributeFormatOption",
			"AttributeLikeOption",
			"AttributeOnOffOption",
			"DuplicatesAction",
			"SkipAction",
			"ColumnAliasOption",
			"ColumnClearOption",
			"ColumnFormatOption",
			"ColumnLikeOption",
			"ColumnOnOffOption",
			"EntmapClause",
			"FoldAfterClause",
			"FoldBeforeClause",
			"HeadingClause",
			"JustifyClause",
			"NewLineClause",
			"NewValueClause",
			"NullClause",
			"OldValueClause",
			"PrintOptionClause",
			"WrappedTruncatedClause",
			"ComputeFunctionOption",
			"ComputeLabelClause",
			"ComputeOfOption",
			"ComputeOnOption",
			"ComputeOption",
			"ComputeReportClause",
			"Accept",
			"AliasClause",
			"Append",
			"ArchiveLog",
			"AssignmentStatement",
			"Attribute",
			"Break",
			"BreakAction",
			"Btitle",
			"Change",
			"Clear",
			"ClearClause",
			"Column",
			"Compute",
			"ContinueClause",
			"Define",
			"ExitClause",
			"ExitClauseArgument",
			"FormatClause",
			"Host",
			"LikeClause",
			"LiteralExpr",
			"OnOffClause",
			"PrintSpecFormatOption",
			"Prompt",
			"Remark",
			"Set",
			"SetArgument",
			"Show",
			"Spool",
			"Start",
			"TitleOption",
			"WheneverError",
			"AnalyticViewOption",
			"AttributeDimensionOption",
			"JavaClassOption",
			"PackageBodyOption",
			"ShowErrorOption",
			"ShowParameterOption",
			"ShowRecyclebinOption",
			"ShowSingleOption",
			"SingleNameErrorArgument",
			"TypeBodyOption",
		};

		// Inverse of compoundNames, mapping each name to its index. The collection initializer
		// calls Dictionary.Add, which throws on a duplicate key, so a repeated name fails as soon
		// as this method runs.
		var compoundMap = new Dictionary<string, int>()
		{
			{ "DeclarationItemStat", 0 },
			{ "CreateWrappedElement", 1 },
			{ "EmptyStat", 2 },
			{ "StatWithTermination", 3 },
			{ "Unit", 4 },
			{ "WrappedBody", 5 },
			{ "WrappedLineCompound", 6 },
			{ "AcceptFormatOption", 7 },
			{ "AcceptPromptClause", 8 },
			{ "DataTypeOption", 9 },
			{ "DefaultClause", 10 },
			{ "HideClause", 11 },
			{ "PromptOption", 12 },
			{ "AttributeAliasOption", 13 },
			{ "AttributeClearOption", 14 },
			{ "AttributeFormatOption", 15 },
			{ "AttributeLikeOption", 16 },
			{ "AttributeOnOffOption", 17 },
			{ "DuplicatesAction", 18 },
			{ "SkipAction", 19 },
			{ "ColumnAliasOption", 20 },
			{ "ColumnClearOption", 21 },
			{ "ColumnFormatOption", 22 },
			{ "ColumnLikeOption", 23 },
			{ "ColumnOnOffOption", 24 },
			{ "EntmapClause", 25 },
			{ "FoldAfterClause", 26 },
			{ "FoldBeforeClause", 27 },
			{ "HeadingClause", 28 },
			{ "JustifyClause", 29 },
			{ "NewLineClause", 30 },
			{ "NewValueClause", 31 },
			{ "NullClause", 32 },
			{ "OldValueClause", 33 },
			{ "PrintOptionClause", 34 },
			{ "WrappedTruncatedClause", 35 },
			{ "ComputeFunctionOption", 36 },
			{ "ComputeLabelClause", 37 },
			{ "ComputeOfOption", 38 },
			{ "ComputeOnOption", 39 },
			{ "ComputeOption", 40 },
			{ "ComputeReportClause", 41 },
			{ "Accept", 42 },
			{ "AliasClause", 43 },
			{ "Append", 44 },
			{ "ArchiveLog", 45 },
			{ "AssignmentStatement", 46 },
			{ "Attribute", 47 },
			{ "Break", 48 },
			{ "BreakAction", 49 },
			{ "Btitle", 50 },
			{ "Change", 51 },
			{ "Clear", 52 },
			{ "ClearClause", 53 },
			{ "Column", 54 },
			{ "Compute", 55 },
			{ "ContinueClause", 56 },
			{ "Define", 57 },
			{ "ExitClause", 58 },
			{ "ExitClauseArgument", 59 },
			{ "FormatClause", 60 },
			{ "Host", 61 },
			{ "LikeClause", 62 },
			{ "LiteralExpr", 63 },
			{ "OnOffClause", 64 },
			{ "PrintSpecFormatOption", 65 },
			{ "Prompt", 66 },
			{ "Remark", 67 },
			{ "Set", 68 },
			{ "SetArgument", 69 },
			{ "Show", 70 },
			{ "Spool", 71 },
			{ "Start", 72 },
			{ "TitleOption", 73 },
			{ "WheneverError", 74 },
			{ "AnalyticViewOption", 75 },
			{ "AttributeDimensionOption", 76 },
			{ "JavaClassOption", 77 },
			{ "PackageBodyOption", 78 },
			{ "ShowErrorOption", 79 },
			{ "ShowParameterOption", 80 },
			{ "ShowRecyclebinOption", 81 },
			{ "ShowSingleOption", 82 },
			{ "SingleNameErrorArgument", 83 },
			{ "TypeBodyOption", 84 },
		};

		// Clears every field of the caller's variable first, so any LanguageSetup field not
		// assigned below stays at its default instead of keeping an earlier value.
		setup = default;
		// OraScript is layered on the SQL language, whose singleton becomes the parent of this
		// setup.
		setup.Parent = Miberia.Ora.Sql.Ast.OraLanguageServices.Instance;
		setup.Extent = 2;
		// 108 is one less than the 109 single-node sets above (85 compound plus 24 basic).
		setup.LastNodeType = 108;
		setup.CompoundSets = compoundSets;
		setup.DescendantsInfo = descendantsInfo;
		setup.CompoundNames = compoundNames;
		setup.CompoundMap = compoundMap;
		setup.Prefix = "Oras";

		// The returned reference points at the caller's own variable, not at a copy.
		return ref setup;
	}


	/// <summary>
	/// Registers the non-compound count and returns a fresh Nil only so that the static constructor
	/// can store the call's result in InitToken.
	/// </summary>
	[ExcludeFromCodeCoverage]
    private static Zenletia.Common.Nil Init()
	{
		RegisterNonCompoundCount(InitNonCompoundCount) ;
		return new() ;
	}
	/// <summary>
	/// 24 equals the number of single-node sets in the basic-node region of compoundSets,
	/// Whitespace included.
	/// </summary>
	private const int InitNonCompoundCount
		= 24 ;


	/// <summary>
	/// A new OrasTemplateReader is created on every call; nothing is shared between calls.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new OrasTemplateReader();


	/// <summary>
	/// The ??= reads OrasTemplate.pp through ReadTemplate only while template is null, and stores
	/// and returns the result. Later calls get the stored template, and OnLanguageSetUpdated below
	/// does not clear it.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		=> template ??= ReadTemplate<OrasPrettyPrinter>("OrasTemplate.pp");


	/// <summary>
	/// When the base class reports a change to the language set, only the pretty printer is reset;
	/// the cached template above is left as it is.
	/// </summary>
	[ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() => OrasPrettyPrinter.Reset() ;
	/// <summary>
	/// Reads OrasPrettyPrinter.Instance on every access instead of caching it here, so after a
	/// Reset the getter returns whatever that property then yields.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override IPrettyPrinter PrettyPrinter { get => OrasPrettyPrinter.Instance ; }
}
