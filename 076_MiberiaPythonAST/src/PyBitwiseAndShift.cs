/*
 * Represents the single-child bitwise-and form, which wraps just a shift expression whose field
 * lives in the PyBitwiseAnd base. It has no operator or right operand, so SlotCount is 1.
 * Construction, copying, replacement, serialization and building follow the same pattern as
 * PyBitwiseAndOpShift. The internal constructors validate and then chain to protected ones, and
 * every new node is made through PyEmit.Instance. The serializer writes and reads only the one
 * child, and the Builder tracks only ShiftExpr.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
/// <summary>
/// AST node representing the Python BitwiseAndShift.
/// </summary>
public class PyBitwiseAndShift : PyBitwiseAnd {
    public const string NodeName = "BitwiseAndShift";

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list. A null shiftExpr therefore throws
    /// ArgumentNullException named "ShiftExpr" before any base constructor runs; otherwise the
    /// check returns true and shiftExpr passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBitwiseAndShift(PyShiftExpr shiftExpr)
        : this(MemberValidation(shiftExpr) ? shiftExpr : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyShiftExpr shiftExpr) {
        string nullMemberName = shiftExpr == null ? "ShiftExpr" : null;

        if (nullMemberName != null)
            throw new ArgumentNullException(nullMemberName, "PyBitwiseAndShift must not contain null members.");

        return true;
    }

    /// <summary>
    /// Passes shiftExpr to the base without validation. __filler only separates this overload from
    /// the internal validating one, which has the same first parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndShift(PyShiftExpr shiftExpr, int __filler)
        : base(shiftExpr, 0) {
    }

    /// <summary>
    /// Validating overload that also passes the source location on through the ref LocationInfo
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyBitwiseAndShift(PyShiftExpr shiftExpr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(shiftExpr) ? shiftExpr : null) {
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndShift(ref LocationInfo locationInfo, PyShiftExpr shiftExpr)
        : base(ref locationInfo, shiftExpr) {
    }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndShift(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text; no child is passed to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyBitwiseAndShift(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error node at a source location; it passes isError as true and sets no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyBitwiseAndShift(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PyBitwiseAndShift(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.BitwiseAndShift;

    /// <summary>
    /// Index 0 is the only valid slot, and any other index throws. This matches SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) return slot.Fill(ShiftExpr);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on the first read of Factory and reused. It supplies error nodes from a location or
    /// from text, and it wraps existing nodes in Builders.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<PyBitwiseAndShift, Builder> Factory => factory ??= new NodeFactory();
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyBitwiseAndShift, Builder> {
        protected override PyBitwiseAndShift CreateErrorNode(ref LocationInfo location) => new PyBitwiseAndShift(ref location);
        protected override PyBitwiseAndShift CreateErrorNode(Sequence<PlainAtom> text) => new PyBitwiseAndShift(text);
        public override Builder CreateBuilder(PyBitwiseAndShift node) => new Builder(node);
    }

    /// <summary>
    /// Base copy hook. It forwards straight to Copy because ShiftExpr is the only child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override PyBitwiseAnd CopyBitwiseAnd(PyShiftExpr shiftExpr, ICopyTrackerTokenSource trackerTokenSource) => Copy(shiftExpr, trackerTokenSource);

    /// <summary>
    /// A null shiftExpr keeps the current child, so Copy() with no arguments still creates a new
    /// node through PyEmit rather than returning this. The result goes to TrackCopy with the
    /// tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBitwiseAndShift Copy(PyShiftExpr shiftExpr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var node = PyEmit.Instance.CreateBitwiseAndShift(
            shiftExpr ?? ShiftExpr
        );
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Builds a new node from ctx.Apply on the single child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateBitwiseAndShift(
        ctx.Apply<PyShiftExpr>(ShiftExpr)
    );

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyBitwiseAndShift> {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyBitwiseAndShift node, SerializerContext ctx) {
            ctx.Write(node.ShiftExpr);
        }
        /// <summary>
        /// Reads the one child that WriteChildren wrote. It uses the unvalidated protected
        /// constructor, so no null check runs here.
        /// </summary>
        protected override PyBitwiseAndShift CreateObject(SerializerContext ctx) {
            var node = new PyBitwiseAndShift(
                ctx.Read<PyShiftExpr>(), 0
            );
            return node;
        }
    }

    const long uniqueKey = 637807852586946027L;

    /// <summary>
    /// Builder with a single ShiftExpr member. With an origin it starts from the origin's child and
    /// builds by copying.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyBitwiseAndShift> {
        private Member<PyShiftExpr> shiftExpr;

        /// <summary>
        /// Builder constructor.
        /// </summary>
        /// <param name="origin">Original node, to use as template.</param>
        public Builder(PyBitwiseAndShift origin = null) : base(origin) {
            if (origin != null) {
                this.shiftExpr.Value = origin.ShiftExpr;
            }
        }

        public override int TypeId => PyConstants.BitwiseAndShift;

        /// <summary>
        /// Gets or sets the node value for node property ShiftExpr.
        /// </summary>
        public PyShiftExpr ShiftExpr {
            get => shiftExpr.Value;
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
        /// Static cache of the ref accessor for GetShiftExprSlot, shared by all instances of this
        /// Builder.
        /// </summary>
        static MemberAccessor<PyShiftExpr, Builder> S_ShiftExprMemberAccessor;

        /// <summary>
        /// With an origin, Copy keeps the origin's child whenever GetValue returns null. Without an
        /// origin, PyEmit builds from the shift expression alone, with no Comments argument, and an
        /// ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override PyBitwiseAndShift BuildImpl() {
            if (Origin != null) return Origin.Copy(shiftExpr.GetValue(), CopyTrackerToken);
            try {
                return PyEmit.Instance.BitwiseAndShift(shiftExpr.GetValue());
            }
            catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        }
    }
}

}
