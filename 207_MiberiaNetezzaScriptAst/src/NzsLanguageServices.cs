/*
 * Describes the Netezza script language to the shared language framework: its name, comment
 * syntax, line endings, node-kind tables and pretty printer. The static constructor creates the
 * singleton Instance and then runs Init once. CreateLanguageSetup builds the tables that tie this
 * language to its parent, the Pg script language.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;

using Miberia.Netezza.Script.Tools.PrettyPrinter;

namespace Miberia.Netezza.Script.Ast;

public partial class NzsLanguageServices : LanguageServices
{
    protected override string InitName { get { return "NzsScripts"; } }
    protected override ImmutableArray<string> InitLineCommentMarks()
    {
        return ["--"];
    }
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        return [("/*", "*/")];
    }
    protected override (string, string, string) InitCommentedAstMarks()
    {
        return ("--", "--", null);
    }
    protected override EolFinder CreateEolFinder()
    {
        // Line ends are recognised at CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH
        // SEPARATOR (U+2029).
        return new EolFinder(true, false, '\r', '\n', '\u0085', '\u2028', '\u2029');
    }

    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        int[] EmptyArray = Array.Empty<int>();
        // There are fifteen sets. The first ten hold one tag each: EmptyStat, StatWithTermination,
        // Unit, then the seven atom kinds. The rest are empty or combined groups, such as the six
        // atom tags together and the two statement kinds together.
        int[][] compoundSets =
        [
            [NzsTaggedConstants.EmptyStat],
            [NzsTaggedConstants.StatWithTermination],
            [NzsTaggedConstants.Unit],
            [NzsTaggedConstants.Comma],
            [NzsTaggedConstants.Ident],
            [NzsTaggedConstants.Keyword],
            [NzsTaggedConstants.Literal],
            [NzsTaggedConstants.Operator],
            [NzsTaggedConstants.Punctuator],
            [NzsTaggedConstants.Whitespace],
            EmptyArray,
            [NzsTaggedConstants.Punctuator, NzsTaggedConstants.Comma, NzsTaggedConstants.Ident, NzsTaggedConstants.Keyword, NzsTaggedConstants.Literal, NzsTaggedConstants.Operator],
            EmptyArray,
            [NzsTaggedConstants.EmptyStat, NzsTaggedConstants.StatWithTermination],
            [NzsTaggedConstants.EmptyStat, NzsTaggedConstants.StatWithTermination],
        ];
        // Each row gives a parent-language tag, the count 1 and one Nzs tag, pairing both the Pg
        // Unit and the Pg Compound tags with NzsTaggedConstants.Unit.
        int[] descendantsInfo =
        [
            Miberia.Pg.Script.Ast.PgsTaggedConstants.Unit, 1, NzsTaggedConstants.Unit,
            Miberia.Pg.Script.Ast.PgsTaggedConstants.Compound, 1, NzsTaggedConstants.Unit,
        ];
        string[] compoundNames = ["EmptyStat", "StatWithTermination", "Unit"];
        // Gives each name the same index it has in compoundNames: 0, 1 and 2.
        Dictionary<string, int> compoundMap = new Dictionary<string, int>(){{ "EmptyStat", 0}, { "StatWithTermination", 1}, { "Unit", 2}};
        setup = new LanguageSetup()
        {
            Parent = Miberia.Pg.Script.Ast.PgsLanguageServices.Instance,
            Extent = 2,
            LastNodeType = 9,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = "Nzs",
        };
        return ref setup;
    }
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // The 7 equals the number of single-tag atom sets in compoundSets, Comma through
        // Whitespace.
        RegisterNonCompoundCount(7);
        return new Nil();
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
    {
        return new NzsTemplateReader();
    }

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        // The template is read from NzsTemplate.pp on the first call and cached in template; later
        // calls return the cached object.
        return template ??= ReadTemplate<NzsPrettyPrinter>("NzsTemplate.pp");
    }

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        NzsPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => NzsPrettyPrinter.Instance;

    static NzsLanguageServices()
    {
        // Instance is assigned before Init runs, and Init's Nil result is kept in InitToken so
        // that the registration happens during static initialization.
        Instance = new NzsLanguageServices();
        InitToken = Init();
    }
}
