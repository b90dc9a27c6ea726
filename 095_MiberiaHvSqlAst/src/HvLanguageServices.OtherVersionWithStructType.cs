/*
 * Configures the Hive SQL dialect on top of the generic SQL language services: its name, comment
 * markers, end-of-line characters and pretty-printer hookup. CreateLanguageSetup fills a
 * LanguageSetup value whose parent is the SQL services instance. It brings together three tables:
 * tag sets indexed by position, a count-prefixed list placing Hive tags under SQL base tags, and a
 * name-to-index dictionary. The static constructor creates the singleton Instance and then runs
 * Init, which registers the fifteen non-compound node types. Pretty printing goes through the
 * shared HvPrettyPrinter, whose template is read from HvTemplate.pp on first request and cached,
 * and whose state is reset when the language set changes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Text;
using Miberia.Hv.Sql.Tools.PrettyPrinter;
using static Zenletia.Common.AST.LanguageServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvLanguageServices : LanguageServices
    {
        /// <summary>
        /// Dialect name given to the base class's name hook; it is a constant getter, so it needs
        /// no other state to be set first.
        /// </summary>
        protected override string InitName { get => "HiveSql"; }

        /// <summary>
        /// Two line-comment openers, the double dash and the hash sign, returned as a fresh
        /// immutable array in that order; either one starts a comment that runs to the end of the
        /// line.
        /// </summary>
        protected override System.Collections.Immutable.ImmutableArray<string> InitLineCommentMarks()
            => System.Collections.Immutable.ImmutableArray.Create(
                "--", "#");

        /// <summary>
        /// Exactly one block-comment pair, given as (opening mark, closing mark).
        /// </summary>
        protected override System.Collections.Immutable.ImmutableArray<(string, string)> InitBlockCommentMarks()
            => System.Collections.Immutable.ImmutableArray.Create(
                ("/*", "*/"));

        /// <summary>
        /// Three-part tuple of an opening mark, a closing mark and an optional third mark left
        /// null; both given marks are the same '--' used for line comments.
        /// </summary>
        protected override (string, string, string?) InitCommentedAstMarks() => ("--", "--", null);

        /// <summary>
        /// End-of-line characters: carriage return, line feed, next line (U+0085), line separator
        /// (U+2028) and paragraph separator (U+2029), so the Unicode line breaks beyond plain CR
        /// and LF also end a line.
        /// </summary>
        protected override EolFinder CreateEolFinder() => new EolFinder(
            true,
            true,
            new[] { '\r', '\n', '\u0085', '\u2028', '\u2029' });

        /// <summary>
        /// Builds the Hive language description directly in the caller's variable and returns a
        /// reference to it. UnscopedRef is needed because C# treats out parameters as scoped and
        /// would otherwise refuse to return a ref to one; with the ref return the finished value
        /// reaches the caller without a copy. Fields are assigned straight onto setup after it is
        /// set to default, so LanguageSetup has to be a value type, since a class default would be
        /// null and the first assignment would fail. The three local tables must stay aligned by
        /// index, as described on each.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static ref LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRefAttribute] out LanguageSetup setup)
        {
            // Tag sets indexed by position. Entries 0 to 87 are single-tag sets in exactly the
            // order of map and CompoundNames, so one index names the same compound in all three:
            // map["StructType"] is 83, CompoundNames[83] is "StructType" and compoundSets[83]
            // holds only HvTaggedConstants.StructType. Entries 88 to 102 are the fifteen keyword,
            // operator and punctuator singletons that Init counts. Entries 103 to 112 are ten
            // labelled groupings, such as Disable and Enable together, the five Delimited
            // variants, and toStringMethod with 38 tags. Inserting a singleton earlier shifts
            // every later index.
            var compoundSets = new[]
            {
                /* DropPartition */
                new[]{HvTaggedConstants.DropPartition},
                /* IgnoreProtection */
                new[]{HvTaggedConstants.IgnoreProtection},
                /* AnalyzeTable */
                new[]{HvTaggedConstants.AnalyzeTable},
                /* ComputeStatistics */
                new[]{HvTaggedConstants.ComputeStatistics},
                /* ForClause */
                new[]{HvTaggedConstants.ForClause},
                /* AsSelectTableContent */
                new[]{HvTaggedConstants.AsSelectTableContent},
                /* DisableOption */
                new[]{HvTaggedConstants.DisableOption},
                /* EnableOption */
                new[]{HvTaggedConstants.EnableOption},
                /* WithSerdeProperties */
                new[]{HvTaggedConstants.WithSerdeProperties},
                /* CheckConstraintDefinition */
                new[]{HvTaggedConstants.CheckConstraintDefinition},
                /* ReferentialConstraintDefinition */
                new[]{HvTaggedConstants.ReferentialConstraintDefinition},
                /* UniqueConstraintDefinition */
                new[]{HvTaggedConstants.UniqueConstraintDefinition},
                /* Clustered */
                new[]{HvTaggedConstants.Clustered},
                /* ClusteredBy */
                new[]{HvTaggedConstants.ClusteredBy},
                /* InputFormat */
                new[]{HvTaggedConstants.InputFormat},
                /* LocationTableOption */
                new[]{HvTaggedConstants.LocationTableOption},
                /* PartitionedBy */
                new[]{HvTaggedConstants.PartitionedBy},
                /* SkewedBy */
                new[]{HvTaggedConstants.SkewedBy},
                /* SortedBy */
                new[]{HvTaggedConstants.SortedBy},
                /* Stored */
                new[]{HvTaggedConstants.Stored},
                /* StoredAsOption */
                new[]{HvTaggedConstants.StoredAsOption},
                /* StoredByBody */
                new[]{HvTaggedConstants.StoredByBody},
                /* DelimitedCollection */
                new[]{HvTaggedConstants.DelimitedCollection},
                /* DelimitedFields */
                new[]{HvTaggedConstants.DelimitedFields},
                /* DelimitedLines */
                new[]{HvTaggedConstants.DelimitedLines},
                /* DelimitedMapKeys */
                new[]{HvTaggedConstants.DelimitedMapKeys},
                /* DelimitedNull */
                new[]{HvTaggedConstants.DelimitedNull},
                /* DelimitedOptionBody */
                new[]{HvTaggedConstants.DelimitedOptionBody},
                /* Escaped */
                new[]{HvTaggedConstants.Escaped},
                /* RowFormat */
                new[]{HvTaggedConstants.RowFormat},
                /* RowFormatDelimited */
                new[]{HvTaggedConstants.RowFormatDelimited},
                /* RowFormatSerde */
                new[]{HvTaggedConstants.RowFormatSerde},
                /* AllocateCursor */
                new[]{HvTaggedConstants.AllocateCursor},
                /* AllocateCursorProcedure */
                new[]{HvTaggedConstants.AllocateCursorProcedure},
                /* AllocateCursorResult */
                new[]{HvTaggedConstants.AllocateCursorResult},
                /* CursorDeclare */
                new[]{HvTaggedConstants.CursorDeclare},
                /* Expression */
                new[]{HvTaggedConstants.Expression},
                /* OpenStatement */
                new[]{HvTaggedConstants.OpenStatement},
                /* Query */
                new[]{HvTaggedConstants.Query},
                /* DescribeDatabase */
                new[]{HvTaggedConstants.DescribeDatabase},
                /* DescribeTable */
                new[]{HvTaggedConstants.DescribeTable},
                /* DropTableStatement */
                new[]{HvTaggedConstants.DropTableStatement},
                /* CursorNameAttribute */
                new[]{HvTaggedConstants.CursorNameAttribute},
                /* SingleDateTimeField */
                new[]{HvTaggedConstants.SingleDateTimeField},
                /* TypeAttributeAccess */
                new[]{HvTaggedConstants.TypeAttributeAccess},
                /* NotSymbolOperator */
                new[]{HvTaggedConstants.NotSymbolOperator},
                /* AlterFunctionStart */
                new[]{HvTaggedConstants.AlterFunctionStart},
                /* ReplaceFunctionStart */
                new[]{HvTaggedConstants.ReplaceFunctionStart},
                /* ComputeStats */
                new[]{HvTaggedConstants.ComputeStats},
                /* InvalidateMetadata */
                new[]{HvTaggedConstants.InvalidateMetadata},
                /* Refresh */
                new[]{HvTaggedConstants.Refresh},
                /* AssignmentStat */
                new[]{HvTaggedConstants.AssignmentStat},
                /* DistributeBy */
                new[]{HvTaggedConstants.DistributeBy},
                /* ExecuteBodyArgumentList */
                new[]{HvTaggedConstants.ExecuteBodyArgumentList},
                /* InAndOutParameterMode */
                new[]{HvTaggedConstants.InAndOutParameterMode},
                /* LateralView */
                new[]{HvTaggedConstants.LateralView},
                /* LeftSemiJoin */
                new[]{HvTaggedConstants.LeftSemiJoin},
                /* LoadData */
                new[]{HvTaggedConstants.LoadData},
                /* LocalVariableDeclare */
                new[]{HvTaggedConstants.LocalVariableDeclare},
                /* LocalVariableDeclareSingleLine */
                new[]{HvTaggedConstants.LocalVariableDeclareSingleLine},
                /* LocalVariableSet */
                new[]{HvTaggedConstants.LocalVariableSet},
                /* LocalVariableSetParen */
                new[]{HvTaggedConstants.LocalVariableSetParen},
                /* PartitionClause */
                new[]{HvTaggedConstants.PartitionClause},
                /* RoutineBodyExpr */
                new[]{HvTaggedConstants.RoutineBodyExpr},
                /* RoutineBodyStartIs */
                new[]{HvTaggedConstants.RoutineBodyStartIs},
                /* RoutineBodyStat */
                new[]{HvTaggedConstants.RoutineBodyStat},
                /* SelectClusterBy */
                new[]{HvTaggedConstants.SelectClusterBy},
                /* SetStatement */
                new[]{HvTaggedConstants.SetStatement},
                /* ShowPartitions */
                new[]{HvTaggedConstants.ShowPartitions},
                /* SortBy */
                new[]{HvTaggedConstants.SortBy},
                /* Stat */
                new[]{HvTaggedConstants.Stat},
                /* UseDatabase */
                new[]{HvTaggedConstants.UseDatabase},
                /* InsertFromClause */
                new[]{HvTaggedConstants.InsertFromClause},
                /* InsertIntoBody */
                new[]{HvTaggedConstants.InsertIntoBody},
                /* JvmBooleanFlag */
                new[]{HvTaggedConstants.JvmBooleanFlag},
                /* JvmCustomFlag */
                new[]{HvTaggedConstants.JvmCustomFlag},
                /* JvmFlagListExpr */
                new[]{HvTaggedConstants.JvmFlagListExpr},
                /* AlterProcedureStart */
                new[]{HvTaggedConstants.AlterProcedureStart},
                /* CreateProcedureStart */
                new[]{HvTaggedConstants.CreateProcedureStart},
                /* ReplaceProcedureStart */
                new[]{HvTaggedConstants.ReplaceProcedureStart},
                /* ArrayType */
                new[]{HvTaggedConstants.ArrayType},
                /* DataTypeArray */
                new[]{HvTaggedConstants.DataTypeArray},
                /* MapType */
                new[]{HvTaggedConstants.MapType},
                /* StructType */
                new[]{HvTaggedConstants.StructType},
                /* StructTypeBody */
                new[]{HvTaggedConstants.StructTypeBody},
                /* UniontypeType */
                new[]{HvTaggedConstants.UniontypeType},
                /* ColumnName */
                new[]{HvTaggedConstants.ColumnName},
                /* ViewTableProperties */
                new[]{HvTaggedConstants.ViewTableProperties},
                /* AsByKeyword */
                new[]{HvTaggedConstants.AsByKeyword},
                /* AsIsKeyword */
                new[]{HvTaggedConstants.AsIsKeyword},
                /* CursorAttributeKeyword */
                new[]{HvTaggedConstants.CursorAttributeKeyword},
                /* DbSchemaConnectorKeyword */
                new[]{HvTaggedConstants.DbSchemaConnectorKeyword},
                /* DefinedTerminatedKeyword */
                new[]{HvTaggedConstants.DefinedTerminatedKeyword},
                /* ExtendedFormattedKeyword */
                new[]{HvTaggedConstants.ExtendedFormattedKeyword},
                /* Keyword */
                new[]{HvTaggedConstants.Keyword},
                /* Operator */
                new[]{HvTaggedConstants.Operator},
                /* OverwriteIntoKeyword */
                new[]{HvTaggedConstants.OverwriteIntoKeyword},
                /* ProcedureProcKeyword */
                new[]{HvTaggedConstants.ProcedureProcKeyword},
                /* Punctuator */
                new[]{HvTaggedConstants.Punctuator},
                /* RowTypeTypeKeyword */
                new[]{HvTaggedConstants.RowTypeTypeKeyword},
                /* SingleDateTimeFieldKeyword */
                new[]{HvTaggedConstants.SingleDateTimeFieldKeyword},
                /* StoredAsKeyword */
                new[]{HvTaggedConstants.StoredAsKeyword},
                /* TypeAliasKeyword */
                new[]{HvTaggedConstants.TypeAliasKeyword},
                /* DisableEnable */
                new[]{HvTaggedConstants.DisableOption, HvTaggedConstants.EnableOption},
                /* TableContentsSource2Part */
                new[]{HvTaggedConstants.InputFormat, HvTaggedConstants.StoredAsOption, HvTaggedConstants.StoredByBody},
                /* DelimitedAll */
                new[]{HvTaggedConstants.DelimitedCollection, HvTaggedConstants.DelimitedFields, HvTaggedConstants.DelimitedLines, HvTaggedConstants.DelimitedMapKeys, HvTaggedConstants.DelimitedNull},
                /* RowFormat2Part */
                new[]{HvTaggedConstants.RowFormatDelimited, HvTaggedConstants.RowFormatSerde},
                /* AllocateCursor2Part */
                new[]{HvTaggedConstants.AllocateCursorProcedure, HvTaggedConstants.AllocateCursorResult},
                /* Expression2Part */
                new[]{HvTaggedConstants.Expression, HvTaggedConstants.Query},
                /* DescribeBasic */
                new[]{HvTaggedConstants.DescribeDatabase, HvTaggedConstants.DescribeTable},
                /* NotSymbol */
                new[]{HvTaggedConstants.NotSymbolOperator},
                /* toStringMethod */
                new[]{HvTaggedConstants.IgnoreProtection, HvTaggedConstants.AnalyzeTable, HvTaggedConstants.ComputeStatistics, HvTaggedConstants.ForClause, HvTaggedConstants.DisableOption, HvTaggedConstants.EnableOption, HvTaggedConstants.WithSerdeProperties, HvTaggedConstants.InputFormat, HvTaggedConstants.SortedBy, HvTaggedConstants.StoredAsOption, HvTaggedConstants.StoredByBody, HvTaggedConstants.DelimitedCollection, HvTaggedConstants.DelimitedFields, HvTaggedConstants.DelimitedLines, HvTaggedConstants.DelimitedMapKeys, HvTaggedConstants.DelimitedNull, HvTaggedConstants.DelimitedOptionBody, HvTaggedConstants.Escaped, HvTaggedConstants.RowFormatDelimited, HvTaggedConstants.RowFormatSerde, HvTaggedConstants.AllocateCursorProcedure, HvTaggedConstants.AllocateCursorResult, HvTaggedConstants.Expression, HvTaggedConstants.Query, HvTaggedConstants.DescribeDatabase, HvTaggedConstants.DescribeTable, HvTaggedConstants.ComputeStats, HvTaggedConstants.InvalidateMetadata, HvTaggedConstants.Refresh, HvTaggedConstants.LoadData, HvTaggedConstants.LocalVariableSet, HvTaggedConstants.LocalVariableSetParen, HvTaggedConstants.PartitionClause, HvTaggedConstants.ShowPartitions, HvTaggedConstants.JvmBooleanFlag, HvTaggedConstants.JvmCustomFlag, HvTaggedConstants.DataTypeArray, HvTaggedConstants.StructTypeBody},
                /* VarStat */
                new[]{HvTaggedConstants.LocalVariableSet, HvTaggedConstants.LocalVariableSetParen}
            };
            // Flat, count-prefixed table: each group is a SQL base tag, the number of Hive tags
            // that follow, then those tags, and the next group starts right after the last one.
            // For example, SqlTaggedConstants.Stat, 9 is followed by nine statement tags from
            // AllocateCursor to InsertFromClause, and Compound, 51 by fifty-one tags. In every
            // group here the count equals its list length, so adding or removing a tag means
            // changing that count too. One Hive tag may sit under several bases;
            // DropTableStatement appears under Compound, Stat, DropTableStatement, DropStatement
            // and DataDefinitionLanguage.
            var descendantsInfo = new[]
            {
                SqlTaggedConstants.AlterTableAction, 1, HvTaggedConstants.DropPartition,
                SqlTaggedConstants.Compound, 51, HvTaggedConstants.DropPartition, HvTaggedConstants.AsSelectTableContent, HvTaggedConstants.CheckConstraintDefinition, HvTaggedConstants.ReferentialConstraintDefinition, HvTaggedConstants.UniqueConstraintDefinition, HvTaggedConstants.Clustered, HvTaggedConstants.ClusteredBy, HvTaggedConstants.LocationTableOption, HvTaggedConstants.PartitionedBy, HvTaggedConstants.SkewedBy, HvTaggedConstants.Stored, HvTaggedConstants.RowFormat, HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement, HvTaggedConstants.DropTableStatement, HvTaggedConstants.CursorNameAttribute, HvTaggedConstants.SingleDateTimeField, HvTaggedConstants.TypeAttributeAccess, HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart, HvTaggedConstants.AssignmentStat, HvTaggedConstants.DistributeBy, HvTaggedConstants.ExecuteBodyArgumentList, HvTaggedConstants.InAndOutParameterMode, HvTaggedConstants.LateralView, HvTaggedConstants.LeftSemiJoin, HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine, HvTaggedConstants.RoutineBodyExpr, HvTaggedConstants.RoutineBodyStartIs, HvTaggedConstants.RoutineBodyStat, HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SetStatement, HvTaggedConstants.SortBy, HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase, HvTaggedConstants.InsertFromClause, HvTaggedConstants.InsertIntoBody, HvTaggedConstants.JvmFlagListExpr, HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart, HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.StructType, HvTaggedConstants.UniontypeType, HvTaggedConstants.ColumnName, HvTaggedConstants.ViewTableProperties, HvTaggedConstants.UnaryExpr, HvTaggedConstants.Compound,
                SqlTaggedConstants.Atom, 4, HvTaggedConstants.Keyword, HvTaggedConstants.Operator, HvTaggedConstants.Punctuator, HvTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.TypeAliasKeywordBase, 1, HvTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.Keyword, 1, HvTaggedConstants.TypeAliasKeyword,
                SqlTaggedConstants.AsSubqueryClause, 1, HvTaggedConstants.AsSelectTableContent,
                SqlTaggedConstants.TableContentsSource, 1, HvTaggedConstants.AsSelectTableContent,
                SqlTaggedConstants.CheckConstraintDefinition, 1, HvTaggedConstants.CheckConstraintDefinition,
                SqlTaggedConstants.TableConstraint, 3, HvTaggedConstants.CheckConstraintDefinition, HvTaggedConstants.ReferentialConstraintDefinition, HvTaggedConstants.UniqueConstraintDefinition,
                SqlTaggedConstants.ReferentialConstraintDefinition, 1, HvTaggedConstants.ReferentialConstraintDefinition,
                SqlTaggedConstants.UniqueConstraintDefinition, 1, HvTaggedConstants.UniqueConstraintDefinition,
                SqlTaggedConstants.ClusterStart, 1, HvTaggedConstants.Clustered,
                SqlTaggedConstants.ClusterBy, 1, HvTaggedConstants.ClusteredBy,
                SqlTaggedConstants.Stat, 9, HvTaggedConstants.AllocateCursor, HvTaggedConstants.CursorDeclare, HvTaggedConstants.OpenStatement, HvTaggedConstants.DropTableStatement, HvTaggedConstants.AssignmentStat, HvTaggedConstants.SetStatement, HvTaggedConstants.Stat, HvTaggedConstants.UseDatabase, HvTaggedConstants.InsertFromClause,
                SqlTaggedConstants.CursorDeclare, 1, HvTaggedConstants.CursorDeclare,
                SqlTaggedConstants.OpenStatement, 1, HvTaggedConstants.OpenStatement,
                SqlTaggedConstants.DropTableStatement, 1, HvTaggedConstants.DropTableStatement,
                SqlTaggedConstants.DropStatement, 1, HvTaggedConstants.DropTableStatement,
                SqlTaggedConstants.DataDefinitionLanguage, 1, HvTaggedConstants.DropTableStatement,
                SqlTaggedConstants.Expr, 3, HvTaggedConstants.CursorNameAttribute, HvTaggedConstants.JvmFlagListExpr, HvTaggedConstants.UnaryExpr,
                SqlTaggedConstants.SingleDateTimeField, 1, HvTaggedConstants.SingleDateTimeField,
                SqlTaggedConstants.IntervalQualifier, 1, HvTaggedConstants.SingleDateTimeField,
                SqlTaggedConstants.TypeAttribute, 1, HvTaggedConstants.TypeAttributeAccess,
                SqlTaggedConstants.FunctionDefinitionStart, 2, HvTaggedConstants.AlterFunctionStart, HvTaggedConstants.ReplaceFunctionStart,
                SqlTaggedConstants.SelectBodyClause, 4, HvTaggedConstants.DistributeBy, HvTaggedConstants.LateralView, HvTaggedConstants.SelectClusterBy, HvTaggedConstants.SortBy,
                SqlTaggedConstants.ExecuteBodyOption, 1, HvTaggedConstants.ExecuteBodyArgumentList,
                SqlTaggedConstants.BaseParameterMode, 1, HvTaggedConstants.InAndOutParameterMode,
                SqlTaggedConstants.JoinType, 1, HvTaggedConstants.LeftSemiJoin,
                SqlTaggedConstants.LocalVariableDeclare, 2, HvTaggedConstants.LocalVariableDeclare, HvTaggedConstants.LocalVariableDeclareSingleLine,
                SqlTaggedConstants.RoutineBodyOptions, 2, HvTaggedConstants.RoutineBodyExpr, HvTaggedConstants.RoutineBodyStat,
                SqlTaggedConstants.RoutineBodyStart, 1, HvTaggedConstants.RoutineBodyStartIs,
                SqlTaggedConstants.DataManipulationLanguage, 1, HvTaggedConstants.InsertFromClause,
                SqlTaggedConstants.InsertIntoBody, 1, HvTaggedConstants.InsertIntoBody,
                SqlTaggedConstants.InsertStatementBody, 1, HvTaggedConstants.InsertIntoBody,
                SqlTaggedConstants.ProcedureStart, 3, HvTaggedConstants.AlterProcedureStart, HvTaggedConstants.CreateProcedureStart, HvTaggedConstants.ReplaceProcedureStart,
                SqlTaggedConstants.DataType, 4, HvTaggedConstants.ArrayType, HvTaggedConstants.MapType, HvTaggedConstants.StructType, HvTaggedConstants.UniontypeType,
                SqlTaggedConstants.Name, 1, HvTaggedConstants.ColumnName,
                SqlTaggedConstants.ViewSpecification, 1, HvTaggedConstants.ViewTableProperties,
            };
            // Maps each of the 88 named compounds to an index from 0 to 87, in the same order as
            // CompoundNames and the first 88 compoundSets entries. The fifteen non-compound
            // singletons and the ten groupings have no key, so "Keyword" or "DisableEnable" is not
            // found. The dictionary uses the default ordinal, case-sensitive string comparison, so
            // "structtype" does not match "StructType".
            var map = new System.Collections.Generic.Dictionary<string, int>{
                    {"DropPartition",0},
                    {"IgnoreProtection",1},
                    {"AnalyzeTable",2},
                    {"ComputeStatistics",3},
                    {"ForClause",4},
                    {"AsSelectTableContent",5},
                    {"DisableOption",6},
                    {"EnableOption",7},
                    {"WithSerdeProperties",8},
                    {"CheckConstraintDefinition",9},
                    {"ReferentialConstraintDefinition",10},
                    {"UniqueConstraintDefinition",11},
                    {"Clustered",12},
                    {"ClusteredBy",13},
                    {"InputFormat",14},
                    {"LocationTableOption",15},
                    {"PartitionedBy",16},
                    {"SkewedBy",17},
                    {"SortedBy",18},
                    {"Stored",19},
                    {"StoredAsOption",20},
                    {"StoredByBody",21},
                    {"DelimitedCollection",22},
                    {"DelimitedFields",23},
                    {"DelimitedLines",24},
                    {"DelimitedMapKeys",25},
                    {"DelimitedNull",26},
                    {"DelimitedOptionBody",27},
                    {"Escaped",28},
                    {"RowFormat",29},
                    {"RowFormatDelimited",30},
                    {"RowFormatSerde",31},
                    {"AllocateCursor",32},
                    {"AllocateCursorProcedure",33},
                    {"AllocateCursorResult",34},
                    {"CursorDeclare",35},
                    {"Expression",36},
                    {"OpenStatement",37},
                    {"Query",38},
                    {"DescribeDatabase",39},
                    {"DescribeTable",40},
                    {"DropTableStatement",41},
                    {"CursorNameAttribute",42},
                    {"SingleDateTimeField",43},
                    {"TypeAttributeAccess",44},
                    {"NotSymbolOperator",45},
                    {"AlterFunctionStart",46},
                    {"ReplaceFunctionStart",47},
                    {"ComputeStats",48},
                    {"InvalidateMetadata",49},
                    {"Refresh",50},
                    {"AssignmentStat",51},
                    {"DistributeBy",52},
                    {"ExecuteBodyArgumentList",53},
                    {"InAndOutParameterMode",54},
                    {"LateralView",55},
                    {"LeftSemiJoin",56},
                    {"LoadData",57},
                    {"LocalVariableDeclare",58},
                    {"LocalVariableDeclareSingleLine",59},
                    {"LocalVariableSet",60},
                    {"LocalVariableSetParen",61},
                    {"PartitionClause",62},
                    {"RoutineBodyExpr",63},
                    {"RoutineBodyStartIs",64},
                    {"RoutineBodyStat",65},
                    {"SelectClusterBy",66},
                    {"SetStatement",67},
                    {"ShowPartitions",68},
                    {"SortBy",69},
                    {"Stat",70},
                    {"UseDatabase",71},
                    {"InsertFromClause",72},
                    {"InsertIntoBody",73},
                    {"JvmBooleanFlag",74},
                    {"JvmCustomFlag",75},
                    {"JvmFlagListExpr",76},
                    {"AlterProcedureStart",77},
                    {"CreateProcedureStart",78},
                    {"ReplaceProcedureStart",79},
                    {"ArrayType",80},
                    {"DataTypeArray",81},
                    {"MapType",82},
                    {"StructType",83},
                    {"StructTypeBody",84},
                    {"UniontypeType",85},
                    {"ColumnName",86},
                    {"ViewTableProperties",87},
                };

            // Starting from default means any field not assigned below keeps its zero or null
            // value instead of whatever the caller's variable held before.
            setup = default;
            // Hive builds on the generic SQL services; the base tags in descendantsInfo are the
            // SqlTaggedConstants under which the Hive tags are listed.
            setup.Parent = SqlLanguageServices.Instance;
            setup.Extent = 1;
            // 102 is the highest index among the 103 single-tag sets in compoundSets (88 named
            // compounds plus 15 non-compound ones, counted from 0).
            setup.LastNodeType = 102;
            // The array holds 113 sets in all: 88 named compounds, 15 non-compound singletons and
            // 10 labelled groupings.
            setup.CompoundSets = compoundSets;
            setup.DescendantsInfo = descendantsInfo;
            // Same order as the map's values, so CompoundNames[map[name]] returns name for each of
            // the 88 keys; edit this list, map and the compoundSets singletons together.
            setup.CompoundNames = new[] { "DropPartition", "IgnoreProtection", "AnalyzeTable", "ComputeStatistics", "ForClause", "AsSelectTableContent", "DisableOption", "EnableOption", "WithSerdeProperties", "CheckConstraintDefinition", "ReferentialConstraintDefinition", "UniqueConstraintDefinition", "Clustered", "ClusteredBy", "InputFormat", "LocationTableOption", "PartitionedBy", "SkewedBy", "SortedBy", "Stored", "StoredAsOption", "StoredByBody", "DelimitedCollection", "DelimitedFields", "DelimitedLines", "DelimitedMapKeys", "DelimitedNull", "DelimitedOptionBody", "Escaped", "RowFormat", "RowFormatDelimited", "RowFormatSerde", "AllocateCursor", "AllocateCursorProcedure", "AllocateCursorResult", "CursorDeclare", "Expression", "OpenStatement", "Query", "DescribeDatabase", "DescribeTable", "DropTableStatement", "CursorNameAttribute", "SingleDateTimeField", "TypeAttributeAccess", "NotSymbolOperator", "AlterFunctionStart", "ReplaceFunctionStart", "ComputeStats", "InvalidateMetadata", "Refresh", "AssignmentStat", "DistributeBy", "ExecuteBodyArgumentList", "InAndOutParameterMode", "LateralView", "LeftSemiJoin", "LoadData", "LocalVariableDeclare", "LocalVariableDeclareSingleLine", "LocalVariableSet", "LocalVariableSetParen", "PartitionClause", "RoutineBodyExpr", "RoutineBodyStartIs", "RoutineBodyStat", "SelectClusterBy", "SetStatement", "ShowPartitions", "SortBy", "Stat", "UseDatabase", "InsertFromClause", "InsertIntoBody", "JvmBooleanFlag", "JvmCustomFlag", "JvmFlagListExpr", "AlterProcedureStart", "CreateProcedureStart", "ReplaceProcedureStart", "ArrayType", "DataTypeArray", "MapType", "StructType", "StructTypeBody", "UniontypeType", "ColumnName", "ViewTableProperties", };
            // Only the 88 named compounds can be found by name through this map; the later
            // compoundSets entries are reachable by index alone.
            setup.CompoundMap = map;
            // Short prefix matching the Hv naming used by this dialect's types, such as
            // HvTaggedConstants and HvPrettyPrinter.
            setup.Prefix = "Hv";
            return ref setup;
        }
        /// <summary>
        /// Registers fifteen non-compound node types, the same count as the keyword, operator and
        /// punctuator singletons at compoundSets indices 88 to 102, and returns default(Nil).
        /// Returning a value lets the static constructor run it as a field initialization into
        /// InitToken. If those singletons are added or removed, this count no longer matches them
        /// unless it is changed too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            // Fifteen equals the singletons from AsByKeyword through TypeAliasKeyword in
            // compoundSets.
            RegisterNonCompoundCount(15);
            return default(Nil);
        }

        /// <summary>
        /// Each call creates a new HvTemplateReader; nothing is cached here, unlike the
        /// pretty-printer template below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader() => new HvTemplateReader();

        /// <summary>
        /// On the first call, reads HvTemplate.pp through ReadTemplate with HvPrettyPrinter as the
        /// type argument, stores the result in template and returns it; later calls return the
        /// stored value. While template is still null, each call reads the file again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ?? (template = ReadTemplate<HvPrettyPrinter>("HvTemplate.pp"));

        /// <summary>
        /// Hook for language-set updates that clears the shared printer's state through
        /// HvPrettyPrinter.Reset; the cached template field is not touched here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated() => HvPrettyPrinter.Reset();

        /// <summary>
        /// Hands out the shared HvPrettyPrinter.Instance rather than a new printer, so every caller
        /// gets the same object whose state OnLanguageSetUpdated resets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => HvPrettyPrinter.Instance;

        /// <summary>
        /// Runs once, before the type is first used: it creates the singleton Instance and only
        /// then calls Init, so the instance already exists by the time the registration in Init
        /// runs.
        /// </summary>
        static HvLanguageServices()
        {
            Instance = new HvLanguageServices();
            // Init is called only to run the registration; the value stored in InitToken is
            // default(Nil) and carries no data.
            InitToken = Init();
        }
    }
}
