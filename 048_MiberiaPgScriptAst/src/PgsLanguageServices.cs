/*
 * Configures the Pgscripts language: its comment markers, end-of-line characters, node-type table
 * with names and groups, and pretty-printer template and instance. The language setup names
 * SqlLanguageServices.Instance as its parent. The static constructor creates the singleton and
 * then runs Init, which registers the non-compound count.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Text;
using SnowFlake.Common.Script.Ast;
using Miberia.Pg.Script.Tools.PrettyPrinter;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Script.Ast;

/// <summary>
/// The language services for Miberia.Pg.Script.Ast.
/// </summary>
public partial class PgsLanguageServices : LanguageServices
{
    /// <inheritdoc />
    protected override string InitName => "Pgscripts";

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
        return ("--", "--", null);
    }

    /// <inheritdoc />
    protected override EolFinder CreateEolFinder()
    {
        // Line ends are recognized at CR, LF, NEL (U+0085), and the Unicode line and paragraph
        // separators U+2028 and U+2029.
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
        // The first eleven sets each hold one node type: the four compounds, then seven others.
        // After them come group sets. Index 12 lists the same six types as the Atom set in
        // PgsTemplateReader, index 14 the same four as Compound, and index 15 the same two as
        // Stat. Indexes 11 and 13 are empty.
        int[] [] compoundSets = [
            [PgsTaggedConstants.CommandOption],
            [PgsTaggedConstants.EmtpyStat],
            [PgsTaggedConstants.StatWithTermination],
            [PgsTaggedConstants.Unit],
            [PgsTaggedConstants.Comma],
            [PgsTaggedConstants.Ident],
            [PgsTaggedConstants.Keyword],
            [PgsTaggedConstants.Literal],
            [PgsTaggedConstants.Operator],
            [PgsTaggedConstants.Punctuator],
            [PgsTaggedConstants.Whitespace],
            [],
            [PgsTaggedConstants.Punctuator, PgsTaggedConstants.Comma, PgsTaggedConstants.Ident, PgsTaggedConstants.Keyword, PgsTaggedConstants.Literal, PgsTaggedConstants.Operator],
            [],
            [ PgsTaggedConstants.CommandOption, PgsTaggedConstants.EmtpyStat, PgsTaggedConstants.StatWithTermination, PgsTaggedConstants.Unit],
            [ PgsTaggedConstants.EmtpyStat, PgsTaggedConstants.StatWithTermination ]];

        int[]? descendantsInfo = null;

        string[] compoundNames = ["CommandOption", "EmtpyStat", "StatWithTermination", "Unit"];
        // Each name maps to its position in compoundNames, so the two must be kept in the same
        // order.
        Dictionary<string, int> compoundMap = new() {{ "CommandOption", 0 }, { "EmtpyStat", 1 }, { "StatWithTermination", 2 }, { "Unit", 3 }};

        setup = new()
        {
            Parent = SqlLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 10,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = "Pgs"
        };

        // Returning by ref from an out parameter is only allowed because of UnscopedRef. The
        // caller gets back a reference to its own variable.
        return ref setup;
    }

    /// <summary>
    /// Initializes the language services.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Seven is the number of single-type entries in compoundSets outside the four compound
        // names, from Comma through Whitespace.
        RegisterNonCompoundCount(7);

        return new();
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new PgsTemplateReader();

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate() => template ??= ReadTemplate<PgsPrettyPrinter>("PgsTemplate.pp");
    
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated() => PgsPrettyPrinter.Reset();

    /// <summary>
    /// Gets the singleton instance of the Pg.net pretty printer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => PgsPrettyPrinter.Instance;

    static PgsLanguageServices()
    {
        // Instance is assigned before Init runs, so it is already set during registration. Storing
        // Init's result in InitToken makes the registration part of type initialization.
        Instance = new PgsLanguageServices();
        InitToken = Init();
    }
}
