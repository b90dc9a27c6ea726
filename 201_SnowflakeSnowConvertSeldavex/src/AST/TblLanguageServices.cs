/*
 * Defines the language's settings. These cover its name, "//" line comments and "<!-- -->" block
 * comments, the characters treated as line ends, and the node-type layout. They also cover the
 * template reader and the pretty printer. The static constructor creates Instance first and then
 * runs Init, which registers one non-compound node type. The pretty-printer template is read once
 * and then reused. When the language set changes, the printer's shared state is reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.LanguageServices;

namespace Snowflake.SnowConvert.Seldavex.AST;

public partial class TblLanguageServices : LanguageServices
{
    // The language's name (the printer's Language) and the instance and init token that the static
    // constructor sets; the first commit's half of the class that declares them is not in the tree.
    public const string Seldavex = "Tbl";
    public static readonly TblLanguageServices Instance;
    internal static readonly Nil InitToken;
    protected override string InitName => TblLanguageServices.Seldavex;
    /// <summary>
    /// Only "//" starts a line comment.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks()
    {
        return ImmutableArray.Create("//");
    }
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        // Block comments use one pair of markers, "<!--" and "-->".
        return ImmutableArray.Create(
        ("<!--", "-->")
    );
    }
    protected override (string, string, string?) InitCommentedAstMarks()
    {
        // Commented-out AST is wrapped in the same markers as block comments, with null for the
        // third value.
        return ("<!--", "-->", null);
    }
    protected override Miberia.Common.Text.EolFinder CreateEolFinder()
    {
        // Line ends are carriage return, line feed, NEL, line separator and paragraph separator.
        return new Miberia.Common.Text.EolFinder(
            true, false,
            ['\r', '\n', '\u0085', '\u2028', '\u2029']
        );
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([System.Diagnostics.CodeAnalysis.UnscopedRef] out LanguageSetup setup)
    {
        // The table has four rows, each listing one tagged constant: Document, Ident, Ident,
        // Document.
        int[][] map = [
            [TblTaggedConstants.Document],
            [TblTaggedConstants.Ident],
            [TblTaggedConstants.Ident],
            [TblTaggedConstants.Document],
        ];
        // Spreading an empty array in front of map leaves a new array holding the same rows as
        // map.
        int[][] childsCompoundSets = [
            ..Array.Empty<int[]>(),
            ..map
        ];
        int[]? descendantsInfo = null;
        string[] names = [
            "Document",
        ];
        Dictionary<string, int> dict = new()
        {
            { "Document", TblConstants.Document },
        };
        // Only "Document" is named and mapped, and LastNodeType is 1.
        setup = new()
        {
            Parent = null,
            Extent = 0,
            LastNodeType = 1,
            CompoundSets = childsCompoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = names,
            CompoundMap = dict,
            Prefix = Seldavex
        };
        // The returned reference points at the caller's out variable, which is what UnscopedRef
        // permits.
        return ref setup;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        LanguageServices.RegisterNonCompoundCount(1);
        return default;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.Tools.PrettyPrinter.TemplateReader GetTemplateReader()
    {
        return new TblTemplateReader();
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.Tools.PrettyPrinter.SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        // The ??= operator caches the first template read into template, so "TblTemplate.pp" is
        // read only once per instance.
        return template ??= this.ReadTemplate<Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter.TblPrettyPrinter>("TblTemplate.pp");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // The printer is reset whenever the language set changes, so that it cannot keep state
        // built for the old set.
        Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter.TblPrettyPrinter.Reset();
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.Tools.PrettyPrinter.IPrettyPrinter PrettyPrinter => Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter.TblPrettyPrinter.Instance;
    /// <summary>
    /// Instance is assigned before Init runs, so Init's registration happens after the instance
    /// exists. Both fields are set once, here.
    /// </summary>
    static TblLanguageServices()
    {
        Instance = new();
        InitToken = Init();
    }
}
