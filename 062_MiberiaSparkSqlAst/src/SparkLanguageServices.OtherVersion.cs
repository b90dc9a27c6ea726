/*
 * Sets up the SparkSQL dialect for a shared language-services framework, with HvLanguageServices
 * as its parent. The static constructor creates the single Instance and then runs Init, which
 * registers 16 non-compound node types. The small overrides give the base class the dialect's
 * lexical settings: the double-dash line comment, slash-star block comments, the marks used to
 * comment out an AST, and the line-end characters. They also supply a Spark template reader, a
 * pretty-printer template that is read once and cached, and the shared SparkPrettyPrinter.
 * CreateLanguageSetup fills a LanguageSetup with index-aligned tables describing the Spark node
 * types and the Sql and Hv base types they extend. Adding, removing or reordering a node type
 * therefore means editing compoundSets, compoundNames, compoundMap and the counts together.
 */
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

namespace Miberia.Spark.Sql.Ast;

public partial class SparkLanguageServices : LanguageServices
{
    /// <summary>
    /// Runs once, before the first use of any static member of this class. The one Instance is
    /// created first and only then is Init called, so Instance already holds a constructed object
    /// while the non-compound registration happens.
    /// </summary>
    static SparkLanguageServices()
    {
        Instance = new SparkLanguageServices();
        // InitToken only stores the Nil value Init returns. Making the call an assignment inside
        // the static constructor ties the registration to type initialization, so it runs exactly
        // once and before any other static use.
        InitToken = Init();
    }

    /// <summary>
    /// The dialect name handed to the base class through this override; the Prefix set in
    /// CreateLanguageSetup is the shorter "Spark".
    /// </summary>
    protected override string InitName => "SparkSQL";

    /// <summary>
    /// Only the double-dash starts a line comment in this dialect. The collection expression builds
    /// a one-element immutable array, so the base class sees exactly one line-comment mark.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks()
        => ["--"];

    /// <summary>
    /// Each tuple is an (open, close) pair. Spark has just the one pair, so a block comment that
    /// opens with slash-star ends at the next star-slash.
    /// </summary>
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        => [("/*", "*/")];

    /// <summary>
    /// Open and Close both reuse the double-dash from InitLineCommentMarks, so a commented-out AST
    /// reads as ordinary line comments. Closed is passed as null rather than as a string.
    /// </summary>
    protected override (string Open, string Close, string Closed) InitCommentedAstMarks()
        => ("--", "--", null);

    /// <summary>
    /// The two flags are passed to EolFinder unchanged. The characters after them are carriage
    /// return, line feed, next line (U+0085), line separator (U+2028) and paragraph separator
    /// (U+2029), so the Unicode line and paragraph separators are handed over alongside CR and LF.
    /// </summary>
    protected override EolFinder CreateEolFinder()
        => new(true, true, '\r', '\n', '\u0085', '\u2028', '\u2029');

    /// <summary>
    /// Fills the caller's out variable and returns a reference to that same variable, so the
    /// LanguageSetup value is not copied on return. UnscopedRef on the out parameter is what lets
    /// C# return a ref to it. Every table below is built afresh on each call, with nothing cached
    /// between calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // One shared empty array fills both empty slots of compoundSets, at indices 102 and 103.
        int[] empty = Array.Empty<int>();
        // Index i holds a set of Spark node tags. Entries 0 to 82 are one-element sets for the 83
        // compound types, in the same order as compoundNames: for example, compoundMap maps
        // "MaskSet" to 6, and compoundSets[6] holds only MaskSet. Entries 83 to 98 are one-element
        // sets for the 16 non-compound tags, the count Init registers. Entries 99 to 107 are
        // groups: five drop actions, 13 keyword, operator and punctuator tags, a pair, two empty
        // sets, SelectExceptClause alone, 31 statement and clause tags, and two further pairs.
        int[][] compoundSets = new int[108][]
        {
            new int[1] { SparkTaggedConstants.InitiallyDeferrable },
            new int[1] { SparkTaggedConstants.NoRelyConstraint },
            new int[1] { SparkTaggedConstants.TimeSeriesColumnItem },
            new int[1] { SparkTaggedConstants.AlterColumnComment },
            new int[1] { SparkTaggedConstants.AlterColumnDefinition },
            new int[1] { SparkTaggedConstants.MaskDrop },
            new int[1] { SparkTaggedConstants.MaskSet },
            new int[1] { SparkTaggedConstants.SetDropNotNull },
            new int[1] { SparkTaggedConstants.SyncIdentity },
            new int[1] { SparkTaggedConstants.DropAlterTableAction },
            new int[1] { SparkTaggedConstants.DropConstraint },
            new int[1] { SparkTaggedConstants.DropForeignKey },
            new int[1] { SparkTaggedConstants.DropPartition },
            new int[1] { SparkTaggedConstants.DropPrimaryKey },
            new int[1] { SparkTaggedConstants.DropRowFilter },
            new int[1] { SparkTaggedConstants.AddPartition },
            new int[1] { SparkTaggedConstants.DropColumnDefinition },
            new int[1] { SparkTaggedConstants.PartitionSetLocation },
            new int[1] { SparkTaggedConstants.RecoverPartitions },
            new int[1] { SparkTaggedConstants.RenamePartition },
            new int[1] { SparkTaggedConstants.SetLocation },
            new int[1] { SparkTaggedConstants.SetOwnerTo },
            new int[1] { SparkTaggedConstants.SetRowFilter },
            new int[1] { SparkTaggedConstants.SetSerde },
            new int[1] { SparkTaggedConstants.SetUnsetTags },
            new int[1] { SparkTaggedConstants.WithSerdeProperties },
            new int[1] { SparkTaggedConstants.AlterViewOwnerTo },
            new int[1] { SparkTaggedConstants.AnalyzeTable },
            new int[1] { SparkTaggedConstants.ComputeStatistics },
            new int[1] { SparkTaggedConstants.ComputeStatisticsOptions },
            new int[1] { SparkTaggedConstants.ForClause },
            new int[1] { SparkTaggedConstants.CreateDbSchemaComment },
            new int[1] { SparkTaggedConstants.WithDatabaseProperties },
            new int[1] { SparkTaggedConstants.CreateDatabaseSchema },
            new int[1] { SparkTaggedConstants.TableCloneClause },
            new int[1] { SparkTaggedConstants.TableContentsSourceOption },
            new int[1] { SparkTaggedConstants.DataSourceOptions },
            new int[1] { SparkTaggedConstants.DescribeTable },
            new int[1] { SparkTaggedConstants.BinaryArgumentExpr },
            new int[1] { SparkTaggedConstants.BinaryExpr },
            new int[1] { SparkTaggedConstants.FileFromElement },
            new int[1] { SparkTaggedConstants.LateralTableFactor },
            new int[1] { SparkTaggedConstants.InsertIntoBody },
            new int[1] { SparkTaggedConstants.InsertStatementBody },
            new int[1] { SparkTaggedConstants.ReplaceWhereClause },
            new int[1] { SparkTaggedConstants.MergeInsertSpecification },
            new int[1] { SparkTaggedConstants.MergeUpdateSpecification },
            new int[1] { SparkTaggedConstants.SelectExceptClause },
            new int[1] { SparkTaggedConstants.FromInSchema },
            new int[1] { SparkTaggedConstants.LikeSqlNameOrRegex },
            new int[1] { SparkTaggedConstants.ShowFunctions },
            new int[1] { SparkTaggedConstants.ShowTablesViews },
            new int[1] { SparkTaggedConstants.AsColumnNameTypes },
            new int[1] { SparkTaggedConstants.Comment },
            new int[1] { SparkTaggedConstants.ConcatStat },
            new int[1] { SparkTaggedConstants.DatabaseProperties },
            new int[1] { SparkTaggedConstants.DeleteStatement },
            new int[1] { SparkTaggedConstants.LateralView },
            new int[1] { SparkTaggedConstants.LocalVariableSet },
            new int[1] { SparkTaggedConstants.LocalVariableSetParen },
            new int[1] { SparkTaggedConstants.MaskClause },
            new int[1] { SparkTaggedConstants.Name },
            new int[1] { SparkTaggedConstants.Optimize },
            new int[1] { SparkTaggedConstants.Options },
            new int[1] { SparkTaggedConstants.ParameterDeclarationValue },
            new int[1] { SparkTaggedConstants.PartitionLocation },
            new int[1] { SparkTaggedConstants.PositionIdentifierAfter },
            new int[1] { SparkTaggedConstants.PositionIdentifierFirst },
            new int[1] { SparkTaggedConstants.QueryParameter },
            new int[1] { SparkTaggedConstants.QueryParameterName },
            new int[1] { SparkTaggedConstants.QueryParameterNameExpr },
            new int[1] { SparkTaggedConstants.Refresh },
            new int[1] { SparkTaggedConstants.RowFilter },
            new int[1] { SparkTaggedConstants.RowFilterStatement },
            new int[1] { SparkTaggedConstants.SetStatement },
            new int[1] { SparkTaggedConstants.Stat },
            new int[1] { SparkTaggedConstants.TransformFunctionExpr },
            new int[1] { SparkTaggedConstants.Using },
            new int[1] { SparkTaggedConstants.UsingColumns },
            new int[1] { SparkTaggedConstants.UsingCommandOrScript },
            new int[1] { SparkTaggedConstants.ZOrderClause },
            new int[1] { SparkTaggedConstants.CreateWidget },
            new int[1] { SparkTaggedConstants.RemoveWidget },
            new int[1] { SparkTaggedConstants.AlterChangeKeyword },
            new int[1] { SparkTaggedConstants.BinaryOperator },
            new int[1] { SparkTaggedConstants.DatabaseSchemaKeyword },
            new int[1] { SparkTaggedConstants.DelimitedIdent },
            new int[1] { SparkTaggedConstants.DescOrDescribeKeyword },
            new int[1] { SparkTaggedConstants.FileFormatKeyword },
            new int[1] { SparkTaggedConstants.FunctionKindKeyword },
            new int[1] { SparkTaggedConstants.Ident },
            new int[1] { SparkTaggedConstants.Keyword },
            new int[1] { SparkTaggedConstants.Operator },
            new int[1] { SparkTaggedConstants.Punctuator },
            new int[1] { SparkTaggedConstants.SetDropKeyword },
            new int[1] { SparkTaggedConstants.ShallowDeepKeyword },
            new int[1] { SparkTaggedConstants.TablesViewsKeyword },
            new int[1] { SparkTaggedConstants.TypeAliasKeyword },
            new int[1] { SparkTaggedConstants.FromOrInKeyword },
            new int[5]
            {
                SparkTaggedConstants.DropConstraint,
                SparkTaggedConstants.DropForeignKey,
                SparkTaggedConstants.DropPartition,
                SparkTaggedConstants.DropPrimaryKey,
                SparkTaggedConstants.DropRowFilter
            },
            new int[13]
            {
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
                SparkTaggedConstants.FromOrInKeyword
            },
            new int[2]
            {
                SparkTaggedConstants.BinaryExpr,
                SparkTaggedConstants.QueryParameter
            },
            empty,
            empty,
            new int[1] { SparkTaggedConstants.SelectExceptClause },
            new int[31]
            {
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
                SparkTaggedConstants.ZOrderClause
            },
            new int[2]
            {
                SparkTaggedConstants.PositionIdentifierAfter,
                SparkTaggedConstants.PositionIdentifierFirst
            },
            new int[2]
            {
                SparkTaggedConstants.LocalVariableSet,
                SparkTaggedConstants.LocalVariableSetParen
            }
        };
        // A flat run of 40 variable-length records. Each record holds a base tag from
        // SqlTaggedConstants or HvTaggedConstants, then a count n, then n SparkTaggedConstants
        // tags. For example, "SqlTaggedConstants.Atom, 2, Ident, TypeAliasKeyword" takes four
        // slots, and the next record starts at TypeAliasKeywordBase. A wrong count shifts every
        // later record. The slots add up to exactly 203, the declared length, and an initializer
        // whose element count differs from its declared length does not compile.
        int[] descendantsInfo = new int[203]
        {
            SqlTaggedConstants.Deferrable,
            1,
            SparkTaggedConstants.InitiallyDeferrable,
            SqlTaggedConstants.Compound,
            48,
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
            SqlTaggedConstants.ColumnNameElement,
            1,
            SparkTaggedConstants.TimeSeriesColumnItem,
            SqlTaggedConstants.AlterColumnAction,
            8,
            SparkTaggedConstants.AlterColumnComment,
            SparkTaggedConstants.MaskDrop,
            SparkTaggedConstants.MaskSet,
            SparkTaggedConstants.SetDropNotNull,
            SparkTaggedConstants.SyncIdentity,
            SparkTaggedConstants.SetUnsetTags,
            SparkTaggedConstants.Comment,
            SparkTaggedConstants.PositionIdentifier,
            SqlTaggedConstants.AlterTableAction,
            10,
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
            SqlTaggedConstants.DropColumnDefinition,
            1,
            SparkTaggedConstants.DropColumnDefinition,
            SqlTaggedConstants.DropTableElement,
            1,
            SparkTaggedConstants.DropColumnDefinition,
            SqlTaggedConstants.OwnerTo,
            1,
            SparkTaggedConstants.SetOwnerTo,
            SqlTaggedConstants.Ident,
            1,
            SparkTaggedConstants.Ident,
            SqlTaggedConstants.Atom,
            2,
            SparkTaggedConstants.Ident,
            SparkTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.TypeAliasKeywordBase,
            1,
            SparkTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.Keyword,
            1,
            SparkTaggedConstants.TypeAliasKeyword,
            SqlTaggedConstants.DataDefinitionLanguage,
            1,
            SparkTaggedConstants.CreateDatabaseSchema,
            SqlTaggedConstants.Stat,
            11,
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
            SqlTaggedConstants.ArgumentBase,
            1,
            SparkTaggedConstants.BinaryArgumentExpr,
            SqlTaggedConstants.Expr,
            4,
            SparkTaggedConstants.BinaryArgumentExpr,
            SparkTaggedConstants.QueryParameterNameExpr,
            SparkTaggedConstants.TransformFunctionExpr,
            SparkTaggedConstants.Expr,
            SqlTaggedConstants.FromElement,
            2,
            SparkTaggedConstants.FileFromElement,
            SparkTaggedConstants.LateralTableFactor,
            SqlTaggedConstants.TableFactor,
            1,
            SparkTaggedConstants.LateralTableFactor,
            SqlTaggedConstants.TableReference,
            1,
            SparkTaggedConstants.LateralTableFactor,
            SqlTaggedConstants.InsertIntoBody,
            1,
            SparkTaggedConstants.InsertIntoBody,
            SqlTaggedConstants.InsertStatementBody,
            2,
            SparkTaggedConstants.InsertIntoBody,
            SparkTaggedConstants.InsertStatementBody,
            SqlTaggedConstants.MergeQuerySpecification,
            2,
            SparkTaggedConstants.MergeInsertSpecification,
            SparkTaggedConstants.MergeUpdateSpecification,
            SqlTaggedConstants.MergeUpdateSpecification,
            1,
            SparkTaggedConstants.MergeUpdateSpecification,
            SqlTaggedConstants.DeleteStatement,
            1,
            SparkTaggedConstants.DeleteStatement,
            SqlTaggedConstants.Delete,
            1,
            SparkTaggedConstants.DeleteStatement,
            SqlTaggedConstants.DataManipulationLanguage,
            1,
            SparkTaggedConstants.DeleteStatement,
            HvTaggedConstants.LateralView,
            1,
            SparkTaggedConstants.LateralView,
            SqlTaggedConstants.SelectBodyClause,
            1,
            SparkTaggedConstants.LateralView,
            SqlTaggedConstants.Compound,
            3,
            SparkTaggedConstants.LateralView,
            SparkTaggedConstants.Stat,
            SparkTaggedConstants.Compound,
            SqlTaggedConstants.Name,
            2,
            SparkTaggedConstants.Name,
            SparkTaggedConstants.QueryParameterName,
            SqlTaggedConstants.ParameterDeclarationValue,
            1,
            SparkTaggedConstants.ParameterDeclarationValue,
            SqlTaggedConstants.ParameterDeclaration,
            1,
            SparkTaggedConstants.ParameterDeclarationValue,
            SqlTaggedConstants.ExprName,
            1,
            SparkTaggedConstants.QueryParameterNameExpr,
            HvTaggedConstants.Stat,
            1,
            SparkTaggedConstants.Stat,
            SqlTaggedConstants.Stat,
            1,
            SparkTaggedConstants.Stat,
            SqlTaggedConstants.FunctionExpr,
            1,
            SparkTaggedConstants.TransformFunctionExpr,
            HvTaggedConstants.Atom,
            1,
            SparkTaggedConstants.Atom,
            SqlTaggedConstants.Atom,
            1,
            SparkTaggedConstants.Atom,
            SqlTaggedConstants.SelectBodyClause,
            1,
            SparkTaggedConstants.SelectBodyClause,
            HvTaggedConstants.Compound,
            1,
            SparkTaggedConstants.Compound
        };
        // Holds the 83 compound type names, index-aligned with entries 0 to 82 of compoundSets and
        // with the values in compoundMap. Each string matches the SparkTaggedConstants member name
        // in the same slot of compoundSets, so reordering this list without the other two tables
        // mismatches names and tags.
        string[] compoundNames = new string[83]
        {
            "InitiallyDeferrable",
            "NoRelyConstraint",
            "TimeSeriesColumnItem",
            "AlterColumnComment",
            "AlterColumnDefinition",
            "MaskDrop",
            "MaskSet",
            "SetDropNotNull",
            "SyncIdentity",
            "DropAlterTableAction",
            "DropConstraint",
            "DropForeignKey",
            "DropPartition",
            "DropPrimaryKey",
            "DropRowFilter",
            "AddPartition",
            "DropColumnDefinition",
            "PartitionSetLocation",
            "RecoverPartitions",
            "RenamePartition",
            "SetLocation",
            "SetOwnerTo",
            "SetRowFilter",
            "SetSerde",
            "SetUnsetTags",
            "WithSerdeProperties",
            "AlterViewOwnerTo",
            "AnalyzeTable",
            "ComputeStatistics",
            "ComputeStatisticsOptions",
            "ForClause",
            "CreateDbSchemaComment",
            "WithDatabaseProperties",
            "CreateDatabaseSchema",
            "TableCloneClause",
            "TableContentsSourceOption",
            "DataSourceOptions",
            "DescribeTable",
            "BinaryArgumentExpr",
            "BinaryExpr",
            "FileFromElement",
            "LateralTableFactor",
            "InsertIntoBody",
            "InsertStatementBody",
            "ReplaceWhereClause",
            "MergeInsertSpecification",
            "MergeUpdateSpecification",
            "SelectExceptClause",
            "FromInSchema",
            "LikeSqlNameOrRegex",
            "ShowFunctions",
            "ShowTablesViews",
            "AsColumnNameTypes",
            "Comment",
            "ConcatStat",
            "DatabaseProperties",
            "DeleteStatement",
            "LateralView",
            "LocalVariableSet",
            "LocalVariableSetParen",
            "MaskClause",
            "Name",
            "Optimize",
            "Options",
            "ParameterDeclarationValue",
            "PartitionLocation",
            "PositionIdentifierAfter",
            "PositionIdentifierFirst",
            "QueryParameter",
            "QueryParameterName",
            "QueryParameterNameExpr",
            "Refresh",
            "RowFilter",
            "RowFilterStatement",
            "SetStatement",
            "Stat",
            "TransformFunctionExpr",
            "Using",
            "UsingColumns",
            "UsingCommandOrScript",
            "ZOrderClause",
            "CreateWidget",
            "RemoveWidget"
        };
        // The reverse of compoundNames: each name maps to its own index. Dictionary.Add throws
        // ArgumentException on a repeated key, so a duplicated name makes this method throw
        // instead of overwriting the earlier entry. The default string comparer makes lookups
        // ordinal and case-sensitive, so "maskset" would not find MaskSet.
        Dictionary<string, int> compoundMap = new Dictionary<string, int>();
        // Index 0 here is the same slot as compoundSets[0] and compoundNames[0]; each later Add
        // keeps that one-to-one alignment.
        compoundMap.Add("InitiallyDeferrable", 0);
        compoundMap.Add("NoRelyConstraint", 1);
        compoundMap.Add("TimeSeriesColumnItem", 2);
        compoundMap.Add("AlterColumnComment", 3);
        compoundMap.Add("AlterColumnDefinition", 4);
        compoundMap.Add("MaskDrop", 5);
        compoundMap.Add("MaskSet", 6);
        compoundMap.Add("SetDropNotNull", 7);
        compoundMap.Add("SyncIdentity", 8);
        compoundMap.Add("DropAlterTableAction", 9);
        compoundMap.Add("DropConstraint", 10);
        compoundMap.Add("DropForeignKey", 11);
        compoundMap.Add("DropPartition", 12);
        compoundMap.Add("DropPrimaryKey", 13);
        compoundMap.Add("DropRowFilter", 14);
        compoundMap.Add("AddPartition", 15);
        compoundMap.Add("DropColumnDefinition", 16);
        compoundMap.Add("PartitionSetLocation", 17);
        compoundMap.Add("RecoverPartitions", 18);
        compoundMap.Add("RenamePartition", 19);
        compoundMap.Add("SetLocation", 20);
        compoundMap.Add("SetOwnerTo", 21);
        compoundMap.Add("SetRowFilter", 22);
        compoundMap.Add("SetSerde", 23);
        compoundMap.Add("SetUnsetTags", 24);
        compoundMap.Add("WithSerdeProperties", 25);
        compoundMap.Add("AlterViewOwnerTo", 26);
        compoundMap.Add("AnalyzeTable", 27);
        compoundMap.Add("ComputeStatistics", 28);
        compoundMap.Add("ComputeStatisticsOptions", 29);
        compoundMap.Add("ForClause", 30);
        compoundMap.Add("CreateDbSchemaComment", 31);
        compoundMap.Add("WithDatabaseProperties", 32);
        compoundMap.Add("CreateDatabaseSchema", 33);
        compoundMap.Add("TableCloneClause", 34);
        compoundMap.Add("TableContentsSourceOption", 35);
        compoundMap.Add("DataSourceOptions", 36);
        compoundMap.Add("DescribeTable", 37);
        compoundMap.Add("BinaryArgumentExpr", 38);
        compoundMap.Add("BinaryExpr", 39);
        compoundMap.Add("FileFromElement", 40);
        compoundMap.Add("LateralTableFactor", 41);
        compoundMap.Add("InsertIntoBody", 42);
        compoundMap.Add("InsertStatementBody", 43);
        compoundMap.Add("ReplaceWhereClause", 44);
        compoundMap.Add("MergeInsertSpecification", 45);
        compoundMap.Add("MergeUpdateSpecification", 46);
        compoundMap.Add("SelectExceptClause", 47);
        compoundMap.Add("FromInSchema", 48);
        compoundMap.Add("LikeSqlNameOrRegex", 49);
        compoundMap.Add("ShowFunctions", 50);
        compoundMap.Add("ShowTablesViews", 51);
        compoundMap.Add("AsColumnNameTypes", 52);
        compoundMap.Add("Comment", 53);
        compoundMap.Add("ConcatStat", 54);
        compoundMap.Add("DatabaseProperties", 55);
        compoundMap.Add("DeleteStatement", 56);
        compoundMap.Add("LateralView", 57);
        compoundMap.Add("LocalVariableSet", 58);
        compoundMap.Add("LocalVariableSetParen", 59);
        compoundMap.Add("MaskClause", 60);
        compoundMap.Add("Name", 61);
        compoundMap.Add("Optimize", 62);
        compoundMap.Add("Options", 63);
        compoundMap.Add("ParameterDeclarationValue", 64);
        compoundMap.Add("PartitionLocation", 65);
        compoundMap.Add("PositionIdentifierAfter", 66);
        compoundMap.Add("PositionIdentifierFirst", 67);
        compoundMap.Add("QueryParameter", 68);
        compoundMap.Add("QueryParameterName", 69);
        compoundMap.Add("QueryParameterNameExpr", 70);
        compoundMap.Add("Refresh", 71);
        compoundMap.Add("RowFilter", 72);
        compoundMap.Add("RowFilterStatement", 73);
        compoundMap.Add("SetStatement", 74);
        // "Stat" at 75 is also a tag that descendantsInfo lists under both HvTaggedConstants.Stat
        // and SqlTaggedConstants.Stat, as well as in the Compound record of three.
        compoundMap.Add("Stat", 75);
        compoundMap.Add("TransformFunctionExpr", 76);
        compoundMap.Add("Using", 77);
        compoundMap.Add("UsingColumns", 78);
        compoundMap.Add("UsingCommandOrScript", 79);
        compoundMap.Add("ZOrderClause", 80);
        compoundMap.Add("CreateWidget", 81);
        // 82 is the last compound index. The next compoundSets entry, 83, begins the 16
        // non-compound tags, so a new compound name has to be inserted before that block, with
        // every later index shifted.
        compoundMap.Add("RemoveWidget", 82);
        // Starts from the default value, so each LanguageSetup field not assigned below keeps its
        // default rather than any value left over in the caller's variable.
        setup = default(LanguageSetup);
        // The Hv dialect is the parent, which fits descendantsInfo naming HvTaggedConstants base
        // tags. Reading HvLanguageServices.Instance makes the runtime finish that type's static
        // initialization before the value is read.
        setup.Parent = HvLanguageServices.Instance;
        setup.Extent = 2;
        // 98 is the last index among the 99 one-element sets at the start of compoundSets: 83
        // compounds plus 16 non-compound tags, numbered 0 to 98.
        setup.LastNodeType = 98;
        setup.CompoundSets = compoundSets;
        // Base tags can head more than one record here: SqlTaggedConstants.Compound heads one
        // record of 48 tags and a later one of 3. Some listed tags, such as Expr, Atom and
        // PositionIdentifier, have no name in compoundNames.
        setup.DescendantsInfo = descendantsInfo;
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        setup.Prefix = "Spark";
        return ref setup;
    }

    /// <summary>
    /// Called only from the static constructor, after Instance is set. It returns default(Nil),
    /// which the constructor keeps in InitToken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // 16 is the number of one-element non-compound sets at compoundSets indices 83 to 98.
        // Changing it without adding or removing matching entries breaks the 83 + 16 = 99 layout
        // that LastNodeType 98 matches.
        RegisterNonCompoundCount(16);
        return default(Nil);
    }

    /// <summary>
    /// Returns a new SparkTemplateReader on every call. Nothing is cached here, unlike the template
    /// in GetPrettyPrinterTemplate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
        => new SparkTemplateReader();

    /// <summary>
    /// On the first call, while template is still null, ReadTemplate reads SparkTemplate.pp for
    /// SparkPrettyPrinter and the result is stored in template. While template is non-null, later
    /// calls return that same object without reading the file again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        => template ??= ReadTemplate<SparkPrettyPrinter>("SparkTemplate.pp");

    /// <summary>
    /// The only reaction to a language-set update is a call to SparkPrettyPrinter.Reset. The cached
    /// template field is left as it is, so a template already read stays in use.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        SparkPrettyPrinter.Reset();
    }

    /// <summary>
    /// Every read returns the shared SparkPrettyPrinter.Instance rather than a new printer, so
    /// state kept in that printer is shared by all callers and is what OnLanguageSetUpdated resets.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => SparkPrettyPrinter.Instance;
}
