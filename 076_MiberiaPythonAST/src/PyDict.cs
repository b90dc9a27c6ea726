/*
 * Represents a Python dictionary display as an immutable syntax-tree node that holds an opening
 * brace, an optional PyDoubleStarKvpairs body and a closing brace. The internal constructors check
 * that both braces are present, then chain to protected constructors that assign the fields with
 * or without LocationInfo. Other protected constructors build error nodes from a location or from
 * raw text and leave the fields unset. GetSlot and SlotCount expose the three members by index,
 * and Copy and Replace make new nodes through PyEmit.Instance. The nested Serializer writes and
 * reads the members in one fixed order, and the nested Builder holds only the optional body before
 * producing a node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    public class PyDict : PyCompound
    {
        /// <summary>
        /// Non-null on nodes made by the internal constructors, which reject a null brace; the
        /// error-node constructors leave it unassigned.
        /// </summary>
        public readonly PyPunctuator Lbrace;

        /// <summary>
        /// MemberValidation does not check this member; whether a body is present is carried by the
        /// Option itself.
        /// </summary>
        public readonly Option<PyDoubleStarKvpairs> DoubleStarKvpairs;

        public readonly PyPunctuator Rbrace;

        public const string NodeName = "Dict";

        /// <summary>
        /// Returned by Serializer.Key to tell this node type apart from other serializers.
        /// </summary>
        private const long uniqueKey = 637789615057880119L;

        /// <summary>
        /// Runs MemberValidation inside the constructor-initializer argument, so the null check
        /// happens before the field-assigning constructor runs. Because the check returns true,
        /// lbrace passes through unchanged. The trailing 0 selects the overload that stores the
        /// members without location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDict (
            PyPunctuator lbrace
            , Option<PyDoubleStarKvpairs> doubleStarKvpairs
            , PyPunctuator rbrace
            )
        :this((MemberValidation(lbrace, rbrace) ? lbrace : null), doubleStarKvpairs, rbrace, 0)
        {
        }

        /// <summary>
        /// Only the first null is reported, checked in the order Lbrace then Rbrace, so with both
        /// braces null the exception names Lbrace. It returns bool so that it can be used inside a
        /// constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (
            PyPunctuator lbrace
            , PyPunctuator rbrace
            )
        {
            string paramName =
                lbrace is null ? "Lbrace" :
                rbrace is null ? "Rbrace" :
                null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "PyDict must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields with no null check. Serializer.CreateObject calls it directly, so
        /// deserialized members are not validated again. Passing 0 to the base gives a node without
        /// location data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDict (
            PyPunctuator lbrace
            , Option<PyDoubleStarKvpairs> doubleStarKvpairs
            , PyPunctuator rbrace
            , int __filler
            )
        : base(0)
        {
            this.Lbrace = lbrace;
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Applies the same brace check as the other internal constructor, then chains to the
        /// location-aware constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDict (
            PyPunctuator lbrace
            , Option<PyDoubleStarKvpairs> doubleStarKvpairs
            , PyPunctuator rbrace
            , ref LocationInfo locationInfo)
        : this(ref locationInfo, (MemberValidation(lbrace, rbrace) ? lbrace : null), doubleStarKvpairs, rbrace)
        {
        }

        /// <summary>
        /// Non-validating counterpart that records the source location; the ref parameter goes
        /// straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDict (
            ref LocationInfo locationInfo
            , PyPunctuator lbrace
            , Option<PyDoubleStarKvpairs> doubleStarKvpairs
            , PyPunctuator rbrace)
        : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Leaves Lbrace, DoubleStarKvpairs and Rbrace unassigned and lets the caller choose the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDict (ref LocationInfo locationInfo, bool isError) :base (ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, with its members left unassigned; NodeFactory
        /// calls it for the text form of CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDict (Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory calls it for the location form of
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDict (ref LocationInfo locationInfo) :base (ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDict (PlainAtom node) :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.Dict; } }

        /// <summary>
        /// Maps index 0 to Lbrace, 1 to the body and 2 to Rbrace, in step with SlotCount of 3. For
        /// index 1 the Option fills the slot itself, so an absent body is handled there. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lbrace);
                case 1:
                    return DoubleStarKvpairs.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rbrace);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 3; } }

        /// <summary>
        /// Cache for the Factory property, filled on first read.
        /// </summary>
        private static Factory<PyDict, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyDict, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access; later reads return the same instance.
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Keeps both braces from this node and replaces only the body. The nullable Option tells
        /// "not given" apart from a value: null keeps the current body, while any Option passed in,
        /// even an empty one, replaces it. The clone is then registered through TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDict Copy(
            Option<PyDoubleStarKvpairs>? doubleStarKvpairs = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            
            var clone = PyEmit.Instance.CreateDict(
                  this.Lbrace
                , (doubleStarKvpairs == null ? this.DoubleStarKvpairs : doubleStarKvpairs.Value)
                , this.Rbrace);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        /// <summary>
        /// Unlike Copy, runs all three members through the replacer context, so the braces can be
        /// substituted too, and builds the result with PyEmit.Instance.CreateDict.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDict(
                 ctx.Apply(this.Lbrace)
                , ctx.Apply(this.DoubleStarKvpairs)
                , ctx.Apply(this.Rbrace)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory; each builder it creates starts
        /// from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyDict, Builder>
        {
            protected override PyDict CreateErrorNode(ref LocationInfo location)
            {
                return new PyDict(ref location);
            }

            protected override PyDict CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDict(text);
            }

            public override Builder CreateBuilder(PyDict node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDict>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Writes Lbrace, then the body, then Rbrace; CreateObject reads them back in this same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren (PyDict node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                node.DoubleStarKvpairs.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }

            /// <summary>
            /// Casts each read value back to its member type and uses the non-validating
            /// constructor, so a null brace in the stream is stored as it is.
            /// </summary>
            protected override PyDict CreateObject (SerializerContext ctx)
            {
                var result = new PyDict(
                    (PyPunctuator) ctx.Read()
                    , Option<PyDoubleStarKvpairs>.Read(ctx)
                    , (PyPunctuator) ctx.Read()
                    , 0); //filler
                return result;
            }
        }

        /// <summary>
        /// Mutable counterpart that tracks only the optional body; the braces come from the origin
        /// node when there is one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDict>
        {
            public Builder(
                      PyDict origin = null
                      )
            :base(origin)
            {
                // Copies the body only when the origin has one; otherwise the member stays in its
                // initial state.
                if (origin != null)
                {
                    if (origin.DoubleStarKvpairs.HasValue)
                        doubleStarKvpairs.Value = origin.DoubleStarKvpairs.Value;
                }
            }

            public override int TypeId
            { get { return PyConstants.Dict; } }

            public PyDoubleStarKvpairs DoubleStarKvpairs
            {
                get { return this.doubleStarKvpairs.Value; }
                // Accepts null because the body is optional; SetValue also receives this builder.
                set
                {
                    this.doubleStarKvpairs.SetValue(value, this);
                }
            }

            /// <summary>
            /// Delegates to IBaseBuilder.GetBuilder with a reference to the member field, so the
            /// nested builder it returns is bound to this builder's body slot.
            /// </summary>
            public TBuilder
            GetDoubleStarKvpairsBuilder
                <TNode, TBuilder>
                (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDoubleStarKvpairs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyDoubleStarKvpairs, TNode, TBuilder>(factory, ref this.doubleStarKvpairs);
            }

            /// <summary>
            /// Convenience overload that uses PyDoubleStarKvpairs.Factory with the standard builder
            /// type.
            /// </summary>
            public PyDoubleStarKvpairs.Builder GetDoubleStarKvpairsBuilder()
            {
                return GetDoubleStarKvpairsBuilder<PyDoubleStarKvpairs, PyDoubleStarKvpairs.Builder>(PyDoubleStarKvpairs.Factory);
            }

            public void SetDoubleStarKvpairsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDoubleStarKvpairs
            {
                doubleStarKvpairs.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives callers a proxy over the field through a ref-returning lambda, so they can
            /// read or replace the member without the typed properties.
            /// </summary>
            public MemberProxy<PyDoubleStarKvpairs> GetDoubleStarKvpairsSlot()
            {
                return CreateMemberProxy(
                    this, 
                    b => ref b.doubleStarKvpairs);
            }

            /// <summary>
            /// A nested builder, when one is set, takes precedence over a stored value and is built
            /// here. With an origin, the result is Origin.Copy, which keeps the origin's braces.
            /// Without one, PyEmit.Instance.Dict receives the body and this builder's Comments.
            /// </summary>
            protected override PyDict BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                          doubleStarKvpairs: (doubleStarKvpairs.Builder == null ? 
                            doubleStarKvpairs.Value 
                            : doubleStarKvpairs.Builder.Build())
                        , trackerTokenSource: CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.Dict(
                        (doubleStarKvpairs.Builder == null ? 
                            doubleStarKvpairs.Value 
                            : doubleStarKvpairs.Builder.Build())
                        , this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-member failure from PyEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }

            /// <summary>
            /// Holds either a plain value or a nested builder for the body; BuildImpl checks
            /// Builder first.
            /// </summary>
            Member<PyDoubleStarKvpairs> doubleStarKvpairs;
		}
    }
}
