/*
 * Supplies the HiveSql dialect's lexical settings and node-type tables, with
 * SqlLanguageServices.Instance as its parent, through a singleton built in the static constructor.
 * The overrides give the dialect name, the comment markers and the end-of-line characters.
 * CreateLanguageSetup builds parallel tables: one tag set per index, a flat run-length list that
 * ties each SqlTaggedConstants tag to the Hv tags listed under it, and a name list with its
 * reverse lookup for compounds. Those tables agree only while index i in nonCompoundSets,
 * compoundNames and compoundMap names the same tag. Pretty-printing goes through HvPrettyPrinter,
 * whose template is read from HvTemplate.pp once and cached, and which is reset from
 * OnLanguageSetUpdated.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Hv.Sql.Tools.PrettyPrinter;
using Zenletia.Common;

namespace Miberia.Hv.Sql.Ast;

public partial class HvLanguageServices : LanguageServices
{
	/// <summary>
	/// Dialect name reported by these services; it matches the HiveSql.ast source named in the
	/// generated region below.
	/// </summary>
	protected override string InitName => "HiveSql";

	/// <summary>
	/// Two line-comment starters are accepted, so both "-- text" and "# text" run to the end of the
	/// line as comments.
	/// </summary>
	protected override ImmutableArray<string> InitLineCommentMarks() =>
		ImmutableArray.Create("--", "#");

	/// <summary>
	/// Only one block-comment pair is declared, so any block comment must open with the first
	/// string and close with the second.
	/// </summary>
	protected override ImmutableArray<(string, string)> InitBlockCommentMarks() =>
		ImmutableArray.Create(("/*", "*/"));

	/// <summary>
	/// The first two parts reuse the "--" line-comment mark and the third part is left null.
	/// </summary>
	protected override (string, string, string) InitCommentedAstMarks() =>
		("--", "--", null);

	/// <summary>
	/// Besides CR and LF, the Unicode next-line (U+0085), line-separator (U+2028) and
	/// paragraph-separator (U+2029) characters are passed as line-ending characters.
	/// </summary>
	protected override EolFinder CreateEolFinder() =>
		new(true, true, new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });

	/// <summary>
	/// Fills the caller's LanguageSetup with the generated tables and returns a reference to that
	/// same storage. In C# an out parameter is implicitly scoped, so the [UnscopedRef] attribute is
	/// what allows it to be returned by ref; without it the return would not compile. Every field
	/// the method sets is listed after the generated region, and setup is cleared to default first,
	/// so any field not named there keeps its default value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup) {
		#region Lines following this one were auto-generated from HiveSql.ast
		// One shared empty array serves as the NIL set at index 115, so that slot holds no tags.
		var emptySet = Array.Empty<int>();
		// The position in this array is the set index shown in each leading comment. Indices 0 to
		// 114 each hold exactly one tag, and sets 0 to 98 follow compoundNames in order. Index 115
		// is NIL, 116 to 124 group alternatives, for example 116 holds DisableOption and
		// EnableOption, and 125 and 126 list compounds with option or value ancestors. Set 123
		// holds a single tag while sitting among the option sets. Adding or moving an entry shifts
		// every later index, so compoundNames, compoundMap and LastNodeType must change along with
		// it.
		var nonCompoundSets = new[]
		{
		/*  0 */ new[] {HvTaggedConstants.DropPartition},
		/*  1 */ new[] {HvTaggedConstants.IgnoreProtection},
		/*  2 */ new[] {HvTaggedConstants.SetTableProperties},
		/*  3 */ new[] {HvTaggedConstants.AnalyzeTable},
		/*  4 */ new[] {HvTaggedConstants.ComputeStatistics},
		/*  5 */ new[] {HvTaggedConstants.ForClause},
		/*  6 */ new[] {HvTaggedConstants.AsSelectTableContent},
		/*  7 */ new[] {HvTaggedConstants.DisableOption},
		/*  8 */ new[] {HvTaggedConstants.EnableOption},
		/*  9 */ new[] {HvTaggedConstants.WithSerdeProperties},
		/* 10 */ new[] {HvTaggedConstants.CheckConstraintDefinition},
		/* 11 */ new[] {HvTaggedConstants.ReferentialConstraintDefinition},
		/* 12 */ new[] {HvTaggedConstants.UniqueConstraintDefinition},
		/* 13 */ new[] {HvTaggedConstants.Clustered},
		/* 14 */ new[] {HvTaggedConstants.ClusteredBy},
		/* 15 */ new[] {HvTaggedConstants.InputFormat},
		/* 16 */ new[] {HvTaggedConstants.Location},
		/* 17 */ new[] {HvTaggedConstants.PartitionedBy},
		/* 18 */ new[] {HvTaggedConstants.SkewedBy},
		/* 19 */ new[] {HvTaggedConstants.SortedBy},
		/* 20 */ new[] {HvTaggedConstants.Stored},
		/* 21 */ new[] {HvTaggedConstants.StoredAsFileType},
		/* 22 */ new[] {HvTaggedConstants.StoredByBody},
		/* 23 */ new[] {HvTaggedConstants.TableComment},
		/* 24 */ new[] {HvTaggedConstants.DelimitedCollection},
		/* 25 */ new[] {HvTaggedConstants.DelimitedFields},
		/* 26 */ new[] {HvTaggedConstants.DelimitedLines},
		/* 27 */ new[] {HvTaggedConstants.DelimitedMapKeys},
		/* 28 */ new[] {HvTaggedConstants.DelimitedNull},
		/* 29 */ new[] {HvTaggedConstants.DelimitedOptionBody},
		/* 30 */ new[] {HvTaggedConstants.Escaped},
		/* 31 */ new[] {HvTaggedConstants.RowFormat},
		/* 32 */ new[] {HvTaggedConstants.RowFormatDelimited},
		/* 33 */ new[] {HvTaggedConstants.RowFormatSerde},
		/* 34 */ new[] {HvTaggedConstants.AllocateCursor},
		/* 35 */ new[] {HvTaggedConstants.AllocateCursorProcedure},
		/* 36 */ new[] {HvTaggedConstants.AllocateCursorResult},
		/* 37 */ new[] {HvTaggedConstants.CursorDeclare},
		/* 38 */ new[] {HvTaggedConstants.Expression},
		/* 39 */ new[] {HvTaggedConstants.OpenStatement},
		/* 40 */ new[] {HvTaggedConstants.Query},
		/* 41 */ new[] {HvTaggedConstants.DescribeDatabase},
		/* 42 */ new[] {HvTaggedConstants.DescribeTable},
		/* 43 */ new[] {HvTaggedConstants.BitwiseExpr},
		/* 44 */ new[] {HvTaggedConstants.CursorNameAttribute},
		/* 45 */ new[] {HvTaggedConstants.DivExpr},
		/* 46 */ new[] {HvTaggedConstants.DoubleEqlExpr},
		/* 47 */ new[] {HvTaggedConstants.EqualExpr},
		/* 48 */ new[] {HvTaggedConstants.Regexp},
		/* 49 */ new[] {HvTaggedConstants.TypeAttributeAccess},
		/* 50 */ new[] {HvTaggedConstants.NotSymbolOperator},
		/* 51 */ new[] {HvTaggedConstants.AlterFunctionStart},
		/* 52 */ new[] {HvTaggedConstants.ReplaceFunctionStart},
		/* 53 */ new[] {HvTaggedConstants.ComputeStats},
		/* 54 */ new[] {HvTaggedConstants.InvalidateMetadata},
		/* 55 */ new[] {HvTaggedConstants.LoadData},
		/* 56 */ new[] {HvTaggedConstants.Refresh},
		/* 57 */ new[] {HvTaggedConstants.AssignmentStat},
		/* 58 */ new[] {HvTaggedConstants.ColumnDefinition},
		/* 59 */ new[] {HvTaggedConstants.Comment},
		/* 60 */ new[] {HvTaggedConstants.DistributeBy},
		/* 61 */ new[] {HvTaggedConstants.ExecuteBodyArgumentList},
		/* 62 */ new[] {HvTaggedConstants.InAndOutParameterMode},
		/* 63 */ new[] {HvTaggedConstants.LateralView},
		/* 64 */ new[] {HvTaggedConstants.LeftSemiOrAntiJoin},
		/* 65 */ new[] {HvTaggedConstants.LocalVariableDeclare},
		/* 66 */ new[] {HvTaggedConstants.LocalVariableDeclareSingleLine},
		/* 67 */ new[] {HvTaggedConstants.LocalVariableSet},
		/* 68 */ new[] {HvTaggedConstants.LocalVariableSetParen},
		/* 69 */ new[] {HvTaggedConstants.PartitionClause},
		/* 70 */ new[] {HvTaggedConstants.RecordReaderWriterClass},
		/* 71 */ new[] {HvTaggedConstants.RoutineBodyExpr},
		/* 72 */ new[] {HvTaggedConstants.RoutineBodyStartIs},
		/* 73 */ new[] {HvTaggedConstants.RoutineBodyStat},
		/* 74 */ new[] {HvTaggedConstants.SelectClusterBy},
		/* 75 */ new[] {HvTaggedConstants.SetUnsetSerdeProperties},
		/* 76 */ new[] {HvTaggedConstants.SetUnsetLocation},
		/* 77 */ new[] {HvTaggedConstants.SetStatement},
		/* 78 */ new[] {HvTaggedConstants.ShowPartitions},
		/* 79 */ new[] {HvTaggedConstants.SortBy},
		/* 80 */ new[] {HvTaggedConstants.Stat},
		/* 81 */ new[] {HvTaggedConstants.TableProperties},
		/* 82 */ new[] {HvTaggedConstants.UseDatabase},
		/* 83 */ new[] {HvTaggedConstants.InsertFromClause},
		/* 84 */ new[] {HvTaggedConstants.InsertIntoBody},
		/* 85 */ new[] {HvTaggedConstants.JvmBooleanFlag},
		/* 86 */ new[] {HvTaggedConstants.JvmCustomFlag},
		/* 87 */ new[] {HvTaggedConstants.JvmFlagListExpr},
		/* 88 */ new[] {HvTaggedConstants.AlterProcedureStart},
		/* 89 */ new[] {HvTaggedConstants.CreateProcedureStart},
		/* 90 */ new[] {HvTaggedConstants.ReplaceProcedureStart},
		/* 91 */ new[] {HvTaggedConstants.ArrayType},
		/* 92 */ new[] {HvTaggedConstants.DataTypeArray},
		/* 93 */ new[] {HvTaggedConstants.MapType},
		/* 94 */ new[] {HvTaggedConstants.UniontypeType},
		/* 95 */ new[] {HvTaggedConstants.ColumnName},
		/* 96 */ new[] {HvTaggedConstants.GlobalStartOption},
		/* 97 */ new[] {HvTaggedConstants.ViewComment},
		/* 98 */ new[] {HvTaggedConstants.ViewTableProperties},
		/* 99 */ new[] {HvTaggedConstants.AsByKeyword},
		/* 100 */ new[] {HvTaggedConstants.CursorAttributeKeyword},
		/* 101 */ new[] {HvTaggedConstants.DbSchemaConnectorKeyword},
		/* 102 */ new[] {HvTaggedConstants.DefinedTerminatedKeyword},
		/* 103 */ new[] {HvTaggedConstants.ExtendedFormattedKeyword},
		/* 104 */ new[] {HvTaggedConstants.Keyword},
		/* 105 */ new[] {HvTaggedConstants.Operator},
		/* 106 */ new[] {HvTaggedConstants.OverwriteIntoKeyword},
		/* 107 */ new[] {HvTaggedConstants.ProcedureProcKeyword},
		/* 108 */ new[] {HvTaggedConstants.Punctuator},
		/* 109 */ new[] {HvTaggedConstants.RecordReaderOrWriterKeyword},
		/* 110 */ new[] {HvTaggedConstants.RowTypeTypeKeyword},
		/* 111 */ new[] {HvTaggedConstants.SemiAntiKeyword},
		/* 112 */ new[] {HvTaggedConstants.SetUnsetKeyword},
		/* 113 */ new[] {HvTaggedConstants.StoredAsKeyword},
		/* 114 */ new[] {HvTaggedConstants.TypeAliasKeyword},

		/* SPECIAL SETS  */
		/* 115 */ emptySet, // NIL

		/* OPTIONS SETS  */
		/* 116 */ new[] {HvTaggedConstants.DisableOption, HvTaggedConstants.EnableOption},
		/* 117 */ new[] {HvTaggedConstants.InputFormat, HvTaggedConstants.StoredAsFileType, HvTaggedConstants.StoredByBody},
		/* 118 */ new[] {HvTaggedConstants.DelimitedCollection, HvTaggedConstants.DelimitedFields, HvTaggedConstants.DelimitedLines, HvTaggedConstants.DelimitedMapKeys, HvTaggedConstants.DelimitedNull},
		/* 119 */ new[] {HvTaggedConstants.RowFormatDelimited, HvTaggedConstants.RowFormatSerde},
		/* 120 */ new[] {HvTaggedConstants.AllocateCursorProcedure, HvTaggedConstants.AllocateCursorResult},
		/* 121 */ new[] {HvTaggedConstants.Expression, HvTaggedConstants.Query},
		/* 122 */ new[] {HvTaggedConstants.DescribeDatabase, HvTaggedConstants.DescribeTable},
		/* 123 */ new[] {HvTaggedConstants.NotSymbolOperator},
		/* 124 */ new[] {HvTaggedConstants.BitwiseExpr, HvTaggedConstants.DivExpr, HvTaggedConstants.DoubleEqlExpr, HvTaggedConstants.EqualExpr, HvTaggedConstants.Regexp},

		/* COMPOUNDS WITH OPTION ANCESTORS  */
		/* 125 */ new[] {
				HvTaggedConstants.IgnoreProtection,
				HvTaggedConstants.AnalyzeTable,
				HvTaggedConstants.ComputeStatistics,
				HvTaggedConstants.ForClause,
				HvTaggedConstants.DisableOption,
				HvTaggedConstants.EnableOption,
				HvTaggedConstants.WithSerdeProperties,
				HvTaggedConstants.InputFormat,
				HvTaggedConstants.SortedBy,
				HvTaggedConstants.StoredAsFileType,
				HvTaggedConstants.StoredByBody,
				HvTaggedConstants.DelimitedCollection,
				HvTaggedConstants.DelimitedFields,
				HvTaggedConstants.DelimitedLines,
				HvTaggedConstants.DelimitedMapKeys,
				HvTaggedConstants.DelimitedNull,
				HvTaggedConstants.DelimitedOptionBody,
				HvTaggedConstants.Escaped,
				HvTaggedConstants.RowFormatDelimited,
				HvTaggedConstants.RowFormatSerde,
				HvTaggedConstants.AllocateCursorProcedure,
				HvTaggedConstants.AllocateCursorResult,
				HvTaggedConstants.Expression,
				HvTaggedConstants.Query,
				HvTaggedConstants.DescribeDatabase,
				HvTaggedConstants.DescribeTable,
				HvTaggedConstants.ComputeStats,
				HvTaggedConstants.InvalidateMetadata,
				HvTaggedConstants.LoadData,
				HvTaggedConstants.Refresh,
				HvTaggedConstants.Comment,
				HvTaggedConstants.LocalVariableSet,
				HvTaggedConstants.LocalVariableSetParen,
				HvTaggedConstants.PartitionClause,
				HvTaggedConstants.RecordReaderWriterClass,
				HvTaggedConstants.ShowPartitions,
				HvTaggedConstants.TableProperties,
				HvTaggedConstants.JvmBooleanFlag,
				HvTaggedConstants.JvmCustomFlag,
				HvTaggedConstants.DataTypeArray,
			},

		/* COMPOUNDS WITH VALUE ANCESTORS  */
		/* 126 */ new[] {
				HvTaggedConstants.LocalVariableSet,
				HvTaggedConstants.LocalVariableSetParen,
			},
		};

		// Flat record list: each record is a SqlTaggedConstants tag, then a count n, then n Hv
		// tags, and the number in each leading comment is that record's offset. Worked example:
		// AlterTableAction starts at 0 with count 4, so the next record begins at 0 + 2 + 4 = 6.
		// Compound at 6 has count 56, so Atom begins at 6 + 2 + 56 = 64. Atom has count 5, so the
		// next record begins at 71. A count that does not match its list would misalign every
		// record after it.
		var sequencePart = new int[] {
			/* 0 AlterTableAction */ SqlTaggedConstants.AlterTableAction, 4, HvTaggedConstants.DropPartition, HvTaggedConstants.SetTableProperties, HvTaggedConstants.SetUnsetSerdeProperties, HvTaggedConstants.SetUnsetLocation,
			/* 6 Compound */ SqlTaggedConstants.Compound, 56, HvTaggedConstants.DropPartition, HvTaggedConstants.SetTableProperties, HvTaggedConstants.AsSelectTableContent,
				HvTaggedConstants.CheckConstraintDefinition,
				HvTaggedConstants.ReferentialConstraintDefinition,
				HvTaggedConstants.UniqueConstraintDefinition, HvTaggedConstants.Clustered, HvTaggedConstants.ClusteredBy,
				HvTaggedConstants.Location, HvTaggedConstants.PartitionedBy, HvTaggedConstants.SkewedBy, HvTaggedConstants.Stored,
				HvTaggedConstants.TableComment, HvTaggedConstants.RowFormat,
				HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement, HvTaggedConstants.CursorNameAttribute,
				HvTaggedConstants.TypeAttributeAccess, HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart,
				HvTaggedConstants.AssignmentStat, HvTaggedConstants.ColumnDefinition, HvTaggedConstants.DistributeBy,
				HvTaggedConstants.ExecuteBodyArgumentList, HvTaggedConstants.InAndOutParameterMode, HvTaggedConstants.LateralView,
				HvTaggedConstants.LeftSemiOrAntiJoin, HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine,
				HvTaggedConstants.RoutineBodyExpr, HvTaggedConstants.RoutineBodyStartIs, HvTaggedConstants.RoutineBodyStat,
				HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SetUnsetSerdeProperties, HvTaggedConstants.SetUnsetLocation,
				HvTaggedConstants.SetStatement, HvTaggedConstants.SortBy, HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase,
				HvTaggedConstants.InsertFromClause, HvTaggedConstants.InsertIntoBody, HvTaggedConstants.JvmFlagListExpr,
				HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart,
				HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.UniontypeType, HvTaggedConstants.ColumnName,
				HvTaggedConstants.GlobalStartOption, HvTaggedConstants.ViewComment, HvTaggedConstants.ViewTableProperties,
				HvTaggedConstants.UnaryExpr, HvTaggedConstants.BinaryOperation, HvTaggedConstants.Compound,
			/* 64 Atom */ SqlTaggedConstants.Atom, 5,
				HvTaggedConstants.Keyword, HvTaggedConstants.Operator, HvTaggedConstants.Punctuator, HvTaggedConstants.TypeAliasKeyword,
				HvTaggedConstants.Atom,
			/* 71 TypeAliasKeywordBase */ SqlTaggedConstants.TypeAliasKeywordBase, 1,
				HvTaggedConstants.TypeAliasKeyword,
			/* 74 Keyword */ SqlTaggedConstants.Keyword, 1,
				HvTaggedConstants.TypeAliasKeyword,
			/* 77 AsSubqueryClause */ SqlTaggedConstants.AsSubqueryClause, 1,
				HvTaggedConstants.AsSelectTableContent,
			/* 80 TableContentsSource */ SqlTaggedConstants.TableContentsSource, 1,
				HvTaggedConstants.AsSelectTableContent,
			/* 83 CheckConstraintDefinition */ SqlTaggedConstants.CheckConstraintDefinition, 1,
				HvTaggedConstants.CheckConstraintDefinition,
			/* 86 TableConstraint */ SqlTaggedConstants.TableConstraint, 3,
				HvTaggedConstants.CheckConstraintDefinition, HvTaggedConstants.ReferentialConstraintDefinition,
				HvTaggedConstants.UniqueConstraintDefinition,
			/* 91 ReferentialConstraintDefinition */ SqlTaggedConstants.ReferentialConstraintDefinition, 1,
				HvTaggedConstants.ReferentialConstraintDefinition,
			/* 94 UniqueConstraintDefinition */ SqlTaggedConstants.UniqueConstraintDefinition, 1,
				HvTaggedConstants.UniqueConstraintDefinition,
			/* 97 ClusterStart */ SqlTaggedConstants.ClusterStart, 1,
				HvTaggedConstants.Clustered,
			/* 100 ClusterBy */ SqlTaggedConstants.ClusterBy, 1,
				HvTaggedConstants.ClusteredBy,
			/* 103 Stat */ SqlTaggedConstants.Stat, 8,
				HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement,
				HvTaggedConstants.AssignmentStat, HvTaggedConstants.SetStatement,
				HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase, HvTaggedConstants.InsertFromClause,
			/* 113 CursorDeclare */ SqlTaggedConstants.CursorDeclare, 1,
				HvTaggedConstants.CursorDeclare,
			/* 116 OpenStatement */ SqlTaggedConstants.OpenStatement, 1,
				HvTaggedConstants.OpenStatement,
			/* 119 Expr */ SqlTaggedConstants.Expr, 4,
				HvTaggedConstants.CursorNameAttribute, HvTaggedConstants.JvmFlagListExpr, HvTaggedConstants.UnaryExpr,
				HvTaggedConstants.BinaryOperation,
			/* 125 TypeAttribute */ SqlTaggedConstants.TypeAttribute, 1,
				HvTaggedConstants.TypeAttributeAccess,
			/* 128 FunctionDefinitionStart */ SqlTaggedConstants.FunctionDefinitionStart, 2,
				HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart,
			/* 132 ColumnDefinition */ SqlTaggedConstants.ColumnDefinition, 1,
				HvTaggedConstants.ColumnDefinition,
			/* 135 TableElement */ SqlTaggedConstants.TableElement, 1,
				HvTaggedConstants.ColumnDefinition,
			/* 138 SelectBodyClause */ SqlTaggedConstants.SelectBodyClause, 4,
				HvTaggedConstants.DistributeBy, HvTaggedConstants.LateralView, HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SortBy,
			/* 144 ExecuteBodyOption */ SqlTaggedConstants.ExecuteBodyOption, 1,
				HvTaggedConstants.ExecuteBodyArgumentList,
			/* 147 BaseParameterMode */ SqlTaggedConstants.BaseParameterMode, 1,
				HvTaggedConstants.InAndOutParameterMode,
			/* 150 JoinType */ SqlTaggedConstants.JoinType, 1,
				HvTaggedConstants.LeftSemiOrAntiJoin,
			/* 153 LocalVariableDeclare */ SqlTaggedConstants.LocalVariableDeclare, 2,
				HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine,
			/* 157 RoutineBodyOptions */ SqlTaggedConstants.RoutineBodyOptions, 2,
				HvTaggedConstants.RoutineBodyExpr, HvTaggedConstants.RoutineBodyStat,
			/* 161 RoutineBodyStart */ SqlTaggedConstants.RoutineBodyStart, 1,
				HvTaggedConstants.RoutineBodyStartIs,
			/* 164 DataManipulationLanguage */ SqlTaggedConstants.DataManipulationLanguage, 1,
				HvTaggedConstants.InsertFromClause,
			/* 167 InsertIntoBody */ SqlTaggedConstants.InsertIntoBody, 1,
				HvTaggedConstants.InsertIntoBody,
			/* 170 InsertStatementBody */ SqlTaggedConstants.InsertStatementBody, 1,
				HvTaggedConstants.InsertIntoBody,
			/* 173 ProcedureStart */ SqlTaggedConstants.ProcedureStart, 3,
				HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart,
			/* 178 DataType */ SqlTaggedConstants.DataType, 3,
				HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.UniontypeType,
			/* 183 Name */ SqlTaggedConstants.Name, 1,
				HvTaggedConstants.ColumnName,
			/* 186 StartOption */ SqlTaggedConstants.StartOption, 1,
				HvTaggedConstants.GlobalStartOption,
			/* 189 ViewSpecification */ SqlTaggedConstants.ViewSpecification, 2,
				HvTaggedConstants.ViewComment, HvTaggedConstants.ViewTableProperties,
		};

		// Names of the compound tags in set-index order, 99 entries covering indices 0 to 98. The
		// entry at position i must equal the tag held by nonCompoundSets[i], for example position
		// 6 is AsSelectTableContent.
		var compoundNames = new[] {
			"DropPartition",
			"IgnoreProtection",
			"SetTableProperties",
			"AnalyzeTable",
			"ComputeStatistics",
			"ForClause",
			"AsSelectTableContent",
			"DisableOption",
			"EnableOption",
			"WithSerdeProperties",
			"CheckConstraintDefinition",
			"ReferentialConstraintDefinition",
			"UniqueConstraintDefinition",
			"Clustered",
			"ClusteredBy",
			"InputFormat",
			"Location",
			"PartitionedBy",
			"SkewedBy",
			"SortedBy",
			"Stored",
			"StoredAsFileType",
			"StoredByBody",
			"TableComment",
			"DelimitedCollection",
			"DelimitedFields",
			"DelimitedLines",
			"DelimitedMapKeys",
			"DelimitedNull",
			"DelimitedOptionBody",
			"Escaped",
			"RowFormat",
			"RowFormatDelimited",
			"RowFormatSerde",
			"AllocateCursor",
			"AllocateCursorProcedure",
			"AllocateCursorResult",
			"CursorDeclare",
			"Expression",
			"OpenStatement",
			"Query",
			"DescribeDatabase",
			"DescribeTable",
			"BitwiseExpr",
			"CursorNameAttribute",
			"DivExpr",
			"DoubleEqlExpr",
			"EqualExpr",
			"Regexp",
			"TypeAttributeAccess",
			"NotSymbolOperator",
			"AlterFunctionStart",
			"ReplaceFunctionStart",
			"ComputeStats",
			"InvalidateMetadata",
			"LoadData",
			"Refresh",
			"AssignmentStat",
			"ColumnDefinition",
			"Comment",
			"DistributeBy",
			"ExecuteBodyArgumentList",
			"InAndOutParameterMode",
			"LateralView",
			"LeftSemiOrAntiJoin",
			"LocalVariableDeclare",
			"LocalVariableDeclareSingleLine",
			"LocalVariableSet",
			"LocalVariableSetParen",
			"PartitionClause",
			"RecordReaderWriterClass",
			"RoutineBodyExpr",
			"RoutineBodyStartIs",
			"RoutineBodyStat",
			"SelectClusterBy",
			"SetUnsetSerdeProperties",
			"SetUnsetLocation",
			"SetStatement",
			"ShowPartitions",
			"SortBy",
			"Stat",
			"TableProperties",
			"UseDatabase",
			"InsertFromClause",
			"InsertIntoBody",
			"JvmBooleanFlag",
			"JvmCustomFlag",
			"JvmFlagListExpr",
			"AlterProcedureStart",
			"CreateProcedureStart",
			"ReplaceProcedureStart",
			"ArrayType",
			"DataTypeArray",
			"MapType",
			"UniontypeType",
			"ColumnName",
			"GlobalStartOption",
			"ViewComment",
			"ViewTableProperties",
		};

		// Reverse of compoundNames, mapping each name to its index, for example "Stat" maps to 80
		// and "ViewTableProperties" to 98. Each key must appear in compoundNames at exactly the
		// index given here, or lookups by name and by index will disagree.
		var compoundMap = new Dictionary<string, int> {
			{ "DropPartition", 0 }, { "IgnoreProtection", 1 }, { "SetTableProperties", 2 }, { "AnalyzeTable", 3 }, { "ComputeStatistics", 4 }, { "ForClause", 5 }, { "AsSelectTableContent", 6 }, { "DisableOption", 7 }, { "EnableOption", 8 }, { "WithSerdeProperties", 9 }, { "CheckConstraintDefinition", 10 }, { "ReferentialConstraintDefinition", 11 }, { "UniqueConstraintDefinition", 12 }, { "Clustered", 13 }, { "ClusteredBy", 14 }, { "InputFormat", 15 }, { "Location", 16 }, { "PartitionedBy", 17 }, { "SkewedBy", 18 }, { "SortedBy", 19 }, { "Stored", 20 }, { "StoredAsFileType", 21 }, { "StoredByBody", 22 }, { "TableComment", 23 }, { "DelimitedCollection", 24 }, { "DelimitedFields", 25 }, { "DelimitedLines", 26 }, { "DelimitedMapKeys", 27 }, { "DelimitedNull", 28 }, { "DelimitedOptionBody", 29 }, { "Escaped", 30 }, { "RowFormat", 31 }, { "RowFormatDelimited", 32 }, { "RowFormatSerde", 33 }, { "AllocateCursor", 34 }, { "AllocateCursorProcedure", 35 }, { "AllocateCursorResult", 36 }, { "CursorDeclare", 37 }, { "Expression", 38 }, { "OpenStatement", 39 }, { "Query", 40 }, { "DescribeDatabase", 41 }, { "DescribeTable", 42 }, { "BitwiseExpr", 43 }, { "CursorNameAttribute", 44 }, { "DivExpr", 45 }, { "DoubleEqlExpr", 46 }, { "EqualExpr", 47 }, { "Regexp", 48 }, { "TypeAttributeAccess", 49 }, { "NotSymbolOperator", 50 }, { "AlterFunctionStart", 51 }, { "ReplaceFunctionStart", 52 }, { "ComputeStats", 53 }, { "InvalidateMetadata", 54 }, { "LoadData", 55 }, { "Refresh", 56 }, { "AssignmentStat", 57 }, { "ColumnDefinition", 58 }, { "Comment", 59 }, { "DistributeBy", 60 }, { "ExecuteBodyArgumentList", 61 }, { "InAndOutParameterMode", 62 }, { "LateralView", 63 }, { "LeftSemiOrAntiJoin", 64 }, { "LocalVariableDeclare", 65 }, { "LocalVariableDeclareSingleLine", 66 }, { "LocalVariableSet", 67 }, { "LocalVariableSetParen", 68 }, { "PartitionClause", 69 }, { "RecordReaderWriterClass", 70 }, { "RoutineBodyExpr", 71 }, { "RoutineBodyStartIs", 72 }, { "RoutineBodyStat", 73 }, { "SelectClusterBy", 74 }, { "SetUnsetSerdeProperties", 75 }, { "SetUnsetLocation", 76 }, { "SetStatement", 77 }, { "ShowPartitions", 78 }, { "SortBy", 79 }, { "Stat", 80 }, { "TableProperties", 81 }, { "UseDatabase", 82 }, { "InsertFromClause", 83 }, { "InsertIntoBody", 84 }, { "JvmBooleanFlag", 85 }, { "JvmCustomFlag", 86 }, { "JvmFlagListExpr", 87 }, { "AlterProcedureStart", 88 }, { "CreateProcedureStart", 89 }, { "ReplaceProcedureStart", 90 }, { "ArrayType", 91 }, { "DataTypeArray", 92 }, { "MapType", 93 }, { "UniontypeType", 94 }, { "ColumnName", 95 }, { "GlobalStartOption", 96 }, { "ViewComment", 97 }, { "ViewTableProperties", 98 },
		};
		#endregion

		// Clearing the whole struct first means every field that is not assigned below ends up
		// with its default value rather than whatever the caller's storage held.
		setup = default;
		// Links these Hive tables to the shared ANSI SQL services instance, whose tags head every
		// record in sequencePart.
		setup.Parent = SqlLanguageServices.Instance;
		setup.Extent = 1;
		// 114 is the highest index that holds a single-tag set (TypeAliasKeyword); the NIL slot
		// and the grouped sets start at 115.
		setup.LastNodeType = 114;
		// Despite its local name, this array also holds the compound sets at indices 0 to 98 and
		// the grouped sets from 115 onward.
		setup.CompoundSets = nonCompoundSets;
		setup.DescendantsInfo = sequencePart;
		setup.CompoundNames = compoundNames;
		setup.CompoundMap = compoundMap;
		// Prefix shared with the Hv-named types this file uses, such as HvTaggedConstants and
		// HvPrettyPrinter.
		setup.Prefix = "Hv";
		return ref setup;
	}

	/// <summary>
	/// Registers a count with the base services and returns a Nil value, so that the call can run
	/// as a static field assignment in the static constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static Nil Init() {
		// 16 equals the number of single-tag sets at indices 99 to 114, which have no entry in
		// compoundNames or compoundMap.
		RegisterNonCompoundCount(16);
		// The value returned carries nothing; it exists only so the registration can be stored in
		// InitToken.
		return default;
	}

    /// <summary>
    /// Supplies the Hive-specific reader for pretty-printer templates, and creates a new reader on
    /// every call.
    /// </summary>
    [ExcludeFromCodeCoverage]
	protected override TemplateReader GetTemplateReader() =>
		new HvTemplateReader();

    /// <summary>
    /// The template is read from HvTemplate.pp with HvPrettyPrinter on the first call and kept in
    /// the template field by ??=; later calls return that cached object without reading the file
    /// again.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		=> template ??= base.ReadTemplate<HvPrettyPrinter>("HvTemplate.pp");

	/// <summary>
	/// Called when the language set is updated, so HvPrettyPrinter can drop any state built from
	/// the previous set.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override void OnLanguageSetUpdated() => HvPrettyPrinter.Reset();

    /// <summary>
    /// Every call returns the shared HvPrettyPrinter.Instance rather than creating a new printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public override IPrettyPrinter PrettyPrinter => HvPrettyPrinter.Instance;

	/// <summary>
	/// Singleton instance, assigned once by the static constructor.
	/// </summary>
	public static HvLanguageServices Instance;
	/// <summary>
	/// Holds the Nil result of Init; storing it makes the registration happen as part of type
	/// initialization.
	/// </summary>
	internal static Nil InitToken;

    // Ensure singleton initializations
    static HvLanguageServices() {
		// The instance is created before Init runs, so Instance is already set when
		// RegisterNonCompoundCount is called.
		Instance = new();
		// Runs the registration once per type initialization, because a static constructor
		// executes only once.
		InitToken = Init();
	}
}
