/*
 * Supplies the language description for Databricks notebooks: its name, comment markers,
 * end-of-line handling, pretty-printer template and printer. A singleton is created in the static
 * constructor, which also registers a non-compound count of three with LanguageServices.
 * CreateLanguageSetup assembles a LanguageSetup that uses the JSON language services as its
 * parent. It also fills in parallel arrays of compound tag sets, compound names and a
 * name-to-index map.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Databricks.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Databricks.AST;


/// <summary>
/// Provides language services for Databricks notebook content.
/// </summary>
[ExcludeFromCodeCoverage]
public class DbxLanguageServices
: LanguageServices
{
    protected override string InitName { get => "Databricks"; }

    /// <summary>
    /// Line comments start with "#", the Python comment marker.
    /// </summary>
    protected override ImmutableArray<string> InitLineCommentMarks()
    {
        return ImmutableArray.Create("#");
    }

    /// <summary>
    /// Block comments open and close with the same triple-quote mark, so the closing mark is not
    /// distinct from the opening one.
    /// </summary>
    protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        return ImmutableArray.Create(
            (OpeningMark: "'''", ClosingMark: "'''")
        );
    }

    /// <summary>
    /// Commented-out AST is wrapped in "#" on both sides, and no per-line mark is set.
    /// </summary>
    protected override (string, string, string) InitCommentedAstMarks()
    {
        return (
        OpeningMark: "#",
        ClosingMark: "#",
        CommentLineMark: null);
    }

    protected override EolFinder CreateEolFinder()
    {
        // End of line is detected using carriage return and line feed, with the two flags passed
        // as given.
        return new EolFinder(true, false, '\r', '\n');
    }

    /// <summary>
    /// Fills the caller's out variable and returns a reference to it. The [UnscopedRef] attribute
    /// is what allows a ref to that out parameter to be returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // Produces 20 tag sets. The first 13 follow the order of the names array, then come single
        // sets for Name, Punctuator and Text. After those come a three-tag set of those same three
        // and two four-tag sets of the command tags. The last is a nine-tag set of the element
        // tags.
        var perfectToBe = () => new[]
        {
            new[] { DbxTaggedConstants.MagicCommand },
            new[] { DbxTaggedConstants.MagicPythonCommand },
            new[] { DbxTaggedConstants.MagicScalaCommand },
            new[] { DbxTaggedConstants.MagicSqlCommand },
            new[] { DbxTaggedConstants.MagicOtherElement },
            new[] { DbxTaggedConstants.MagicPythonElement },
            new[] { DbxTaggedConstants.MagicScalaElement },
            new[] { DbxTaggedConstants.MagicSqlElement },
            new[] { DbxTaggedConstants.PythonImplicitImportsElement },
            new[] { DbxTaggedConstants.ScalaImplicitImportsElement },
            new[] { DbxTaggedConstants.StringPythonElement },
            new[] { DbxTaggedConstants.StringScalaElement },
            new[] { DbxTaggedConstants.StringSqlElement },
            new[] { DbxTaggedConstants.Name },
            new[] { DbxTaggedConstants.Punctuator },
            new[] { DbxTaggedConstants.Text },
            new[] { DbxTaggedConstants.Name, DbxTaggedConstants.Punctuator, DbxTaggedConstants.Text },
            new[] { DbxTaggedConstants.MagicCommand, DbxTaggedConstants.MagicPythonCommand, DbxTaggedConstants.MagicScalaCommand, DbxTaggedConstants.MagicSqlCommand },
            new[] { DbxTaggedConstants.MagicCommand, DbxTaggedConstants.MagicPythonCommand, DbxTaggedConstants.MagicScalaCommand, DbxTaggedConstants.MagicSqlCommand },
            new[] { DbxTaggedConstants.MagicOtherElement, DbxTaggedConstants.MagicPythonElement, DbxTaggedConstants.MagicScalaElement, DbxTaggedConstants.MagicSqlElement, DbxTaggedConstants.PythonImplicitImportsElement, DbxTaggedConstants.ScalaImplicitImportsElement, DbxTaggedConstants.StringPythonElement, DbxTaggedConstants.StringScalaElement, DbxTaggedConstants.StringSqlElement }
        };
        var compoundSets = perfectToBe();

        // Interleaves JSON and Dbx tag constants with integer entries. It is stored unchanged as
        // DescendantsInfo.
        var hypotheticalDescendantsInfo = new[]
        {
            Json.AST.JsonTaggedConstants.Atom,
            1,
            DbxTaggedConstants.Atom,
            Json.AST.JsonTaggedConstants.Compound,
            2,
            DbxTaggedConstants.Compound,
            DbxTaggedConstants.Element,
            Json.AST.JsonTaggedConstants.Element,
            1,
            DbxTaggedConstants.Element
        };

        var descendantsInfo = hypotheticalDescendantsInfo;

        // The 13 compound names appear in the same order as the first 13 tag sets.
        var names = new string[] {
            "MagicCommand",
            "MagicPythonCommand",
            "MagicScalaCommand",
            "MagicSqlCommand",
            "MagicOtherElement",
            "MagicPythonElement",
            "MagicScalaElement",
            "MagicSqlElement",
            "PythonImplicitImportsElement",
            "ScalaImplicitImportsElement",
            "StringPythonElement",
            "StringScalaElement",
            "StringSqlElement",
        };

        // Maps each compound name to its position in the names array. For example,
        // "MagicSqlCommand" maps to 3, and names[3] is "MagicSqlCommand".
        var hypotheticalCompundMap = new Dictionary<string, int> {
            { "MagicCommand", 0},
            { "MagicPythonCommand", 1},
            { "MagicScalaCommand", 2},
            { "MagicSqlCommand", 3},
            { "MagicOtherElement", 4},
            { "MagicPythonElement", 5},
            { "MagicScalaElement", 6},
            { "MagicSqlElement", 7},
            { "PythonImplicitImportsElement", 8},
            { "ScalaImplicitImportsElement", 9},
            { "StringPythonElement", 10},
            { "StringScalaElement", 11},
            { "StringSqlElement", 12},
        };

        // Setting Parent to the JSON language services places the Dbx nodes over the JSON
        // language. Prefix "Dbx" goes with the CompoundNames.
        setup = new LanguageSetup
        {
            Parent = Json.AST.JsonLanguageServices.Instance,
            Extent = 1,
            LastNodeType = 15,
            CompoundSets = compoundSets,
            DescendantsInfo = descendantsInfo,
            CompoundNames = names,
            CompoundMap = hypotheticalCompundMap,
            Prefix = "Dbx"
        };

        return ref setup;
    }

    /// <summary>
    /// Shared instance, assigned once in the static constructor.
    /// </summary>
    public static readonly DbxLanguageServices Instance;

    /// <summary>
    /// Holds the result of Init so that the registration call runs as part of static
    /// initialization.
    /// </summary>
    internal static Nil InitToken;

    #pragma warning disable CA1810
    [ExcludeFromCodeCoverage]
    static DbxLanguageServices()
    {
        Instance = new DbxLanguageServices();
        InitToken = Init();
    }
    #pragma warning restore CA1810

    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Registers a non-compound count of three with the base LanguageServices. Init returns a
        // default Nil only so it can be assigned to InitToken.
        LanguageServices.RegisterNonCompoundCount(3);
        return default;
    }

    [ExcludeFromCodeCoverage]
    protected override TemplateReader GetTemplateReader() => new DbxTemplateReader();

    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        // Reads "DbxTemplate.pp" on the first call and caches it in template, so later calls
        // return the same object.
        return template
            ?? (template = ReadTemplate<DbxPrettyPrinter>("DbxTemplate.pp"));
    }

    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // Whenever the base class reports that the language set has changed, the pretty printer is
        // reset.
        DbxPrettyPrinter.Reset();
    }
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter => DbxPrettyPrinter.Instance;
}
