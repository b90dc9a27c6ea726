// Replaces Zenletia.Common.AST.AstSource, AstSourceMetadata and AstSourceBuilder of the maker's framework
// (not in the first commit): a parsed source unit (a file) as a repository item: its name and root
// node; each language derives its XSource class, with a serializer, and its XSourceInstance builder.
using System.Text;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;

namespace Zenletia.Common.AST;

/// <summary>What a parser knows of a source unit when it creates it.</summary>
public readonly struct AstSourceMetadata
{
    public AstSourceMetadata(string name, Compound root, IReadOnlyList<ParseError> errors = null)
    {
        Name = name;
        Root = root;
        Errors = errors;
    }

    public string Name { get; }

    public Compound Root { get; }

    /// <summary>The syntax errors found while parsing (null: none).</summary>
    public IReadOnlyList<ParseError> Errors { get; }
}

/// <summary>A parsed source unit, as the parts that read sources see it.</summary>
public interface IAstSource : IRepositoryItem
{
    Compound Root { get; }
    IReadOnlyList<ParseError> Errors { get; }
    string Language { get; }
    LanguageServices Services { get; }
    AstLocatorToken GetLocatorToken();

    /// <summary>The indentation the source uses (as the container's <see cref="Store.ConsumerContainer.IndentString"/>).</summary>
    string IndentString => "    ";
}

/// <summary>A parsed source unit.</summary>
public abstract class AstSource : RepositoryItem, IAstSource, IDecorated
{
    private DecorationTable decorations = new();

    /// <summary>The decoration named <paramref name="key"/> of the source's nodes (the builder's, for a built source).</summary>
    public Decoration<T> GetDecoration<T>(long key) => decorations.Get<T>(key);

    internal DecorationTable Decorations => decorations;

    protected AstSource()
    {
    }

    protected AstSource(in AstSourceMetadata md)
        : base(md.Name)
    {
        Root = md.Root;
        if (md.Errors != null)
            errors.AddRange(md.Errors);
    }

    private readonly List<ParseError> errors = new();

    /// <summary>
    /// A source named <paramref name="name"/> with its root node, which must be one the language
    /// accepts as a root (<see cref="IsValidRoot"/>). The encoding and text the source was read with
    /// are not kept (no caller reads them back).
    /// </summary>
    protected AstSource(string name, Encoding encoding, string text, Compound root)
        : base(name)
    {
        if (root != null && !IsValidRoot(root))
            throw new ArgumentException($"{root.GetType().Name} is not a valid root of a {GetType().Name}.", nameof(root));
        Root = root;
    }

    /// <summary>Whether <paramref name="root"/> may be the root of this kind of source.</summary>
    protected virtual bool IsValidRoot(Compound root) => true;

    /// <summary>A source made by a builder: the builder's name and root, and the errors of the source it started from.</summary>
    protected AstSource(AstSourceBuilder builder)
        : base(builder.Name)
    {
        Root = builder.Root;
        IndentString = builder.IndentString;
        decorations = builder.Decorations;
        if (builder.Origin != null)
            errors.AddRange(builder.Origin.Errors);
    }

    /// <summary>The root node of the parsed source.</summary>
    public Compound Root { get; protected set; }

    /// <summary>The indentation the source uses; a source built from a builder keeps the builder's.</summary>
    public string IndentString { get; protected set; } = "    ";

    /// <summary>The syntax errors found while parsing.</summary>
    public IReadOnlyList<ParseError> Errors => errors;

    /// <summary>The token that names this source for node locations.</summary>
    public AstLocatorToken GetLocatorToken() => new AstLocatorToken(Name);

    /// <summary>Counts the source's nodes, characters and lines by the categories <paramref name="categorizer"/> gives them.</summary>
    public Summary ComputeSummary(INodeCategorizer categorizer) => new SummaryBuilder(categorizer).Build(Root);

    /// <summary>A builder that starts from this source (the builder of an AST source is an <see cref="AstSourceBuilder"/>).</summary>
    public new AstSourceBuilder ToBuilder() => (AstSourceBuilder)CreateBuilder();

    /// <summary>The source language's name.</summary>
    public abstract string Language { get; }

    public abstract LanguageServices Services { get; }

    /// <summary>
    /// Serializer base of sources: writes the name and the root node, then what the language adds
    /// (<see cref="SerializeSourceImpl"/>); reads them back in the same order.
    /// </summary>
    public abstract class Serializer<T> : ISerializerDelegate where T : AstSource
    {
        public abstract long Key { get; }

        public Type Type => typeof(T);

        /// <summary>The type the delegate handles (as a well-known delegate).</summary>
        public Type Delegator => typeof(T);

        protected abstract T CreateObject(SerializerContext ctx);

        protected abstract void SerializeSourceImpl(T node, SerializerContext ctx);

        protected abstract void DeserializeSourceImpl(T node, SerializerContext ctx);

        public void Write(object value, SerializerContext ctx)
        {
            var source = (T)value;
            ctx.Writer.Write(source.Name ?? string.Empty);
            ctx.Write<Compound>(source.Root);
            ctx.Writer.Write(source.errors.Count);
            foreach (var e in source.errors)
            {
                ctx.Writer.Write(e.Text);
                ctx.Writer.Write(e.Line);
                ctx.Writer.Write(e.Column);
            }
            SerializeSourceImpl(source, ctx);
        }

        public object Read(SerializerContext ctx)
        {
            var source = CreateObject(ctx);
            var name = ctx.Reader.ReadString();
            source.Name = name.Length == 0 ? null : name;
            source.Root = (Compound)ctx.Read();
            int n = ctx.Reader.ReadInt32();
            for (int i = 0; i < n; i++)
                source.errors.Add(new ParseError(ctx.Reader.ReadString(), ctx.Reader.ReadInt32(), ctx.Reader.ReadInt32()));
            DeserializeSourceImpl(source, ctx);
            return source;
        }
    }
}

/// <summary>The builder of a source: its name, encoding, root node and the decorations of its nodes.</summary>
public abstract class AstSourceBuilder : RepositoryItemBuilder, IDecorable
{
    private readonly DecorationTable decorations;

    internal DecorationTable Decorations => decorations;

    /// <summary>The decoration named <paramref name="key"/> of the source's nodes (created on first use).</summary>
    public WritableDecoration<T> GetDecoration<T>(long key) => decorations.Get<T>(key);

    /// <summary>Copies the decorations of <paramref name="from"/> onto <paramref name="to"/> (a node that replaces it); <paramref name="overwrite"/>: also over values <paramref name="to"/> already has.</summary>
    public void CopyDecorations(ICompound to, ICompound from, bool overwrite = false) => decorations.CopyAll(from, to, overwrite);

    /// <summary>A builder of <paramref name="origin"/>: its root, and the decorations its nodes carry from earlier steps.</summary>
    protected AstSourceBuilder(AstSource origin)
        : base(origin)
    {
        Root = origin?.Root;
        IndentString = origin?.IndentString ?? IndentString;
        decorations = origin?.Decorations ?? new();
    }

    protected AstSourceBuilder(string name, Encoding encoding)
        : base(name)
    {
        Encoding = encoding;
        decorations = new();
    }

    /// <summary>The source the builder started from, or null.</summary>
    public new AstSource Origin => (AstSource)base.Origin;

    /// <summary>The encoding of the source text.</summary>
    public Encoding Encoding { get; }

    /// <summary>The root node of the source.</summary>
    public Compound Root { get; set; }

    /// <summary>The indentation of the source it makes (the origin's, by default).</summary>
    public string IndentString { get; set; } = "    ";

    /// <summary>Makes the language's source class from this builder.</summary>
    protected abstract AstSource CreateSource();

    /// <summary>Makes the source.</summary>
    public AstSource ToSource() => CreateSource();

    public override RepositoryItem Build() => CreateSource();
}
