// Replaces Zenletia.Common.AST.Compound of the maker's framework (not in the first commit): the base of
// every non-token node. A node exposes its children through numbered slots (GetSlot/SlotCount), is
// rebuilt through Replace(ReplacerContext), and records copies through TrackCopy. The types that
// callers find "in Compound" (CompoundSerializer<T>, the First/After/Last field attributes) are
// nested here: the name Zenletia.Common.AST.Compound is a type, not a namespace (see README.md,
// "Decisions").
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.Common.AST;

/// <summary>A syntax node made of child members, handed out by slot.</summary>
public abstract class Compound : ICompound
{
    private LocationInfo location;
    private readonly bool isError;
    private readonly Sequence<PlainAtom> errorText;
    private Compound copyOf;

    /// <summary>A node without source location.</summary>
    protected Compound(int __filler)
    {
    }

    /// <summary>A node at a source location; <paramref name="isError"/> marks a node that did not parse.</summary>
    protected Compound(ref LocationInfo locationInfo, bool isError)
    {
        location = locationInfo;
        this.isError = isError;
    }

    /// <summary>An error node holding the raw tokens that did not parse.</summary>
    protected Compound(Sequence<PlainAtom> text)
    {
        isError = true;
        errorText = text ?? Sequence<PlainAtom>.Empty;
        location = LocationOf(errorText);
    }

    /// <summary>An error node holding one raw token.</summary>
    protected Compound(PlainAtom node)
        : this(node == null ? Sequence<PlainAtom>.Empty : new Sequence<PlainAtom>(new[] { node }))
    {
    }

    /// <summary>An error node holding one raw token.</summary>
    protected Compound(Atom node)
        : this(node as PlainAtom ?? (node == null ? null : new PlainAtom(node.Text)))
    {
    }

    /// <summary>The node kind within its language.</summary>
    protected internal abstract int AstType { get; }

    /// <summary>The number of child members.</summary>
    protected internal abstract int SlotCount { get; }

    /// <summary>Hands out child member <paramref name="index"/>; returns the number of nodes in it.</summary>
    protected internal abstract int GetSlot(int index, ref Slot slot);

    /// <summary>Rebuilds the node with every child passed through <see cref="ReplacerContext.Apply{T}(T)"/>.</summary>
    protected internal abstract Compound Replace(ReplacerContext ctx);

    /// <summary>The language of the node.</summary>
    public virtual LanguageServices Services => LanguageServices.ForType(GetType());

    public int TypeId => AstType;

    public bool IsError => isError;

    public bool IsCompound() => true;

    /// <summary>Where the node stood in its source (empty for built nodes).</summary>
    public LocationInfo Location => location;

    /// <summary>For error nodes: the raw tokens that did not parse.</summary>
    public Sequence<PlainAtom> ErrorText => errorText ?? Sequence<PlainAtom>.Empty;

    /// <summary>True when the node holds no error text (an error node made from text has some).</summary>
    protected bool Empty => errorText == null || errorText.IsEmpty;

    /// <summary>Fills <paramref name="location"/> with where the node starts (its source location); false when it has none.</summary>
    public bool GetLocation(AstLocatorToken locator, ref Location location)
    {
        location ??= new Location();
        location.Set(Location);
        return !Location.IsEmpty;
    }

    /// <summary>The extent of the node in its source.</summary>
    public FullLocation GetFullLocation() => new FullLocation(Location);

    /// <summary>The node this one was copied from (through TrackCopy), or null.</summary>
    public Compound CopyOf => copyOf;

    /// <summary>The node this one was copied from, followed back to the first original.</summary>
    public Compound GetOriginal()
    {
        var n = this;
        while (n.copyOf != null) n = n.copyOf;
        return n;
    }

    /// <summary>
    /// Records that <paramref name="copy"/> was made from this node: the copy keeps a link to it (and its
    /// source location when it has none), and the token source, when given, is told of the copy.
    /// </summary>
    public void TrackCopy(ICompound copy, ICopyTrackerTokenSource trackerTokenSource)
    {
        if (copy is not Compound c || ReferenceEquals(c, this))
            return;
        c.copyOf = this;
        if (c.location.IsEmpty)
            c.location = location;
        trackerTokenSource?.OnCopy(this, c);
    }

    /// <summary>Records that <paramref name="copy"/> was made from <paramref name="original"/> (see the instance form).</summary>
    public static void TrackCopy(ICompound original, ICompound copy, ICopyTrackerTokenSource trackerTokenSource)
        => (original as Compound)?.TrackCopy(copy, trackerTokenSource);

    /// <summary>The child nodes of every slot, in document order (atoms and compounds).</summary>
    public IEnumerable<IAst> ChildNodes()
    {
        if (errorText != null)
        {
            // An error node holds only the text it was made of; its members are not set.
            foreach (var a in errorText)
                yield return a;
            yield break;
        }
        int n = SlotCount;
        for (int i = 0; i < n; i++)
        {
            var slot = new Slot();
            GetSlot(i, ref slot);
            foreach (var node in slot.Nodes)
                if (node != null)
                    yield return node;
        }
    }

    /// <summary>The nodes in slot <paramref name="index"/>.</summary>
    public IEnumerable<IAst> GetSlotNodes(int index)
    {
        var slot = new Slot();
        GetSlot(index, ref slot);
        return slot.Nodes;
    }

    /// <summary>The number of slots.</summary>
    public int GetSlotCount() => SlotCount;

    public IEnumerable<Compound> Children(bool includeSelf = false)
    {
        if (includeSelf)
            yield return this;
        foreach (var node in ChildNodes())
            if (node is Compound c)
                yield return c;
    }

    public IEnumerable<IAst> Descendants(bool includeSelf = false)
    {
        if (includeSelf)
            yield return this;
        var stack = new Stack<IEnumerator<IAst>>();
        stack.Push(ChildNodes().GetEnumerator());
        while (stack.Count > 0)
        {
            var e = stack.Peek();
            if (!e.MoveNext())
            {
                stack.Pop();
                continue;
            }
            var node = e.Current;
            yield return node;
            if (node is Compound c)
                stack.Push(c.ChildNodes().GetEnumerator());
        }
    }

    public IEnumerable<Compound> DescendentCompounds(bool includeSelf = false)
        => Descendants(includeSelf).OfType<Compound>();

    public IEnumerable<Atom> DescendentAtoms(bool includeSelf = false)
        => Descendants(false).OfType<Atom>();

    public Atom GetStart() => DescendentAtoms().FirstOrDefault();

    public Atom GetEnd() => DescendentAtoms().LastOrDefault();

    /// <summary>Same class, same error text and structurally equal children slot by slot.</summary>
    public virtual bool SEquals(IAst other)
    {
        if (ReferenceEquals(this, other))
            return true;
        if (other is not Compound c || c.GetType() != GetType() || c.isError != isError)
            return false;
        int n = SlotCount;
        if (c.SlotCount != n)
            return false;
        if (!NodesEqual(ErrorText, c.ErrorText))
            return false;
        for (int i = 0; i < n; i++)
        {
            if (!NodesEqual(GetSlotNodes(i), c.GetSlotNodes(i)))
                return false;
        }
        return true;
    }

    private static bool NodesEqual(IEnumerable<IAst> a, IEnumerable<IAst> b)
    {
        using var ea = a.GetEnumerator();
        using var eb = b.GetEnumerator();
        while (true)
        {
            bool ma = ea.MoveNext(), mb = eb.MoveNext();
            if (ma != mb) return false;
            if (!ma) return true;
            if (ea.Current == null ? eb.Current != null : !ea.Current.SEquals(eb.Current))
                return false;
        }
    }

    private static LocationInfo LocationOf(Sequence<PlainAtom> atoms)
    {
        var loc = default(LocationInfo);
        foreach (var a in atoms)
            loc = LocationInfo.Union(loc, a.Location);
        return loc;
    }

    /// <summary>The text of the node's tokens, separated by single spaces.</summary>
    public virtual string GetText() => string.Join(" ", DescendentAtoms().Select(a => a.Text));

    /// <summary>The text of the node's tokens, separated by single spaces.</summary>
    public override string ToString() => GetText();

    /// <summary>
    /// Describes the child members of the node class: name, declared type and whether the member is
    /// declared with an abstract (base or interface) type. The default lists the public instance
    /// fields of the class in declaration order.
    /// </summary>
    protected internal virtual NodeDescriptor[] EnumerateDescriptors()
        => GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
            .Where(f => f.IsInitOnly)
            .OrderBy(f => f.MetadataToken)
            .Select(f => new NodeDescriptor(f.Name, f.FieldType.FullName,
                f.FieldType.IsAbstract || f.FieldType.IsInterface ? NodeMemberConcreteness.Abstract : NodeMemberConcreteness.Concrete))
            .ToArray();

    /// <summary>The child members of the node class (see <see cref="EnumerateDescriptors"/>).</summary>
    public IReadOnlyList<NodeDescriptor> GetDescriptors() => EnumerateDescriptors();

    /// <summary>
    /// Serializer base for compound classes: the subclass writes the children in slot order
    /// (<see cref="WriteChildren"/>) and reads them back in the same order (<see cref="CreateObject"/>);
    /// this base adds the error flag, error text and source location around them.
    /// </summary>
    public abstract class CompoundSerializer<T> : ISerializerDelegate where T : Compound
    {
        public abstract long Key { get; }

        public Type Type => typeof(T);

        /// <summary>The type the delegate handles (as a well-known delegate).</summary>
        public Type Delegator => typeof(T);

        protected abstract void WriteChildren(T node, SerializerContext ctx);

        protected abstract T CreateObject(SerializerContext ctx);

        public void Write(object value, SerializerContext ctx)
        {
            var node = (T)value;
            ctx.Writer.Write(node.isError);
            if (node.isError)
            {
                node.ErrorText.Serialize(ctx);
                ctx.WriteLocation(node.location);
                return;
            }
            ctx.WriteLocation(node.location);
            WriteChildren(node, ctx);
        }

        public object Read(SerializerContext ctx)
        {
            if (ctx.Reader.ReadBoolean())
            {
                var text = Sequence<PlainAtom>.Read(ctx);
                var loc = ctx.ReadLocation();
                var error = ctx.CreateErrorNode<T>(text);
                error.location = loc;
                return error;
            }
            var location = ctx.ReadLocation();
            var node = CreateObject(ctx);
            node.location = location;
            return node;
        }
    }

    /// <summary>Marks the member that comes first in a node's printed form.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class FirstAttribute : Attribute
    {
    }

    /// <summary>Marks the member that comes last in a node's printed form.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class LastAttribute : Attribute
    {
    }

    /// <summary>Marks a member that is printed right after the named member.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class AfterAttribute : Attribute
    {
        public AfterAttribute(string member)
        {
            Member = member;
        }

        public string Member { get; }
    }
}
