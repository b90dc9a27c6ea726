// Added: RSsLanguageServices of the Redshift script AST is used by the first commit (154's RSsEmit, the
// atoms and nodes, 204 RSToSnow) but not held by it; written on the pattern of its twin PgsLanguageServices of
// 048_MiberiaPgScriptAst, with the node kinds of RSsConstants (no command-option node).
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using SnowFlake.Common.Script.Ast;
using Miberia.RS.Script.Tools.PrettyPrinter;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Script.Ast;

/// <summary>
/// The language services for Miberia.Pg.Script.Ast.
/// </summary>
public partial class RSsLanguageServices : LanguageServices
{
    /// <inheritdoc />
    protected override string InitName => "RSscripts";

    /// <inheritdoc />
    protected override ImmutableArray<string> InitLineCommentMarks()
    {
        return ["--"];
    }

    /// <inheritdoc />
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        return [("/*", "*/")];
    }

    /// <inheritdoc />
    protected override (string, string, string?) InitCommentedAstMarks()
    {
        // When a tree node is written out commented, each line is wrapped in "--" line comments;
        // the third mark is left null.
        return ("--", "--", null);
    }

    /// <inheritdoc />
    protected override EolFinder CreateEolFinder()
    {
        // Besides CR and LF, this also treats NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH
        // SEPARATOR (U+2029) as line ends.
        return new EolFinder(true, true, ['\r', '\n', '\x85', '\x2028', '\x2029']);
    }

    /// <summary>
    /// Initializes the language setup.
    /// </summary>
    /// <param name="setup">The language setup.</param>
    /// <returns>The initialized language setup.</returns>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // One entry per tagged constant, in constant order: the three compound kinds, then the seven
        // non-compound kinds, then the named sets TextComment, Atom, Comment, Compound and Stat (the
        // order of RSsConstants).
        int[] [] compoundSets = [
            [RSsTaggedConstants.EmtpyStat],
            [RSsTaggedConstants.StatWithTermination],
            [RSsTaggedConstants.Unit],
            [RSsTaggedConstants.Comma],
            [RSsTaggedConstants.Ident],
            [RSsTaggedConstants.Keyword],
            [RSsTaggedConstants.Literal],
            [RSsTaggedConstants.Operator],
            [RSsTaggedConstants.Punctuator],
            [RSsTaggedConstants.Whitespace],
            [],
            [RSsTaggedConstants.Punctuator, RSsTaggedConstants.Comma, RSsTaggedConstants.Ident, RSsTaggedConstants.Keyword, RSsTaggedConstants.Literal, RSsTaggedConstants.Operator],
            [],
            [ RSsTaggedConstants.EmtpyStat, RSsTaggedConstants.StatWithTermination, RSsTaggedConstants.Unit],
            [ RSsTaggedConstants.EmtpyStat, RSsTaggedConstants.StatWithTermination ]];

        int[]? descendantsInfo = null;

        // compoundNames and compoundMap must list the compounds in the same order as the first
        // three compoundSets entries. For example, "Unit" is at index 2 in all three.
        string[] compoundNames = ["EmtpyStat", "StatWithTermination", "Unit"];
        Dictionary<string, int> compoundMap = new() {{ "EmtpyStat", 0 }, { "StatWithTermination", 1 }, { "Unit", 2 }};

        setup = new()
        {
            Parent = SqlLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 9,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = "RSs"
        };

        return ref setup;
    }

    /// <summary>
    /// Initializes the language services.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Seven non-compound node kinds: Comma, Ident, Keyword, Literal, Operator, Punctuator and
        // Whitespace.
        RegisterNonCompoundCount(7);

        return new();
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new RSsTemplateReader();

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<RSsPrettyPrinter>("RSsTemplate.pp");
    
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() => RSsPrettyPrinter.Reset();

    /// <summary>
    /// Gets the singleton instance of the Redshift script pretty printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => RSsPrettyPrinter.Instance;

    static RSsLanguageServices()
    {
        // Instance is assigned before Init runs, so the registration in Init happens after the
        // singleton already exists.
        Instance = new RSsLanguageServices();
        InitToken = Init();
    }
}
