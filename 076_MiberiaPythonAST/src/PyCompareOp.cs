/*
 * Defines the node for a Python comparison operator: a compound whose only child is a
 * PyCompareOperator, exposed as slot 0. The internal constructors reject a null operator before
 * chaining to protected overloads. The serializer and NodeFactory use other overloads that skip
 * that check, and NodeFactory uses them to make error nodes. Copy, Replace and the nested Builder
 * never change a node; they produce new ones through PyEmit.Instance, and the Builder holds the
 * operator as a CompareOperator kind until it builds.
 */
namespace Miberia.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public class PyCompareOp : PyCompound
    {
        /// <summary>
        /// Validation runs in the constructor initializer, so a null operator throws before any
        /// base constructor runs; the int filler only selects the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyCompareOp(PyCompareOperator @operator)
            : this(MemberValidation(@operator) ? @operator : null, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyCompareOperator @operator)
        {
            // Gives the ArgumentNullException the parameter name "Operator"; the method either
            // throws or returns true, so each caller's ternary always passes the argument on
            // unchanged.
            var missingMember = @operator == null ? "Operator" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PyCompareOp must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the operator unchecked; the serializer's CreateObject uses this overload, so a
        /// deserialized node is not checked for null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyCompareOp(PyCompareOperator @operator, int __filler)
            : base(default(int))
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        internal PyCompareOp(PyCompareOperator @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator) ? @operator : null)
        {
        }

        /// <summary>
        /// Passes false as the error flag, while the single-argument location overload further down
        /// passes true for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyCompareOp(ref LocationInfo locationInfo, PyCompareOperator @operator)
            : base(ref locationInfo, false)
        {
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected PyCompareOp(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyCompareOp(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with Operator left null; NodeFactory builds location errors
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyCompareOp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyCompareOp(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.CompareOp;

        /// <summary>
        /// Index 0 is the only child; any other index, negatives included, throws, in line with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill(this.Operator);
            else throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// The NodeFactory is created on first access and then reused from the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyCompareOp,Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// A null kind keeps the current operator node; a given kind makes a new one through
        /// PyEmit.Instance.CompareOperator. The copy is passed to TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCompareOp Copy(CompareOperator? @operator = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateCompareOp(@operator == null ? this.Operator : PyEmit.Instance.CompareOperator(@operator.Value));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateCompareOp(ctx.Apply(this.Operator));
        
        public readonly PyCompareOperator Operator;

        public const string NodeName = "CompareOp";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637806104043453718L;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyCompareOp,Builder>
        {
            protected override PyCompareOp CreateErrorNode(ref LocationInfo location) => new PyCompareOp(locationInfo: ref location);
            protected override PyCompareOp CreateErrorNode(Sequence<PlainAtom> text) => new PyCompareOp(text: text);
            public override Builder CreateBuilder(PyCompareOp node) => new Builder(origin: node);
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyCompareOp>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// CreateObject must read children back in this same order.
            /// </summary>
            protected override void WriteChildren(PyCompareOp node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
            }
            protected override PyCompareOp CreateObject(SerializerContext ctx)
            {
                var deserializedNode = new PyCompareOp(
                    @operator: (PyCompareOperator)ctx.Read(),
                    __filler: default(int)
                    );
                return deserializedNode;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyCompareOp>
        {
            /// <summary>
            /// Nullable so an operator that was never set can be told apart; BuildImpl rejects that
            /// case when there is no origin.
            /// </summary>
            private CompareOperator? @operator;
            public Builder(PyCompareOp origin = null) 
                : base(origin)
            {
                if(origin != null)
                {
                    if (origin.Operator != null)
                        this.@operator = (CompareOperator)origin.Operator.Kind;
                }
            }
            public override int TypeId => PyConstants.CompareOp;
            public CompareOperator Operator
            {
                // Returns the enum's default when nothing is set, so reading cannot show whether
                // the operator was assigned.
                get { return this.@operator.GetValueOrDefault(); }
                set { if (this.Origin != null && value == null) { throw new System.ArgumentNullException(nameof(value), "Operator value can't be null."); } this.@operator = value; this.SetModified(); }
            }
            protected override PyCompareOp BuildImpl()
            {
                // When the builder still holds the kind read from its origin, null is passed so
                // Copy keeps the origin's operator node; a builder opened on a node and never
                // edited therefore yields a copy with the same operator.
                if(this.Origin != null)
                    return this.Origin.Copy(@operator: this.Origin.Operator != null && this.@operator == (CompareOperator)this.Origin.Operator.Kind ? null : this.@operator, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // Raising ArgumentNullException here lets the catch turn it, like any other
                    // from PyEmit, into the builder's missing-member exception.
                    if (this.@operator == null)
                        throw new System.ArgumentNullException(nameof(Operator));
                    return PyEmit.Instance.CompareOp(this.@operator.Value, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
