/*
 * Defines the Druid SQL dialect as a child of the ANSI SQL language services: one shared instance,
 * its comment and line-ending syntax, and the tables that describe its compound node types. A
 * static constructor creates the instance and then runs a one-time registration step.
 * CreateLanguageSetup builds four parallel tables (compound sets, descendant info, names, and a
 * name-to-index map) and places them in a LanguageSetup record whose parent is the SQL language.
 * The pretty-printer template is read once and cached, and DrPrettyPrinter is reset whenever the
 * language set is updated.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Text;
using Miberia.Druid.Sql.Tools.PrettyPrinter;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Miberia.AnsiSql.AST.SqlTaggedConstants;

#pragma warning disable IDE1006 // Naming Styles
namespace Miberia.Druid.Sql.Ast;

public partial class DrLanguageServices : LanguageServices
{
    /// <summary>
    /// Single shared instance, assigned in the static constructor before Init runs, so Init and
    /// anything it triggers can already reach it.
    /// </summary>
    public static DrLanguageServices Instance;
    /// <summary>
    /// Holds Init's result only so that the static constructor runs the registration call as part
    /// of type initialization; the stored value is always default.
    /// </summary>
    internal static Nil InitToken;

    static DrLanguageServices()
    {
        // The instance is created before Init so registration happens after it exists.
        Instance = new DrLanguageServices();
        InitToken = Init();
    }

    /// <summary>
    /// Dialect name reported to the base class.
    /// </summary>
    protected override string InitName => "DruidSql";

    /// <summary>
    /// Only "--" starts a line comment in this dialect.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks() => ImmutableArray.Create("--");

    protected override ImmutableArray<(string, string)> InitBlockCommentMarks() => [("/*", "*/")];

    /// <summary>
    /// Both the opening and the continuing mark for commented-out AST text are "--", and the third
    /// mark is null.
    /// </summary>
    protected override (string, string, string) InitCommentedAstMarks() => ("--", "--", null);

    /// <summary>
    /// Lines may end at carriage return, line feed, NEL (U+0085), line separator (U+2028) or
    /// paragraph separator (U+2029); the two flags are passed through to EolFinder as they stand.
    /// </summary>
    protected override EolFinder CreateEolFinder() => new(true, true, ['\r', '\n', '\u0085', '\u2028', '\u2029']);

    [ExcludeFromCodeCoverage]
    static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // The first 39 sets each hold a single tag, one for each compound name below plus Keyword.
        // The last five sets group tags: a broad group of clause, filter, aggregation and ordering
        // tags that leaves out InsertIntoBody, the native queries, ReplaceStatement and
        // SetVariableStatement; then the four native queries; the ten aggregations; the eleven
        // filters; and the two ordering tags.
        int[][] compoundSets = [
            [DrTaggedConstants.ClusteredBy],
            [DrTaggedConstants.InsertIntoBody],
            [DrTaggedConstants.PartitionedBy],
            [DrTaggedConstants.AndFilter],
            [DrTaggedConstants.AnyValueAggregation],
            [DrTaggedConstants.ApproxCountDistinctAggregation],
            [DrTaggedConstants.ContainsFilter],
            [DrTaggedConstants.CountAggregation],
            [DrTaggedConstants.Dimension],
            [DrTaggedConstants.EarliestAggregation],
            [DrTaggedConstants.FilteredAggregation],
            [DrTaggedConstants.Granularity],
            [DrTaggedConstants.GreaterThanFilter],
            [DrTaggedConstants.InFilter],
            [DrTaggedConstants.InsensitiveContainsFilter],
            [DrTaggedConstants.Interval],
            [DrTaggedConstants.JavascriptAggregation],
            [DrTaggedConstants.LatestAggregation],
            [DrTaggedConstants.LessThanFilter],
            [DrTaggedConstants.LikeFilter],
            [DrTaggedConstants.LimitSpec],
            [DrTaggedConstants.MaxAggregation],
            [DrTaggedConstants.MinAggregation],
            [DrTaggedConstants.NativeAggregationQuery],
            [DrTaggedConstants.NativeScanQuery],
            [DrTaggedConstants.NativeSearchQuery],
            [DrTaggedConstants.NativeUnsupportedQuery],
            [DrTaggedConstants.NotFilter],
            [DrTaggedConstants.OrderByAsc],
            [DrTaggedConstants.OrderByDesc],
            [DrTaggedConstants.OrFilter],
            [DrTaggedConstants.PostAggregation],
            [DrTaggedConstants.RegexFilter],
            [DrTaggedConstants.SelectorFilter],
            [DrTaggedConstants.SumAggregation],
            [DrTaggedConstants.OverwriteClause],
            [DrTaggedConstants.ReplaceStatement],
            [DrTaggedConstants.SetVariableStatement],
            [DrTaggedConstants.Keyword],
            [DrTaggedConstants.ClusteredBy, DrTaggedConstants.PartitionedBy, DrTaggedConstants.AndFilter, DrTaggedConstants.AnyValueAggregation, DrTaggedConstants.ApproxCountDistinctAggregation, DrTaggedConstants.ContainsFilter, DrTaggedConstants.CountAggregation, DrTaggedConstants.Dimension, DrTaggedConstants.EarliestAggregation, DrTaggedConstants.FilteredAggregation, DrTaggedConstants.Granularity, DrTaggedConstants.GreaterThanFilter, DrTaggedConstants.InFilter, DrTaggedConstants.InsensitiveContainsFilter, DrTaggedConstants.Interval, DrTaggedConstants.JavascriptAggregation, DrTaggedConstants.LatestAggregation, DrTaggedConstants.LessThanFilter, DrTaggedConstants.LikeFilter, DrTaggedConstants.LimitSpec, DrTaggedConstants.MaxAggregation, DrTaggedConstants.MinAggregation, DrTaggedConstants.NotFilter, DrTaggedConstants.OrderByAsc, DrTaggedConstants.OrderByDesc, DrTaggedConstants.OrFilter, DrTaggedConstants.PostAggregation, DrTaggedConstants.RegexFilter, DrTaggedConstants.SelectorFilter, DrTaggedConstants.SumAggregation, DrTaggedConstants.OverwriteClause],
            [DrTaggedConstants.NativeAggregationQuery, DrTaggedConstants.NativeScanQuery, DrTaggedConstants.NativeSearchQuery, DrTaggedConstants.NativeUnsupportedQuery],
            [DrTaggedConstants.AnyValueAggregation, DrTaggedConstants.ApproxCountDistinctAggregation, DrTaggedConstants.CountAggregation, DrTaggedConstants.EarliestAggregation, DrTaggedConstants.FilteredAggregation, DrTaggedConstants.JavascriptAggregation, DrTaggedConstants.LatestAggregation, DrTaggedConstants.MaxAggregation, DrTaggedConstants.MinAggregation, DrTaggedConstants.SumAggregation],
            [DrTaggedConstants.AndFilter, DrTaggedConstants.ContainsFilter, DrTaggedConstants.GreaterThanFilter, DrTaggedConstants.InFilter, DrTaggedConstants.InsensitiveContainsFilter, DrTaggedConstants.LessThanFilter, DrTaggedConstants.LikeFilter, DrTaggedConstants.NotFilter, DrTaggedConstants.OrFilter, DrTaggedConstants.RegexFilter, DrTaggedConstants.SelectorFilter],
            [DrTaggedConstants.OrderByAsc, DrTaggedConstants.OrderByDesc]
            ];

        // Flat runs, each made of a tag, a count, then that many tags. For example, Compound is
        // followed by 5 and then InsertIntoBody, ReplaceStatement, SetVariableStatement,
        // DrTaggedConstants.Compound and DrTaggedConstants.Stat, and Stat is followed by 3 and
        // three tags. If a count does not match the tags that follow it, every later run is
        // misread.
        int[]? descendantsInfo = [
            SqlTaggedConstants.Atom,
            1,
            DrTaggedConstants.Keyword,
            InsertIntoBody,
            1,
            DrTaggedConstants.InsertIntoBody,
            InsertStatementBody,
            1,
            DrTaggedConstants.InsertIntoBody,
            SqlTaggedConstants.Compound,
            5,
            DrTaggedConstants.InsertIntoBody,
            DrTaggedConstants.ReplaceStatement,
            DrTaggedConstants.SetVariableStatement,
            DrTaggedConstants.Compound,
            DrTaggedConstants.Stat,
            DataManipulationLanguage,
            1,
            DrTaggedConstants.ReplaceStatement,
            Stat,
            3,
            DrTaggedConstants.ReplaceStatement,
            DrTaggedConstants.SetVariableStatement,
            DrTaggedConstants.Stat,
            TransactionControlLanguage,
            1,
            DrTaggedConstants.SetVariableStatement];

        // 38 names in the same order as the first 38 singleton sets above. A name's position here
        // must equal its value in compoundMap.
        string[]? compoundNames = [
        "ClusteredBy", "InsertIntoBody", "PartitionedBy", "AndFilter", "AnyValueAggregation", "ApproxCountDistinctAggregation", "ContainsFilter", "CountAggregation", "Dimension", "EarliestAggregation", "FilteredAggregation", "Granularity", "GreaterThanFilter", "InFilter", "InsensitiveContainsFilter", "Interval", "JavascriptAggregation", "LatestAggregation", "LessThanFilter", "LikeFilter", "LimitSpec", "MaxAggregation", "MinAggregation", "NativeAggregationQuery", "NativeScanQuery", "NativeSearchQuery", "NativeUnsupportedQuery", "NotFilter", "OrderByAsc", "OrderByDesc", "OrFilter", "PostAggregation", "RegexFilter", "SelectorFilter", "SumAggregation", "OverwriteClause", "ReplaceStatement", "SetVariableStatement"
        ];

        // Maps each compound name to its index in compoundNames, from 0 to 37. Adding a compound
        // means updating this map, compoundNames, compoundSets and LastNodeType together.
        Dictionary<string, int>? compoundMap = new()
        {
            { "ClusteredBy",  0},
            { "InsertIntoBody",  1},
            { "PartitionedBy",  2},
            { "AndFilter",  3},
            { "AnyValueAggregation",  4},
            { "ApproxCountDistinctAggregation",  5},
            { "ContainsFilter",  6},
            { "CountAggregation",  7},
            { "Dimension",  8},
            { "EarliestAggregation",  9},
            { "FilteredAggregation",  10},
            { "Granularity",  11},
            { "GreaterThanFilter",  12},
            { "InFilter",  13},
            { "InsensitiveContainsFilter",  14},
            { "Interval",  15},
            { "JavascriptAggregation",  16},
            { "LatestAggregation",  17},
            { "LessThanFilter",  18},
            { "LikeFilter",  19},
            { "LimitSpec",  20},
            { "MaxAggregation",  21},
            { "MinAggregation",  22},
            { "NativeAggregationQuery",  23},
            { "NativeScanQuery",  24},
            { "NativeSearchQuery",  25},
            { "NativeUnsupportedQuery",  26},
            { "NotFilter",  27},
            { "OrderByAsc",  28},
            { "OrderByDesc",  29},
            { "OrFilter",  30},
            { "PostAggregation",  31},
            { "RegexFilter",  32},
            { "SelectorFilter",  33},
            { "SumAggregation",  34},
            { "OverwriteClause",  35},
            { "ReplaceStatement",  36},
            { "SetVariableStatement",  37}
        };

        // Parent links this dialect to the SQL language, and LastNodeType of 38 matches the number
        // of compound names. The record is written into the out parameter itself.
        setup = new LanguageSetup
        {
            Parent = SqlLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 38,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = "Dr"
        };
        // UnscopedRef allows returning a reference to the caller's out variable, so the caller
        // receives the same setup it passed in rather than a copy.
        return ref setup;
    }


    [ExcludeFromCodeCoverage]
    static Nil Init()
    {
        // Registers one non-compound node type, which matches the single Keyword tag that sits
        // outside compoundNames.
        RegisterNonCompoundCount(1);
        return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new DrTemplateReader();

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() =>
        template ??= ReadTemplate<DrPrettyPrinter>("DrTemplate.pp");

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // Clears DrPrettyPrinter's state so it is rebuilt against the updated language set.
        DrPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter =>
        DrPrettyPrinter.Instance;
}
