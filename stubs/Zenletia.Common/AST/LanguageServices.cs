// Replaces Zenletia.Common.AST.LanguageServices of the maker's framework (not in the first commit): the
// per-language singleton that describes a syntax tree's language (name, node-kind table, comment marks,
// pretty printer). Each language's class declares a static CreateLanguageSetup(out LanguageSetup); the
// constructor finds and runs it. Written from its callers.
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Reflection;
using Miberia.Common.Text;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Zenletia.Common.AST;

/// <summary>Describes one language of syntax trees.</summary>
public abstract class LanguageServices
{
    /// <summary>
    /// The node-kind table of a language: its extent (language id for visitor dispatch), the last
    /// node kind, the category sets (one single-kind set per node kind first, then named categories),
    /// the compound names and their kinds, the parent language, and the class-name prefix.
    /// </summary>
    public struct LanguageSetup
    {
        public LanguageServices Parent;
        public int Extent;
        public int LastNodeType;
        public int[][] CompoundSets;
        public int[] DescendantsInfo;
        public string[] CompoundNames;
        public Dictionary<string, int> CompoundMap;
        public string Prefix;
    }

    private delegate ref LanguageSetup SetupFactory(out LanguageSetup setup);

    private static readonly ConcurrentDictionary<Type, LanguageServices> byType = new();
    private static readonly ConcurrentDictionary<int, LanguageServices> byExtent = new();
    private static readonly ConcurrentDictionary<Type, LanguageServices> byNodeType = new();
    private static LanguageServices lastCreated;

    private readonly LanguageSetup setup;
    private int nonCompoundCount;
    private ImmutableArray<string> lineCommentMarks;
    private ImmutableArray<(string, string)> blockCommentMarks;
    private (string, string, string) commentedAstMarks;
    private EolFinder eolFinder;
    private bool marksReady;

    /// <summary>The pretty-printer template, once read (see <see cref="ReadTemplate{T}"/>).</summary>
    protected SingleLanguageTemplate template;

    protected LanguageServices()
    {
        var method = GetType().GetMethod("CreateLanguageSetup", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
        if (method != null)
        {
            var factory = (SetupFactory)Delegate.CreateDelegate(typeof(SetupFactory), method);
            factory(out setup);
        }
        else
        {
            setup = new LanguageSetup { Extent = -1, Prefix = string.Empty };
        }
        byType[GetType()] = this;
        if (setup.Extent >= 0 && method != null)
            byExtent[setup.Extent] = this;
        lastCreated = this;
    }

    /// <summary>The language name (e.g. "AnsiSql").</summary>
    protected abstract string InitName { get; }

    protected abstract ImmutableArray<string> InitLineCommentMarks();

    protected abstract ImmutableArray<(string, string)> InitBlockCommentMarks();

    /// <summary>How commented-out code is marked: (line mark, line mark for statements, block-open mark or null).</summary>
    protected abstract (string, string, string) InitCommentedAstMarks();

    /// <summary>How line ends are found in the language's source.</summary>
    protected virtual EolFinder CreateEolFinder() => new EolFinder(true, true, '\r', '\n');

    /// <summary>The reader of the language's pretty-printer templates.</summary>
    protected virtual TemplateReader GetTemplateReader() => new TemplateReader();

    /// <summary>The language's pretty-printer template (null when it has none).</summary>
    public virtual SingleLanguageTemplate GetPrettyPrinterTemplate() => template;

    /// <summary>Called when the set of loaded languages changed.</summary>
    protected virtual void OnLanguageSetUpdated()
    {
    }

    /// <summary>The printer of the language's trees.</summary>
    public virtual IPrettyPrinter PrettyPrinter => Tools.PrettyPrinter.PrettyPrinter.Default;

    public string Name => InitName;

    /// <summary>The language id used to dispatch visitors (<see cref="LanguageSetup.Extent"/>).</summary>
    public int Extent => setup.Extent;

    /// <summary>The class-name prefix of the language's nodes (e.g. "Sql").</summary>
    public string Prefix => setup.Prefix;

    /// <summary>The language this one extends, or null.</summary>
    public LanguageServices Parent => setup.Parent;

    /// <summary>The last node kind of the language.</summary>
    public int LastNodeType => setup.LastNodeType;

    /// <summary>The number of token kinds, as registered by <see cref="RegisterNonCompoundCount"/>.</summary>
    public int NonCompoundCount => nonCompoundCount;

    public ImmutableArray<string> LineCommentMarks
    {
        get { EnsureMarks(); return lineCommentMarks; }
    }

    public ImmutableArray<(string, string)> BlockCommentMarks
    {
        get { EnsureMarks(); return blockCommentMarks; }
    }

    public (string, string, string) CommentedAstMarks
    {
        get { EnsureMarks(); return commentedAstMarks; }
    }

    public EolFinder EolFinder => eolFinder ??= CreateEolFinder();

    public TemplateReader TemplateReader => GetTemplateReader();

    private void EnsureMarks()
    {
        if (marksReady) return;
        lineCommentMarks = InitLineCommentMarks();
        blockCommentMarks = InitBlockCommentMarks();
        commentedAstMarks = InitCommentedAstMarks();
        marksReady = true;
    }

    /// <summary>The name of compound kind <paramref name="typeId"/> (from the setup's names), or null.</summary>
    public string GetCompoundName(int typeId)
    {
        var names = setup.CompoundNames;
        if (names != null && typeId >= 0 && typeId < names.Length)
            return names[typeId];
        return setup.Parent?.GetCompoundName(typeId);
    }

    /// <summary>The compound kind named <paramref name="name"/>, or -1.</summary>
    public int GetCompoundType(string name)
        => setup.CompoundMap != null && setup.CompoundMap.TryGetValue(name, out var t) ? t : -1;

    /// <summary>The node kinds of category set <paramref name="index"/>.</summary>
    public IReadOnlyList<int> GetCompoundSet(int index)
        => setup.CompoundSets != null && index >= 0 && index < setup.CompoundSets.Length ? setup.CompoundSets[index] : Array.Empty<int>();

    /// <summary>
    /// Records the number of token kinds of the language whose instance was created last (languages
    /// call it from their static initialiser, right after creating their instance).
    /// </summary>
    protected static void RegisterNonCompoundCount(int count)
    {
        var current = lastCreated ?? throw new InvalidOperationException("RegisterNonCompoundCount is called before the language instance is created.");
        current.nonCompoundCount = count;
        current.OnLanguageSetUpdated();
    }

    /// <summary>
    /// Reads a pretty-printer template embedded as a resource named <paramref name="name"/> in the
    /// assembly of <typeparamref name="T"/>; null when the assembly holds no such resource.
    /// </summary>
    protected SingleLanguageTemplate ReadTemplate<T>(string name)
    {
        var assembly = typeof(T).Assembly;
        var resource = assembly.GetManifestResourceNames().FirstOrDefault(r => r == name || r.EndsWith("." + name, StringComparison.Ordinal));
        if (resource == null)
            return null;
        using var stream = assembly.GetManifestResourceStream(resource);
        using var reader = new StreamReader(stream);
        return GetTemplateReader().Read(reader.ReadToEnd(), this);
    }

    /// <summary>The instance of the language class <paramref name="servicesType"/> (created by its static initialiser).</summary>
    public static LanguageServices Of(Type servicesType)
    {
        if (byType.TryGetValue(servicesType, out var l))
            return l;
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(servicesType.TypeHandle);
        return byType.TryGetValue(servicesType, out l) ? l : throw new InvalidOperationException($"No instance of {servicesType.FullName} was created.");
    }

    /// <summary>The language whose extent is <paramref name="extent"/>, or null.</summary>
    public static LanguageServices GetLanguageServices(uint extent)
        => byExtent.TryGetValue((int)extent, out var l) ? l : null;

    /// <summary>
    /// The language of a node class whose class does not say: the language declared in the node
    /// class's namespace (of the same assembly), else the one of its base class.
    /// </summary>
    public static LanguageServices ForType(Type nodeType)
    {
        if (byNodeType.TryGetValue(nodeType, out var found))
            return found;
        for (var t = nodeType; t != null && t != typeof(object); t = t.BaseType)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            var l = byType.Values.FirstOrDefault(s => s.GetType().Assembly == t.Assembly && s.GetType().Namespace == t.Namespace);
            if (l != null)
            {
                byNodeType[nodeType] = l;
                return l;
            }
        }
        return null;
    }

    public override string ToString() => Name;
}
