/*
 * Represents a Python augmented assignment in the syntax tree by a single child, the assignment
 * operator, and GetName reports that operator's name. Internal constructors validate the operator
 * before handing it to protected constructors that store it, while the error constructors build
 * placeholder nodes from a location or raw text. The nested factory, serializer and builder let
 * other code create error nodes, round-trip the node through serialization and edit a copy.
 * Builder.Build goes through Copy when an original node exists and through PyEmit otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    [GenerateSerializer]
    public class PyAugAssign : PyCompound
    {
        /// <summary>
        /// The only child: it fills slot 0 in GetSlot and is the only value the serializer writes.
        /// </summary>
        public readonly PyAssignOperator AssignOperator;

        public const string NodeName = "AugAssign";

        public override string GetName()
        {
            return this.AssignOperator.GetName();
        }

        /// <summary>
        /// MemberValidation runs while the constructor arguments are evaluated, so a null operator
        /// throws ArgumentNullException naming AssignOperator before any base constructor runs. The
        /// null branch of the ternary is never taken, because validation either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAugAssign(PyAssignOperator assignOperator)
            : this(MemberValidation(assignOperator) ? assignOperator : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyAssignOperator assignOperator)
        {
            // Casting to object forces a reference comparison, so an overloaded == on the operator
            // type cannot affect the null check.
            string nullMember = (object)assignOperator == null ? "AssignOperator" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "PyAugAssign must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only sets this storing constructor apart from the validating overload
        /// with the same first parameter. It keeps the operator without checks, and it is the
        /// constructor the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAugAssign(PyAssignOperator assignOperator, int __filler) : base(0)
        {
            this.AssignOperator = assignOperator;
        }

        [ExcludeFromCodeCoverage]
        internal PyAugAssign(PyAssignOperator assignOperator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(assignOperator) ? assignOperator : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAugAssign(ref LocationInfo locationInfo, PyAssignOperator assignOperator) : base(ref locationInfo, false)
        {
            this.AssignOperator = assignOperator;
        }

        [ExcludeFromCodeCoverage]
        protected PyAugAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyAugAssign(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyAugAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyAugAssign(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AugAssign;

        /// <summary>
        /// Maps child indexes to slots: index 0 is the operator, and any other index, negative ones
        /// included, throws; SlotCount keeps callers to that single index.
        /// </summary>
        [ExcludeFromCodeCoverage]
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

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyAugAssign, PyAugAssign.Builder> Factory => factory ?? (factory = new Factory476());

        /// <summary>
        /// A null assignOperator keeps the current operator node; otherwise PyEmit builds a new
        /// operator node from the enum value. TrackCopy then links this node to the result through
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAugAssign Copy(
            AssignOperator? assignOperator = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateAugAssign(
                assignOperator == null ? this.AssignOperator : PyEmit.Instance.AssignOperator(assignOperator.Value));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the context's result for its operator child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAugAssign(
               ctx.Apply(this.AssignOperator));
        }

        static Factory476 factory;

        [ExcludeFromCodeCoverage]
        class Factory476 : Factory<PyAugAssign, PyAugAssign.Builder>
        {
            protected override PyAugAssign CreateErrorNode(ref LocationInfo location)
            {
                return new PyAugAssign(ref location);
            }

            protected override PyAugAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAugAssign(text);
            }

            public override PyAugAssign.Builder CreateBuilder(PyAugAssign node)
            {
                return new PyAugAssign.Builder(node);
            }
        }

        /// <summary>
        /// Serializer returned by <see cref="PyAugAssign.Factory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        class Serializer : Compound.CompoundSerializer<PyAugAssign>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyAugAssign node, SerializerContext ctx)
            {
                ctx.Write<PyAssignOperator>(node.AssignOperator);
            }

            protected override PyAugAssign CreateObject(SerializerContext ctx)
            {
                return new PyAugAssign((PyAssignOperator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyAugAssign>
        {
            public Builder(PyAugAssign origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Only the operator's Kind is kept, cast to the enum, so the builder holds a
                    // value rather than the original operator node.
                    this.assignOperator = (AssignOperator)origin.AssignOperator.Kind;
                }
            }

            public override int TypeId => PyConstants.AugAssign;

            AssignOperator assignOperator;
            public  AssignOperator AssignOperator
            {
                get
                {
                    return this.assignOperator;
                }
                set
                {
                    var _ = this.Origin;
                    this.assignOperator = value;
                    this.SetModified();
                           }
            }

            /// <summary>
            /// With an origin, the stored enum reaches Copy as a non-null value, so a new operator
            /// node is always created even if the operator was never changed. Without an origin,
            /// PyEmit builds the node from the operator and the collected comments, and a
            /// null-argument failure is turned into the builder's missing-member exception.
            /// </summary>
            protected override PyAugAssign BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        assignOperator: this.assignOperator,
                        trackerTokenSource: CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.AugAssign(
                       this.assignOperator, this.Comments);
                }
                catch(ArgumentNullException missingArgument)
                {
                    throw GetMissingMemberException(missingArgument);
                }
            }
        }

        /// <summary>
        /// Identifies this node type to the serializer, so it has to stay stable for data already
        /// serialized under it.
        /// </summary>
        private const long uniqueKey = 638309936253345900;
    }
}
