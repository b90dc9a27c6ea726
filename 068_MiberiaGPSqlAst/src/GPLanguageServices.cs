/*
 * Language services for the GP SQL dialect, built as a child of the Pg language services. They
 * supply comment markers, line-end characters, pretty-printer wiring and a static table set that
 * describes the dialect's node types. CreateLanguageSetup assembles that set from four structures:
 * the jagged tag-set array, the flat parent-to-descendant list, the compound name list and the
 * name-to-index map. The name list and the map follow the same order as the first single-tag rows
 * of the tag array, and a name's map value is its position in the list. The static constructor
 * creates the shared Instance and then runs Init once to register the non-compound count.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.GP.Sql.Tools.PrettyPrinter;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast;

public partial class GPLanguageServices : LanguageServices
{
	/// <summary>
	/// Name reported for this language. The "GP" node-name prefix is set separately in the setup
	/// below.
	/// </summary>
	protected override string InitName => "GPSql";

	/// <summary>
	/// There is a single line-comment marker. Text such as "-- note" is a comment up to the
	/// end-of-line characters defined below.
	/// </summary>
	protected override ImmutableArray<string> InitLineCommentMarks()
		=> ImmutableArray.Create("--");

	/// <summary>
	/// Exactly one pair is registered: block comments open with slash-star and close with
	/// star-slash.
	/// </summary>
	protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
		=> ImmutableArray.Create(("/*", "*/"));

	/// <summary>
	/// The first two parts of the tuple are both the line-comment marker, and the third is null.
	/// </summary>
	protected override (string, string, string) InitCommentedAstMarks()
		=> ("--", "--", null);

	/// <summary>
	/// Line ends are recognised at carriage return and line feed, and at the Unicode next-line
	/// (U+0085), line separator (U+2028) and paragraph separator (U+2029) characters. Both leading
	/// flags are passed as true.
	/// </summary>
	protected override Miberia.Common.Text.EolFinder CreateEolFinder()
		=> new(true, true, ['\r', '\n', '\u0085', '\u2028', '\u2029']);

	#region Language SetUp

	/// <summary>
	/// Builds the dialect's LanguageSetup into the caller's out variable and returns a ref to that
	/// same variable. UnscopedRef is what lets C# return a ref to an out parameter, so the caller
	/// gets a reference to its own storage rather than to a local of this method.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[SuppressMessage("ReSharper","StyleCop.SA1202")]
	static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
	{
		// An array with no tags, used as one row of the tag-set table so that row holds nothing.
		var emptyIntExtTaggeds = System.Array.Empty<int>();

		// Each row is a set of GPTaggedConstants values. The leading rows hold one tag each: 91
		// rows in the same order as compoundNames, then 15 rows for keyword, operator and
		// punctuator kinds, which matches the count Init registers. That makes 106 single-tag
		// rows, so the last one has index 105, matching LastNodeType. After them come multi-tag
		// rows grouping related tags, plus the empty row. Inserting a single-tag row would shift
		// every later index, and these counts would no longer match.
		int[][] taggeds = [
			[GPTaggedConstants.AlterExternalTable],
			[GPTaggedConstants.AlterPartition],
			[GPTaggedConstants.AlterPartitionChoiceValue],
			[GPTaggedConstants.AlterProtocol],
			[GPTaggedConstants.AlterTableAlterPartition],
			[GPTaggedConstants.AlterTableSetEncoding],
			[GPTaggedConstants.AlterTableSetWith],
			[GPTaggedConstants.AddPartition],
			[GPTaggedConstants.AlterDefaultPartition],
			[GPTaggedConstants.DropPartition],
			[GPTaggedConstants.ExchangePartition],
			[GPTaggedConstants.RenamePartition],
			[GPTaggedConstants.SetSubpartition],
			[GPTaggedConstants.SplitDefaultPartition],
			[GPTaggedConstants.SplitPartition],
			[GPTaggedConstants.TruncatePartition],
			[GPTaggedConstants.AnalyzeRootPartitionOption],
			[GPTaggedConstants.CommentOnResource],
			[GPTaggedConstants.CopyWithIgnoreExternal],
			[GPTaggedConstants.CopyWithOids],
			[GPTaggedConstants.CopyNewLineOption],
			[GPTaggedConstants.CopyOnSegmentOption],
			[GPTaggedConstants.DescribeFunction],
			[GPTaggedConstants.ExecuteOnAllSegments],
			[GPTaggedConstants.ExecuteOnOptions],
			[GPTaggedConstants.WithDescribeFunctionClause],
			[GPTaggedConstants.ExecuteLocationAll],
			[GPTaggedConstants.ExecuteLocationHost],
			[GPTaggedConstants.ExecuteLocationMaster],
			[GPTaggedConstants.ExecuteLocationNumberSegments],
			[GPTaggedConstants.ExecuteLocationSegment],
			[GPTaggedConstants.ExternalTableOnOption],
			[GPTaggedConstants.FormatAsterisk],
			[GPTaggedConstants.FormatFill],
			[GPTaggedConstants.FormatForceNotNull],
			[GPTaggedConstants.FormatForceQuote],
			[GPTaggedConstants.FormatFormatter],
			[GPTaggedConstants.FormatHeader],
			[GPTaggedConstants.FormatNames],
			[GPTaggedConstants.FormatOptionsList],
			[GPTaggedConstants.FormatOptionsWithLiteral],
			[GPTaggedConstants.CreateExternalTableStart],
			[GPTaggedConstants.ExternalTableEncoding],
			[GPTaggedConstants.ExternalTableExecute],
			[GPTaggedConstants.ExternalTableFormat],
			[GPTaggedConstants.ExternalTableFormatOptionList],
			[GPTaggedConstants.ExternalTableKeyValueOption],
			[GPTaggedConstants.ExternalTableLocation],
			[GPTaggedConstants.ExternalTableSegmentReject],
			[GPTaggedConstants.LiteralExprList],
			[GPTaggedConstants.LogErrorsClause],
			[GPTaggedConstants.AtValue],
			[GPTaggedConstants.ColumnReferenceColumnName],
			[GPTaggedConstants.ColumnReferenceDefault],
			[GPTaggedConstants.Encoding],
			[GPTaggedConstants.IntoPartition],
			[GPTaggedConstants.AfterPartitionColumnBody],
			[GPTaggedConstants.AfterPartitionElementColumn],
			[GPTaggedConstants.AfterPartitionElementTableSpace],
			[GPTaggedConstants.AfterPartitionElementWith],
			[GPTaggedConstants.ChainedPartitionSpec],
			[GPTaggedConstants.DefaultPartitionElement],
			[GPTaggedConstants.EndPartitionElement],
			[GPTaggedConstants.EveryPartitionElement],
			[GPTaggedConstants.ParenthesizedPartitionSpec],
			[GPTaggedConstants.PartitionBy],
			[GPTaggedConstants.PartitionElement],
			[GPTaggedConstants.PartitionElementWithSubpartitionSpec],
			[GPTaggedConstants.PartitionName],
			[GPTaggedConstants.PartitionOrSubpartitionSpec],
			[GPTaggedConstants.StartOrEndPartitionElement],
			[GPTaggedConstants.StartPartitionElement],
			[GPTaggedConstants.SubpartitionBy],
			[GPTaggedConstants.SubpartitionElement],
			[GPTaggedConstants.SubpartitionElementBody],
			[GPTaggedConstants.SubpartitionElements],
			[GPTaggedConstants.SubpartitionTemplate],
			[GPTaggedConstants.ValuesPartitionElement],
			[GPTaggedConstants.CursorProperties],
			[GPTaggedConstants.ParallelRetrieve],
			[GPTaggedConstants.Distributed],
			[GPTaggedConstants.DistributedBy],
			[GPTaggedConstants.DistributedByBody],
			[GPTaggedConstants.DistributedRandomlyOrReplicated],
			[GPTaggedConstants.DropExternalTableStatement],
			[GPTaggedConstants.ForExpr],
			[GPTaggedConstants.Stat],
			[GPTaggedConstants.WithWithoutValidation],
			[GPTaggedConstants.ProtocolPrivilege],
			[GPTaggedConstants.CoordinatorOption],
			[GPTaggedConstants.LockTable],
			[GPTaggedConstants.CascadedLocalKeyword],
			[GPTaggedConstants.ExclusiveOrInclusiveKeyword],
			[GPTaggedConstants.ExecuteOptionKeyword],
			[GPTaggedConstants.FormatOptionsKeyword],
			[GPTaggedConstants.GroupQueueKeyword],
			[GPTaggedConstants.Keyword],
			[GPTaggedConstants.ListOrRangeKeyword],
			[GPTaggedConstants.LogOptionsKeyword],
			[GPTaggedConstants.Operator],
			[GPTaggedConstants.PartitionOrSubpartitionKeyword],
			[GPTaggedConstants.Punctuator],
			[GPTaggedConstants.RandomlyOrReplicatedKeyword],
			[GPTaggedConstants.ReadableWritableKeyword],
			[GPTaggedConstants.StartOrEndKeyword],
			[GPTaggedConstants.WithWithoutKeyword],
			// Super set
			[
				GPTaggedConstants.AddPartition,
				GPTaggedConstants.AlterDefaultPartition,
				GPTaggedConstants.DropPartition,
				GPTaggedConstants.ExchangePartition,
				GPTaggedConstants.RenamePartition,
				GPTaggedConstants.SetSubpartition,
				GPTaggedConstants.SplitDefaultPartition,
				GPTaggedConstants.SplitPartition,
				GPTaggedConstants.TruncatePartition
			],
			[
				GPTaggedConstants.ExecuteOnAllSegments,
				GPTaggedConstants.ExecuteOnOptions,
			],
			[
				GPTaggedConstants.ExecuteLocationAll,
				GPTaggedConstants.ExecuteLocationHost,
				GPTaggedConstants.ExecuteLocationMaster,
				GPTaggedConstants.ExecuteLocationNumberSegments,
				GPTaggedConstants.ExecuteLocationSegment,
			],
			[
				GPTaggedConstants.FormatFill,
				GPTaggedConstants.FormatForceNotNull,
				GPTaggedConstants.FormatForceQuote,
				GPTaggedConstants.FormatFormatter,
				GPTaggedConstants.FormatHeader,
				GPTaggedConstants.FormatOptionsWithLiteral,
			],
			[
				GPTaggedConstants.FormatAsterisk,
				GPTaggedConstants.FormatNames,
			],
			[
				GPTaggedConstants.ColumnReferenceColumnName,
				GPTaggedConstants.ColumnReferenceDefault,
			],
			[
				GPTaggedConstants.AfterPartitionElementColumn,
				GPTaggedConstants.AfterPartitionElementTableSpace,
				GPTaggedConstants.AfterPartitionElementWith,
			],
			[
				GPTaggedConstants.DefaultPartitionElement,
				GPTaggedConstants.EndPartitionElement,
				GPTaggedConstants.StartPartitionElement,
				GPTaggedConstants.ValuesPartitionElement,
			],
			emptyIntExtTaggeds,
			[
				GPTaggedConstants.DistributedBy,
				GPTaggedConstants.DistributedRandomlyOrReplicated,
			],                                                                  // All Distributed
			[
				// SuperSet of all comment queryable nodes
				GPTaggedConstants.AlterPartition,
				GPTaggedConstants.AlterPartitionChoiceValue,
				GPTaggedConstants.AddPartition,
				GPTaggedConstants.AlterDefaultPartition,
				GPTaggedConstants.DropPartition,
				GPTaggedConstants.ExchangePartition,
				GPTaggedConstants.RenamePartition,
				GPTaggedConstants.SetSubpartition,
				GPTaggedConstants.SplitDefaultPartition,
				GPTaggedConstants.SplitPartition,
				GPTaggedConstants.TruncatePartition,
				GPTaggedConstants.AnalyzeRootPartitionOption,
				GPTaggedConstants.CommentOnResource,
				GPTaggedConstants.CopyWithIgnoreExternal,
				GPTaggedConstants.CopyWithOids,
				GPTaggedConstants.CopyNewLineOption,
				GPTaggedConstants.CopyOnSegmentOption,
				GPTaggedConstants.DescribeFunction,
				GPTaggedConstants.ExecuteLocationAll,
				GPTaggedConstants.ExecuteLocationHost,
				GPTaggedConstants.ExecuteLocationMaster,
				GPTaggedConstants.ExecuteLocationNumberSegments,
				GPTaggedConstants.ExecuteLocationSegment,
				GPTaggedConstants.FormatAsterisk,
				GPTaggedConstants.FormatFill,
				GPTaggedConstants.FormatForceNotNull,
				GPTaggedConstants.FormatForceQuote,
				GPTaggedConstants.FormatFormatter,
				GPTaggedConstants.FormatHeader,
				GPTaggedConstants.FormatNames,
				GPTaggedConstants.FormatOptionsList,
				GPTaggedConstants.FormatOptionsWithLiteral,
				GPTaggedConstants.ExternalTableFormatOptionList,
				GPTaggedConstants.LiteralExprList,
				GPTaggedConstants.LogErrorsClause,
				GPTaggedConstants.AtValue,
				GPTaggedConstants.Encoding,                                     // This node is sharing type
				GPTaggedConstants.IntoPartition,
				GPTaggedConstants.AfterPartitionColumnBody,
				GPTaggedConstants.AfterPartitionElementColumn,
				GPTaggedConstants.AfterPartitionElementTableSpace,
				GPTaggedConstants.AfterPartitionElementWith,
				GPTaggedConstants.ChainedPartitionSpec,
				GPTaggedConstants.DefaultPartitionElement,
				GPTaggedConstants.EndPartitionElement,
				GPTaggedConstants.EveryPartitionElement,
				GPTaggedConstants.ParenthesizedPartitionSpec,
				GPTaggedConstants.PartitionElement,
				GPTaggedConstants.PartitionElementWithSubpartitionSpec,
				GPTaggedConstants.PartitionName,
				GPTaggedConstants.PartitionOrSubpartitionSpec,
				GPTaggedConstants.StartOrEndPartitionElement,
				GPTaggedConstants.StartPartitionElement,
				GPTaggedConstants.SubpartitionBy,
				GPTaggedConstants.SubpartitionElement,
				GPTaggedConstants.SubpartitionElementBody,
				GPTaggedConstants.SubpartitionElements,
				GPTaggedConstants.SubpartitionTemplate,
				GPTaggedConstants.ValuesPartitionElement,
				GPTaggedConstants.ParallelRetrieve,
				GPTaggedConstants.DistributedBy,
				GPTaggedConstants.DistributedByBody,
				GPTaggedConstants.DistributedRandomlyOrReplicated,
				GPTaggedConstants.ForExpr,
				GPTaggedConstants.WithWithoutValidation,
				GPTaggedConstants.ProtocolPrivilege,
				GPTaggedConstants.CoordinatorOption,
			]
		];

		// A flat list made of runs: a parent tag from the Sql or Pg constants, then a count n,
		// then n GP tags. For example, SqlTaggedConstants.AlterStatement, 2 is followed by
		// AlterExternalTable and AlterProtocol, and the next slot starts the next run with
		// DataDefinitionLanguage, 3. Each count must equal the number of tags after it, or every
		// later parent is read from the wrong slot. The same parent can open more than one run, as
		// Compound (20, then 3) and Stat (3, then 2) do here.
		int[] descendantsInfo = [
			SqlTaggedConstants.AlterStatement,2,
				GPTaggedConstants.AlterExternalTable,
				GPTaggedConstants.AlterProtocol,
			SqlTaggedConstants.DataDefinitionLanguage,3,
				GPTaggedConstants.AlterExternalTable,
				GPTaggedConstants.AlterProtocol,
				GPTaggedConstants.DropExternalTableStatement,
			SqlTaggedConstants.Stat,3,
				GPTaggedConstants.AlterExternalTable,
				GPTaggedConstants.AlterProtocol,
				GPTaggedConstants.DropExternalTableStatement,
			SqlTaggedConstants.Compound,20,
				GPTaggedConstants.AlterExternalTable,
				GPTaggedConstants.AlterProtocol,
				GPTaggedConstants.AlterTableAlterPartition,
				GPTaggedConstants.AlterTableSetEncoding,
				GPTaggedConstants.AlterTableSetWith,
				GPTaggedConstants.WithDescribeFunctionClause,
				GPTaggedConstants.ExternalTableOnOption,
				GPTaggedConstants.CreateExternalTableStart,
				GPTaggedConstants.ExternalTableEncoding,
				GPTaggedConstants.ExternalTableExecute,
				GPTaggedConstants.ExternalTableFormat,
				GPTaggedConstants.ExternalTableKeyValueOption,
				GPTaggedConstants.ExternalTableLocation,
				GPTaggedConstants.ExternalTableSegmentReject,
				GPTaggedConstants.CursorProperties,
				GPTaggedConstants.Distributed,
				GPTaggedConstants.DropExternalTableStatement,
				GPTaggedConstants.ExecuteOnClause,
				GPTaggedConstants.ColumnReferenceStorageDirective,
				GPTaggedConstants.Compound,
			SqlTaggedConstants.AlterTableAction,2,
				GPTaggedConstants.AlterTableAlterPartition,
				GPTaggedConstants.AlterTableSetWith,
			SqlTaggedConstants.AlterColumnAction,1,
				GPTaggedConstants.AlterTableSetEncoding,
			SqlTaggedConstants.Atom,3,
				GPTaggedConstants.Keyword,
				GPTaggedConstants.Operator,
				GPTaggedConstants.Punctuator,
			SqlTaggedConstants.CreateExternalTableStart,1,
				GPTaggedConstants.CreateExternalTableStart,
			SqlTaggedConstants.CreateTableStart,1,
				GPTaggedConstants.CreateExternalTableStart,
			SqlTaggedConstants.CreateTableStartBase,1,
				GPTaggedConstants.CreateExternalTableStart,
			PgTaggedConstants.PartitionBy,1,
				GPTaggedConstants.PartitionBy,
			SqlTaggedConstants.PartitionBy,1,
				GPTaggedConstants.PartitionBy,
			SqlTaggedConstants.Compound,3,
				GPTaggedConstants.PartitionBy,
				GPTaggedConstants.Stat,
				GPTaggedConstants.LockTable,
			SqlTaggedConstants.CursorProperties,1,
				GPTaggedConstants.CursorProperties,
			SqlTaggedConstants.DropTableStatement,1,
				GPTaggedConstants.DropExternalTableStatement,
			SqlTaggedConstants.DropStatement,1,
				GPTaggedConstants.DropExternalTableStatement,
			PgTaggedConstants.Stat,1,
				GPTaggedConstants.Stat,
			SqlTaggedConstants.Stat,2,
				GPTaggedConstants.Stat,
				GPTaggedConstants.LockTable,
			PgTaggedConstants.LockTable,1,
				GPTaggedConstants.LockTable,
			SqlTaggedConstants.DataManipulationLanguage,1,
				GPTaggedConstants.LockTable,
			SqlTaggedConstants.TableElement,1,
				GPTaggedConstants.ColumnReferenceStorageDirective,
		];

		// Names of the 91 compound node kinds, in the same order as the first single-tag rows of
		// taggeds. A name's position in this list is its index, from "AlterExternalTable" at 0 to
		// "LockTable" at 90.
		string[] compoundNames = [
			"AlterExternalTable",
			"AlterPartition",
			"AlterPartitionChoiceValue",
			"AlterProtocol",
			"AlterTableAlterPartition",
			"AlterTableSetEncoding",
			"AlterTableSetWith",
			"AddPartition",
			"AlterDefaultPartition",
			"DropPartition",
			"ExchangePartition",
			"RenamePartition",
			"SetSubpartition",
			"SplitDefaultPartition",
			"SplitPartition",
			"TruncatePartition",
			"AnalyzeRootPartitionOption",
			"CommentOnResource",
			"CopyWithIgnoreExternal",
			"CopyWithOids",
			"CopyNewLineOption",
			"CopyOnSegmentOption",
			"DescribeFunction",
			"ExecuteOnAllSegments",
			"ExecuteOnOptions",
			"WithDescribeFunctionClause",
			"ExecuteLocationAll",
			"ExecuteLocationHost",
			"ExecuteLocationMaster",
			"ExecuteLocationNumberSegments",
			"ExecuteLocationSegment",
			"ExternalTableOnOption",
			"FormatAsterisk",
			"FormatFill",
			"FormatForceNotNull",
			"FormatForceQuote",
			"FormatFormatter",
			"FormatHeader",
			"FormatNames",
			"FormatOptionsList",
			"FormatOptionsWithLiteral",
			"CreateExternalTableStart",
			"ExternalTableEncoding",
			"ExternalTableExecute",
			"ExternalTableFormat",
			"ExternalTableFormatOptionList",
			"ExternalTableKeyValueOption",
			"ExternalTableLocation",
			"ExternalTableSegmentReject",
			"LiteralExprList",
			"LogErrorsClause",
			"AtValue",
			"ColumnReferenceColumnName",
			"ColumnReferenceDefault",
			"Encoding",
			"IntoPartition",
			"AfterPartitionColumnBody",
			"AfterPartitionElementColumn",
			"AfterPartitionElementTableSpace",
			"AfterPartitionElementWith",
			"ChainedPartitionSpec",
			"DefaultPartitionElement",
			"EndPartitionElement",
			"EveryPartitionElement",
			"ParenthesizedPartitionSpec",
			"PartitionBy",
			"PartitionElement",
			"PartitionElementWithSubpartitionSpec",
			"PartitionName",
			"PartitionOrSubpartitionSpec",
			"StartOrEndPartitionElement",
			"StartPartitionElement",
			"SubpartitionBy",
			"SubpartitionElement",
			"SubpartitionElementBody",
			"SubpartitionElements",
			"SubpartitionTemplate",
			"ValuesPartitionElement",
			"CursorProperties",
			"ParallelRetrieve",
			"Distributed",
			"DistributedBy",
			"DistributedByBody",
			"DistributedRandomlyOrReplicated",
			"DropExternalTableStatement",
			"ForExpr",
			"Stat",
			"WithWithoutValidation",
			"ProtocolPrivilege",
			"CoordinatorOption",
			"LockTable",
		];

		// Maps each name to its position in compoundNames, for example "AlterExternalTable" to 0
		// and "LockTable" to 90. An entry added to either list needs the matching entry and index
		// in the other. A duplicate key would throw while this is built, because the collection
		// initializer calls Dictionary.Add for each pair.
		var compoundMap = new Dictionary<string,int>{
			{ "AlterExternalTable", 0 },
			{ "AlterPartition", 1 },
			{ "AlterPartitionChoiceValue", 2 },
			{ "AlterProtocol", 3 },
			{ "AlterTableAlterPartition", 4 },
			{ "AlterTableSetEncoding", 5 },
			{ "AlterTableSetWith", 6 },
			{ "AddPartition", 7 },
			{ "AlterDefaultPartition", 8 },
			{ "DropPartition", 9 },
			{ "ExchangePartition", 10 },
			{ "RenamePartition", 11 },
			{ "SetSubpartition", 12 },
			{ "SplitDefaultPartition", 13 },
			{ "SplitPartition", 14 },
			{ "TruncatePartition", 15 },
			{ "AnalyzeRootPartitionOption", 16 },
			{ "CommentOnResource", 17 },
			{ "CopyWithIgnoreExternal", 18 },
			{ "CopyWithOids", 19 },
			{ "CopyNewLineOption", 20 },
			{ "CopyOnSegmentOption", 21 },
			{ "DescribeFunction", 22 },
			{ "ExecuteOnAllSegments", 23 },
			{ "ExecuteOnOptions", 24 },
			{ "WithDescribeFunctionClause", 25 },
			{ "ExecuteLocationAll", 26 },
			{ "ExecuteLocationHost", 27 },
			{ "ExecuteLocationMaster", 28 },
			{ "ExecuteLocationNumberSegments", 29 },
			{ "ExecuteLocationSegment", 30 },
			{ "ExternalTableOnOption", 31 },
			{ "FormatAsterisk", 32 },
			{ "FormatFill", 33 },
			{ "FormatForceNotNull", 34 },
			{ "FormatForceQuote", 35 },
			{ "FormatFormatter", 36 },
			{ "FormatHeader", 37 },
			{ "FormatNames", 38 },
			{ "FormatOptionsList", 39 },
			{ "FormatOptionsWithLiteral", 40 },
			{ "CreateExternalTableStart", 41 },
			{ "ExternalTableEncoding", 42 },
			{ "ExternalTableExecute", 43 },
			{ "ExternalTableFormat", 44 },
			{ "ExternalTableFormatOptionList", 45 },
			{ "ExternalTableKeyValueOption", 46 },
			{ "ExternalTableLocation", 47 },
			{ "ExternalTableSegmentReject", 48 },
			{ "LiteralExprList", 49 },
			{ "LogErrorsClause", 50 },
			{ "AtValue", 51 },
			{ "ColumnReferenceColumnName", 52 },
			{ "ColumnReferenceDefault", 53 },
			{ "Encoding", 54 },
			{ "IntoPartition", 55 },
			{ "AfterPartitionColumnBody", 56 },
			{ "AfterPartitionElementColumn", 57 },
			{ "AfterPartitionElementTableSpace", 58 },
			{ "AfterPartitionElementWith", 59 },
			{ "ChainedPartitionSpec", 60 },
			{ "DefaultPartitionElement", 61 },
			{ "EndPartitionElement", 62 },
			{ "EveryPartitionElement", 63 },
			{ "ParenthesizedPartitionSpec", 64 },
			{ "PartitionBy", 65 },
			{ "PartitionElement", 66 },
			{ "PartitionElementWithSubpartitionSpec", 67 },
			{ "PartitionName", 68 },
			{ "PartitionOrSubpartitionSpec", 69 },
			{ "StartOrEndPartitionElement", 70 },
			{ "StartPartitionElement", 71 },
			{ "SubpartitionBy", 72 },
			{ "SubpartitionElement", 73 },
			{ "SubpartitionElementBody", 74 },
			{ "SubpartitionElements", 75 },
			{ "SubpartitionTemplate", 76 },
			{ "ValuesPartitionElement", 77 },
			{ "CursorProperties", 78 },
			{ "ParallelRetrieve", 79 },
			{ "Distributed", 80 },
			{ "DistributedBy", 81 },
			{ "DistributedByBody", 82 },
			{ "DistributedRandomlyOrReplicated", 83 },
			{ "DropExternalTableStatement", 84 },
			{ "ForExpr", 85 },
			{ "Stat", 86 },
			{ "WithWithoutValidation", 87 },
			{ "ProtocolPrivilege", 88 },
			{ "CoordinatorOption", 89 },
			{ "LockTable", 90 },
		};

		// The four tables above are passed in unchanged, with the Pg services as parent.
		// LastNodeType 105 equals the index of the last single-tag row in taggeds.
		setup = new LanguageSetup()
		{
			Parent = PgLanguageServices.Instance,
			Extent = 2,
			LastNodeType = 105,
			CompoundSets = taggeds,
			DescendantsInfo = descendantsInfo,
			CompoundNames = compoundNames,
			CompoundMap = compoundMap,
			Prefix = "GP",
		};

		// The ref points at the out variable just assigned, which belongs to the caller, so it
		// stays valid after this method returns.
		return ref setup;
	}

	/// <summary>
	/// Registers that 15 tag kinds are not compounds, matching the 15 single-tag rows that follow
	/// LockTable in taggeds. The empty Nil is returned only so the call can initialise a static
	/// field.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[SuppressMessage("ReSharper","StyleCop.SA1202")]
	static Nil Init()
	{
		RegisterNonCompoundCount(15);

		return default;
	}
	#endregion

	#region TemplateReader and templates
	/// <summary>
	/// A new GPTemplateReader is created on every call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override TemplateReader GetTemplateReader()
		=> new GPTemplateReader();

	/// <summary>
	/// Reads GPTemplate.pp on the first call and keeps the result in template. Later calls return
	/// that cached template without reading it again.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		=> template ??= ReadTemplate<GPPrettyPrinter>("GPTemplate.pp");

	/// <summary>
	/// Responds to a language-setup change by calling the static GPPrettyPrinter.Reset. This class
	/// holds no printer state of its own.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override void OnLanguageSetUpdated()
	{
		GPPrettyPrinter.Reset();
	}

	/// <summary>
	/// Returns the shared static GPPrettyPrinter.Instance, not a new printer for each call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override IPrettyPrinter PrettyPrinter
	{
		get => GPPrettyPrinter.Instance;
	}
	#endregion

	/// <summary>
	/// The single shared instance, assigned in the static constructor.
	/// </summary>
	public static GPLanguageServices Instance;
	/// <summary>
	/// Holds Init's result only so that Init runs as part of static initialisation.
	/// </summary>
	internal static Nil InitToken;

	/// <summary>
	/// Runs once, before the class is first used.
	/// </summary>
	static GPLanguageServices()
	{
		// Instance is assigned before Init runs, so it is already set while the non-compound count
		// is registered.
		Instance = new GPLanguageServices();
		InitToken = Init();
	}
}
