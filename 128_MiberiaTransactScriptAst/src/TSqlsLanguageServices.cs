/*
 * Describes the T-SQL script language to the language-services layer, with the ANSI SQL services
 * as its parent. It supplies the language name, comment syntax, line endings, pretty printer and
 * template reader. The static constructor creates the single Instance and then runs Init, which
 * registers five non-compound node kinds. CreateLanguageSetup lays out the node-kind sets, names
 * and name-to-index map for the five compound kinds Batch, EmptyStat, Go, Stat and Unit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using Miberia.Transact.Script.Tools.PrettyPrinter;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast;

public class TSqlsLanguageServices : LanguageServices
{
    protected override string InitName => "TSqlScript";

    protected override ImmutableArray<string> InitLineCommentMarks()
        => ImmutableArray.Create<string>(
            "--"
            );

    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        => ImmutableArray.Create<(string, string)>(
            ("/*", "*/")
            );

    protected override (string, string, string) InitCommentedAstMarks()
        => ("--", "--", null);

    /// <summary>
    /// Treats CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH SEPARATOR (U+2029) as
    /// line-end characters.
    /// </summary>
    protected override EolFinder CreateEolFinder()
        => new EolFinder(true, true, ['\r', '\n', '\u0085', '\u2028', '\u2029']);

    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup(
        [UnscopedRef] out LanguageSetup setup
        )
    {
        var aux0 = Array.Empty<int>();
        // The first ten entries are one-kind sets: the five compounds, then five non-compound
        // kinds. After them come the four token kinds other than WhiteSpace, a set holding only
        // Go, the empty set aux0, and the set of all five compound kinds.
        var CompoundSets = new int[][]{
            [TSqlsTaggedConstants.Batch],
            [TSqlsTaggedConstants.EmptyStat],
            [TSqlsTaggedConstants.Go],
            [TSqlsTaggedConstants.Stat],
            [TSqlsTaggedConstants.Unit],
            [TSqlsTaggedConstants.Ident],
            [TSqlsTaggedConstants.Keyword],
            [TSqlsTaggedConstants.Punctuator],
            [TSqlsTaggedConstants.StatementTermination],
            [TSqlsTaggedConstants.WhiteSpace],
            [TSqlsTaggedConstants.Ident, TSqlsTaggedConstants.Keyword, TSqlsTaggedConstants.Punctuator, TSqlsTaggedConstants.StatementTermination],
            [TSqlsTaggedConstants.Go],
            aux0,
            [TSqlsTaggedConstants.Batch, TSqlsTaggedConstants.EmptyStat, TSqlsTaggedConstants.Go, TSqlsTaggedConstants.Stat, TSqlsTaggedConstants.Unit],
            };
        var DescendantsInfo = (int[])null;
        // Names and map must agree: a name's position in CompoundNames is its value in
        // CompoundMap, so Stat at position 3 maps to 3.
        var CompoundNames = new string[]{
            "Batch",
            "EmptyStat",
            "Go",
            "Stat",
            "Unit",
            };
        var CompoundMap = new Dictionary<string, int>{            { "Batch", 0 },            { "EmptyStat", 1 },            { "Go", 2 },            { "Stat", 3 },            { "Unit", 4 },};
        // LastNodeType 9 is one less than the ten node kinds listed in the one-kind sets.
        setup = new LanguageSetup
        {
            Parent = SqlLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 9,
            CompoundSets = CompoundSets,
            DescendantsInfo = DescendantsInfo,
            CompoundNames = CompoundNames,
            CompoundMap = CompoundMap,
            Prefix = "TSqls",
        };
        // UnscopedRef on the out parameter is what allows returning a ref to it; the caller gets a
        // reference to its own variable.
        return ref setup;
    }

    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        RegisterNonCompoundCount(5);
        return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() 
        => new TSqlsTemplateReader();

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        => template ?? (template = ReadTemplate<TSqlsPrettyPrinter>("TSqlsTemplate.pp"));

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        TSqlsPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => Tools.PrettyPrinter.TSqlsPrettyPrinter.Instance;

    // Added: the callers (node classes, TSqlsEmit, the script parser) read Instance and InitToken, which
    // the static constructor assigns but the first commit does not declare (the form of SqlLanguageServices).
    public static TSqlsLanguageServices Instance;
    internal static Nil InitToken;

    /// <summary>
    /// Runs once, before any static member is first used, so Instance and InitToken are set before
    /// any caller reads them.
    /// </summary>
    static TSqlsLanguageServices() {
        Instance = new TSqlsLanguageServices();
        InitToken = Init();
    }
}
