using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Tools.PrettyPrinter;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.LanguageServices;

namespace Miberia.Spark.Sql.Ast;

/// <summary>
/// Implements a registrar of language services for the Spark SQL language.
/// </summary>
public partial class SparkLanguageServices : LanguageServices
{
    /// <summary>
    /// Initializes the language name.
    /// </summary>
    /// <returns>The language name as a string.</returns>
    protected override string InitName => "SparkSQL";

    /// <summary>
    /// Initializes line comment marks.
    /// </summary>
    /// <returns>An array consisting of a single comment mark: `--`.</returns>
    protected override ImmutableArray<string> InitLineCommentMarks() =>
        ["--"];

    /// <summary>
    /// Initializes block comment marks.
    /// </summary>
    /// <returns>
    /// An array consisting of `/&#8202;*` as the block comment start mark, and
    /// `*&#8202;/` as the block comment end mark.
    /// </returns>
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks() =>
        [("/*", "*/")];

    /// <summary>
    /// Initializes commented AST marks.
    /// </summary>
    /// <returns>A tuple of `--`, `--`, and null.</returns>
    protected override (string, string, string) InitCommentedAstMarks() =>
        new("--", "--", null);

    /// <summary>
    /// Instantiates a end of line finder.
    /// </summary>
    /// <returns>An EOL finder for CR, LF, NEL, line separator and paragraph separator.</returns>
    protected override EolFinder CreateEolFinder() =>
        new(true, true,
            [
                '\x0D',
                '\x0A',
                '\x0085',
                '\u2028',
                '\u2029',
            ]);

    /// <summary>
    /// Creates the language setup of the dialect, based on the Hive language services.
    /// </summary>
    /// <param name="setup">The language setup context object.</param>
    /// <returns>The reference to the context object.</returns>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup(
        [UnscopedRef] out LanguageSetup setup)
    {
        // Shared empty set used for positions 104 and 105 of compoundSets, the two grouped sets
        // that have no members. Both slots refer to the same array object. Because it has length
        // zero there is no element that could be changed through one slot and seen through the
        // other, so one instance serves both. A new member for either slot needs its own array
        // literal in place of this variable; writing into this one is impossible anyway.
        var noDescendantsCompoundSets = Array.Empty<int>();
        // Jagged table of 110 tag sets whose positions carry meaning. Positions 0 to 84 each hold
        // one compound tag, in the same order as compoundNames and the values in compoundMap:
        // position 49 is [SelectExceptClause] here, "SelectExceptClause" at compoundNames[49], and
        // 49 in compoundMap. Positions 85 to 100 hold one token-level tag each, AlterChangeKeyword
        // through FromOrInKeyword. Positions 101 to 109 are groups: the five DROP variants,
        // thirteen keyword, operator and punctuator tags, and so on. A tag can sit in its own
        // single set and in a group; DropPartition is at 12 and inside the group at 101.
        int[][] compoundSets =
            [
                [SparkTaggedConstants.InitiallyDeferrable],
                [SparkTaggedConstants.NoRelyConstraint],
                [SparkTaggedConstants.TimeSeriesColumnItem],
                [SparkTaggedConstants.AlterColumnComment],
                [SparkTaggedConstants.AlterColumnDefinition],
                [SparkTaggedConstants.MaskDrop],
                [SparkTaggedConstants.MaskSet],
                [SparkTaggedConstants.SetDropNotNull],
                [SparkTaggedConstants.SyncIdentity],
                [SparkTaggedConstants.DropAlterTableAction],
                [SparkTaggedConstants.DropConstraint],
                [SparkTaggedConstants.DropForeignKey],
                [SparkTaggedConstants.DropPartition],
                [SparkTaggedConstants.DropPrimaryKey],
                [SparkTaggedConstants.DropRowFilter],
                [SparkTaggedConstants.AddPartition],
                [SparkTaggedConstants.DropColumnDefinition],
                [SparkTaggedConstants.PartitionSetLocation],
                [SparkTaggedConstants.RecoverPartitions],
                [SparkTaggedConstants.RenamePartition],
                [SparkTaggedConstants.SetLocation],
                [SparkTaggedConstants.SetOwnerTo],
                [SparkTaggedConstants.SetRowFilter],
                [SparkTaggedConstants.SetSerde],
                [SparkTaggedConstants.SetUnsetTags],
                [SparkTaggedConstants.WithSerdeProperties],
                [SparkTaggedConstants.AlterViewOwnerTo],
                [SparkTaggedConstants.AnalyzeTable],
                [SparkTaggedConstants.ComputeStatistics],
                [SparkTaggedConstants.ComputeStatisticsOptions],
                [SparkTaggedConstants.ForClause],
                [SparkTaggedConstants.CreateDbSchemaComment],
                [SparkTaggedConstants.WithDatabaseProperties],
                [SparkTaggedConstants.CreateDatabaseSchema],
                [SparkTaggedConstants.TableCloneClause],
                [SparkTaggedConstants.TableContentsSourceOption],
                [SparkTaggedConstants.DataSourceOptions],
                [SparkTaggedConstants.DescribeTable],
                [SparkTaggedConstants.BinaryArgumentExpr],
                [SparkTaggedConstants.BinaryExpr],
                [SparkTaggedConstants.IntervalUnitValue],
                [SparkTaggedConstants.MultiUnitsIntervalExpr],
                [SparkTaggedConstants.FileFromElement],
                [SparkTaggedConstants.LateralTableFactor],
                [SparkTaggedConstants.InsertIntoBody],
                [SparkTaggedConstants.InsertStatementBody],
                [SparkTaggedConstants.ReplaceWhereClause],
                [SparkTaggedConstants.MergeInsertSpecification],
                [SparkTaggedConstants.MergeUpdateSpecification],
                [SparkTaggedConstants.SelectExceptClause],
                [SparkTaggedConstants.FromInSchema],
                [SparkTaggedConstants.LikeSqlNameOrRegex],
                [SparkTaggedConstants.ShowFunctions],
                [SparkTaggedConstants.ShowTablesViews],
                [SparkTaggedConstants.AsColumnNameTypes],
                [SparkTaggedConstants.Comment],
                [SparkTaggedConstants.ConcatStat],
                [SparkTaggedConstants.DatabaseProperties],
                [SparkTaggedConstants.DeleteStatement],
                [SparkTaggedConstants.LateralView],
                [SparkTaggedConstants.LocalVariableSet],
                [SparkTaggedConstants.LocalVariableSetParen],
                [SparkTaggedConstants.MaskClause],
                [SparkTaggedConstants.Name],
                [SparkTaggedConstants.Optimize],
                [SparkTaggedConstants.Options],
                [SparkTaggedConstants.ParameterDeclarationValue],
                [SparkTaggedConstants.PartitionLocation],
                [SparkTaggedConstants.PositionIdentifierAfter],
                [SparkTaggedConstants.PositionIdentifierFirst],
                [SparkTaggedConstants.QueryParameter],
                [SparkTaggedConstants.QueryParameterName],
                [SparkTaggedConstants.QueryParameterNameExpr],
                [SparkTaggedConstants.Refresh],
                [SparkTaggedConstants.RowFilter],
                [SparkTaggedConstants.RowFilterStatement],
                [SparkTaggedConstants.SetStatement],
                [SparkTaggedConstants.Stat],
                [SparkTaggedConstants.TransformFunctionExpr],
                [SparkTaggedConstants.Using],
                [SparkTaggedConstants.UsingColumns],
                [SparkTaggedConstants.UsingCommandOrScript],
                [SparkTaggedConstants.ZOrderClause],
                [SparkTaggedConstants.CreateWidget],
                [SparkTaggedConstants.RemoveWidget],
                [SparkTaggedConstants.AlterChangeKeyword],
                [SparkTaggedConstants.BinaryOperator],
                [SparkTaggedConstants.DatabaseSchemaKeyword],
                [SparkTaggedConstants.DelimitedIdent],
                [SparkTaggedConstants.DescOrDescribeKeyword],
                [SparkTaggedConstants.FileFormatKeyword],
                [SparkTaggedConstants.FunctionKindKeyword],
                [SparkTaggedConstants.Ident],
                [SparkTaggedConstants.Keyword],
                [SparkTaggedConstants.Operator],
                [SparkTaggedConstants.Punctuator],
                [SparkTaggedConstants.SetDropKeyword],
                [SparkTaggedConstants.ShallowDeepKeyword],
                [SparkTaggedConstants.TablesViewsKeyword],
                [SparkTaggedConstants.TypeAliasKeyword],
                [SparkTaggedConstants.FromOrInKeyword],

                [
                    SparkTaggedConstants.DropConstraint,
                    SparkTaggedConstants.DropForeignKey,
                    SparkTaggedConstants.DropPartition,
                    SparkTaggedConstants.DropPrimaryKey,
                    SparkTaggedConstants.DropRowFilter,
                ],
                [
                    SparkTaggedConstants.Keyword,
                    SparkTaggedConstants.AlterChangeKeyword,
                    SparkTaggedConstants.Operator,
                    SparkTaggedConstants.BinaryOperator,
                    SparkTaggedConstants.DatabaseSchemaKeyword,
                    SparkTaggedConstants.DescOrDescribeKeyword,
                    SparkTaggedConstants.FileFormatKeyword,
                    SparkTaggedConstants.FunctionKindKeyword,
                    SparkTaggedConstants.Punctuator,
                    SparkTaggedConstants.SetDropKeyword,
                    SparkTaggedConstants.ShallowDeepKeyword,
                    SparkTaggedConstants.TablesViewsKeyword,
                    SparkTaggedConstants.FromOrInKeyword,
                ],
                [
                    SparkTaggedConstants.BinaryExpr,
                    SparkTaggedConstants.QueryParameter,
                ],
                noDescendantsCompoundSets,
                noDescendantsCompoundSets,
                [
                    SparkTaggedConstants.SelectExceptClause,
                ],
                [
                    SparkTaggedConstants.NoRelyConstraint,
                    SparkTaggedConstants.DropConstraint,
                    SparkTaggedConstants.DropForeignKey,
                    SparkTaggedConstants.DropPartition,
                    SparkTaggedConstants.DropPrimaryKey,
                    SparkTaggedConstants.DropRowFilter,
                    SparkTaggedConstants.WithSerdeProperties,
                    SparkTaggedConstants.AlterViewOwnerTo,
                    SparkTaggedConstants.AnalyzeTable,
                    SparkTaggedConstants.ComputeStatistics,
                    SparkTaggedConstants.ComputeStatisticsOptions,
                    SparkTaggedConstants.ForClause,
                    SparkTaggedConstants.WithDatabaseProperties,
                    SparkTaggedConstants.TableCloneClause,
                    SparkTaggedConstants.TableContentsSourceOption,
                    SparkTaggedConstants.DataSourceOptions,
                    SparkTaggedConstants.IntervalUnitValue,
                    SparkTaggedConstants.AsColumnNameTypes,
                    SparkTaggedConstants.ConcatStat,
                    SparkTaggedConstants.DatabaseProperties,
                    SparkTaggedConstants.LocalVariableSet,
                    SparkTaggedConstants.LocalVariableSetParen,
                    SparkTaggedConstants.MaskClause,
                    SparkTaggedConstants.Options,
                    SparkTaggedConstants.PartitionLocation,
                    SparkTaggedConstants.Refresh,
                    SparkTaggedConstants.RowFilter,
                    SparkTaggedConstants.RowFilterStatement,
                    SparkTaggedConstants.Using,
                    SparkTaggedConstants.UsingColumns,
                    SparkTaggedConstants.UsingCommandOrScript,
                    SparkTaggedConstants.ZOrderClause,
                ],
                [
                    SparkTaggedConstants.PositionIdentifierAfter,
                    SparkTaggedConstants.PositionIdentifierFirst,
                ],
                [
                    SparkTaggedConstants.LocalVariableSet,
                    SparkTaggedConstants.LocalVariableSetParen,
                ],
            ];
        // Flat table of overrides laid out as records: a parent tag, a count N, then N descendant
        // tags. The first record, SqlTaggedConstants.Deferrable, 1, InitiallyDeferrable, takes
        // three slots, so the next record starts at SqlTaggedConstants.Compound. Each count must
        // equal the tags that follow it, or every later record in this layout is misaligned and a
        // tag lands where a parent or count belongs. For example, the first Compound record lists
        // 49 tags, AlterColumnAction 8, AlterTableAction 10, the first Stat record 11, and Expr 5.
        // Parents come from both SqlTaggedConstants and HvTaggedConstants.
        int[] compoundSetDescendantsInfo =
            [
                SqlTaggedConstants.Deferrable,
                    1,
                    SparkTaggedConstants.InitiallyDeferrable,
                // Items that are overridden: SqlTaggedConstants.Compound
                SqlTaggedConstants.Compound,
                    49,
                    SparkTaggedConstants.InitiallyDeferrable,
                    SparkTaggedConstants.TimeSeriesColumnItem,
                    SparkTaggedConstants.AlterColumnComment,
                    SparkTaggedConstants.AlterColumnDefinition,
                    SparkTaggedConstants.MaskDrop,
                    SparkTaggedConstants.MaskSet,
                    SparkTaggedConstants.SetDropNotNull,
                    SparkTaggedConstants.SyncIdentity,
                    SparkTaggedConstants.DropAlterTableAction,
                    SparkTaggedConstants.AddPartition,
                    SparkTaggedConstants.DropColumnDefinition,
                    SparkTaggedConstants.PartitionSetLocation,
                    SparkTaggedConstants.RecoverPartitions,
                    SparkTaggedConstants.RenamePartition,
                    SparkTaggedConstants.SetLocation,
                    SparkTaggedConstants.SetOwnerTo,
                    SparkTaggedConstants.SetRowFilter,
                    SparkTaggedConstants.SetSerde,
                    SparkTaggedConstants.SetUnsetTags,
                    SparkTaggedConstants.CreateDbSchemaComment,
                    SparkTaggedConstants.CreateDatabaseSchema,
                    SparkTaggedConstants.DescribeTable,
                    SparkTaggedConstants.BinaryArgumentExpr,
                    SparkTaggedConstants.MultiUnitsIntervalExpr,
                    SparkTaggedConstants.FileFromElement,
                    SparkTaggedConstants.LateralTableFactor,
                    SparkTaggedConstants.InsertIntoBody,
                    SparkTaggedConstants.InsertStatementBody,
                    SparkTaggedConstants.ReplaceWhereClause,
                    SparkTaggedConstants.MergeInsertSpecification,
                    SparkTaggedConstants.MergeUpdateSpecification,
                    SparkTaggedConstants.FromInSchema,
                    SparkTaggedConstants.LikeSqlNameOrRegex,
                    SparkTaggedConstants.ShowFunctions,
                    SparkTaggedConstants.ShowTablesViews,
                    SparkTaggedConstants.Comment,
                    SparkTaggedConstants.DeleteStatement,
                    SparkTaggedConstants.Name,
                    SparkTaggedConstants.Optimize,
                    SparkTaggedConstants.ParameterDeclarationValue,
                    SparkTaggedConstants.QueryParameterName,
                    SparkTaggedConstants.QueryParameterNameExpr,
                    SparkTaggedConstants.SetStatement,
                    SparkTaggedConstants.TransformFunctionExpr,
                    SparkTaggedConstants.CreateWidget,
                    SparkTaggedConstants.RemoveWidget,
                    SparkTaggedConstants.Expr,
                    SparkTaggedConstants.SelectBodyClause,
                    SparkTaggedConstants.PositionIdentifier,
            // Items that are overridden: SqlTaggedConstants.ColumnNameElement
            SqlTaggedConstants.ColumnNameElement, 1, SparkTaggedConstants.TimeSeriesColumnItem,
            // Items that are overridden: SqlTaggedConstants.AlterColumnAction
            SqlTaggedConstants.AlterColumnAction, 8,
                SparkTaggedConstants.AlterColumnComment,
                SparkTaggedConstants.MaskDrop,
                SparkTaggedConstants.MaskSet,
                SparkTaggedConstants.SetDropNotNull,
                SparkTaggedConstants.SyncIdentity,
                SparkTaggedConstants.SetUnsetTags,
                SparkTaggedConstants.Comment,
                SparkTaggedConstants.PositionIdentifier,
            // Items that are overridden: SqlTaggedConstants.AlterTableAction
            SqlTaggedConstants.AlterTableAction, 10,
                SparkTaggedConstants.AlterColumnDefinition,
                SparkTaggedConstants.DropAlterTableAction,
                SparkTaggedConstants.AddPartition,
                SparkTaggedConstants.PartitionSetLocation,
                SparkTaggedConstants.RecoverPartitions,
                SparkTaggedConstants.RenamePartition,
                SparkTaggedConstants.SetLocation,
                SparkTaggedConstants.SetOwnerTo,
                SparkTaggedConstants.SetRowFilter,
                SparkTaggedConstants.SetSerde,
            // Items that are overridden: SqlTaggedConstants.DropColumnDefinition
            SqlTaggedConstants.DropColumnDefinition, 1, SparkTaggedConstants.DropColumnDefinition,
            // Items that are overridden: SqlTaggedConstants.DropTableElement
            SqlTaggedConstants.DropTableElement, 1, SparkTaggedConstants.DropColumnDefinition,
            // Items that are overridden: SqlTaggedConstants.OwnerTo
            SqlTaggedConstants.OwnerTo, 1, SparkTaggedConstants.SetOwnerTo,
            // Items that are overridden: SqlTaggedConstants.Ident
            SqlTaggedConstants.Ident, 1, SparkTaggedConstants.Ident,
            // Items that are overridden: SqlTaggedConstants.Atom
            SqlTaggedConstants.Atom, 2, SparkTaggedConstants.Ident, SparkTaggedConstants.TypeAliasKeyword,
            // Items that are overridden: SqlTaggedConstants.TypeAliasKeywordBase
            SqlTaggedConstants.TypeAliasKeywordBase, 1, SparkTaggedConstants.TypeAliasKeyword,
            // Items that are overridden: SqlTaggedConstants.Keyword
            SqlTaggedConstants.Keyword, 1, SparkTaggedConstants.TypeAliasKeyword,
            // Items that are overridden: SqlTaggedConstants.DataDefinitionLanguage
            SqlTaggedConstants.DataDefinitionLanguage, 1, SparkTaggedConstants.CreateDatabaseSchema,
            // Items that are overridden: SqlTaggedConstants.Stat
            SqlTaggedConstants.Stat, 11,
                SparkTaggedConstants.CreateDatabaseSchema,
                SparkTaggedConstants.DescribeTable,
                SparkTaggedConstants.FromInSchema,
                SparkTaggedConstants.LikeSqlNameOrRegex,
                SparkTaggedConstants.ShowFunctions,
                SparkTaggedConstants.ShowTablesViews,
                SparkTaggedConstants.DeleteStatement,
                SparkTaggedConstants.Optimize,
                SparkTaggedConstants.SetStatement,
                SparkTaggedConstants.CreateWidget,
                SparkTaggedConstants.RemoveWidget,
            // Items that are overridden: SqlTaggedConstants.ArgumentBase
            SqlTaggedConstants.ArgumentBase, 1, SparkTaggedConstants.BinaryArgumentExpr,
            // Items that are overridden: SqlTaggedConstants.Expr
            SqlTaggedConstants.Expr, 5,
                SparkTaggedConstants.BinaryArgumentExpr,
                SparkTaggedConstants.MultiUnitsIntervalExpr,
                SparkTaggedConstants.QueryParameterNameExpr,
                SparkTaggedConstants.TransformFunctionExpr,
                SparkTaggedConstants.Expr,
            // Items that are overridden: SqlTaggedConstants.FromElement
            SqlTaggedConstants.FromElement, 2, SparkTaggedConstants.FileFromElement, SparkTaggedConstants.LateralTableFactor,
            // Items that are overridden: SqlTaggedConstants.TableFactor
            SqlTaggedConstants.TableFactor, 1, SparkTaggedConstants.LateralTableFactor,
            // Items that are overridden: SqlTaggedConstants.TableReference
            SqlTaggedConstants.TableReference, 1, SparkTaggedConstants.LateralTableFactor,
            // Items that are overridden: SqlTaggedConstants.InsertIntoBody
            SqlTaggedConstants.InsertIntoBody, 1, SparkTaggedConstants.InsertIntoBody,
            // Items that are overridden: SqlTaggedConstants.InsertStatementBody
            SqlTaggedConstants.InsertStatementBody, 2,
                SparkTaggedConstants.InsertIntoBody,
                SparkTaggedConstants.InsertStatementBody,
            // Items that are overridden: SqlTaggedConstants.MergeQuerySpecification
            SqlTaggedConstants.MergeQuerySpecification, 2,
                SparkTaggedConstants.MergeInsertSpecification,
                SparkTaggedConstants.MergeUpdateSpecification,
            // Items that are overridden: SqlTaggedConstants.MergeUpdateSpecification
            SqlTaggedConstants.MergeUpdateSpecification, 1, SparkTaggedConstants.MergeUpdateSpecification,
            // Items that are overridden: SqlTaggedConstants.DeleteStatement
            SqlTaggedConstants.DeleteStatement, 1, SparkTaggedConstants.DeleteStatement,
            // Items that are overridden: SqlTaggedConstants.Delete
            SqlTaggedConstants.Delete, 1, SparkTaggedConstants.DeleteStatement,
            // Items that are overridden: SqlTaggedConstants.DataManipulationLanguage
            SqlTaggedConstants.DataManipulationLanguage, 1, SparkTaggedConstants.DeleteStatement,
            // Items that are overridden: HvTaggedConstants.LateralView
            HvTaggedConstants.LateralView, 1, SparkTaggedConstants.LateralView,
            SqlTaggedConstants.SelectBodyClause, 1, SparkTaggedConstants.LateralView,
            SqlTaggedConstants.Compound, 3,
                SparkTaggedConstants.LateralView,
                SparkTaggedConstants.Stat,
                SparkTaggedConstants.Compound,
            // Items that are overridden: SqlTaggedConstants.Name
            SqlTaggedConstants.Name, 2, SparkTaggedConstants.Name, SparkTaggedConstants.QueryParameterName,
            SqlTaggedConstants.ParameterDeclarationValue, 1, SparkTaggedConstants.ParameterDeclarationValue,
            SqlTaggedConstants.ParameterDeclaration, 1, SparkTaggedConstants.ParameterDeclarationValue,
            SqlTaggedConstants.ExprName, 1, SparkTaggedConstants.QueryParameterNameExpr,
            HvTaggedConstants.Stat, 1, SparkTaggedConstants.Stat,
            SqlTaggedConstants.Stat, 1, SparkTaggedConstants.Stat,
            SqlTaggedConstants.FunctionExpr, 1, SparkTaggedConstants.TransformFunctionExpr,

                HvTaggedConstants.Atom, 1, SparkTaggedConstants.Atom,
                SqlTaggedConstants.Atom, 1, SparkTaggedConstants.Atom,
                SqlTaggedConstants.SelectBodyClause, 1, SparkTaggedConstants.SelectBodyClause,
                HvTaggedConstants.Compound, 1, SparkTaggedConstants.Compound,
            ];
        // Names of the 85 compounds, one for each of compoundSets positions 0 to 84 and in the
        // same order. The 16 token-level sets after them get no name here, so this array is
        // shorter than compoundSets. nameof produces the member's simple name as a compile-time
        // constant, so "DropPartition" at index 12 follows a rename of that constant
        // automatically. A reorder of this array does not follow, and it would silently pair names
        // with the wrong sets.
        string[] compoundNames =
            [
                nameof(SparkTaggedConstants.InitiallyDeferrable),
                nameof(SparkTaggedConstants.NoRelyConstraint),
                nameof(SparkTaggedConstants.TimeSeriesColumnItem),
                nameof(SparkTaggedConstants.AlterColumnComment),
                nameof(SparkTaggedConstants.AlterColumnDefinition),
                nameof(SparkTaggedConstants.MaskDrop),
                nameof(SparkTaggedConstants.MaskSet),
                nameof(SparkTaggedConstants.SetDropNotNull),
                nameof(SparkTaggedConstants.SyncIdentity),
                nameof(SparkTaggedConstants.DropAlterTableAction),
                nameof(SparkTaggedConstants.DropConstraint),
                nameof(SparkTaggedConstants.DropForeignKey),
                nameof(SparkTaggedConstants.DropPartition),
                nameof(SparkTaggedConstants.DropPrimaryKey),
                nameof(SparkTaggedConstants.DropRowFilter),
                nameof(SparkTaggedConstants.AddPartition),
                nameof(SparkTaggedConstants.DropColumnDefinition),
                nameof(SparkTaggedConstants.PartitionSetLocation),
                nameof(SparkTaggedConstants.RecoverPartitions),
                nameof(SparkTaggedConstants.RenamePartition),
                nameof(SparkTaggedConstants.SetLocation),
                nameof(SparkTaggedConstants.SetOwnerTo),
                nameof(SparkTaggedConstants.SetRowFilter),
                nameof(SparkTaggedConstants.SetSerde),
                nameof(SparkTaggedConstants.SetUnsetTags),
                nameof(SparkTaggedConstants.WithSerdeProperties),
                nameof(SparkTaggedConstants.AlterViewOwnerTo),
                nameof(SparkTaggedConstants.AnalyzeTable),
                nameof(SparkTaggedConstants.ComputeStatistics),
                nameof(SparkTaggedConstants.ComputeStatisticsOptions),
                nameof(SparkTaggedConstants.ForClause),
                nameof(SparkTaggedConstants.CreateDbSchemaComment),
                nameof(SparkTaggedConstants.WithDatabaseProperties),
                nameof(SparkTaggedConstants.CreateDatabaseSchema),
                nameof(SparkTaggedConstants.TableCloneClause),
                nameof(SparkTaggedConstants.TableContentsSourceOption),
                nameof(SparkTaggedConstants.DataSourceOptions),
                nameof(SparkTaggedConstants.DescribeTable),
                nameof(SparkTaggedConstants.BinaryArgumentExpr),
                nameof(SparkTaggedConstants.BinaryExpr),
                nameof(SparkTaggedConstants.IntervalUnitValue),
                nameof(SparkTaggedConstants.MultiUnitsIntervalExpr),
                nameof(SparkTaggedConstants.FileFromElement),
                nameof(SparkTaggedConstants.LateralTableFactor),
                nameof(SparkTaggedConstants.InsertIntoBody),
                nameof(SparkTaggedConstants.InsertStatementBody),
                nameof(SparkTaggedConstants.ReplaceWhereClause),
                nameof(SparkTaggedConstants.MergeInsertSpecification),
                nameof(SparkTaggedConstants.MergeUpdateSpecification),
                nameof(SparkTaggedConstants.SelectExceptClause),
                nameof(SparkTaggedConstants.FromInSchema),
                nameof(SparkTaggedConstants.LikeSqlNameOrRegex),
                nameof(SparkTaggedConstants.ShowFunctions),
                nameof(SparkTaggedConstants.ShowTablesViews),
                nameof(SparkTaggedConstants.AsColumnNameTypes),
                nameof(SparkTaggedConstants.Comment),
                nameof(SparkTaggedConstants.ConcatStat),
                nameof(SparkTaggedConstants.DatabaseProperties),
                nameof(SparkTaggedConstants.DeleteStatement),
                nameof(SparkTaggedConstants.LateralView),
                nameof(SparkTaggedConstants.LocalVariableSet),
                nameof(SparkTaggedConstants.LocalVariableSetParen),
                nameof(SparkTaggedConstants.MaskClause),
                nameof(SparkTaggedConstants.Name),
                nameof(SparkTaggedConstants.Optimize),
                nameof(SparkTaggedConstants.Options),
                nameof(SparkTaggedConstants.ParameterDeclarationValue),
                nameof(SparkTaggedConstants.PartitionLocation),
                nameof(SparkTaggedConstants.PositionIdentifierAfter),
                nameof(SparkTaggedConstants.PositionIdentifierFirst),
                nameof(SparkTaggedConstants.QueryParameter),
                nameof(SparkTaggedConstants.QueryParameterName),
                nameof(SparkTaggedConstants.QueryParameterNameExpr),
                nameof(SparkTaggedConstants.Refresh),
                nameof(SparkTaggedConstants.RowFilter),
                nameof(SparkTaggedConstants.RowFilterStatement),
                nameof(SparkTaggedConstants.SetStatement),
                nameof(SparkTaggedConstants.Stat),
                nameof(SparkTaggedConstants.TransformFunctionExpr),
                nameof(SparkTaggedConstants.Using),
                nameof(SparkTaggedConstants.UsingColumns),
                nameof(SparkTaggedConstants.UsingCommandOrScript),
                nameof(SparkTaggedConstants.ZOrderClause),
                nameof(SparkTaggedConstants.CreateWidget),
                nameof(SparkTaggedConstants.RemoveWidget),
            ];
        // Reverse lookup from compound name to its index, written out by hand rather than derived
        // from compoundNames. Worked case: "DropPartition" maps to 12, and compoundNames[12] is
        // "DropPartition" and compoundSets[12] is [DropPartition]. Inserting a compound anywhere
        // but at the end means shifting every later value here and in both arrays. The collection
        // initializer calls Add for each pair, so a repeated name throws ArgumentException when
        // this method runs rather than keeping the last value.
        Dictionary<string, int> compoundMap = new()
        {
            { nameof(SparkTaggedConstants.InitiallyDeferrable), 0 },
            { nameof(SparkTaggedConstants.NoRelyConstraint), 1 },
            { nameof(SparkTaggedConstants.TimeSeriesColumnItem), 2 },
            { nameof(SparkTaggedConstants.AlterColumnComment), 3 },
            { nameof(SparkTaggedConstants.AlterColumnDefinition), 4 },
            { nameof(SparkTaggedConstants.MaskDrop), 5 },
            { nameof(SparkTaggedConstants.MaskSet), 6 },
            { nameof(SparkTaggedConstants.SetDropNotNull), 7 },
            { nameof(SparkTaggedConstants.SyncIdentity), 8 },
            { nameof(SparkTaggedConstants.DropAlterTableAction), 9 },
            { nameof(SparkTaggedConstants.DropConstraint), 10 },
            { nameof(SparkTaggedConstants.DropForeignKey), 11 },
            { nameof(SparkTaggedConstants.DropPartition), 12 },
            { nameof(SparkTaggedConstants.DropPrimaryKey), 13 },
            { nameof(SparkTaggedConstants.DropRowFilter), 14 },
            { nameof(SparkTaggedConstants.AddPartition), 15 },
            { nameof(SparkTaggedConstants.DropColumnDefinition), 16 },
            { nameof(SparkTaggedConstants.PartitionSetLocation), 17 },
            { nameof(SparkTaggedConstants.RecoverPartitions), 18 },
            { nameof(SparkTaggedConstants.RenamePartition), 19 },
            { nameof(SparkTaggedConstants.SetLocation), 20 },
            { nameof(SparkTaggedConstants.SetOwnerTo), 21 },
            { nameof(SparkTaggedConstants.SetRowFilter), 22 },
            { nameof(SparkTaggedConstants.SetSerde), 23 },
            { nameof(SparkTaggedConstants.SetUnsetTags), 24 },
            { nameof(SparkTaggedConstants.WithSerdeProperties), 25 },
            { nameof(SparkTaggedConstants.AlterViewOwnerTo), 26 },
            { nameof(SparkTaggedConstants.AnalyzeTable), 27 },
            { nameof(SparkTaggedConstants.ComputeStatistics), 28 },
            { nameof(SparkTaggedConstants.ComputeStatisticsOptions), 29 },
            { nameof(SparkTaggedConstants.ForClause), 30 },
            { nameof(SparkTaggedConstants.CreateDbSchemaComment), 31 },
            { nameof(SparkTaggedConstants.WithDatabaseProperties), 32 },
            { nameof(SparkTaggedConstants.CreateDatabaseSchema), 33 },
            { nameof(SparkTaggedConstants.TableCloneClause), 34 },
            { nameof(SparkTaggedConstants.TableContentsSourceOption), 35 },
            { nameof(SparkTaggedConstants.DataSourceOptions), 36 },
            { nameof(SparkTaggedConstants.DescribeTable), 37 },
            { nameof(SparkTaggedConstants.BinaryArgumentExpr), 38 },
            { nameof(SparkTaggedConstants.BinaryExpr), 39 },
            { nameof(SparkTaggedConstants.IntervalUnitValue), 40 },
            { nameof(SparkTaggedConstants.MultiUnitsIntervalExpr), 41 },
            { nameof(SparkTaggedConstants.FileFromElement), 42 },
            { nameof(SparkTaggedConstants.LateralTableFactor), 43 },
            { nameof(SparkTaggedConstants.InsertIntoBody), 44 },
            { nameof(SparkTaggedConstants.InsertStatementBody), 45 },
            { nameof(SparkTaggedConstants.ReplaceWhereClause), 46 },
            { nameof(SparkTaggedConstants.MergeInsertSpecification), 47 },
            { nameof(SparkTaggedConstants.MergeUpdateSpecification), 48 },
            { nameof(SparkTaggedConstants.SelectExceptClause), 49 },
            { nameof(SparkTaggedConstants.FromInSchema), 50 },
            { nameof(SparkTaggedConstants.LikeSqlNameOrRegex), 51 },
            { nameof(SparkTaggedConstants.ShowFunctions), 52 },
            { nameof(SparkTaggedConstants.ShowTablesViews), 53 },
            { nameof(SparkTaggedConstants.AsColumnNameTypes), 54 },
            { nameof(SparkTaggedConstants.Comment), 55 },
            { nameof(SparkTaggedConstants.ConcatStat), 56 },
            { nameof(SparkTaggedConstants.DatabaseProperties), 57 },
            { nameof(SparkTaggedConstants.DeleteStatement), 58 },
            { nameof(SparkTaggedConstants.LateralView), 59 },
            { nameof(SparkTaggedConstants.LocalVariableSet), 60 },
            { nameof(SparkTaggedConstants.LocalVariableSetParen), 61 },
            { nameof(SparkTaggedConstants.MaskClause), 62 },
            { nameof(SparkTaggedConstants.Name), 63 },
            { nameof(SparkTaggedConstants.Optimize), 64 },
            { nameof(SparkTaggedConstants.Options), 65 },
            { nameof(SparkTaggedConstants.ParameterDeclarationValue), 66 },
            { nameof(SparkTaggedConstants.PartitionLocation), 67 },
            { nameof(SparkTaggedConstants.PositionIdentifierAfter), 68 },
            { nameof(SparkTaggedConstants.PositionIdentifierFirst), 69 },
            { nameof(SparkTaggedConstants.QueryParameter), 70 },
            { nameof(SparkTaggedConstants.QueryParameterName), 71 },
            { nameof(SparkTaggedConstants.QueryParameterNameExpr), 72 },
            { nameof(SparkTaggedConstants.Refresh), 73 },
            { nameof(SparkTaggedConstants.RowFilter), 74 },
            { nameof(SparkTaggedConstants.RowFilterStatement), 75 },
            { nameof(SparkTaggedConstants.SetStatement), 76 },
            { nameof(SparkTaggedConstants.Stat), 77 },
            { nameof(SparkTaggedConstants.TransformFunctionExpr), 78 },
            { nameof(SparkTaggedConstants.Using), 79 },
            { nameof(SparkTaggedConstants.UsingColumns), 80 },
            { nameof(SparkTaggedConstants.UsingCommandOrScript), 81 },
            { nameof(SparkTaggedConstants.ZOrderClause), 82 },
            { nameof(SparkTaggedConstants.CreateWidget), 83 },
            { nameof(SparkTaggedConstants.RemoveWidget), 84 },
        };

        // Zeroes every field of the caller's LanguageSetup before anything is assigned. An out
        // parameter must be definitely assigned before the method returns, and this satisfies that
        // at once. Any field that the lines below do not set keeps its default value: null for
        // references and zero for numbers.
        setup = default;
        // Hive's services are the parent of this dialect. The descendants table above names
        // HvTaggedConstants tags such as LateralView, Stat, Atom and Compound beside
        // SqlTaggedConstants ones, each mapped to a Spark tag. Those entries refer to Hive's tag
        // space.
        setup.Parent = HvLanguageServices.Instance;
        setup.Extent = 2;
        setup.LastNodeType = 100;
        // The four tables built above are stored side by side. compoundSets, compoundNames and
        // compoundMap agree on positions 0 to 84, and the descendants table refers to the same
        // SparkTaggedConstants tags. An edit to any one of them therefore needs the matching edit
        // in the others in the same change.
        setup.CompoundSets = compoundSets;
        setup.DescendantsInfo = compoundSetDescendantsInfo;
        // Only 85 names are passed although compoundSets holds 110 sets. The names cover positions
        // 0 to 84; the token-level sets and the groups after them have none.
        setup.CompoundNames = compoundNames;
        // The map's values run from 0 to 84 with no gaps or repeats, one for each entry of
        // compoundNames.
        setup.CompoundMap = compoundMap;
        setup.Prefix = "Spark";

        // Returns a reference to the caller's own variable instead of a copy of the struct. Since
        // C# 11, out parameters are implicitly scoped, so returning one by reference compiles only
        // because setup carries [UnscopedRef]. Removing that attribute makes this line a compile
        // error.
        return ref setup;
    }

    /// <summary>
    /// Initializes a dummy field used for language services initialization.
    /// </summary>
    /// <returns>An empty Zenletia.Common.Nil object.</returns>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // 16 equals the number of single-tag sets at positions 85 to 100 of compoundSets,
        // AlterChangeKeyword through FromOrInKeyword. These sit after the 85 named compounds and
        // have no entry in compoundNames or compoundMap. Adding or removing a set in that stretch
        // changes the count, and this literal would no longer match the table.
        RegisterNonCompoundCount(16);
        return default;
    }

    /// <summary>
    /// Gets the template reader.
    /// </summary>
    /// <returns>A SparkTemplateReader instance.</returns>
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new SparkTemplateReader();

    /// <summary>
    /// Gets the pretty printer template.
    /// </summary>
    /// <returns>The loaded SparkTemplate.pp as a SingleLanguageTemplate.</returns>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
        template ??= ReadTemplate<SparkPrettyPrinter>("SparkTemplate.pp");

    /// <summary>
    /// Event triggered when the language setup is updated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() => SparkPrettyPrinter.Reset();

    /// <summary>
    /// Gets the pretty printer instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter =>
        SparkPrettyPrinter.Instance;

    /// <summary>
    /// Shared instance of the dialect's services, used as the PrettyPrinter-style entry point by
    /// callers. The static constructor assigns it before Init runs, and it stays set for the life
    /// of the process.
    /// </summary>
    public static SparkLanguageServices Instance;
    /// <summary>
    /// Holds Init's return value, a default Nil that carries no data. Assigning it is what makes
    /// Init run inside the static constructor, and nothing in this class reads the field
    /// afterwards.
    /// </summary>
    internal static Nil InitToken;

    /// <summary>
    /// Explicit static constructor: the runtime runs it once, just before the first access to a
    /// static member such as Instance or InitToken, or before the first object is created. Because
    /// the type declares it, field initialization is not moved earlier by the runtime. Its two
    /// steps are ordered on purpose: build the instance, then register the count.
    /// </summary>
    static SparkLanguageServices()
    {
        // Builds the single SparkLanguageServices object before Init runs. Whatever the base
        // LanguageServices constructor does therefore happens before RegisterNonCompoundCount(16)
        // is called.
        Instance = new SparkLanguageServices();
        // Runs Init only after Instance is assigned, so the registration call sees Instance
        // already set. Reversing these two lines would register the count before any
        // SparkLanguageServices object exists.
        InitToken = Init();
    }
}
