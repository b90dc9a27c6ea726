/*
 * Defines the shift-expression node that wraps only a sum, with no operator or right-hand side. It
 * has no field of its own: the PyShiftExpr base stores the sum, which the node exposes as its
 * single slot. Internal constructors reject a null sum, while the serializer and NodeFactory use
 * unchecked or error-node overloads. Copy, Replace and the Builder each produce a new node through
 * PyEmit.Instance.
 */
namespace Miberia.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public class PyShiftExprSum : PyShiftExpr
    {
        /// <summary>
        /// MemberValidation either throws or returns true, so the sum is always passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyShiftExprSum(PySum sum)
            : this(MemberValidation(sum) ? sum : null, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PySum sum)
        {
            // The only member to check, reported under the parameter name "Sum".
            var missingMember = sum == null ? "Sum" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PyShiftExprSum must not contain null members.");
            return true;
        }

        /// <summary>
        /// Hands the sum straight to the base without validation; the serializer's CreateObject
        /// uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyShiftExprSum(PySum sum, int __filler)
            : base(sum, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        internal PyShiftExprSum(PySum sum, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sum) ? sum : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyShiftExprSum(ref LocationInfo locationInfo, PySum sum)
            : base(ref locationInfo, sum)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyShiftExprSum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyShiftExprSum(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true to mark an error node at this location; no sum is supplied here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyShiftExprSum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyShiftExprSum(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ShiftExprSum;

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill(this.Sum);
            else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyShiftExprSum,Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Base-class copy hook; since the sum is the only member, this is the same as Copy with
        /// that sum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyShiftExpr CopyShiftExpr(PySum sum, ICopyTrackerTokenSource trackerTokenSource) => this.Copy(sum: sum, trackerTokenSource: trackerTokenSource);
        
        /// <summary>
        /// A null sum keeps the current one, so Copy() with no arguments yields a new node over the
        /// same sum, registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyShiftExprSum Copy(PySum sum = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateShiftExprSum(sum: sum ?? this.Sum);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// The sum is passed through the replacer context and a new node is built from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateShiftExprSum(sum: ctx.Apply(this.Sum));

        public const string NodeName = "ShiftExprSum";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637807820214996277L;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyShiftExprSum,Builder>
        {
            protected override PyShiftExprSum CreateErrorNode(ref LocationInfo location) => new PyShiftExprSum(locationInfo: ref location);
            protected override PyShiftExprSum CreateErrorNode(Sequence<PlainAtom> text) => new PyShiftExprSum(text: text);
            public override Builder CreateBuilder(PyShiftExprSum node) => new Builder(origin: node);
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyShiftExprSum>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// One child is written here and read back by CreateObject, in the same order.
            /// </summary>
            protected override void WriteChildren(PyShiftExprSum node, SerializerContext ctx)
            {
                ctx.Write(node.Sum);
            }
            protected override PyShiftExprSum CreateObject(SerializerContext ctx)
            {
                var deserializedNode = new PyShiftExprSum(
                    sum: (PySum)ctx.Read(),
                    __filler: default(int)
                    );
                return deserializedNode;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyShiftExprSum>
        {
            /// <summary>
            /// Holds either the sum node or a nested builder set through SetSumBuilder.
            /// </summary>
            private Member<PySum> sum;
            public Builder(PyShiftExprSum origin = null) 
                : base(origin)
            {
                if(origin != null)
                {
                    this.sum.Value = origin.Sum;
                }
            }
            public override int TypeId => PyConstants.ShiftExprSum;
            public PySum Sum
            {
                get { return this.sum.Value; }
                // Null is rejected at once, so the sum can only be missing at build time if it was
                // never assigned.
                set { this.sum.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Sum value can't be null."), this); }
            }
            public TBuilder GetSumBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PySum where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.sum);
            public void SetSumBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySum => this.sum.SetBuilder(builder, this);
            public MemberProxy<PySum> GetSumSlot() => CreateMemberProxy(this, builder => ref builder.sum);
            protected override PyShiftExprSum BuildImpl()
            {
                // With an origin, Copy falls back to the origin's sum whenever GetValue yields
                // null.
                if(this.Origin != null)
                    return this.Origin.Copy(sum: this.sum.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // Without an origin the sum goes to PyEmit.Instance; an ArgumentNullException
                    // from a missing sum is rethrown as the builder's missing-member exception.
                    return PyEmit.Instance.ShiftExprSum(this.sum.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
