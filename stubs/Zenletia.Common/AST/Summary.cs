// Replaces the summary types of the maker's framework Zenletia.Common.AST (not in the first commit):
// Summary (with its nested Item, Language, CompoundClass, Category, LineInfo and Enumerator<T>),
// INodeCategorizer, CategoryDefinition, CompoundCategory, LineCategory and AmbiguousLineInfo, and
// AstSource.ComputeSummary: a count of a source's nodes, characters and lines by category, where a
// categorizer gives each node its category (e.g. its conversion status). The name
// Zenletia.Common.AST.Summary is a type, not a namespace (see README.md, "Decisions").
namespace Zenletia.Common.AST;

/// <summary>What a categorizer does for compounds.</summary>
[Flags]
public enum CategoryDefinitionOptions
{
    None = 0,
    /// <summary>Every compound is categorized (else compounds take the default category).</summary>
    CategorizeCompound = 1,
}

/// <summary>How a categorized compound is summarized.</summary>
[Flags]
public enum CompoundCategoryOptions
{
    None = 0,
    /// <summary>The compound gets an item of its own in <see cref="Summary.Items"/>.</summary>
    CounterWard = 1,
}

/// <summary>The categories a categorizer uses: their number, the default one and options.</summary>
public readonly struct CategoryDefinition
{
    public CategoryDefinition(byte categoryCount, byte defaultCategory, CategoryDefinitionOptions options)
    {
        CategoryCount = categoryCount;
        DefaultCategory = defaultCategory;
        Options = options;
    }

    public byte CategoryCount { get; }
    public byte DefaultCategory { get; }
    public CategoryDefinitionOptions Options { get; }

    /// <summary>Makes a definition (converts to <see cref="CategoryDefinition"/>).</summary>
    public readonly struct Builder
    {
        private readonly CategoryDefinition definition;

        public Builder(byte categoryCount, byte defaultCategory, CategoryDefinitionOptions options)
        {
            definition = new CategoryDefinition(categoryCount, defaultCategory, options);
        }

        public static implicit operator CategoryDefinition(Builder builder) => builder.definition;
    }
}

/// <summary>The category a categorizer gives a compound.</summary>
public struct CompoundCategory
{
    public byte CategoryIndex;

    /// <summary>The whole subtree takes this compound's category.</summary>
    public bool OverrideChildrenCategory;

    public CompoundCategoryOptions Options;
}

/// <summary>The category of a source line.</summary>
public readonly struct LineCategory
{
    public LineCategory(short categoryIndex, bool summarize)
    {
        CategoryIndex = categoryIndex;
        Summarize = summarize;
    }

    public short CategoryIndex { get; }

    /// <summary>The line is counted in its category even when other categories share it.</summary>
    public bool Summarize { get; }
}

/// <summary>The characters of one source line, by category (a line may hold several categories).</summary>
public readonly struct AmbiguousLineInfo
{
    private readonly uint[] counts;

    internal AmbiguousLineInfo(uint[] counts)
    {
        this.counts = counts;
    }

    /// <summary>The characters of category <paramref name="category"/> on the line.</summary>
    public uint this[short category] => counts != null && category >= 0 && category < counts.Length ? counts[category] : 0;
}

/// <summary>Gives nodes and lines their categories.</summary>
public interface INodeCategorizer
{
    CategoryDefinition CategoryDefinition { get; }

    void Categorize(ICompound node, ref CompoundCategory category);

    void Categorize(in AmbiguousLineInfo lineInfo, out LineCategory category);
}

/// <summary>
/// Counts of a source by category: categories 0..N-1 are the categorizer's, then comments
/// (<see cref="CommentCategoryIndex"/>) and nodes that did not parse (<see cref="ErrorCategoryIndex"/>);
/// negative indexes count from the end.
/// </summary>
public sealed class Summary
{
    /// <summary>The category of nodes that did not parse (counted from the end).</summary>
    public const short ErrorCategoryIndex = -1;

    /// <summary>The category of comments (counted from the end).</summary>
    public const short CommentCategoryIndex = -2;

    private readonly Category[] categories;
    private readonly LineInfo[] lineInfos;
    private readonly List<Item> items = new();
    private readonly SortedDictionary<int, Dictionary<int, CompoundClass>> languages = new();

    internal Summary(int categoryCount)
    {
        categories = new Category[categoryCount + 2];
        lineInfos = new LineInfo[categoryCount + 2];
    }

    internal int Total => categories.Length;

    /// <summary>Characters of the source (tokens and comments).</summary>
    public uint Size { get; internal set; }

    /// <summary>Compounds of the source.</summary>
    public uint NodeCount { get; internal set; }

    /// <summary>Lines of the source (the last line holding a token).</summary>
    public uint TotalLines { get; internal set; }

    /// <summary>Lines holding at least one token or comment.</summary>
    public uint NonBlankLines { get; internal set; }

    /// <summary>The nodes counted one by one (categorized with <see cref="CompoundCategoryOptions.CounterWard"/>).</summary>
    public IReadOnlyList<Item> Items => items;

    internal int Index(int category) => category < 0 ? categories.Length + category : category;

    public Category GetCategory(int index) => categories[Index(index)];

    public LineInfo GetLineInfo(short index) => lineInfos[Index(index)];

    /// <summary>The languages of the source's nodes.</summary>
    public Enumerator<Language> GetEnumerator()
        => new Enumerator<Language>(languages.Select(l => new Language(l.Key, l.Value.Values.OrderBy(c => c.TypeId).ToList())).ToList());

    internal void AddToCategory(int category, uint count, uint size)
    {
        ref var c = ref categories[category];
        c = new Category(c.Count + count, c.Size + size);
    }

    internal void AddLine(int category, uint size)
    {
        ref var l = ref lineInfos[category];
        l = new LineInfo(l.Count + 1, l.Size + size);
    }

    internal CompoundClass ClassOf(int language, int typeId)
    {
        if (!languages.TryGetValue(language, out var classes))
            languages[language] = classes = new Dictionary<int, CompoundClass>();
        if (!classes.TryGetValue(typeId, out var cls))
            classes[typeId] = cls = new CompoundClass(typeId, categories.Length);
        return cls;
    }

    internal void AddItem(Item item) => items.Add(item);

    /// <summary>A count of nodes and characters.</summary>
    public readonly struct Category
    {
        public Category(uint count, uint size)
        {
            Count = count;
            Size = size;
        }

        public uint Count { get; }
        public uint Size { get; }
    }

    /// <summary>A count of lines and their characters.</summary>
    public readonly struct LineInfo
    {
        public LineInfo(uint count, uint size)
        {
            Count = count;
            Size = size;
        }

        public uint Count { get; }
        public uint Size { get; }
    }

    /// <summary>One node counted on its own.</summary>
    public sealed class Item
    {
        private readonly Category[] inner;
        private readonly LineInfo[] lines;

        internal Item(ICompound node, byte categoryIndex, uint selfSize, uint totalSize, Category[] inner, LineInfo[] lines, uint nonBlankLines)
        {
            Node = node;
            CategoryIndex = categoryIndex;
            SelfSize = selfSize;
            TotalSize = totalSize;
            this.inner = inner;
            this.lines = lines;
            NonBlankLines = nonBlankLines;
        }

        public ICompound Node { get; }

        /// <summary>The node's own category.</summary>
        public byte CategoryIndex { get; }

        /// <summary>Characters of the node's own tokens.</summary>
        public uint SelfSize { get; }

        /// <summary>Characters of the node's subtree.</summary>
        public uint TotalSize { get; }

        /// <summary>Lines of the node holding a token or comment.</summary>
        public uint NonBlankLines { get; }

        /// <summary>Nodes and characters of the node's descendants in category <paramref name="index"/>.</summary>
        public Category GetInnerCategory(short index) => inner[index < 0 ? inner.Length + index : index];

        /// <summary>Lines of the node in category <paramref name="index"/>.</summary>
        public LineInfo GetLineInfo(short index) => lines[index < 0 ? lines.Length + index : index];
    }

    /// <summary>The nodes of one language (by visitor extent).</summary>
    public readonly struct Language
    {
        private readonly List<CompoundClass> classes;

        internal Language(int id, List<CompoundClass> classes)
        {
            Id = id;
            this.classes = classes;
        }

        public int Id { get; }

        /// <summary>True for the entry of nodes of no language.</summary>
        public bool IsNull => Id < 0;

        public Enumerator<CompoundClass> GetEnumerator() => new Enumerator<CompoundClass>(classes ?? new List<CompoundClass>());
    }

    /// <summary>The nodes of one kind.</summary>
    public sealed class CompoundClass
    {
        private readonly Category[] self;
        private readonly Category[] inner;

        internal CompoundClass(int typeId, int categoryCount)
        {
            TypeId = typeId;
            self = new Category[categoryCount];
            inner = new Category[categoryCount];
        }

        public int TypeId { get; }

        /// <summary>Nodes of the kind in category <paramref name="index"/>, with their own characters.</summary>
        public Category GetSelfCategory(short index) => self[index < 0 ? self.Length + index : index];

        /// <summary>Descendant nodes and characters of nodes of the kind, in category <paramref name="index"/>.</summary>
        public Category GetInnerCategory(short index) => inner[index < 0 ? inner.Length + index : index];

        internal void Add(int category, uint selfSize, Category[] innerCategories)
        {
            self[category] = new Category(self[category].Count + 1, self[category].Size + selfSize);
            for (int i = 0; i < inner.Length; i++)
                inner[i] = new Category(inner[i].Count + innerCategories[i].Count, inner[i].Size + innerCategories[i].Size);
        }
    }

    /// <summary>Walks a list.</summary>
    public struct Enumerator<T>
    {
        private readonly IReadOnlyList<T> list;
        private int index;

        internal Enumerator(IReadOnlyList<T> list)
        {
            this.list = list;
            index = -1;
        }

        public bool MoveNext() => ++index < list.Count;

        public T Current => list[index];
    }
}

/// <summary>Computes <see cref="Summary"/>s.</summary>
internal sealed class SummaryBuilder
{
    private readonly INodeCategorizer categorizer;
    private readonly CategoryDefinition definition;
    private readonly Summary summary;
    private readonly int comment, error;
    // chars by line and category
    private readonly SortedDictionary<int, uint[]> lines = new();

    public SummaryBuilder(INodeCategorizer categorizer)
    {
        this.categorizer = categorizer;
        definition = categorizer.CategoryDefinition;
        summary = new Summary(definition.CategoryCount);
        comment = summary.Index(Summary.CommentCategoryIndex);
        error = summary.Index(Summary.ErrorCategoryIndex);
    }

    public Summary Build(Compound root)
    {
        var counterWards = new List<(Compound Node, byte Category, uint Self, uint Total, Summary.Category[] Inner)>();
        if (root != null)
            Walk(root, -1, counterWards);
        foreach (var line in lines)
        {
            uint size = 0;
            foreach (var c in line.Value) size += c;
            categorizer.Categorize(new AmbiguousLineInfo(line.Value), out LineCategory lc);
            summary.AddLine(summary.Index(lc.CategoryIndex), size);
        }
        summary.NonBlankLines = (uint)lines.Count;
        summary.TotalLines = lines.Count == 0 ? 0 : (uint)lines.Keys.Max();
        foreach (var w in counterWards)
            summary.AddItem(new Summary.Item(w.Node, w.Category, w.Self, w.Total, w.Inner, LinesOf(w.Node, out var nonBlank), nonBlank));
        return summary;
    }

    /// <summary>Summarizes <paramref name="node"/>; returns its total size and fills its inner counts.</summary>
    private uint Walk(Compound node, int forced, List<(Compound, byte, uint, uint, Summary.Category[])> counterWards)
    {
        summary.NodeCount++;
        int category;
        var cc = default(CompoundCategory);
        if (node.IsError)
            category = error;
        else if (forced >= 0)
            category = forced;
        else if (definition.Options.HasFlag(CategoryDefinitionOptions.CategorizeCompound))
        {
            categorizer.Categorize(node, ref cc);
            category = cc.CategoryIndex;
        }
        else
            category = definition.DefaultCategory;
        if (category < 0 || category >= summary.Total)
            category = definition.DefaultCategory;
        int childForced = forced >= 0 ? forced : cc.OverrideChildrenCategory ? category : -1;

        uint self = 0, total = 0;
        var inner = new Summary.Category[summary.Total];
        foreach (var child in node.ChildNodes())
        {
            if (child is Atom atom)
            {
                self += CountAtom(atom, category);
            }
            else if (child is Compound c)
            {
                var before = Snapshot();
                uint childTotal = Walk(c, childForced, counterWards);
                total += childTotal;
                // the child's subtree, by category
                var after = Snapshot();
                for (int i = 0; i < inner.Length; i++)
                    inner[i] = new Summary.Category(inner[i].Count + (after[i].Count - before[i].Count), inner[i].Size + (after[i].Size - before[i].Size));
            }
        }
        total += self;
        summary.AddToCategory(category, 1, self);
        summary.Size += self;
        var language = node.Services?.Extent ?? -1;
        summary.ClassOf(language, node.TypeId).Add(category, self, inner);
        if (cc.Options.HasFlag(CompoundCategoryOptions.CounterWard))
            counterWards.Add((node, (byte)category, self, total, inner));
        return total;
    }

    private Summary.Category[] Snapshot()
    {
        var s = new Summary.Category[summary.Total];
        for (int i = 0; i < s.Length; i++) s[i] = summary.GetCategory(i);
        return s;
    }

    private uint CountAtom(Atom atom, int category)
    {
        uint size = (uint)(atom.Text?.Length ?? 0);
        AddToLine(atom.Location.StartLine, category, size);
        if (atom.HasComments)
        {
            foreach (var c in atom.Comments.All())
            {
                uint cs = (uint)(c.Text?.Length ?? 0);
                summary.AddToCategory(comment, 1, cs);
                summary.Size += cs;
                AddToLine(c.Location.StartLine != 0 ? c.Location.StartLine : atom.Location.StartLine, comment, cs);
            }
        }
        return size;
    }

    private void AddToLine(int line, int category, uint size)
    {
        if (line <= 0 || size == 0)
            return;
        if (!lines.TryGetValue(line, out var counts))
            lines[line] = counts = new uint[summary.Total];
        counts[category] += size;
    }

    private Summary.LineInfo[] LinesOf(Compound node, out uint nonBlank)
    {
        var result = new Summary.LineInfo[summary.Total];
        nonBlank = 0;
        var atoms = node.DescendentAtoms().Where(a => a.Location.StartLine > 0).ToList();
        if (atoms.Count == 0)
            return result;
        int first = atoms.Min(a => a.Location.StartLine), last = atoms.Max(a => Math.Max(a.Location.StartLine, a.Location.EndLine));
        foreach (var line in lines.Where(l => l.Key >= first && l.Key <= last))
        {
            uint size = 0;
            foreach (var c in line.Value) size += c;
            categorizer.Categorize(new AmbiguousLineInfo(line.Value), out LineCategory lc);
            int idx = lc.CategoryIndex < 0 ? result.Length + lc.CategoryIndex : lc.CategoryIndex;
            result[idx] = new Summary.LineInfo(result[idx].Count + 1, result[idx].Size + size);
            nonBlank++;
        }
        return result;
    }
}
