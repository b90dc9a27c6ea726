/*
 * Defines the Python shift-expression node that holds a sum, a shift operator and a further shift
 * expression, exposed in that order as slots 0, 1 and 2. The PyShiftExpr base stores the sum,
 * which every constructor that takes one passes to it; Operator and ShiftExpr are this class's
 * readonly fields. The internal constructors check all three for null before chaining, while the
 * serializer and NodeFactory use unchecked or error-node overloads. Copy and the Builder make new
 * nodes through PyEmit.Instance. The Builder holds each child as either a node or a nested builder
 * and resolves them when it builds.
 */
namespace Miberia.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public class PyShiftExprOpSum : PyShiftExpr
    {
        /// <summary>
        /// Validation runs in the initializer, so a null member throws before the base receives the
        /// sum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyShiftExprOpSum(PySum sum, PyShiftOperator @operator, PyShiftExpr shiftExpr)
            : this(MemberValidation(sum, @operator, shiftExpr) ? sum : null, @operator, shiftExpr, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySum sum, PyShiftOperator @operator, PyShiftExpr shiftExpr)
        {
            // Members are checked in slot order and only the first null is named: a null sum with
            // a null operator is reported as "Sum". A null shift expression is reported under
            // PyShiftExpr.NodeName rather than a literal.
            var missingMember = sum == null ? "Sum" : (@operator == null ? "Operator" : (shiftExpr == null ? PyShiftExpr.NodeName : null));
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PyShiftExprOpSum must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload in which the base stores the sum and this class the other two; the
        /// serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyShiftExprOpSum(PySum sum, PyShiftOperator @operator, PyShiftExpr shiftExpr, int __filler)
            : base(sum, default(int))
        {
            this.Operator = @operator;
            this.ShiftExpr = shiftExpr;
        }

        [ExcludeFromCodeCoverage]
        internal PyShiftExprOpSum(PySum sum, PyShiftOperator @operator, PyShiftExpr shiftExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sum, @operator, shiftExpr) ? sum : null, @operator, shiftExpr)
        {
        }

        /// <summary>
        /// Located form of the overload above; the sum goes to the base together with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyShiftExprOpSum(ref LocationInfo locationInfo, PySum sum, PyShiftOperator @operator, PyShiftExpr shiftExpr)
            : base(ref locationInfo, sum)
        {
            this.Operator = @operator;
            this.ShiftExpr = shiftExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PyShiftExprOpSum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyShiftExprOpSum(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with Operator and ShiftExpr left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyShiftExprOpSum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyShiftExprOpSum(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ShiftExprOpSum;

        /// <summary>
        /// Slot order Sum, Operator, ShiftExpr matches MemberValidation and the serializer; any
        /// index outside 0 to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Sum);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(this.ShiftExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyShiftExprOpSum,Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Base-class hook that lets PyShiftExpr code copy a shift expression with a new sum
        /// without knowing its concrete type; the operator and the right-hand expression are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyShiftExpr CopyShiftExpr(PySum sum, ICopyTrackerTokenSource trackerTokenSource) => this.Copy(sum: sum, trackerTokenSource: trackerTokenSource);
        
        /// <summary>
        /// Each null argument keeps the current member, so Copy() with no arguments rebuilds the
        /// node from its existing children. Only a given operator kind becomes a new operator node,
        /// through PyEmit.Instance.ShiftOperator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyShiftExprOpSum Copy(PySum sum = null, ShiftOperator? @operator = null, PyShiftExpr shiftExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateShiftExprOpSum(sum: sum ?? this.Sum, @operator == null ? this.Operator : PyEmit.Instance.ShiftOperator(@operator.Value), shiftExpr: shiftExpr ?? this.ShiftExpr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Every child is passed through the replacer context before the new node is created; this
        /// node itself is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateShiftExprOpSum(sum: ctx.Apply(this.Sum), ctx.Apply(this.Operator), shiftExpr: ctx.Apply(this.ShiftExpr));
        
        public readonly PyShiftOperator Operator;

        public readonly PyShiftExpr ShiftExpr;

        public const string NodeName = "ShiftExprOpSum";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637807820214986282L;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyShiftExprOpSum,Builder>
        {
            protected override PyShiftExprOpSum CreateErrorNode(ref LocationInfo location) => new PyShiftExprOpSum(locationInfo: ref location);
            protected override PyShiftExprOpSum CreateErrorNode(Sequence<PlainAtom> text) => new PyShiftExprOpSum(text: text);
            public override Builder CreateBuilder(PyShiftExprOpSum node) => new Builder(origin: node);
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyShiftExprOpSum>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order Sum, Operator, ShiftExpr must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyShiftExprOpSum node, SerializerContext ctx)
            {
                ctx.Write(node.Sum);
                ctx.Write(node.Operator);
                ctx.Write(node.ShiftExpr);
            }
            protected override PyShiftExprOpSum CreateObject(SerializerContext ctx)
            {
                // C# evaluates named arguments in the order they are written, so the three Read
                // calls consume the stream as Sum, Operator, ShiftExpr.
                var deserializedNode = new PyShiftExprOpSum(
                    sum: (PySum)ctx.Read(),
                    @operator: (PyShiftOperator)ctx.Read(),
                    shiftExpr: (PyShiftExpr)ctx.Read(),
                    __filler: default(int)
                    );
                return deserializedNode;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyShiftExprOpSum>
        {
            /// <summary>
            /// Member fields can hold either a finished child node or a nested builder for it.
            /// </summary>
            private Member<PySum> sum;
            /// <summary>
            /// Unlike the other two members this is a plain kind, so a builder without an origin
            /// starts from the enum's default value rather than from an unset state.
            /// </summary>
            private ShiftOperator @operator;
            private Member<PyShiftExpr> shiftExpr;
            public Builder(PyShiftExprOpSum origin = null) 
                : base(origin)
            {
                if(origin != null)
                {
                    this.sum.Value = origin.Sum;
                    // If the origin's operator is null, the kind stays at its default.
                    if (origin.Operator != null)
                        this.@operator = (ShiftOperator)origin.Operator.Kind;
                    this.shiftExpr.Value = origin.ShiftExpr;
                }
            }
            public override int TypeId => PyConstants.ShiftExprOpSum;
            public PySum Sum
            {
                get { return this.sum.Value; }
                // Null is rejected at once, so a child can only be missing at build time if it was
                // never assigned.
                set { this.sum.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Sum value can't be null."), this); }
            }
            public TBuilder GetSumBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PySum where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.sum);
            public void SetSumBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySum => this.sum.SetBuilder(builder, this);
            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's sum field itself.
            /// </summary>
            public MemberProxy<PySum> GetSumSlot() => CreateMemberProxy(this, builder => ref builder.sum);
            public ShiftOperator Operator
            {
                get { return this.@operator; }
                set { if (this.Origin != null && value == null) { throw new System.ArgumentNullException(nameof(value), "Operator value can't be null."); } this.@operator = value; this.SetModified(); }
            }
            public PyShiftExpr ShiftExpr
            {
                get { return this.shiftExpr.Value; }
                set { this.shiftExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ShiftExpr value can't be null."), this); }
            }
            public TBuilder GetShiftExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyShiftExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.shiftExpr);
            public void SetShiftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyShiftExpr => this.shiftExpr.SetBuilder(builder, this);
            public MemberProxy<PyShiftExpr> GetShiftExprSlot() => CreateMemberProxy(this, builder => ref builder.shiftExpr);
            protected override PyShiftExprOpSum BuildImpl()
            {
                // An operator still equal to the origin's kind is passed as null, so Copy keeps
                // the origin's operator node. If GetValue yields null for a child, Copy falls back
                // to the origin's child through its null coalescing.
                if(this.Origin != null)
                    return this.Origin.Copy(sum: this.sum.GetValue(), @operator: this.Origin.Operator != null && this.@operator == (ShiftOperator)this.Origin.Operator.Kind ? null : this.@operator, shiftExpr: this.shiftExpr.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // With no origin, all three members go to PyEmit.Instance, and any
                    // ArgumentNullException for a missing child is rethrown as the builder's
                    // missing-member exception.
                    return PyEmit.Instance.ShiftExprOpSum(this.sum.GetValue(), this.@operator, this.shiftExpr.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
