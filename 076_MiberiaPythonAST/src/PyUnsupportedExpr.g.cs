// PyUnsupportedExpr.cs
// <Generated>
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Collections = System.Collections;
using Immutable = System.Collections.Immutable;
using Zenletia.Common.AST;
namespace Miberia.Python.AST
{
    /// <summary>Interface-concrete node for PyUnsupportedExpr.</summary>
    public class PyUnsupportedExpr : PyExpr
    {
        /// <summary>
        /// The single child is a keyword token marking a construct the tool does not translate.
        /// </summary>
        public readonly PyKeyword Unsupported;
        public const string NodeName = "UnsupportedExpr";
        /// <summary>Child list adhoc constructor.  This is the user-side constructor.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.</summary>
        [ExcludeFromCodeCoverage]
        internal PyUnsupportedExpr(PyKeyword unsupported
            ) : this(MemberValidation(unsupported)  ? unsupported: null, 0) {}

        /// <summary>
        /// Runs inside the constructor initializer so a null keyword throws before the field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool  MemberValidation(PyKeyword unsupported)
        {
            string missingChild =
                (unsupported == null) ? "Unsupported" :
                null;
            if (missingChild != null)
                throw new ArgumentNullException(missingChild, "PyUnsupportedExpr must not contain null members.");
            return true;
        }

        /// <summary>Child List tool constructor.  Assumes the tool has already calculated the correct filler</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedExpr(PyKeyword unsupported,
                int __filler
            ) : base(0)
        {
            // Not validated; the serializer uses this path with whatever keyword it read.
            this.Unsupported = unsupported;
        }

        /// <summary>Token/Error constructor.  LocationInfo instance is unowned.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.  Also checks to see that the sequence does not have more than one child in case the provided sequence is neither a scalar nor a list of one.</summary>
        [ExcludeFromCodeCoverage]
        internal PyUnsupportedExpr(PyKeyword unsupported
            ,ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(unsupported)  ? unsupported: null)
        {
        }

        /// <summary>Token constructor.  Provides null values for all owned children.  Checks to see that the input list has at most one child to preserve the lexer/parser optimization that produces lists only when more than one child is present.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedExpr(
            ref LocationInfo locationInfo
            , PyKeyword unsupported
            ) : base(ref locationInfo, false)
        {
            // The keyword has already been checked by the internal Token/Error constructor.
            this.Unsupported = unsupported;
        }

        /// <summary>Error constructor: Provide a minimal dignostics diagnostics  inside the error node, even null. This should not be used to supress diagnostics.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedExpr(ref LocationInfo locationInfo, bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Text-sequence constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyUnsupportedExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Serializer constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyUnsupportedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>Shifting constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnsupportedExpr(PlainAtom node) : base(node)
        {
        }


        /// <summary>Type identifier, which can be cast to PyConstants enums.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.UnsupportedExpr;} }

        /// <summary>Returns one of the children, where the order is the order  listed within the interface.  This method throws an  ArgumentException when the index is not in range.</summary>
        /// <param name="index">Index of Child between 0 and Children.Count</param>
        /// <returns>The appropriate child</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Index 0 is the only valid slot, matching the SlotCount of 1.
                case 0: return slot.Fill(this.Unsupported);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created lazily without synchronization; concurrent first access may build duplicate
        /// factories.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<PyUnsupportedExpr, PyUnsupportedExpr.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// There is nothing to override, so the copy always carries the same keyword as this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyUnsupportedExpr Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newOne = PyEmit.Instance.CreateUnsupportedExpr(this.Unsupported);
            this.TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        /// <summary>
        /// The keyword passes through the replacer, so a replacement can change it even though Copy
        /// cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateUnsupportedExpr(ctx.Apply(this.Unsupported));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyUnsupportedExpr, PyUnsupportedExpr.Builder>
        {

            protected override PyUnsupportedExpr CreateErrorNode(ref LocationInfo location) => new PyUnsupportedExpr(ref location);

            protected override PyUnsupportedExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyUnsupportedExpr(text);

            public override PyUnsupportedExpr.Builder CreateBuilder(PyUnsupportedExpr node) => new PyUnsupportedExpr.Builder(node);
        }

        /// <summary>
        /// The serialized type tag; changing it orphans data already written.
        /// </summary>
        private const long uniqueKey = 636657007176223579L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyUnsupportedExpr>
        {
            public override long Key { get { return PyUnsupportedExpr.uniqueKey; } }

            protected override void WriteChildren(PyUnsupportedExpr node, SerializerContext ctx)
            {
                // The cast is to the declared type of the field, so it cannot fail; the value
                // written is the same one CreateObject casts back.
                ctx.Write((PyKeyword)node.Unsupported);
            }

            protected override PyUnsupportedExpr CreateObject(SerializerContext ctx)
            {
                // The cast throws if the stream holds another node type at this position.
                var result = new PyUnsupportedExpr((PyKeyword)ctx.Read(),
                    0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyUnsupportedExpr>
        {
            /// <summary>
            /// There are no settable members, so an origin contributes nothing here apart from
            /// being kept for Copy.
            /// </summary>
            public Builder(PyUnsupportedExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId => PyConstants.UnsupportedExpr;

            protected override PyUnsupportedExpr BuildImpl()
            {
                // With an origin this copies the existing keyword; without one the factory
                // supplies it, and only the comments come from the builder.
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                else
                    try
                    {
                        return PyEmit.Instance.UnsupportedExpr(this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns a null-argument failure from the factory into the builder's own
                        // missing-member report.
                        throw this.GetMissingMemberException(e);
                    }
            }
        }
    }
}
// </Generated>
