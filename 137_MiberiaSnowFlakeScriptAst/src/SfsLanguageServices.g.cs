using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Miberia.SnowFlake.Script.Tools.PrettyPrinter;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.LanguageServices;
using static Miberia.SnowFlake.Script.Ast.SfsLanguageServices;

namespace Miberia.SnowFlake.Script.Ast;

public enum Keyword
{
    Define = 0,
    Load,
    Off,
    Options,
    Opts,
    Print,
    Set,
    Source,
    Spool,
    System,
    Variables,
    Vars,
    /// <summary>
    /// Must stay last: its value gives the number of keywords.
    /// </summary>
    LAST // DON'T DELETE THIS!
}

public enum Punctuator
{
    Assign = 0,
    ExclamationMark,
    Comma,
    Lpar,
    Rpar,
    Semicolon,
    Slash,
    /// <summary>
    /// Must stay last: its value gives the number of punctuators.
    /// </summary>
    LAST // DON'T DELETE THIS!
}

public enum StatementTerminationEnum
{
    BlankLine = 0,
    SlashLine = 1,
    /// <summary>
    /// Values are explicit and not contiguous, so do not reorder or renumber by position.
    /// </summary>
    Semicolon = 5,
}

public class SfsLanguageServices : LanguageServices
{
    protected override string InitName => "SfScript";

    protected override ImmutableArray<string> InitLineCommentMarks()
        => ImmutableArray.Create("--");

    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        => ImmutableArray.Create(("/*", "*/"));

    /// <summary>
    /// Commented-out nodes are wrapped with "--" at both ends and no third mark.
    /// </summary>
    protected override ValueTuple<string, string, string> InitCommentedAstMarks()
        => ("--", "--", null);

    /// <summary>
    /// Besides CR and LF, NEL, line separator and paragraph separator also end a line.
    /// </summary>
    protected override EolFinder CreateEolFinder()
        => new(true, true, '\r', '\n', '\x85', '\u2028', '\u2029');

    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        var compounds = Array.Empty<int>();

        // The first twelve entries follow the compound order of compoundNames and compoundMap, and
        // the next six follow the non-compound kinds; new kinds must be inserted at the matching
        // index in all three.
        int[][] compoundSets =
        {
            new[] { (int)SfsTaggedConstants.EmptyStat },
            new[] { (int)SfsTaggedConstants.StatWithTermination },
            new[] { (int)SfsTaggedConstants.Unit },
            new[] { (int)SfsTaggedConstants.AssignmentStatement },
            new[] { (int)SfsTaggedConstants.Define },
            new[] { (int)SfsTaggedConstants.Load },
            new[] { (int)SfsTaggedConstants.Options },
            new[] { (int)SfsTaggedConstants.Print },
            new[] { (int)SfsTaggedConstants.ScriptStatement },
            new[] { (int)SfsTaggedConstants.Set },
            new[] { (int)SfsTaggedConstants.Spool },
            new[] { (int)SfsTaggedConstants.System },
            new[] { (int)SfsTaggedConstants.Ident },
            new[] { (int)SfsTaggedConstants.Keyword },
            new[] { (int)SfsTaggedConstants.Punctuator },
            new[] { (int)SfsTaggedConstants.StatementTermination },
            new[] { (int)SfsTaggedConstants.TextArgument },
            new[] { (int)SfsTaggedConstants.Whitespace },
            new[] { (int)SfsTaggedConstants.Ident, (int)SfsTaggedConstants.Keyword, (int)SfsTaggedConstants.Punctuator, (int)SfsTaggedConstants.StatementTermination, (int)SfsTaggedConstants.TextArgument },
            compounds,
            compounds,
            new[] { (int)SfsTaggedConstants.EmptyStat, (int)SfsTaggedConstants.StatWithTermination, (int)SfsTaggedConstants.Unit, (int)SfsTaggedConstants.AssignmentStatement, (int)SfsTaggedConstants.ScriptStatement, (int)SfsTaggedConstants.Define, (int)SfsTaggedConstants.Load, (int)SfsTaggedConstants.Options, (int)SfsTaggedConstants.Print, (int)SfsTaggedConstants.Set, (int)SfsTaggedConstants.Spool, (int)SfsTaggedConstants.System },
            new[] { (int)SfsTaggedConstants.EmptyStat, (int)SfsTaggedConstants.StatWithTermination, (int)SfsTaggedConstants.ScriptStatement, (int)SfsTaggedConstants.Define, (int)SfsTaggedConstants.Load, (int)SfsTaggedConstants.Options, (int)SfsTaggedConstants.Print, (int)SfsTaggedConstants.Set, (int)SfsTaggedConstants.Spool, (int)SfsTaggedConstants.System }
        };

        int[]? descendantsInfo = null;

        var compoundNames = new[]{
            "EmptyStat",
            "StatWithTermination",
            "Unit",
            "AssignmentStatement",
            "Define",
            "Load",
            "Options",
            "Print",
            "ScriptStatement",
            "Set",
            "Spool",
            "System"
        };

        // Each index must equal the entry's position in compoundNames, for example "Spool" at 10.
        var compoundMap = new Dictionary<string, int>{
            { "EmptyStat",                0 },
            { "StatWithTermination",      1 },
            { "Unit",                     2 },
            { "AssignmentStatement",      3 },
            { "Define",                   4 },
            { "Load",                     5 },
            { "Options",                  6 },
            { "Print",                    7 },
            { "ScriptStatement",          8 },
            { "Set",                      9 },
            { "Spool",                    10 },
            { "System",                   11 }
        };

        setup = default;
        setup.Parent = null;
        setup.Extent = 0;
        // 17 is the index of the last kind: twelve compounds (0 to 11) plus six non-compound kinds
        // (12 to 17).
        setup.LastNodeType = 17;
        setup.CompoundSets = compoundSets;
        setup.DescendantsInfo = descendantsInfo;
        setup.CompoundNames = compoundNames;
        setup.CompoundMap = compoundMap;
        setup.Prefix = "Sfs";
        return ref setup;
    }

    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Six non-compound kinds: Ident, Keyword, Punctuator, StatementTermination, TextArgument
        // and Whitespace.
        RegisterNonCompoundCount(6);
        return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
        => new SfsTemplateReader();

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        => template ??= ReadTemplate<SfsPrettyPrinter>("SfsTemplate.pp");

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // The printer is reset so that it does not keep state built for the earlier language set.
        SfsPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter
        => SfsPrettyPrinter.Instance;

    public static SfsLanguageServices Instance;
    internal static Nil InitToken;

    static SfsLanguageServices() // Static constructor to avoid beforefieldinit optimization.
    {
        // Instance is assigned before Init runs, so registration happens only after the singleton
        // exists.
        Instance = new SfsLanguageServices();
        InitToken = Init();
    }
}
