/*
 * Represents a bitwise-and expression node with three children: a shift expression (the field
 * lives in the PyBitwiseAnd base), an operator token and a further PyBitwiseAnd operand. The node
 * supports validated construction, copying, child replacement, slot enumeration, serialization and
 * building. The internal constructors run MemberValidation and then chain to the protected ones
 * that store the fields; the serializer and the error paths call the protected constructors
 * directly. Copy, Replace and the Builder create new nodes through PyEmit.Instance instead of
 * changing this one, because every child field is readonly. Slot order, serializer write order and
 * CreateObject read order all follow the same sequence: ShiftExpr, BtwsAnd, BitwiseAnd.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
/// <summary>
/// AST node representing the Python BitwiseAndOpShift.
/// </summary>
public class PyBitwiseAndOpShift : PyBitwiseAnd {
    /// <summary>
    /// Operator token between the two operands. Copy always reuses the current token, and the
    /// Builder has no member for it.
    /// </summary>
    public readonly PyOperator BtwsAnd;
    public readonly PyBitwiseAnd BitwiseAnd;

    public const string NodeName = "BitwiseAndOpShift";

    /// <summary>
    /// MemberValidation is called inside the this(...) argument list so the null checks run before
    /// any chained constructor body. It either throws or returns true, so the ternary always
    /// forwards shiftExpr. The trailing 0 selects the protected overload that stores the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBitwiseAndOpShift(PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd)
        : this(MemberValidation(shiftExpr, btwsAnd, bitwiseAnd) ? shiftExpr : null, btwsAnd, bitwiseAnd, 0) {
    }

    /// <summary>
    /// Checks the children in the order shiftExpr, btwsAnd, bitwiseAnd and throws
    /// ArgumentNullException naming only the first null one. For example, with shiftExpr set and
    /// both others null, the parameter name is "BtwsAnd". The last child is reported under the base
    /// class's NodeName constant rather than a literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd) {
        string nullMemberName = shiftExpr == null ? "ShiftExpr" :
                        btwsAnd == null ? "BtwsAnd" :
                        bitwiseAnd == null ? PyBitwiseAnd.NodeName : null;

        if (nullMemberName != null)
            throw new ArgumentNullException(nullMemberName, "PyBitwiseAndOpShift must not contain null members.");

        return true;
    }

    /// <summary>
    /// Stores the children without null checks. __filler only tells this overload apart from the
    /// internal validating one, which has the same first three parameter types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndOpShift(PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd, int __filler)
        : base(shiftExpr, 0) {
        BtwsAnd = btwsAnd;
        BitwiseAnd = bitwiseAnd;
    }

    /// <summary>
    /// Uses the same validate-in-the-argument trick as the plain constructor, and also passes the
    /// source location on through the ref LocationInfo overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBitwiseAndOpShift(PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(shiftExpr, btwsAnd, bitwiseAnd) ? shiftExpr : null, btwsAnd, bitwiseAnd) {
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndOpShift(ref LocationInfo locationInfo, PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd)
        : base(ref locationInfo, shiftExpr) {
        BtwsAnd = btwsAnd;
        BitwiseAnd = bitwiseAnd;
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndOpShift(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text atoms; no child field is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyBitwiseAndOpShift(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error node tied to a source location; it passes isError as true and assigns no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyBitwiseAndOpShift(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndOpShift(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.BitwiseAndOpShift;

    /// <summary>
    /// Maps slot indexes 0, 1 and 2 to ShiftExpr, BtwsAnd and BitwiseAnd. Any other index,
    /// including a negative one, throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(ShiftExpr);
            case 1: return slot.Fill(BtwsAnd);
            case 2: return slot.Fill(BitwiseAnd);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created on the first read of Factory and reused afterwards. It builds error nodes from
    /// either a location or raw text, and it wraps existing nodes in Builders.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyBitwiseAndOpShift, Builder> Factory => factory ??= new NodeFactory();
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyBitwiseAndOpShift, Builder> {
        protected override PyBitwiseAndOpShift CreateErrorNode(ref LocationInfo location) => new PyBitwiseAndOpShift(ref location);
        protected override PyBitwiseAndOpShift CreateErrorNode(Sequence<PlainAtom> text) => new PyBitwiseAndOpShift(text);
        public override Builder CreateBuilder(PyBitwiseAndOpShift node) => new Builder(node);
    }

    /// <summary>
    /// Base copy hook. It passes null for bitwiseAnd, so Copy keeps the current right operand and
    /// only the shift expression can change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyBitwiseAnd CopyBitwiseAnd(PyShiftExpr shiftExpr, ICopyTrackerTokenSource trackerTokenSource) => Copy(shiftExpr, null, trackerTokenSource);

    /// <summary>
    /// A null argument means "keep the current child", so a child cannot be cleared through Copy.
    /// For example, Copy(newShift) yields a node with newShift, the same BtwsAnd and the same
    /// BitwiseAnd. The new node is passed to TrackCopy with the tracker source before it is
    /// returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBitwiseAndOpShift Copy(PyShiftExpr shiftExpr = null, PyBitwiseAnd bitwiseAnd = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var node = PyEmit.Instance.CreateBitwiseAndOpShift(
            shiftExpr ?? ShiftExpr,
            BtwsAnd,
            bitwiseAnd ?? BitwiseAnd
        );
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Builds a new node with every child passed through ctx.Apply in slot order, the operator
    /// token included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateBitwiseAndOpShift(
        ctx.Apply<PyShiftExpr>(ShiftExpr), ctx.Apply<PyOperator>(BtwsAnd), ctx.Apply<PyBitwiseAnd>(BitwiseAnd)
    );

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so it can be discovered by type. Key
    /// identifies this node type's records.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyBitwiseAndOpShift> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyBitwiseAndOpShift node, SerializerContext ctx) {
            ctx.Write(node.ShiftExpr);
            ctx.Write(node.BtwsAnd);
            ctx.Write(node.BitwiseAnd);
        }
        /// <summary>
        /// Reads the children in the same order WriteChildren wrote them. It uses the protected
        /// constructor, so MemberValidation does not run on deserialized children.
        /// </summary>
        protected override PyBitwiseAndOpShift CreateObject(SerializerContext ctx) {
            var node = new PyBitwiseAndOpShift(
                ctx.Read<PyShiftExpr>(), ctx.Read<PyOperator>(), ctx.Read<PyBitwiseAnd>(), 0
            );
            return node;
        }
    }

    const long uniqueKey = 637807852586936030L;

    /// <summary>
    /// Mutable builder for this node. With an origin it starts from the origin's children and
    /// builds by copying; without one it builds a fresh node from the members that were set. It
    /// holds only ShiftExpr and BitwiseAnd, so the operator token comes from the origin or from
    /// PyEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyBitwiseAndOpShift> {
        private Member<PyShiftExpr> shiftExpr;
        private Member<PyBitwiseAnd> bitwiseAnd;

        /// <summary>
        /// Builder constructor.
        /// </summary>
        /// <param name="origin">Original node, to use as template.</param>
        public Builder(PyBitwiseAndOpShift origin = null) : base(origin) {
            if (origin != null) {
                this.shiftExpr.Value = origin.ShiftExpr;
                this.bitwiseAnd.Value = origin.BitwiseAnd;
            }
        }

        public override int TypeId => PyConstants.BitwiseAndOpShift;

        /// <summary>
        /// Gets or sets the node value for node property ShiftExpr.
        /// </summary>
        public PyShiftExpr ShiftExpr {
            get => shiftExpr.Value;
            // The setter rejects null. SetShiftExprBuilder(null) is the documented way to clear
            // the child.
            set => shiftExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ShiftExpr value can't be null."), this);
        }

        /// <summary>
        /// Gets the child builder for node property ShiftExpr, the current value is a node it wills the specified node.
        /// </summary>
        public TBuilder GetShiftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : PyShiftExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref shiftExpr);

        /// <summary>
        /// Sets the value of node property ShiftExpr, using a child builder. 
        /// If builder is <see langword="null"/> sets the child to <see langword="null"/>.
        /// </summary>
        public void SetShiftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyShiftExpr
            => shiftExpr.SetBuilder(builder, this);

        /// <summary>
        /// Returns a proxy object to modify the node property ShiftExpr
        /// </summary>
        public MemberProxy<PyShiftExpr> GetShiftExprSlot() => CreateMemberProxy(this, S_ShiftExprMemberAccessor ??= x => ref x.shiftExpr);
        /// <summary>
        /// Static cache of the ref accessor for GetShiftExprSlot. It is created on the first call
        /// and shared by all Builder instances.
        /// </summary>
        static MemberAccessor<PyShiftExpr, Builder> S_ShiftExprMemberAccessor;

        /// <summary>
        /// Gets or sets the node value for node property BitwiseAnd.
        /// </summary>
        public PyBitwiseAnd BitwiseAnd {
            get => bitwiseAnd.Value;
            set => bitwiseAnd.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BitwiseAnd value can't be null."), this);
        }

        /// <summary>
        /// Gets the child builder for node property BitwiseAnd, the current value is a node it wills the specified node.
        /// </summary>
        public TBuilder GetBitwiseAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : PyBitwiseAnd
                    where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref bitwiseAnd);

        /// <summary>
        /// Sets the value of node property BitwiseAnd, using a child builder. 
        /// If builder is <see langword="null"/> sets the child to <see langword="null"/>.
        /// </summary>
        public void SetBitwiseAndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBitwiseAnd
            => bitwiseAnd.SetBuilder(builder, this);

        /// <summary>
        /// Returns a proxy object to modify the node property BitwiseAnd
        /// </summary>
        public MemberProxy<PyBitwiseAnd> GetBitwiseAndSlot() => CreateMemberProxy(this, S_BitwiseAndMemberAccessor ??= x => ref x.bitwiseAnd);
        /// <summary>
        /// Static cache of the ref accessor for GetBitwiseAndSlot, filled on first use like the
        /// ShiftExpr one.
        /// </summary>
        static MemberAccessor<PyBitwiseAnd, Builder> S_BitwiseAndMemberAccessor;

        /// <summary>
        /// With an origin, builds through Origin.Copy, so a null from GetValue falls back to the
        /// origin's child through Copy's ?? defaults. Without an origin, PyEmit creates the node
        /// together with the builder's Comments, and an ArgumentNullException for a missing child
        /// is rethrown through GetMissingMemberException.
        /// </summary>
        protected override PyBitwiseAndOpShift BuildImpl() {
            if (Origin != null) return Origin.Copy(shiftExpr.GetValue(), bitwiseAnd.GetValue(), CopyTrackerToken);
            try {
                return PyEmit.Instance.BitwiseAndOpShift(shiftExpr.GetValue(), bitwiseAnd.GetValue(), Comments);
            }
            catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        }
    }
}

}
