namespace Miberia.Python.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

/// <summary>
/// Represents a PyList node.
/// </summary>
public class PyList : PyCompound {
    
    /// <summary>
    /// Represents the Lbracket member of the PyList. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PyList"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyPunctuator Lbracket;
    
    /// <summary>
    /// Represents the StarNamedExprs member of the PyList. It is an optional member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PyList"/> constructor. It is an <see cref="Option{T}"/> value.
    /// </remarks>
    public readonly Option<PyStarNamedExprs> StarNamedExprs;
    
    /// <summary>
    /// Represents the Rbracket member of the PyList. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PyList"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyPunctuator Rbracket;
    
    /// <summary>
    /// The name of this kind of node.
    /// </summary>
    public const string NodeName = "List";
    
    private static PyList.NodeFactory factory;
    private const long uniqueKey = 637818144749336193;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyList(PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket)
        : this(MemberValidation(lbracket, rbracket) ? lbracket : null, starNamedExprs, rbracket, 0) {
    }
    
    /// <summary>
    /// Only the brackets are checked; StarNamedExprs is an Option and may be empty, which yields an
    /// empty list such as [].
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket) {
        string memberName =
            lbracket == null ? "Lbracket" :
            rbracket == null ? "Rbracket" :
            null;
        
        // Lbracket is checked first, so when both brackets are null the exception names Lbracket.
        if (memberName is not null) {
            throw new System.ArgumentNullException(memberName, "PyList must not contain null members.");
        }
        
        return true;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyList(PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket, int __filler) : base(0) {
        this.Lbracket = lbracket;
        this.StarNamedExprs = starNamedExprs;
        this.Rbracket = rbracket;
    }
    
    // ========== With Location ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyList(PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, starNamedExprs, rbracket) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyList(ref LocationInfo locationInfo, PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket) : base(ref locationInfo) {
        this.Lbracket = lbracket;
        this.StarNamedExprs = starNamedExprs;
        this.Rbracket = rbracket;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    
    // ========== Error Factory Constructors ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyList(Sequence<PlainAtom> text) : base(text) {
    }
    
    /// <summary>
    /// Error node with no members assigned, so both bracket fields are null and StarNamedExprs is
    /// its default value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyList(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
    }
    
    // ========== Internal Utility Constructors ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyList(PlainAtom node) : base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get => PyConstants.List; }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot 1 is filled through the Option, so an empty StarNamedExprs still occupies index 1
        // and the Rbracket stays at index 2.
        switch (index) {
            case 0: return slot.Fill(this.Lbracket);
            case 1: return this.StarNamedExprs.Fill(ref slot);
            case 2: return slot.Fill(this.Rbracket);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 3; }
    
    /// <summary>
    /// Gets a <see cref="Factory{TNode, TBuilder}"/> for building <see cref="PyList"/> instances.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PyList, PyList.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
    
    /// <summary>
    /// Creates a copy of this <see cref="PyList"/> with the provided overrides.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyList Copy(Option<PyStarNamedExprs>? starNamedExprs = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // The nullable wrapper distinguishes "keep current" (null) from an explicit Option, so
        // passing an empty Option clears the contents.
        var copy = PyEmit.Instance.CreateList(this.Lbracket, starNamedExprs ?? this.StarNamedExprs, this.Rbracket);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateList(ctx.Apply(this.Lbracket), ctx.Apply(this.StarNamedExprs), ctx.Apply(this.Rbracket));
    
    /// <summary>
    /// A factory class for creating instances of the PyList class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyList, PyList.Builder> {
        protected override PyList CreateErrorNode(ref LocationInfo location) => new PyList(ref location);
        protected override PyList CreateErrorNode(Sequence<PlainAtom> text) => new PyList(text);
        public override PyList.Builder CreateBuilder(PyList node) => new PyList.Builder(node);
    }
    
    /// <summary>
    /// A serializer class for serializing and deserializing instances of the PyList class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PyList> {
        /// <summary>
        /// Serialized type key; changing it breaks reading lists written earlier.
        /// </summary>
        public override long Key { get => PyList.uniqueKey; }
        
        protected override void WriteChildren(PyList node, SerializerContext ctx) {
            ctx.Write(node.Lbracket);
            // The Option writes its own presence marker, and CreateObject must read it with
            // Option.Read at the same position.
            node.StarNamedExprs.Serialize(ctx);
            ctx.Write(node.Rbracket);
        }
        
        protected override PyList CreateObject(SerializerContext ctx) {
            var node = new PyList((PyPunctuator)ctx.Read(), Option<PyStarNamedExprs>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            return node;
        }
    }
    
    /// <summary>
    /// A builder class for creating instances of the PyList class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyList> {
        private BaseBuilder.Member<PyStarNamedExprs> starNamedExprs;
        
        public Builder(PyList origin = null) : base(origin) {
            if (origin is not null) {
                // An empty origin Option leaves the builder member unset, so the builder sees no
                // contents rather than a null value.
                if (origin.StarNamedExprs.HasValue) this.starNamedExprs.Value = origin.StarNamedExprs.Value;
            }
        }
        
        public override int TypeId { get => PyConstants.List; }
        /// <summary>
        /// Gets or sets the StarNamedExprs member of the node being built.
        /// </summary>
        public PyStarNamedExprs StarNamedExprs {
            get => this.starNamedExprs.Value;
            // Unlike required members, null is accepted here because the contents are optional.
            set => this.starNamedExprs.SetValue(value, this);
        }
        public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarNamedExprs where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.starNamedExprs);
        public PyStarNamedExprs.Builder GetStarNamedExprsBuilder() => this.GetStarNamedExprsBuilder(PyStarNamedExprs.Factory);
        public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExprs => this.starNamedExprs.SetBuilder(builder, this);
        /// <summary>
        /// Gets a proxy object for the StarNamedExprs member that can be used to build child nodes lazily.
        /// </summary>
        public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<PyStarNamedExprs, Builder>(static (builder) => ref builder.starNamedExprs));
        
        protected override PyList BuildImpl() {
            // Option.New wraps the built or stored value; an unset member becomes the Option for
            // no contents, replacing any origin contents.
            if (this.Origin != null) return this.Origin.Copy(Option.New(starNamedExprs.Builder?.Build() ?? starNamedExprs.Value), this.CopyTrackerToken);
            else {
                try {
                    // Without an origin, the emitter receives the possibly null contents directly;
                    // an ArgumentNullException from it is reported as a missing member.
                    return PyEmit.Instance.List(starNamedExprs.Builder?.Build() ?? starNamedExprs.Value, this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
