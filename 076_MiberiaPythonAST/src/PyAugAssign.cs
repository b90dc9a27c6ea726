/*
 * Defines an immutable node that wraps a single assignment-operator child, along with its factory,
 * serializer and builder. Internal constructors check that the operator is not null and then store
 * it; the serializer and the error constructors skip that check. The builder does not hold an
 * operator node. It holds a plain AssignOperator value, read from the origin's Kind, and turns it
 * back into a node through PyEmit.Instance when it builds.
 */
using System;

using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    public class PyAugAssign : PyCompound
    {
        public readonly PyAssignOperator AssignOperator;

        public const string NodeName = "AugAssign";

        private static NodeFactory factory = null;

        private const long uniqueKey = 637828533327513554;

        /// <summary>
        /// MemberValidation is called inside the argument list, so a null operator throws
        /// ArgumentNullException naming "AssignOperator" before the field is set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyAugAssign(PyAssignOperator assignOperator) : this((MemberValidation(assignOperator) ? assignOperator : null), 0) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAssignOperator assignOperator)
        {
            var member_error =
                assignOperator is null? "AssignOperator" :
                null;
            if (!(member_error is null))
                throw new ArgumentNullException(member_error, $"{nameof(PyAugAssign)} must not contain null members.");
#pragma warning disable CS0162
            return true;
#pragma warning restore CS0162
        }

        /// <summary>
        /// Stores the operator without checking it. The int parameter only separates this signature
        /// from the validating internal one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAugAssign(PyAssignOperator assignOperator, int __filler) : base(0)
        {
            this.AssignOperator = assignOperator;
        }

        /// <summary>
        /// Validates like the single-argument constructor, and also records the source location
        /// with the error flag false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyAugAssign(PyAssignOperator assignOperator, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(assignOperator) ? assignOperator : null)) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAugAssign(ref LocationInfo locationInfo, PyAssignOperator assignOperator) : base(ref locationInfo, false)
        {
            this.AssignOperator = assignOperator;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAugAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyAugAssign(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node from a location, leaving AssignOperator null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyAugAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyAugAssign(PlainAtom node) : base(node) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get
            {
                return PyConstants.AugAssign;
            }
        }

        /// <summary>
        /// The only valid index is 0, which returns the operator, matching SlotCount of 1. Index 1
        /// or above throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.AssignOperator);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Created on first read and cached in the static factory field.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<PyAugAssign, Builder> Factory
        {
            get
            {
                if (factory is null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// The optional argument is an enum value, not a node. If it is given, a new operator node
        /// is made from it; if it is omitted, the existing AssignOperator node is reused. The copy
        /// is then registered through TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyAugAssign Copy(AssignOperator? assignOperator = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateAugAssign(!(assignOperator is null)? PyEmit.Instance.AssignOperator((AssignOperator)assignOperator) : this.AssignOperator);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a replacement node from the result of the context's Apply on the operator.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateAugAssign(ctx.Apply<PyAssignOperator>(this.AssignOperator));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAugAssign, Builder>
        {
            protected override PyAugAssign CreateErrorNode(ref LocationInfo location) =>
                new PyAugAssign(ref location);
            protected override PyAugAssign CreateErrorNode(Sequence<PlainAtom> text) =>
                new PyAugAssign(text);

            public override Builder CreateBuilder(PyAugAssign node) => new Builder(node);
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAugAssign>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PyAugAssign node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.AssignOperator);
            }

            protected override PyAugAssign CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the operator read from the stream is
                // stored as it is.
                var __loaded_ = new PyAugAssign((PyAssignOperator)ctx.Read(), 0);
                return __loaded_;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAugAssign>
        {
            /// <summary>
            /// Holds the operator as an enum value. Without an origin it stays at the enum's zero
            /// value until it is set.
            /// </summary>
            private AssignOperator assignOperator;

            public Builder(PyAugAssign origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    // Casts the origin node's Kind to the enum, so the builder starts with the
                    // same operator kind.
                    assignOperator = (AssignOperator)origin.AssignOperator.Kind;
                }
            }

            public override int TypeId => PyConstants.AugAssign;

            public AssignOperator AssignOperator
            {
                get => assignOperator;
                // Setting the value marks the builder modified. Any enum value is accepted,
                // including one equal to the current value.
                set
                {
                    assignOperator = value;
                    SetModified();
                }
            }

            protected override PyAugAssign BuildImpl()
            {
                // The field is passed as a non-null AssignOperator?, so Copy always makes a new
                // operator node, even when the kind was never changed.
                if (!(Origin is null))
                    return Origin.Copy(this.assignOperator, CopyTrackerToken);
                try
                {
                    // Without an origin, the node is built from the enum value and the builder's
                    // comments. An ArgumentNullException is turned into the builder's
                    // missing-member exception.
                    return PyEmit.Instance.AugAssign(this.assignOperator, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
