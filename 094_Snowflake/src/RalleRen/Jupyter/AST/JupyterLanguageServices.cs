/*
 * Registers Jupyter as a language layered on top of the JSON language, and supplies its lexical
 * settings and its pretty-printing. The static constructor first creates the single Instance and
 * then calls Init. CreateLanguageSetup builds tables that describe the Jupyter node tags, the
 * compound groups they belong to, and how JSON tags map to Jupyter tags. compoundNames and
 * compoundMap share positions in these tables. The overrides provide the comment marks, the
 * line-end characters, the template reader and a pretty-printer template that is read once and
 * then cached.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;

using Json.AST;

using Miberia.Common.Text;
using Tools.PrettyPrinter;

[ExcludeFromCodeCoverage]
public partial class JupyterLanguageServices : LanguageServices
{
    public static readonly JupyterLanguageServices Instance;

    internal static Nil InitToken;

    /// <summary>
    /// Instance is assigned before Init runs, so the instance already exists when the non-compound
    /// count is registered.
    /// </summary>
    static JupyterLanguageServices()
    {
        Instance = new JupyterLanguageServices();
        InitToken = Init();
    }

    protected override string InitName => "Jupyter";

    protected override ImmutableArray<string> InitLineCommentMarks()
    {
        // Only the hash sign starts a line comment.
        return ImmutableArray.Create("#");
    }

    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        // Triple single quotes both open and close a block comment, so the same mark is used at
        // both ends.
        return ImmutableArray.Create(("'''", "'''"));
    }

    protected override (string, string, string) InitCommentedAstMarks()
    {
        // Commented-out nodes use # as both of the first two markers, and the third part is null.
        return ("#", "#", null);
    }

    protected override EolFinder CreateEolFinder()
    {
        // Carriage return and line feed both count as line-end characters.
        return new EolFinder(true, false, ['\r', '\n']);
    }

    [ExcludeFromCodeCoverage]
    static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // The first 22 entries each hold a single tag, one per node kind: the 16 compounds in
        // compoundNames order, followed by the 6 leaf kinds from MagicId through Text. The 7
        // entries after them group kinds together: all six leaf kinds, all ten elements, the four
        // magic string elements, the Python elements, the Scala elements, the Sql array element,
        // and the four magic commands.
        int[][] compoundSets =
        [
            [JupyterTaggedConstants.ArrayPythonElement],
            [JupyterTaggedConstants.ArrayScalaElement],
            [JupyterTaggedConstants.ArraySqlElement],
            [JupyterTaggedConstants.MagicStringGeneralElement],
            [JupyterTaggedConstants.MagicStringPythonElement],
            [JupyterTaggedConstants.MagicStringScalaElement],
            [JupyterTaggedConstants.MagicStringSqlElement],
            [JupyterTaggedConstants.StringPythonElement],
            [JupyterTaggedConstants.StringScalaElement],
            [JupyterTaggedConstants.StringSqlElement],
            [JupyterTaggedConstants.CodeCell],
            [JupyterTaggedConstants.MagicCommand],
            [JupyterTaggedConstants.MagicPythonCommand],
            [JupyterTaggedConstants.MagicScalaCommand],
            [JupyterTaggedConstants.MagicSqlCommand],
            [JupyterTaggedConstants.MarkdownCell],
            [JupyterTaggedConstants.MagicId],
            [JupyterTaggedConstants.Punctuator],
            [JupyterTaggedConstants.PythonKeyword],
            [JupyterTaggedConstants.ScalaKeyword],
            [JupyterTaggedConstants.SqlKeyword],
            [JupyterTaggedConstants.Text],
            [
                JupyterTaggedConstants.MagicId,
                JupyterTaggedConstants.Punctuator,
                JupyterTaggedConstants.PythonKeyword,
                JupyterTaggedConstants.ScalaKeyword,
                JupyterTaggedConstants.SqlKeyword,
                JupyterTaggedConstants.Text,
            ],
            [
                JupyterTaggedConstants.ArrayPythonElement,
                JupyterTaggedConstants.ArrayScalaElement,
                JupyterTaggedConstants.ArraySqlElement,
                JupyterTaggedConstants.MagicStringGeneralElement,
                JupyterTaggedConstants.MagicStringPythonElement,
                JupyterTaggedConstants.MagicStringScalaElement,
                JupyterTaggedConstants.MagicStringSqlElement,
                JupyterTaggedConstants.StringPythonElement,
                JupyterTaggedConstants.StringScalaElement,
                JupyterTaggedConstants.StringSqlElement,
            ],
            [
                JupyterTaggedConstants.MagicStringGeneralElement,
                JupyterTaggedConstants.MagicStringPythonElement,
                JupyterTaggedConstants.MagicStringScalaElement,
                JupyterTaggedConstants.MagicStringSqlElement,
            ],
            [JupyterTaggedConstants.ArrayPythonElement, JupyterTaggedConstants.StringPythonElement],
            [JupyterTaggedConstants.ArrayScalaElement, JupyterTaggedConstants.StringScalaElement],
            [JupyterTaggedConstants.ArraySqlElement],
            [
                JupyterTaggedConstants.MagicCommand,
                JupyterTaggedConstants.MagicPythonCommand,
                JupyterTaggedConstants.MagicScalaCommand,
                JupyterTaggedConstants.MagicSqlCommand,
            ],
        ];
        // A flat list of runs, each made of a JSON tag, a count, and then that many Jupyter tags.
        // For example, Members, 2 is followed by CodeCell and MarkdownCell. Compound, 4 is
        // followed by four tags, and the next run starts directly after them.
        int[] descendantsInfo =
        [
            JsonTaggedConstants.Members, 2, JupyterTaggedConstants.CodeCell, JupyterTaggedConstants.MarkdownCell,
            JsonTaggedConstants.Compound, 4, JupyterTaggedConstants.CodeCell, JupyterTaggedConstants.MarkdownCell, JupyterTaggedConstants.Element, JupyterTaggedConstants.Compound,
            JsonTaggedConstants.Atom, 1, JupyterTaggedConstants.Atom,
            JsonTaggedConstants.Element, 1, JupyterTaggedConstants.Element,
        ];
        string[] compoundNames =
        [
            "ArrayPythonElement",
            "ArrayScalaElement",
            "ArraySqlElement",
            "MagicStringGeneralElement",
            "MagicStringPythonElement",
            "MagicStringScalaElement",
            "MagicStringSqlElement",
            "StringPythonElement",
            "StringScalaElement",
            "StringSqlElement",
            "CodeCell",
            "MagicCommand",
            "MagicPythonCommand",
            "MagicScalaCommand",
            "MagicSqlCommand",
            "MarkdownCell",
        ];
        // Each value is the name's position in compoundNames; for example, CodeCell is 10 in both.
        // Adding a compound therefore means changing this map, compoundNames and compoundSets
        // together.
        var compoundMap = new Dictionary<string, int>()
        {
            { "ArrayPythonElement", 0 },
            { "ArrayScalaElement", 1 },
            { "ArraySqlElement", 2 },
            { "MagicStringGeneralElement", 3 },
            { "MagicStringPythonElement", 4 },
            { "MagicStringScalaElement", 5 },
            { "MagicStringSqlElement", 6 },
            { "StringPythonElement", 7 },
            { "StringScalaElement", 8 },
            { "StringSqlElement", 9 },
            { "CodeCell", 10 },
            { "MagicCommand", 11 },
            { "MagicPythonCommand", 12 },
            { "MagicScalaCommand", 13 },
            { "MagicSqlCommand", 14 },
            { "MarkdownCell", 15 },
        };

        // LastNodeType 21 is the zero-based position of Text, the last single-tag entry in
        // compoundSets.
        setup = new LanguageSetup()
        {
            Parent = JsonLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 21,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = compoundNames,
            CompoundMap = compoundMap,
            Prefix = "Jupyter",
        };
        // UnscopedRef on the out parameter lets the method return a reference to it rather than a
        // copy.
        return ref setup;
    }

    [ExcludeFromCodeCoverage]
    static Nil Init()
    {
        // Six matches the leaf kinds MagicId, Punctuator, PythonKeyword, ScalaKeyword, SqlKeyword
        // and Text, which have tags and single-tag sets but no entry in compoundNames.
        RegisterNonCompoundCount(6);

        return new Nil();
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader()
    {
        return new JupyterTemplateReader();
    }

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        // The template is read from JupyterTemplate.pp on the first request and taken from the
        // field on later calls.
        return template ??= ReadTemplate<JupyterPrettyPrinter>("JupyterTemplate.pp");
    }

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // The pretty printer is reset whenever the language set changes.
        JupyterPrettyPrinter.Reset();
    }

    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => JupyterPrettyPrinter.Instance;
}
