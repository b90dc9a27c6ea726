/*
 * Models a dictionary entry made of a double-star operator followed by a PyBitwiseOr expression,
 * as an immutable syntax-tree node. The abstract PyDoubleStarKvpair base adds no members and only
 * forwards its constructors to PyCompound. PyDoubleStarKvpairDouble carries the two members. Its
 * internal constructors reject a null member before chaining to protected constructors that assign
 * fields with or without LocationInfo, while its error constructors leave the members unset. Copy
 * and Replace rebuild the node through PyEmit.Instance, the Serializer writes and reads DoubleStar
 * then BitwiseOr, and the Builder tracks only BitwiseOr.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Shared base with no members of its own; each constructor only forwards to the matching
    /// PyCompound constructor.
    /// </summary>
    public abstract class PyDoubleStarKvpair : PyCompound
    {
        public const string NodeName = "DoubleStarKvpair";

        /// <summary>
        /// PyDoubleStarKvpairDouble's field-assigning constructor reaches PyCompound through this
        /// one, so the node carries no location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair (int __filler) : base (0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair (ref LocationInfo locationInfo, bool isError) :base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair (Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Always produces an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair (ref LocationInfo locationInfo) :base (ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair (PlainAtom node) :base(node)
        {
        }
    }

    /// <summary>
    /// Entry made of a double-star operator and the PyBitwiseOr expression after it; the validating
    /// constructors require both members.
    /// </summary>
    public class PyDoubleStarKvpairDouble : PyDoubleStarKvpair
    {
        public readonly PyOperator DoubleStar;

        public readonly PyBitwiseOr BitwiseOr;

        /// <summary>
        /// Hides the base NodeName so that this type has its own name constant.
        /// </summary>
        public new const string NodeName = "DoubleStarKvpairDouble";

        /// <summary>
        /// Returned by Serializer.Key to identify this node type among serializers.
        /// </summary>
        private const long uniqueKey = 637816501789492680L;

        /// <summary>
        /// Runs MemberValidation inside the initializer so that a null member throws before any
        /// field is set; the trailing 0 selects the field-assigning overload without location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDouble (
            PyOperator doubleStar
            , PyBitwiseOr bitwiseOr
            )
        :this((MemberValidation(doubleStar, bitwiseOr) ? doubleStar : null), bitwiseOr, 0)
        {
        }

        /// <summary>
        /// Checks DoubleStar before BitwiseOr, so with both null the exception names DoubleStar. It
        /// returns true so that it can sit inside the initializer's conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (
            PyOperator doubleStar
            , PyBitwiseOr bitwiseOr
            )
        {
            string paramName =
                doubleStar == null ? "DoubleStar" :
                bitwiseOr == null ? "BitwiseOr" :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "PyDoubleStarKvpairDouble must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns both fields with no null check; Serializer.CreateObject depends on this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDouble (
            PyOperator doubleStar
            , PyBitwiseOr bitwiseOr
            , int __filler
            )
        : base(0)
        {
            this.DoubleStar = doubleStar;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>
        /// Same check as the other internal constructor, then chains to the location-aware
        /// constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDouble (
            PyOperator doubleStar
            , PyBitwiseOr bitwiseOr
            , ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(doubleStar, bitwiseOr) ? doubleStar : null), bitwiseOr)
        {
        }

        /// <summary>
        /// Non-validating, location-aware constructor; the ref location goes straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDouble (
            ref LocationInfo locationInfo
            , PyOperator doubleStar
            , PyBitwiseOr bitwiseOr)
        : base(ref locationInfo, false)
        {
            this.DoubleStar = doubleStar;
            this.BitwiseOr = bitwiseOr;
        }

        /// <summary>
        /// Leaves both members unassigned and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDouble (ref LocationInfo locationInfo, bool isError) :base (ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory calls it for the text form of
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairDouble (Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Always an error node; NodeFactory calls it for the location form of CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairDouble (ref LocationInfo locationInfo) :base (ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDouble (PlainAtom node) :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.DoubleStarKvpairDouble; } }

        /// <summary>
        /// Index 0 is the operator and 1 the expression, in step with SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.DoubleStar);
            else if (index == 1)
                return slot.Fill(this.BitwiseOr);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 2; } }

        /// <summary>
        /// Cache for the Factory property.
        /// </summary>
        private static Factory<PyDoubleStarKvpairDouble, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarKvpairDouble, Builder> Factory
        {
            get
            {
                // Created on first access and reused on every later read.
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Only BitwiseOr can be replaced; the operator always comes from this node. Because null
        /// means "keep the current value", Copy cannot set BitwiseOr to null. The clone is
        /// registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairDouble Copy(
              PyBitwiseOr bitwiseOr = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            
            var clone = PyEmit.Instance.CreateDoubleStarKvpairDouble(
                  this.DoubleStar
                , (bitwiseOr == null ? this.BitwiseOr : bitwiseOr));
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        /// <summary>
        /// Passes both members through the replacer context, so unlike Copy the operator can also
        /// be substituted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDoubleStarKvpairDouble(
                 ctx.Apply(this.DoubleStar)
                , ctx.Apply(this.BitwiseOr)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDoubleStarKvpairDouble, Builder>
        {
            protected override PyDoubleStarKvpairDouble CreateErrorNode(ref LocationInfo location)
            {
                return new PyDoubleStarKvpairDouble(ref location);
            }

            protected override PyDoubleStarKvpairDouble CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDoubleStarKvpairDouble(text);
            }

            public override Builder CreateBuilder(PyDoubleStarKvpairDouble node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery by a composition container.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDoubleStarKvpairDouble>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Write order DoubleStar, BitwiseOr must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren (PyDoubleStarKvpairDouble node, SerializerContext ctx)
            {
                ctx.Write(node.DoubleStar);
                ctx.Write(node.BitwiseOr);
            }

            /// <summary>
            /// Uses the non-validating constructor, so members read from the stream are stored
            /// without a null check.
            /// </summary>
            protected override PyDoubleStarKvpairDouble CreateObject (SerializerContext ctx)
            {
                var result = new PyDoubleStarKvpairDouble(
                    (PyOperator) ctx.Read()
                    , (PyBitwiseOr) ctx.Read()
                    , 0); //filler
                return result;
            }
        }

        /// <summary>
        /// Mutable counterpart holding only BitwiseOr; the operator comes from the origin through
        /// Copy, and the path with no origin passes only BitwiseOr and Comments to PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDoubleStarKvpairDouble>
        {
            public Builder(
                      PyDoubleStarKvpairDouble origin = null
                      )
            :base(origin)
            {
                // Copies BitwiseOr with no presence check, unlike a builder for an optional
                // member.
                if (origin != null)
                {
                    bitwiseOr.Value = origin.BitwiseOr;
                }
            }

            public override int TypeId
            { get { return PyConstants.DoubleStarKvpairDouble; } }

            public PyBitwiseOr BitwiseOr
            {
                get { return this.bitwiseOr.Value; }
                // Throws ArgumentNullException on null, so a plain value set here is never null.
                set
                {
                    this.bitwiseOr.SetValue(value ?? throw new ArgumentNullException("value", "BitwiseOr value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder bound to the bitwiseOr field through
            /// IBaseBuilder.GetBuilder, using the caller's factory and builder types.
            /// </summary>
            public TBuilder
            GetBitwiseOrBuilder
                <TNode, TBuilder>
                (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBitwiseOr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyBitwiseOr, TNode, TBuilder>(factory, ref this.bitwiseOr);
            }

            /// <summary>
            /// Attaches an existing builder to the member; BuildImpl then reads the member through
            /// GetValue.
            /// </summary>
            public void SetBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBitwiseOr
            {
                bitwiseOr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the field through a ref-returning lambda, for generic access to the
            /// member.
            /// </summary>
            public MemberProxy<PyBitwiseOr> GetBitwiseOrSlot()
            {
                return CreateMemberProxy(
                    this, 
                    b => ref b.bitwiseOr);
            }

            /// <summary>
            /// With an origin, copies it and replaces only BitwiseOr, keeping the origin's
            /// DoubleStar. Otherwise it asks PyEmit.Instance.DoubleStarKvpairDouble for a new node
            /// from BitwiseOr and this builder's Comments.
            /// </summary>
            protected override PyDoubleStarKvpairDouble BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                          bitwiseOr: bitwiseOr.GetValue()
                        , trackerTokenSource: CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.DoubleStarKvpairDouble(
                        (bitwiseOr.GetValue()), this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Holds either a value or a nested builder for BitwiseOr; BuildImpl reads it through
            /// GetValue.
            /// </summary>
            Member<PyBitwiseOr> bitwiseOr;
		}
    }
}
