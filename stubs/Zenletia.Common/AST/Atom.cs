// Replaces Zenletia.Common.AST.Atom of the maker's framework (not in the first commit): the base of
// every token node (keywords, identifiers, literals, punctuators ...). Written from its callers.
using System.Diagnostics;
using Zenletia.Common.Serialization;

namespace Zenletia.Common.AST;

/// <summary>
/// A token. Its text is given, or looked up from its kind: constructors taking a kind call
/// <see cref="SetKind"/>, which stores the kind in the subclass and returns the kind's text.
/// </summary>
[DebuggerDisplay("{DebuggerDisplay,nq}")]
public abstract class Atom : IAtom
{
    /// <summary>Token properties.</summary>
    [Flags]
    public enum Flag
    {
        None = 0,
        /// <summary>The text is not fixed by the kind (identifiers, literals).</summary>
        Unfixed = 1,

        /// <summary>The token names a variable (a host or script variable, not a database object).</summary>
        IsVariable = 2,

        /// <summary>The token's text may be converted (re-quoted, re-encoded) when it is written for another dialect.</summary>
        AllowConversion = 4,

        /// <summary>The token's text was scanned for escapes and embedded quotes when it was read.</summary>
        Scanned = 8,

        /// <summary>The token's value (the text without its quotes, unescaped) is worth keeping once computed.</summary>
        CacheValue = 16,

        /// <summary>The token's text is a fragment of JavaScript code (template-literal text), not a value.</summary>
        JSCodeFragment = 32,

        /// <summary>The token is a simple node: a leaf written as its text alone (041 JSON atoms).</summary>
        SimpleNode = 64,

        /// <summary>The token is an identifier delimited by brackets ([name], T-SQL).</summary>
        Bracketed = 128,

        /// <summary>The token is a string whose text may span several lines and is printed as written ($$...$$ bodies, multi-line literals).</summary>
        MultiLineString = 256,

        /// <summary>The token was merged from several source tokens (prefixed literals such as U'...', 161).</summary>
        Merge = 512,

        /// <summary>The token's text is fixed for assessment: it is reported as written (quote-delimited q'[...]' literals, 161).</summary>
        AssessFixed = 1024,

        /// <summary>The token ends exactly where its text ends: nothing is trimmed from it or joined to it when it is written (Spark identifiers, 062).</summary>
        ExactEnd = 2048,

        /// <summary>The token's text is explicit: it is kept and written exactly as it was scanned (DataStage BASIC literals, 183).</summary>
        Explicit = 4096,

        /// <summary>The token stands for a node with a single descendant (BigQuery raw string and raw bytes literals, 040).</summary>
        HasSingleDescendant = 8192,

        /// <summary>The token is a quoted string (Python string literals, 168).</summary>
        IsQuoted = 16384,

        /// <summary>The token is an identifier (Python names, 168).</summary>
        IsIdentifier = 32768,

        /// <summary>The token may be repeated as a modifier of the next one (adjacent Python string literals, 168).</summary>
        RepeatAsModifier = 65536,

        /// <summary>The token's text follows from its kind (Python punctuators, 168).</summary>
        NodeKind = 131072,

        /// <summary>The token's text is escaped when it is written (string literals whose quotes or escapes may need rewriting, 076).</summary>
        NeedsSmartEscaping = 262144,

        /// <summary>The token is a literal value (DTSX attribute values, 037).</summary>
        IsLiteral = 524288,

        /// <summary>The token is written with a blank before it (Scala punctuators, 021).</summary>
        HasLBlanks = 1048576,

        /// <summary>The token is written with a blank after it (Scala punctuators, 021).</summary>
        HasRBlanks = 2097152,

        /// <summary>The token is an identifier that takes part in name resolution (Spark SQL identifiers, 220).</summary>
        IdentifierResolution = 4194304,
    }

    private static int nodeIndexCounter;

    private string text;
    private LocationInfo location;
    private Comments comments;
    private LanguageServices services;

    protected Atom()
    {
    }

    protected Atom(string text, ref EmitMetadata md)
    {
        this.text = text;
        comments = md.Comments?.ClaimFor(text);
        services = md.Services;
    }

    protected Atom(string text, ref AtomMetadata md)
    {
        this.text = text;
        comments = md.Comments;
        location = md.Location;
    }

    protected Atom(int kind, ref EmitMetadata md)
    {
        services = md.Services;
        text = SetKind(kind, true);
        comments = md.Comments?.ClaimFor(text);
    }

    protected Atom(int kind, ref AtomMetadata md)
    {
        comments = md.Comments;
        location = md.Location;
        text = SetKind(kind, true);
    }

    protected Atom(string text, int kind, ref EmitMetadata md)
    {
        services = md.Services;
        SetKind(kind, false);
        this.text = text;
        comments = md.Comments?.ClaimFor(text);
    }

    protected Atom(string text, int kind, ref AtomMetadata md)
    {
        comments = md.Comments;
        location = md.Location;
        SetKind(kind, false);
        this.text = text;
    }

    /// <summary>The token text as it is printed.</summary>
    public string Text => text;

    /// <summary>The node kind within its language.</summary>
    protected abstract int AstType { get; }

    /// <summary>An index unique to the token class, from <see cref="GetNodeIndex"/>.</summary>
    protected abstract int NodeIndex { get; }

    /// <summary>The token's kind value (its enum value); 0 for tokens without kinds.</summary>
    protected virtual int IntKind => 0;

    /// <summary>Stores a kind; returns its text when <paramref name="getText"/> is set.</summary>
    protected virtual string SetKind(int value, bool getText) => null;

    protected virtual Flag Flags => Flag.None;

    protected virtual string DebuggerDisplay => GetType().Name + ": " + text;

    public int TypeId => AstType;

    /// <summary>The language of the token: the one of its emitter, else the one of its class.</summary>
    public virtual LanguageServices Services => services ?? LanguageServices.ForType(GetType());

    public bool IsError => false;

    public bool IsCompound() => false;

    // The leaf form of the compound navigation (ICompound): an atom class that also plays a compound role
    // (a keyword standing as an argument or a clause) has no compound children, and is its own first and
    // last atom.
    public IEnumerable<Compound> Children(bool includeSelf = false) => Enumerable.Empty<Compound>();

    public IEnumerable<Compound> DescendentCompounds(bool includeSelf = false) => Enumerable.Empty<Compound>();

    public IEnumerable<IAst> Descendants(bool includeSelf = false) => includeSelf ? new IAst[] { this } : Enumerable.Empty<IAst>();

    public IEnumerable<Atom> DescendentAtoms(bool includeSelf = false) => includeSelf ? new[] { this } : Enumerable.Empty<Atom>();

    public Atom GetStart() => this;

    public Atom GetEnd() => this;

    /// <summary>The token's comments at <paramref name="pos"/>, null when it has none there.</summary>
    public Sequence<IComment> this[CommentPos pos] => Comments[pos] is { Count: > 0 } list ? new Sequence<IComment>(list) : null;

    /// <summary>The comments attached to the token (never null).</summary>
    public Comments Comments => comments ??= new Comments();

    /// <summary>True when the token carries at least one comment.</summary>
    public bool HasComments => comments != null && !comments.IsEmpty;

    /// <summary>Where the token stood in its source.</summary>
    public LocationInfo Location => location;

    /// <summary>Fills <paramref name="location"/> with where the node starts (its source location); false when it has none.</summary>
    public bool GetLocation(AstLocatorToken locator, ref Location location)
    {
        location ??= new Location();
        location.Set(Location);
        return !Location.IsEmpty;
    }

    /// <summary>The extent of the node in its source.</summary>
    public FullLocation GetFullLocation() => new FullLocation(Location);

    /// <summary>Gives each token class its own index; call once per class from a static field initialiser.</summary>
    public static int GetNodeIndex() => Interlocked.Increment(ref nodeIndexCounter);

    /// <summary>Same class, kind and text.</summary>
    public virtual bool SEquals(IAst other)
        => other is Atom a && a.GetType() == GetType() && a.IntKind == IntKind && a.Text == Text;

    /// <summary>A shallow copy of the token that keeps text, kind and comments.</summary>
    internal Atom CloneAtom() => (Atom)MemberwiseClone();

    internal void SetComments(Comments value) => comments = value;

    internal void SetLocation(in LocationInfo value) => location = value;

    /// <summary>A copy of this atom placed at the location of <paramref name="source"/> (099's TRUNC and CHOOSE
    /// rewrites keep the source position). The spacing flags have nothing to act on: a location here holds no spacing.</summary>
    public Atom CopyWithLocationFrom(Atom source, bool preferSourceSpacing = true, bool forceFollowingNewLine = false)
    {
        var copy = CloneAtom();
        copy.SetLocation(source.Location);
        return copy;
    }

    public override string ToString() => text;

    /// <summary>
    /// Serializer base for token classes: writes text, kind, location and comments; the subclass
    /// creates the empty token (<see cref="CreateObject"/>) and names its <see cref="Key"/>.
    /// </summary>
    public abstract class Serializer<T> : ISerializerDelegate where T : Atom
    {
        public abstract long Key { get; }

        /// <summary>
        /// The token class the delegate serves: the class it is nested in, when that derives from
        /// <typeparamref name="T"/> (a token class reusing its base's delegate, as SqlComma does with
        /// SqlPunctuator's), else <typeparamref name="T"/>.
        /// </summary>
        public Type Type => GetType().DeclaringType is { } owner && owner != typeof(T) && typeof(T).IsAssignableFrom(owner) ? owner : typeof(T);

        /// <summary>The type the delegate handles (as a well-known delegate).</summary>
        public Type Delegator => typeof(T);

        protected abstract T CreateObject(SerializerContext ctx);

        /// <summary>
        /// Whether the token's text is written. Tokens whose text follows from their kind (operators,
        /// punctuators, keywords) say false: reading rebuilds the text from the kind (SetKind).
        /// </summary>
        protected virtual bool SerializeText => true;

        public void Write(object value, SerializerContext ctx)
        {
            var atom = (T)value;
            var w = ctx.Writer;
            if (SerializeText)
            {
                w.Write(atom.text != null);
                if (atom.text != null) w.Write(atom.text);
            }
            w.Write(atom.IntKind);
            ctx.WriteLocation(atom.location);
            ctx.WriteComments(atom.comments);
        }

        public object Read(SerializerContext ctx)
        {
            var atom = CreateObject(ctx);
            var r = ctx.Reader;
            var text = SerializeText && r.ReadBoolean() ? r.ReadString() : null;
            var kind = r.ReadInt32();
            var kindText = atom.SetKind(kind, !SerializeText);
            atom.text = SerializeText ? text : kindText;
            atom.location = ctx.ReadLocation();
            atom.comments = ctx.ReadComments();
            return atom;
        }
    }
}
