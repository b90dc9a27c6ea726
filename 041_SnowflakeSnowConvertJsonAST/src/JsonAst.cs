using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Json;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST;

/// <summary>
/// General interface for Json Asts.
/// All Json AST Nodes must implement this interface.
/// </summary>
public interface IJson : IAst, IVisitable<IAst>, ILocatable
{
    /// <summary>
    /// Gets the text line covered by the Json node identified by
    /// <paramref name="locator"/>
    /// </summary>
    /// <param name="locator"> The AST Locator token that identifies a Json node</param>
    /// <returns></returns>
    public string GetLine(AstLocatorToken locator);

    /// <summary>
    /// Returns the name of the first Json token of the Json node
    /// </summary>
    /// <returns></returns>
    public string GetName();
} // IJson

/// <summary>
/// General interface for Json compound nodes
/// Inherits from <see cref="IJson"/> and <see cref="ICompound"/>
/// </summary>
public interface IJsonCompound : ICompound, IJson
{
    /// <summary>
    /// Returns an array with the kind names of the first tokens of the Json compound node
    /// </summary>
    /// <returns></returns>
    public string[] GetNames();
} // IJsonCompound

/// <summary>
/// General interface for Json Scope Statements.
/// They delimit the AST empty space for a Json Scope
/// </summary>
public interface IJsonScopeStatement : IJson
{
    /// <summary>
    /// Gets the scope's name covered by the Json <paramref name="locator"/>.
    /// </summary>
    /// <param name="locator"></param>
    /// <returns></returns>
    public string GetScopeName(AstLocatorToken locator);
} // IJsonScopeStatement


/// <summary>
/// General Json language services
/// </summary>
[ExcludeFromCodeCoverage]
public class JsonLanguageServices : LanguageServices
{
    /// <summary>
    /// Gets Json language services's name
    /// </summary>
    protected override string InitName
    { get => "Json" ; }

    /// <summary>
    /// Initializes the Json language services line comment marks.
    /// </summary>
    /// <returns>
    /// Immutable array of line comment marks.
    /// </returns>
    protected override System.Collections.Immutable.ImmutableArray<string> InitLineCommentMarks()
    { return System.Collections.Immutable.ImmutableArray.Create("#"); }

    /// <summary>
    /// Initializes the Json language services block comment marks.
    /// </summary>
    /// <returns>
    /// Immutable array of block comment marks.
    /// </returns>
    protected override System.Collections.Immutable.ImmutableArray<(string, string)> InitBlockCommentMarks()
    {
        // Triple single quotes open and close a block comment. The same mark serves at both ends,
        // so a block ends at the next occurrence of that mark.
        return System.Collections.Immutable.ImmutableArray.Create(("'''", "'''"));
    }

    /// <summary>
    /// Initializes the Json language services commented AST marks.
    /// </summary>
    /// <returns>
    /// A tuple with commented AST marks <i>(start, end, alt)</i>
    /// </returns>
    protected override (string, string, string) InitCommentedAstMarks()
    {
        // Commented-out nodes use "#" at both ends, matching the line comment mark. The alt mark
        // is left null.
        return ("#", "#", null);
    }

    /// <summary>
    /// Creates the EOL finder for the JSON language.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="Miberia.Common.Text.EolFinder"/>.
    /// </returns>
    protected override Miberia.Common.Text.EolFinder CreateEolFinder()
    {
        // Both carriage return and line feed end a line. With detectLonger set, a pair such as
        // "\r\n" should count as a single terminator rather than two.
        char[] lineTerminators = ['\r', '\n'];
        bool detectLonger = true;
        bool usePreferred = false;
        return new Miberia.Common.Text.EolFinder(detectLonger, usePreferred, lineTerminators);
    }

    /// <summary>
    /// Initializes and registers the language specific language setup
    /// </summary>
    /// <param name="setup"></param>
    /// <returns></returns>
    [ExcludeFromCodeCoverage]
    private static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
    {
        // The first eleven CompoundSets rows follow the order of CompoundNames, so row i holds
        // only the constant for the name that CompoundMap maps to i. Reordering one list without
        // the others breaks name-to-set lookups.
        setup = new LanguageSetup
        {
            Parent = default, Extent = 0, LastNodeType = 16,
            CompoundSets = new int[][] {
                new int[] { JsonTaggedConstants.Array}, new int[] { JsonTaggedConstants.Elements}, new int[] { JsonTaggedConstants.FalseElement}, new int[] { JsonTaggedConstants.NullElement}, new int[] { JsonTaggedConstants.NumberElement}, new int[] { JsonTaggedConstants.Object}, new int[] { JsonTaggedConstants.StringElement}, new int[] { JsonTaggedConstants.TrueElement}, new int[] { JsonTaggedConstants.Document}, new int[] { JsonTaggedConstants.Member}, new int[] { JsonTaggedConstants.Members}, new int[] { JsonTaggedConstants.Comma}, new int[] { JsonTaggedConstants.Keyword}, new int[] { JsonTaggedConstants.Literal}, new int[] { JsonTaggedConstants.Number}, new int[] { JsonTaggedConstants.Punctuator}, new int[] { JsonTaggedConstants.String}, new int[] { JsonTaggedConstants.Punctuator, JsonTaggedConstants.Comma, JsonTaggedConstants.Keyword, JsonTaggedConstants.Literal, JsonTaggedConstants.Number, JsonTaggedConstants.String}   , new int[] { JsonTaggedConstants.Array, JsonTaggedConstants.FalseElement, JsonTaggedConstants.NullElement, JsonTaggedConstants.NumberElement, JsonTaggedConstants.Object, JsonTaggedConstants.StringElement, JsonTaggedConstants.TrueElement}   , new int[] { JsonTaggedConstants.Array, JsonTaggedConstants.Elements, JsonTaggedConstants.FalseElement, JsonTaggedConstants.NullElement, JsonTaggedConstants.NumberElement, JsonTaggedConstants.Object, JsonTaggedConstants.StringElement, JsonTaggedConstants.TrueElement, JsonTaggedConstants.Document, JsonTaggedConstants.Member, JsonTaggedConstants.Members}   }, DescendantsInfo = null,
            CompoundNames = new string[] {
                "Array", "Elements", "FalseElement", "NullElement", "NumberElement", "Object", "StringElement", "TrueElement", "Document", "Member", "Members"}, CompoundMap = new Dictionary<string, int>(){ { "Array",0 },{ "Elements",1 },{ "FalseElement",2 },{ "NullElement",3 },{ "NumberElement",4 },{ "Object",5 },{ "StringElement",6 },{ "TrueElement",7 },{ "Document",8 },{ "Member",9 },{ "Members",10 }}, Prefix = "Json"
        };
        // The setup is returned by ref to the out parameter, so callers work on that same storage
        // rather than on a copy. UnscopedRef is what lets the out parameter escape this way.
        return ref setup;
    }

    /// <summary>
    /// Module construction time code.
    /// This tasks include the registration of languages services,
    /// including Json.
    /// Consult the type initializer code at the end of this file.
    /// </summary>
    /// <returns>Artinsoft.Common.Nil</returns>
    [ExcludeFromCodeCoverage]
    private static Nil Init()
    {
        // Six appears to match the six token-level constants in CompoundSets (Comma, Keyword,
        // Literal, Number, Punctuator, String). Change it together with that list.
        RegisterNonCompoundCount(6);
        return default;
    }

    /// <summary>
    /// Gets an instance of a Json Template Reader.
    /// </summary>
    /// <returns></returns>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.Tools.PrettyPrinter.TemplateReader GetTemplateReader()
    {
        return new JsonTemplateReader();
    }


    /// <summary>
    /// Gets the Json Pretty printer template
    /// </summary>
    /// <returns></returns>
    [ExcludeFromCodeCoverage]
    public override SingleLanguageTemplate GetPrettyPrinterTemplate()
    {
        // The template is read on first use and cached in the field. The OnLanguageSetUpdated
        // override only resets the printer, so this cached template is not cleared there.
        return template ?? (template = ReadTemplate<Tools.PrettyPrinter.JsonPrettyPrinter>("JsonTemplate.pp"));
    }

    /// <summary>
    /// Resets the printer when the language settings has been updated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override void OnLanguageSetUpdated()
    {
        // The printer is reset so that it is rebuilt against the updated language settings on its
        // next use.
        Tools.PrettyPrinter.JsonPrettyPrinter.Reset();
    }


    /// <summary>
    /// Gets a Json pretty printer instance.
    /// </summary>
    /// <value></value>
    [ExcludeFromCodeCoverage]
    public override IPrettyPrinter PrettyPrinter
    {
        // The shared printer instance is returned, so every caller sees the same state until Reset
        // is called.
        get => Tools.PrettyPrinter.JsonPrettyPrinter.Instance;
    }

    public static JsonLanguageServices Instance;
    internal static Nil InitToken;

    // Module initialization code
    static JsonLanguageServices()
    {
        // Instance is assigned before Init runs, so registration code reached from Init already
        // sees a live services object.
        JsonLanguageServices.Instance = new();
        // The Nil result is kept only so that Init runs once, as part of type initialization.
        InitToken = Init();
    }

} // JsonLanguageServices

public enum Punctuator
{
    /// <summary>
    /// The values start at 0 and run in declaration order. Inserting a member shifts the value of
    /// every member after it.
    /// </summary>
    Comma = 0, Lbrace, Rbrace, Lbracket, Rbracket, Colon
} // Punctuator

public enum Keyword
{
    /// <summary>
    /// The values start at 0 in declaration order, so True is 0, False is 1 and Null is 2.
    /// </summary>
    True = 0, False, Null
} // Keyword

public enum LiteralKind
{
    /// <summary>
    /// Number is 0 and String is 1. Reordering the members changes these values.
    /// </summary>
    Number = 0, String
} // LiteralKind
