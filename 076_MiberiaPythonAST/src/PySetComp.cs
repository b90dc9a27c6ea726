namespace Miberia.Python.AST;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

/// <summary>
/// Represents a PySetComp node.
/// </summary>
public class PySetComp : PyCompound {
    
    /// <summary>
    /// Represents the Lbrace member of the PySetComp. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PySetComp"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyPunctuator Lbrace;
    
    /// <summary>
    /// Represents the NamedExpr member of the PySetComp. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PySetComp"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyNamedExpr NamedExpr;
    
    /// <summary>
    /// Represents the ForIfClauses member of the PySetComp. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PySetComp"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyForIfClauses ForIfClauses;
    
    /// <summary>
    /// Represents the Rbrace member of the PySetComp. It is a required member.
    /// </summary>
    /// <remarks>
    /// This member is always present. It is initialized in the <see cref="PySetComp"/> constructor. The getter on this member is never expected to return null.
    /// </remarks>
    public readonly PyPunctuator Rbrace;
    
    /// <summary>
    /// The name of this kind of node.
    /// </summary>
    public const string NodeName = "SetComp";
    
    private static PySetComp.NodeFactory factory;
    private const long uniqueKey = 637819004626153440;
    
    /// <summary>
    /// Public-facing creation path: MemberValidation runs inside the chained call and throws
    /// ArgumentNullException naming the first null member, so no half-built node is constructed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySetComp(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace)
        : this(MemberValidation(lbrace, namedExpr, forIfClauses, rbrace) ? lbrace : null, namedExpr, forIfClauses, rbrace, 0) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace) {
        // Checks run in declaration order, so when several members are null the exception names
        // the earliest one, for example Lbrace before Rbrace.
        string memberName =
            lbrace == null ? "Lbrace" :
            namedExpr == null ? "NamedExpr" :
            forIfClauses == null ? "ForIfClauses" :
            rbrace == null ? "Rbrace" :
            null;
        
        if (memberName is not null) {
            throw new System.ArgumentNullException(memberName, "PySetComp must not contain null members.");
        }
        
        // Always true when reached; the return exists only so the check can sit inside the
        // constructor-chaining expression ahead of the base call.
        return true;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PySetComp(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace, int __filler) : base(0) {
        this.Lbrace = lbrace;
        this.NamedExpr = namedExpr;
        // The four member assignments carry no null checks, so callers must already have validated
        // them or be rebuilding trusted serialized data.
        this.ForIfClauses = forIfClauses;
        this.Rbrace = rbrace;
    }
    
    // ========== With Location ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySetComp(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lbrace, namedExpr, forIfClauses, rbrace) ? lbrace : null, namedExpr, forIfClauses, rbrace) {
    }
    
    /// <summary>
    /// Same unchecked assignments as the filler constructor, but the location is passed to the base
    /// instead of 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PySetComp(ref LocationInfo locationInfo, PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace) : base(ref locationInfo) {
        this.Lbrace = lbrace;
        this.NamedExpr = namedExpr;
        this.ForIfClauses = forIfClauses;
        this.Rbrace = rbrace;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PySetComp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    
    // ========== Error Factory Constructors ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PySetComp(Sequence<PlainAtom> text) : base(text) {
    }
    
    /// <summary>
    /// Builds an error node with no members set, so all four fields stay null here despite the
    /// field remarks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PySetComp(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {
    }
    
    // ========== Internal Utility Constructors ==========
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PySetComp(PlainAtom node) : base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get => PyConstants.SetComp; }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot order must match WriteChildren and CreateObject, and SlotCount must stay 4;
        // reordering members means changing all of them together.
        switch (index) {
            case 0: return slot.Fill(this.Lbrace);
            case 1: return slot.Fill(this.NamedExpr);
            case 2: return slot.Fill(this.ForIfClauses);
            case 3: return slot.Fill(this.Rbrace);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 4; }
    
    /// <summary>
    /// Gets a <see cref="Factory{TNode, TBuilder}"/> for building <see cref="PySetComp"/> instances.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PySetComp, PySetComp.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
    
    /// <summary>
    /// Creates a copy of this <see cref="PySetComp"/> with the provided overrides.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PySetComp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // Both brace tokens always come from this node; only the expression and clauses can be
        // overridden, and a null argument keeps the current value.
        var copy = PyEmit.Instance.CreateSetComp(this.Lbrace, namedExpr ?? this.NamedExpr, forIfClauses ?? this.ForIfClauses, this.Rbrace);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    /// <summary>
    /// Every child, braces included, goes through the replacer, and the result is built through the
    /// emitter rather than by copying this instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSetComp(ctx.Apply(this.Lbrace), ctx.Apply(this.NamedExpr), ctx.Apply(this.ForIfClauses), ctx.Apply(this.Rbrace));
    
    /// <summary>
    /// A factory class for creating instances of the PySetComp class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PySetComp, PySetComp.Builder> {
        protected override PySetComp CreateErrorNode(ref LocationInfo location) => new PySetComp(ref location);
        protected override PySetComp CreateErrorNode(Sequence<PlainAtom> text) => new PySetComp(text);
        public override PySetComp.Builder CreateBuilder(PySetComp node) => new PySetComp.Builder(node);
    }
    
    /// <summary>
    /// A serializer class for serializing and deserializing instances of the PySetComp class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<PySetComp> {
        /// <summary>
        /// This key identifies the node type in serialized data, so changing it stops previously
        /// written data from being read as PySetComp.
        /// </summary>
        public override long Key { get => PySetComp.uniqueKey; }
        
        /// <summary>
        /// Write order is Lbrace, NamedExpr, ForIfClauses, Rbrace; CreateObject reads in the same
        /// order.
        /// </summary>
        protected override void WriteChildren(PySetComp node, SerializerContext ctx) {
            ctx.Write(node.Lbrace);
            ctx.Write(node.NamedExpr);
            ctx.Write(node.ForIfClauses);
            ctx.Write(node.Rbrace);
        }
        
        protected override PySetComp CreateObject(SerializerContext ctx) {
            // Uses the unchecked filler constructor, so stored data is trusted and no member null
            // check is performed on read.
            var node = new PySetComp((PyPunctuator)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            return node;
        }
    }
    
    /// <summary>
    /// A builder class for creating instances of the PySetComp class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PySetComp> {
        /// <summary>
        /// The braces have no builder members; the node is copied or emitted with braces supplied
        /// elsewhere.
        /// </summary>
        private BaseBuilder.Member<PyNamedExpr> namedExpr;
        private BaseBuilder.Member<PyForIfClauses> forIfClauses;
        
        /// <summary>
        /// Starting from an existing node preloads its members, so building without changes
        /// reproduces the origin's values.
        /// </summary>
        public Builder(PySetComp origin = null) : base(origin) {
            if (origin is not null) {
                this.namedExpr.Value = origin.NamedExpr;
                this.forIfClauses.Value = origin.ForIfClauses;
            }
        }
        
        public override int TypeId { get => PyConstants.SetComp; }
        
        /// <summary>
        /// Gets or sets the NamedExpr member of the node being built.
        /// </summary>
        /// <remarks>
        /// This member is required. Setting it to null throws a <see cref="System.ArgumentNullException"/>, and building the node without it fails.
        /// </remarks>
        public PyNamedExpr NamedExpr {
            get => this.namedExpr.Value;
            set => this.namedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
        }
        public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.namedExpr);
        public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr => this.namedExpr.SetBuilder(builder, this);
        /// <summary>
        /// Gets a proxy object for the NamedExpr member that can be used to build child nodes lazily.
        /// </summary>
        public MemberProxy<PyNamedExpr> GetNamedExprSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<PyNamedExpr, Builder>(static (builder) => ref builder.namedExpr));
        /// <summary>
        /// Gets or sets the ForIfClauses member of the node being built.
        /// </summary>
        /// <remarks>
        /// This member is required. Setting it to null throws a <see cref="System.ArgumentNullException"/>, and building the node without it fails.
        /// </remarks>
        public PyForIfClauses ForIfClauses {
            get => this.forIfClauses.Value;
            set => this.forIfClauses.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ForIfClauses value can't be null."), this);
        }
        public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyForIfClauses where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.forIfClauses);
        public PyForIfClauses.Builder GetForIfClausesBuilder() => this.GetForIfClausesBuilder(PyForIfClauses.Factory);
        public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyForIfClauses => this.forIfClauses.SetBuilder(builder, this);
        /// <summary>
        /// Gets a proxy object for the ForIfClauses member that can be used to build child nodes lazily.
        /// </summary>
        public MemberProxy<PyForIfClauses> GetForIfClausesSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<PyForIfClauses, Builder>(static (builder) => ref builder.forIfClauses));
        
        protected override PySetComp BuildImpl() {
            // A pending child builder takes precedence over a stored value for ForIfClauses;
            // NamedExpr is read only through GetValue.
            if (this.Origin != null) return this.Origin.Copy(this.namedExpr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, this.CopyTrackerToken);
            else {
                try {
                    return PyEmit.Instance.SetComp(this.namedExpr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, this.Comments);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
