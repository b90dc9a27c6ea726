/*
 * Configures the language services for the Hv SQL dialect. It names the dialect, declares its
 * comment and end-of-line syntax, and describes how its Hv node tags relate to the base SQL tags
 * under a parent SqlLanguageServices instance. CreateLanguageSetup packs that tag description into
 * a LanguageSetup from four position-linked tables: tag sets, a flat descendant list keyed by base
 * tags, tag names, and a name-to-index map. Pretty printing goes to HvPrettyPrinter, whose
 * template is read from HvTemplate.pp on first request, cached, and reset when the language set is
 * updated. The static constructor assigns Instance first and only then runs Init, which registers
 * the non-compound tag count.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Hv.Sql.Tools.PrettyPrinter;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Declares no fields of its own. What it shares with callers is the static Instance and
    /// InitToken set in the static constructor, the cached template, and the LanguageSetup written
    /// by CreateLanguageSetup.
    /// </summary>
    public class HvLanguageServices : LanguageServices
    {
        /// <summary>
        /// Fixed name string for the dialect, set by an initializer, so every instance reports the
        /// same value.
        /// </summary>
        protected override string InitName { get; } = "HiveSql";
        /// <summary>
        /// Two line-comment marks are declared, so text after either '--' or '#' is handled as a
        /// line comment; the block form below is the only one with an end mark.
        /// </summary>
        protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create("--", "#");
        protected override ImmutableArray<(string Start, string End)> InitBlockCommentMarks() => ImmutableArray.Create(("/*", "*/"));
        /// <summary>
        /// Commented-AST markers reuse '--' for both start and end, and the third element is null,
        /// so no MsSqlPrefix is supplied for this dialect.
        /// </summary>
        protected override (string Start, string End, string? MsSqlPrefix) InitCommentedAstMarks() => ("--", "--", null);
        /// <summary>
        /// Both includeSimpleEols and includeUnicodeEols are enabled, and the same five characters
        /// are also passed explicitly. CR, LF, NEL, LS and PS are therefore all given to EolFinder
        /// as line ends; how a CR LF pair is counted is left to EolFinder.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new EolFinder(
            includeSimpleEols: true, includeUnicodeEols: true, eolsChars: [
                '\u000D',  // Carriage Return (CR)
                '\u000A',  // Line Feed (LF)
                '\u0085',  // Next Line (NEL)
                '\u2028',  // Line Separator (LS)
                '\u2029'   // Paragraph Separator (PS)
            ]
        );

        /// <summary>
        /// Builds the dialect's LanguageSetup directly in the caller's variable and returns a
        /// reference to that same variable. [UnscopedRef] is what lets an out parameter be returned
        /// by ref; without it C# treats out parameters as scoped and the return would not compile.
        /// The tables are positional: for i from 0 to 99, ownSets[i], ownNames[i] and
        /// map[ownNames[i]] == i all describe the same Hv tag, so adding, removing or reordering a
        /// tag means changing all three at the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Empty array placed in ownSets right after the 117 one-tag entries, so it occupies
            // index 117. The grouped sets start at index 118 with {DisableOption, EnableOption},
            // followed by format, delimiter, row-format, cursor, expression/query, describe and
            // operator groups, a forty-tag group, and finally {LocalVariableSet,
            // LocalVariableSetParen}.
            var sets = Array.Empty<int>();
            // Entries 0 to 99 hold one tag each, in the same order as ownNames. For example, index
            // 98 is {ViewComment} and map["ViewComment"] is 98. Entries 100 to 116 are the 17
            // keyword, operator and punctuator tags from AsByKeyword to TypeAliasKeyword, which
            // matches the 17 passed to RegisterNonCompoundCount. Tags may appear again in later
            // grouped sets: NotSymbolOperator is repeated as a one-tag group, and DisableOption
            // and EnableOption sit both in their own pair and in the large group.
            var ownSets = new int[][] {
                new[]{HvTaggedConstants.DropPartition},
                new[]{HvTaggedConstants.IgnoreProtection},
                new[]{HvTaggedConstants.SetTableProperties},
                new[]{HvTaggedConstants.AnalyzeTable},
                new[]{HvTaggedConstants.ComputeStatistics},
                new[]{HvTaggedConstants.ForClause},
                new[]{HvTaggedConstants.AsSelectTableContent},
                new[]{HvTaggedConstants.DisableOption},
                new[]{HvTaggedConstants.EnableOption},
                new[]{HvTaggedConstants.WithSerdeProperties},
                new[]{HvTaggedConstants.CheckConstraintDefinition},
                new[]{HvTaggedConstants.ReferentialConstraintDefinition},
                new[]{HvTaggedConstants.UniqueConstraintDefinition},
                new[]{HvTaggedConstants.Clustered},
                new[]{HvTaggedConstants.ClusteredBy},
                new[]{HvTaggedConstants.InputFormat},
                new[]{HvTaggedConstants.Location},
                new[]{HvTaggedConstants.PartitionedBy},
                new[]{HvTaggedConstants.SkewedBy},
                new[]{HvTaggedConstants.SortedBy},
                new[]{HvTaggedConstants.Stored},
                new[]{HvTaggedConstants.StoredAsFileType},
                new[]{HvTaggedConstants.StoredByBody},
                new[]{HvTaggedConstants.TableComment},
                new[]{HvTaggedConstants.DelimitedCollection},
                new[]{HvTaggedConstants.DelimitedFields},
                new[]{HvTaggedConstants.DelimitedLines},
                new[]{HvTaggedConstants.DelimitedMapKeys},
                new[]{HvTaggedConstants.DelimitedNull},
                new[]{HvTaggedConstants.DelimitedOptionBody},
                new[]{HvTaggedConstants.Escaped},
                new[]{HvTaggedConstants.RowFormat},
                new[]{HvTaggedConstants.RowFormatDelimited},
                new[]{HvTaggedConstants.RowFormatSerde},
                new[]{HvTaggedConstants.AllocateCursor},
                new[]{HvTaggedConstants.AllocateCursorProcedure},
                new[]{HvTaggedConstants.AllocateCursorResult},
                new[]{HvTaggedConstants.CursorDeclare},
                new[]{HvTaggedConstants.Expression},
                new[]{HvTaggedConstants.OpenStatement},
                new[]{HvTaggedConstants.Query},
                new[]{HvTaggedConstants.DescribeDatabase},
                new[]{HvTaggedConstants.DescribeTable},
                new[]{HvTaggedConstants.BitwiseExpr},
                new[]{HvTaggedConstants.CursorNameAttribute},
                new[]{HvTaggedConstants.DivExpr},
                new[]{HvTaggedConstants.DoubleEqlExpr},
                new[]{HvTaggedConstants.EqualExpr},
                new[]{HvTaggedConstants.Regexp},
                new[]{HvTaggedConstants.RemainderExpr},
                new[]{HvTaggedConstants.TypeAttributeAccess},
                new[]{HvTaggedConstants.NotSymbolOperator},
                new[]{HvTaggedConstants.AlterFunctionStart},
                new[]{HvTaggedConstants.ReplaceFunctionStart},
                new[]{HvTaggedConstants.ComputeStats},
                new[]{HvTaggedConstants.InvalidateMetadata},
                new[]{HvTaggedConstants.LoadData},
                new[]{HvTaggedConstants.Refresh},
                new[]{HvTaggedConstants.AssignmentStat},
                new[]{HvTaggedConstants.ColumnDefinition},
                new[]{HvTaggedConstants.Comment},
                new[]{HvTaggedConstants.DistributeBy},
                new[]{HvTaggedConstants.ExecuteBodyArgumentList},
                new[]{HvTaggedConstants.InAndOutParameterMode},
                new[]{HvTaggedConstants.LateralView},
                new[]{HvTaggedConstants.LeftSemiOrAntiJoin},
                new[]{HvTaggedConstants.LocalVariableDeclare},
                new[]{HvTaggedConstants.LocalVariableDeclareSingleLine},
                new[]{HvTaggedConstants.LocalVariableSet},
                new[]{HvTaggedConstants.LocalVariableSetParen},
                new[]{HvTaggedConstants.PartitionClause},
                new[]{HvTaggedConstants.RecordReaderWriterClass},
                new[]{HvTaggedConstants.RoutineBodyExpr},
                new[]{HvTaggedConstants.RoutineBodyStartIs},
                new[]{HvTaggedConstants.RoutineBodyStat},
                new[]{HvTaggedConstants.SelectClusterBy},
                new[]{HvTaggedConstants.SetUnsetSerdeProperties},
                new[]{HvTaggedConstants.SetUnsetLocation},
                new[]{HvTaggedConstants.SetStatement},
                new[]{HvTaggedConstants.ShowPartitions},
                new[]{HvTaggedConstants.SortBy},
                new[]{HvTaggedConstants.Stat},
                new[]{HvTaggedConstants.TableProperties},
                new[]{HvTaggedConstants.UseDatabase},
                new[]{HvTaggedConstants.InsertFromClause},
                new[]{HvTaggedConstants.InsertIntoBody},
                new[]{HvTaggedConstants.JvmBooleanFlag},
                new[]{HvTaggedConstants.JvmCustomFlag},
                new[]{HvTaggedConstants.JvmFlagListExpr},
                new[]{HvTaggedConstants.AlterProcedureStart},
                new[]{HvTaggedConstants.CreateProcedureStart},
                new[]{HvTaggedConstants.ReplaceProcedureStart},
                new[]{HvTaggedConstants.ArrayType},
                new[]{HvTaggedConstants.DataTypeArray},
                new[]{HvTaggedConstants.MapType},
                new[]{HvTaggedConstants.UniontypeType},
                new[]{HvTaggedConstants.ColumnName},
                new[]{HvTaggedConstants.GlobalStartOption},
                new[]{HvTaggedConstants.ViewComment},
                new[]{HvTaggedConstants.ViewTableProperties},
                new[]{HvTaggedConstants.AsByKeyword},
                new[]{HvTaggedConstants.AsIsKeyword},
                new[]{HvTaggedConstants.CursorAttributeKeyword},
                new[]{HvTaggedConstants.DbSchemaConnectorKeyword},
                new[]{HvTaggedConstants.DefinedTerminatedKeyword},
                new[]{HvTaggedConstants.ExtendedFormattedKeyword},
                new[]{HvTaggedConstants.Keyword},
                new[]{HvTaggedConstants.Operator},
                new[]{HvTaggedConstants.OverwriteIntoKeyword},
                new[]{HvTaggedConstants.ProcedureProcKeyword},
                new[]{HvTaggedConstants.Punctuator},
                new[]{HvTaggedConstants.RecordReaderOrWriterKeyword},
                new[]{HvTaggedConstants.RowTypeTypeKeyword},
                new[]{HvTaggedConstants.SemiAntiKeyword},
                new[]{HvTaggedConstants.SetUnsetKeyword},
                new[]{HvTaggedConstants.StoredAsKeyword},
                new[]{HvTaggedConstants.TypeAliasKeyword},
                sets,
                new[]{HvTaggedConstants.DisableOption, HvTaggedConstants.EnableOption},
                new[]{HvTaggedConstants.InputFormat, HvTaggedConstants.StoredAsFileType, HvTaggedConstants.StoredByBody},
                new[]{HvTaggedConstants.DelimitedCollection, HvTaggedConstants.DelimitedFields, HvTaggedConstants.DelimitedLines, HvTaggedConstants.DelimitedMapKeys, HvTaggedConstants.DelimitedNull},
                new[]{HvTaggedConstants.RowFormatDelimited, HvTaggedConstants.RowFormatSerde},
                new[]{HvTaggedConstants.AllocateCursorProcedure, HvTaggedConstants.AllocateCursorResult},
                new[]{HvTaggedConstants.Expression, HvTaggedConstants.Query},
                new[]{HvTaggedConstants.DescribeDatabase, HvTaggedConstants.DescribeTable},
                new[]{HvTaggedConstants.NotSymbolOperator},
                new[]{HvTaggedConstants.BitwiseExpr, HvTaggedConstants.DivExpr, HvTaggedConstants.DoubleEqlExpr, HvTaggedConstants.EqualExpr, HvTaggedConstants.Regexp, HvTaggedConstants.RemainderExpr},
                new[]{HvTaggedConstants.IgnoreProtection, HvTaggedConstants.AnalyzeTable, HvTaggedConstants.ComputeStatistics, HvTaggedConstants.ForClause, HvTaggedConstants.DisableOption, HvTaggedConstants.EnableOption, HvTaggedConstants.WithSerdeProperties, HvTaggedConstants.InputFormat, HvTaggedConstants.SortedBy, HvTaggedConstants.StoredAsFileType, HvTaggedConstants.StoredByBody, HvTaggedConstants.DelimitedCollection, HvTaggedConstants.DelimitedFields, HvTaggedConstants.DelimitedLines, HvTaggedConstants.DelimitedMapKeys, HvTaggedConstants.DelimitedNull, HvTaggedConstants.DelimitedOptionBody, HvTaggedConstants.Escaped, HvTaggedConstants.RowFormatDelimited, HvTaggedConstants.RowFormatSerde, HvTaggedConstants.AllocateCursorProcedure, HvTaggedConstants.AllocateCursorResult, HvTaggedConstants.Expression, HvTaggedConstants.Query, HvTaggedConstants.DescribeDatabase, HvTaggedConstants.DescribeTable, HvTaggedConstants.ComputeStats, HvTaggedConstants.InvalidateMetadata, HvTaggedConstants.LoadData, HvTaggedConstants.Refresh, HvTaggedConstants.Comment, HvTaggedConstants.LocalVariableSet, HvTaggedConstants.LocalVariableSetParen, HvTaggedConstants.PartitionClause, HvTaggedConstants.RecordReaderWriterClass, HvTaggedConstants.ShowPartitions, HvTaggedConstants.TableProperties, HvTaggedConstants.JvmBooleanFlag, HvTaggedConstants.JvmCustomFlag, HvTaggedConstants.DataTypeArray},
new[]{HvTaggedConstants.LocalVariableSet, HvTaggedConstants.LocalVariableSetParen},
            };

            // Read this flat array in groups: a key tag, a count n, then n Hv tags.
            // SqlTaggedConstants.AlterTableAction, 4 is followed by DropPartition,
            // SetTableProperties, SetUnsetSerdeProperties and SetUnsetLocation. Groups do not
            // follow source lines. Compound's count of 56 covers the 55 tags on its line plus the
            // HvTaggedConstants.Compound that opens the next line, and Atom's count of 5 likewise
            // ends with HvTaggedConstants.Atom. A count that disagrees with its list shifts every
            // later group, so recount after any edit.
            var descendantsInfo = new[]{
                SqlTaggedConstants.AlterTableAction, 4, HvTaggedConstants.DropPartition, HvTaggedConstants.SetTableProperties, HvTaggedConstants.SetUnsetSerdeProperties, HvTaggedConstants.SetUnsetLocation,
                SqlTaggedConstants.Compound,56, HvTaggedConstants.DropPartition, HvTaggedConstants.SetTableProperties, HvTaggedConstants.AsSelectTableContent, HvTaggedConstants.CheckConstraintDefinition, HvTaggedConstants.ReferentialConstraintDefinition, HvTaggedConstants.UniqueConstraintDefinition, HvTaggedConstants.Clustered, HvTaggedConstants.ClusteredBy, HvTaggedConstants.Location, HvTaggedConstants.PartitionedBy, HvTaggedConstants.SkewedBy, HvTaggedConstants.Stored, HvTaggedConstants.TableComment, HvTaggedConstants.RowFormat, HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement, HvTaggedConstants.CursorNameAttribute, HvTaggedConstants.TypeAttributeAccess, HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart, HvTaggedConstants.AssignmentStat, HvTaggedConstants.ColumnDefinition, HvTaggedConstants.DistributeBy, HvTaggedConstants.ExecuteBodyArgumentList, HvTaggedConstants.InAndOutParameterMode, HvTaggedConstants.LateralView, HvTaggedConstants.LeftSemiOrAntiJoin, HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine, HvTaggedConstants.RoutineBodyExpr, HvTaggedConstants.RoutineBodyStartIs, HvTaggedConstants.RoutineBodyStat, HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SetUnsetSerdeProperties, HvTaggedConstants.SetUnsetLocation, HvTaggedConstants.SetStatement, HvTaggedConstants.SortBy, HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase, HvTaggedConstants.InsertFromClause, HvTaggedConstants.InsertIntoBody, HvTaggedConstants.JvmFlagListExpr, HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart, HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.UniontypeType, HvTaggedConstants.ColumnName, HvTaggedConstants.GlobalStartOption, HvTaggedConstants.ViewComment, HvTaggedConstants.ViewTableProperties, HvTaggedConstants.UnaryExpr, HvTaggedConstants.BinaryOperation,
                HvTaggedConstants.Compound, SqlTaggedConstants.Atom,5, HvTaggedConstants.Keyword, HvTaggedConstants.Operator, HvTaggedConstants.Punctuator, HvTaggedConstants.TypeAliasKeyword,
                HvTaggedConstants.Atom, SqlTaggedConstants.TypeAliasKeywordBase,1, HvTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.Keyword,1, HvTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.AsSubqueryClause,1, HvTaggedConstants.AsSelectTableContent,
                SqlTaggedConstants.TableContentsSource,1, HvTaggedConstants.AsSelectTableContent,
                SqlTaggedConstants.CheckConstraintDefinition,1, HvTaggedConstants.CheckConstraintDefinition,
                SqlTaggedConstants.TableConstraint,3, HvTaggedConstants.CheckConstraintDefinition, HvTaggedConstants.ReferentialConstraintDefinition, HvTaggedConstants.UniqueConstraintDefinition,
                SqlTaggedConstants.ReferentialConstraintDefinition,1, HvTaggedConstants.ReferentialConstraintDefinition,
                SqlTaggedConstants.UniqueConstraintDefinition,1, HvTaggedConstants.UniqueConstraintDefinition,
                SqlTaggedConstants.ClusterStart,1, HvTaggedConstants.Clustered,
                SqlTaggedConstants.ClusterBy,1, HvTaggedConstants.ClusteredBy,
                SqlTaggedConstants.Stat,8, HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement, HvTaggedConstants.AssignmentStat, HvTaggedConstants.SetStatement,  HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase, HvTaggedConstants.InsertFromClause,
                SqlTaggedConstants.CursorDeclare,1, HvTaggedConstants.CursorDeclare,
                SqlTaggedConstants.OpenStatement,1, HvTaggedConstants.OpenStatement,
                SqlTaggedConstants.Expr,4, HvTaggedConstants.CursorNameAttribute, HvTaggedConstants.JvmFlagListExpr, HvTaggedConstants.UnaryExpr, HvTaggedConstants.BinaryOperation,
                SqlTaggedConstants.TypeAttribute,1, HvTaggedConstants.TypeAttributeAccess,
                SqlTaggedConstants.FunctionDefinitionStart,2, HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart,
                SqlTaggedConstants.ColumnDefinition,1, HvTaggedConstants.ColumnDefinition,
                SqlTaggedConstants.TableElement,1, HvTaggedConstants.ColumnDefinition,
                SqlTaggedConstants.SelectBodyClause,4, HvTaggedConstants.DistributeBy, HvTaggedConstants.LateralView, HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SortBy,
                SqlTaggedConstants.ExecuteBodyOption,1, HvTaggedConstants.ExecuteBodyArgumentList,
                SqlTaggedConstants.BaseParameterMode,1, HvTaggedConstants.InAndOutParameterMode,
                SqlTaggedConstants.JoinType,1, HvTaggedConstants.LeftSemiOrAntiJoin,
                SqlTaggedConstants.LocalVariableDeclare,2, HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine,
                SqlTaggedConstants.RoutineBodyOptions,2, HvTaggedConstants.RoutineBodyExpr,  HvTaggedConstants.RoutineBodyStat,
                SqlTaggedConstants.RoutineBodyStart,1, HvTaggedConstants.RoutineBodyStartIs,
                SqlTaggedConstants.DataManipulationLanguage,1, HvTaggedConstants.InsertFromClause,
                SqlTaggedConstants.InsertIntoBody,1, HvTaggedConstants.InsertIntoBody,
                SqlTaggedConstants.InsertStatementBody,1, HvTaggedConstants.InsertIntoBody,
                SqlTaggedConstants.ProcedureStart,3, HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart,
                SqlTaggedConstants.DataType,3, HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.UniontypeType,
                SqlTaggedConstants.Name,1, HvTaggedConstants.ColumnName,
                SqlTaggedConstants.StartOption,1, HvTaggedConstants.GlobalStartOption,
                SqlTaggedConstants.ViewSpecification,2, HvTaggedConstants.ViewComment, HvTaggedConstants.ViewTableProperties,
            };

            // Names indexed like ownSets: ownNames[i] names the single tag in ownSets[i] for i
            // from 0 to 99. The 17 keyword entries, the empty set and the grouped sets have no
            // name here.
            var ownNames = new[] {
                "DropPartition", "IgnoreProtection", "SetTableProperties", "AnalyzeTable", "ComputeStatistics", "ForClause",
                "AsSelectTableContent", "DisableOption", "EnableOption", "WithSerdeProperties", "CheckConstraintDefinition",
                "ReferentialConstraintDefinition", "UniqueConstraintDefinition", "Clustered", "ClusteredBy", "InputFormat", "Location",
                "PartitionedBy", "SkewedBy", "SortedBy", "Stored", "StoredAsFileType", "StoredByBody", "TableComment", "DelimitedCollection",
                "DelimitedFields", "DelimitedLines", "DelimitedMapKeys", "DelimitedNull", "DelimitedOptionBody", "Escaped", "RowFormat",
                "RowFormatDelimited", "RowFormatSerde", "AllocateCursor", "AllocateCursorProcedure", "AllocateCursorResult", "CursorDeclare",
                "Expression", "OpenStatement", "Query", "DescribeDatabase", "DescribeTable", "BitwiseExpr", "CursorNameAttribute",
                "DivExpr", "DoubleEqlExpr", "EqualExpr", "Regexp", "RemainderExpr", "TypeAttributeAccess", "NotSymbolOperator",
                "AlterFunctionStart", "ReplaceFunctionStart", "ComputeStats", "InvalidateMetadata", "LoadData", "Refresh", "AssignmentStat",
                "ColumnDefinition", "Comment", "DistributeBy", "ExecuteBodyArgumentList", "InAndOutParameterMode", "LateralView", "LeftSemiOrAntiJoin",
                "LocalVariableDeclare", "LocalVariableDeclareSingleLine", "LocalVariableSet", "LocalVariableSetParen", "PartitionClause", "RecordReaderWriterClass",
                "RoutineBodyExpr", "RoutineBodyStartIs", "RoutineBodyStat", "SelectClusterBy", "SetUnsetSerdeProperties", "SetUnsetLocation", "SetStatement",
                "ShowPartitions", "SortBy", "Stat", "TableProperties", "UseDatabase", "InsertFromClause", "InsertIntoBody", "JvmBooleanFlag", "JvmCustomFlag",
                "JvmFlagListExpr", "AlterProcedureStart", "CreateProcedureStart", "ReplaceProcedureStart", "ArrayType", "DataTypeArray", "MapType", "UniontypeType",
                "ColumnName", "GlobalStartOption", "ViewComment", "ViewTableProperties",
            };           

            // Inverse of ownNames, written out by hand: each name maps to its position, from 0 for
            // DropPartition to 99 for ViewTableProperties. An index that drifts from ownNames
            // would send a name lookup to a different tag's set.
            var map = new Dictionary<string, int>
            {
                {"DropPartition", 0 }, {"IgnoreProtection", 1 }, { "SetTableProperties", 2 }, { "AnalyzeTable", 3 }, { "ComputeStatistics", 4 }, { "ForClause", 5 },
                { "AsSelectTableContent", 6 }, { "DisableOption", 7 }, { "EnableOption", 8 }, { "WithSerdeProperties", 9 }, { "CheckConstraintDefinition", 10 },  { "ReferentialConstraintDefinition", 11 },
                { "UniqueConstraintDefinition", 12 }, { "Clustered", 13 }, { "ClusteredBy", 14 }, { "InputFormat", 15 }, { "Location", 16 }, { "PartitionedBy", 17 }, { "SkewedBy", 18 }, { "SortedBy", 19 },
                { "Stored", 20 }, { "StoredAsFileType", 21 }, { "StoredByBody", 22 }, { "TableComment", 23 }, { "DelimitedCollection", 24 }, { "DelimitedFields", 25 }, { "DelimitedLines", 26 }, { "DelimitedMapKeys", 27 },
                { "DelimitedNull", 28 }, { "DelimitedOptionBody", 29 }, { "Escaped", 30 }, { "RowFormat", 31 }, { "RowFormatDelimited", 32 }, { "RowFormatSerde", 33 }, { "AllocateCursor", 34 }, { "AllocateCursorProcedure", 35 },
                { "AllocateCursorResult", 36 }, { "CursorDeclare", 37 }, { "Expression", 38 }, { "OpenStatement", 39 }, { "Query", 40 }, { "DescribeDatabase", 41 }, { "DescribeTable", 42 }, { "BitwiseExpr", 43 },
                { "CursorNameAttribute", 44 }, { "DivExpr", 45 }, { "DoubleEqlExpr", 46 }, { "EqualExpr", 47 }, { "Regexp", 48 }, { "RemainderExpr", 49 }, { "TypeAttributeAccess", 50 }, { "NotSymbolOperator", 51 },
                { "AlterFunctionStart", 52 }, { "ReplaceFunctionStart", 53 }, { "ComputeStats", 54 }, { "InvalidateMetadata", 55 }, { "LoadData", 56 }, { "Refresh", 57 }, { "AssignmentStat", 58 }, { "ColumnDefinition", 59 },
                { "Comment", 60 }, { "DistributeBy", 61 }, { "ExecuteBodyArgumentList", 62 }, { "InAndOutParameterMode", 63 }, { "LateralView", 64 }, { "LeftSemiOrAntiJoin", 65 }, { "LocalVariableDeclare", 66 }, { "LocalVariableDeclareSingleLine", 67 },
                { "LocalVariableSet", 68 }, { "LocalVariableSetParen", 69 }, { "PartitionClause", 70 }, { "RecordReaderWriterClass", 71 }, { "RoutineBodyExpr", 72 }, { "RoutineBodyStartIs", 73 }, { "RoutineBodyStat", 74 }, { "SelectClusterBy", 75 },
                { "SetUnsetSerdeProperties", 76 }, { "SetUnsetLocation", 77 }, { "SetStatement", 78 }, { "ShowPartitions", 79 }, { "SortBy", 80 }, { "Stat", 81 }, { "TableProperties", 82 },  { "UseDatabase", 83 },
                { "InsertFromClause", 84 }, { "InsertIntoBody", 85 }, { "JvmBooleanFlag", 86 }, { "JvmCustomFlag", 87 }, { "JvmFlagListExpr", 88 }, { "AlterProcedureStart", 89 }, { "CreateProcedureStart", 90 }, { "ReplaceProcedureStart", 91 },
                { "ArrayType", 92 }, { "DataTypeArray", 93 }, { "MapType", 94 }, { "UniontypeType", 95 }, { "ColumnName", 96 }, { "GlobalStartOption", 97 }, { "ViewComment", 98 }, { "ViewTableProperties", 99 }
            };

            // LastNodeType 116 is the index of the last one-tag entry in ownSets,
            // TypeAliasKeyword, after 100 named tags and 17 keyword tags. Parent ties this setup
            // to the base SQL language services, and Prefix is the fixed string "Hv".
            setup = new()
            {
                Parent = SqlLanguageServices.Instance,
                Extent = 1,
                LastNodeType = 116,
                CompoundSets = ownSets,
                DescendantsInfo = descendantsInfo,
                CompoundNames = ownNames,
                CompoundMap = map,
                Prefix = "Hv"
            };
            // The returned reference aliases the caller's out variable, so the caller and this
            // return value see one LanguageSetup, not two copies.
            return ref setup;
        }

        /// <summary>
        /// Registers 17 non-compound tags, the same number as the keyword, operator and punctuator
        /// entries at indices 100 to 116 of ownSets. Its Nil result carries no data; the static
        /// constructor stores it in InitToken, and that assignment is what makes the registration
        /// run during type initialisation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            RegisterNonCompoundCount(17);
            return default;
        }

        /// <summary>
        /// Creates a new HvTemplateReader on every call; no reader is cached here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new HvTemplateReader();

        /// <summary>
        /// On the first call, reads HvTemplate.pp through ReadTemplate&lt;HvPrettyPrinter&gt; and
        /// stores the result in template. Later calls return the stored template, because ??=
        /// assigns only while template is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
            (template ??= ReadTemplate<HvPrettyPrinter>("HvTemplate.pp"));

        /// <summary>
        /// Runs when the language set is reported as updated and forwards to HvPrettyPrinter.Reset,
        /// the same printer type that PrettyPrinter exposes and whose template
        /// GetPrettyPrinterTemplate reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() =>
            HvPrettyPrinter.Reset();

        /// <summary>
        /// Returns HvPrettyPrinter.Instance instead of constructing a printer, so every read of
        /// this property reaches the printer object that Instance holds at that moment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => HvPrettyPrinter.Instance;

        /// <summary>
        /// Runs once per type initialisation. Instance is assigned before Init is called, so code
        /// reached from RegisterNonCompoundCount can already read this dialect's Instance.
        /// </summary>
        static HvLanguageServices()
        {
            Instance = new HvLanguageServices();
            // The Nil value kept in InitToken holds nothing; the effect of this line is the
            // registration that happens inside Init.
            InitToken = Init();
        }
    }
}
