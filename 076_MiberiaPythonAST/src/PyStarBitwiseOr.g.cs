// PyStarBitwiseOr.cs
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
    /// <summary>Interface-concrete node for PyStarBitwiseOr.</summary>
    public class PyStarBitwiseOr : PyCompound
    {
        /// <summary>
        /// The star operator comes first in slot order, and serialization follows that order; the
        /// two must stay aligned.
        /// </summary>
        public readonly PyOperator Star;
        public readonly PyBitwiseOr BitwiseOr;
        public const string NodeName = "StarBitwiseOr";
        /// <summary>Child list adhoc constructor.  This is the user-side constructor.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.</summary>
        [ExcludeFromCodeCoverage]
        internal PyStarBitwiseOr(PyOperator star
            , PyBitwiseOr bitwiseOr
            ) : this(MemberValidation(star, bitwiseOr)  ? star: null, bitwiseOr, 0) {}

        /// <summary>
        /// Runs inside the constructor initializer, so a null child throws before any field is set.
        /// When both are null only Star is named, because it is checked first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool  MemberValidation(PyOperator star
            , PyBitwiseOr bitwiseOr
            )
        {
            // The names returned here become the ArgumentNullException parameter name and follow
            // the field names.
            string missingChild =
                (star == null) ? "Star" :
                (bitwiseOr == null) ? "BitwiseOr" :
                null;
            if (missingChild != null)
                throw new ArgumentNullException(missingChild, "PyStarBitwiseOr must not contain null members.");
            return true;
        }

        /// <summary>Child List tool constructor.  Assumes the tool has already calculated the correct filler</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(PyOperator star,
                PyBitwiseOr bitwiseOr,
                int __filler
            ) : base(0)
        {
            // No null check on this path; the serializer reaches it directly with whatever it
            // read.
            this.Star = star;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>Token/Error constructor.  LocationInfo instance is unowned.  Throws ArgumentNullException when one or more children are  null, or a specific diagnostic when a child is the wrong type.  Also checks to see that the sequence does not have more than one child in case the provided sequence is neither a scalar nor a list of one.</summary>
        [ExcludeFromCodeCoverage]
        internal PyStarBitwiseOr(PyOperator star
            , PyBitwiseOr bitwiseOr
            ,ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(star, bitwiseOr)  ? star: null, bitwiseOr)
        {
        }

        /// <summary>Token constructor.  Provides null values for all owned children.  Checks to see that the input list has at most one child to preserve the lexer/parser optimization that produces lists only when more than one child is present.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(
            ref LocationInfo locationInfo
            , PyOperator star
            , PyBitwiseOr bitwiseOr
            ) : base(ref locationInfo, false)
        {
            // Receives children that the internal Token/Error constructor has already validated.
            this.Star = star;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>Error constructor: Provide a minimal dignostics diagnostics  inside the error node, even null. This should not be used to supress diagnostics.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(ref LocationInfo locationInfo, bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Text-sequence constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarBitwiseOr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Serializer constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarBitwiseOr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>Shifting constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarBitwiseOr(PlainAtom node) : base(node)
        {
        }


        /// <summary>Type identifier, which can be cast to PyConstants enums.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarBitwiseOr;} }

        /// <summary>Returns one of the children, where the order is the order  listed within the interface.  This method throws an  ArgumentException when the index is not in range.</summary>
        /// <param name="index">Index of Child between 0 and Children.Count</param>
        /// <returns>The appropriate child</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot indexes follow field order: 0 is Star and 1 is BitwiseOr. SlotCount must
                // stay at 2 to match.
                case 0: return slot.Fill(this.Star);
                case 1: return slot.Fill(this.BitwiseOr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created lazily without locking; a race may build more than one factory, and the last
        /// assignment is kept.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarBitwiseOr, PyStarBitwiseOr.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only BitwiseOr can be replaced; the copy always reuses this node's Star operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarBitwiseOr Copy(
            PyBitwiseOr bitwiseOr = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null bitwiseOr keeps the current operand.
            var newOne = PyEmit.Instance.CreateStarBitwiseOr(this.Star, bitwiseOr ?? this.BitwiseOr);
            this.TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarBitwiseOr(ctx.Apply(this.Star), ctx.Apply(this.BitwiseOr));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarBitwiseOr, PyStarBitwiseOr.Builder>
        {

            protected override PyStarBitwiseOr CreateErrorNode(ref LocationInfo location) => new PyStarBitwiseOr(ref location);

            protected override PyStarBitwiseOr CreateErrorNode(Sequence<PlainAtom> text) => new PyStarBitwiseOr(text);

            public override PyStarBitwiseOr.Builder CreateBuilder(PyStarBitwiseOr node) => new PyStarBitwiseOr.Builder(node);
        }

        /// <summary>
        /// Tags this type in serialized data; changing it breaks reading of data already written.
        /// </summary>
        private const long uniqueKey = 637813208041066744L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarBitwiseOr>
        {
            public override long Key { get { return PyStarBitwiseOr.uniqueKey; } }

            protected override void WriteChildren(PyStarBitwiseOr node, SerializerContext ctx)
            {
                // Written as Star then BitwiseOr, and CreateObject reads them back in the same
                // order; swapping either side corrupts the result.
                ctx.Write(node.Star);
                ctx.Write(node.BitwiseOr);
            }

            protected override PyStarBitwiseOr CreateObject(SerializerContext ctx)
            {
                // The casts throw InvalidCastException if the stream holds a different node type
                // at that position.
                var result = new PyStarBitwiseOr((PyOperator)ctx.Read(),
                    (PyBitwiseOr)ctx.Read(),
                    0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarBitwiseOr>
        {
            public Builder(PyStarBitwiseOr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the operand is carried over; the builder holds no Star, so the star is
                    // supplied when the node is created.
                    this.bitwiseOr.Value = origin.BitwiseOr;
                }
            }

            public override int TypeId => PyConstants.StarBitwiseOr;

            private BaseBuilder.Member<PyBitwiseOr> bitwiseOr;

            /// <summary>
            /// Null is rejected at assignment time, so a missing operand is caught here rather than
            /// at build time.
            /// </summary>
            public PyBitwiseOr BitwiseOr { get => bitwiseOr.Value; set => bitwiseOr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BitwiseOr value can't be null."), this); }
            public TBuilder GetBitwiseOrBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyBitwiseOr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref bitwiseOr);
            public void SetBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBitwiseOr => bitwiseOr.SetBuilder(builder, this);
            public MemberProxy<PyBitwiseOr> GetBitwiseOrSlot() => CreateMemberProxy(this, builder => ref builder.bitwiseOr);

            protected override PyStarBitwiseOr BuildImpl()
            {
                // With an origin, the origin's Star is kept through Copy; otherwise the factory
                // builds the node from the operand and the builder's comments.
                if (this.Origin != null)
                    return this.Origin.Copy(bitwiseOr.GetValue(), this.CopyTrackerToken);
                else
                    try
                    {
                        return PyEmit.Instance.StarBitwiseOr(
                            bitwiseOr.GetValue(), this.Comments);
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
