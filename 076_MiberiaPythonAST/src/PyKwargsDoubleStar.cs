/*
 * Holds two related node types. PyKwargs is an abstract base whose constructors only forward to
 * PyCompound. PyKwargsDoubleStar derives from it and has one readonly child, KwargsDoubleStarSeq.
 * The nested Builder keeps that child either as a value or as a nested builder. At build time it
 * prefers the nested builder, building it on the spot, and passes the result to
 * PyEmit.Instance.KwargsDoubleStar. Internal constructors validate the child before the base
 * constructor runs, while the filling constructors, which the Serializer uses, store it unchecked.
 * The lazily created Factory supplies error nodes and builders seeded from existing nodes.
 */
namespace Miberia.Python.AST
{
    /// <summary>
    /// Declares no fields or abstract members of its own; each constructor forwards to PyCompound,
    /// and the location-only one passes isError true.
    /// </summary>
    public abstract class PyKwargs
        : PyCompound
    {
        public const string NodeName = "Kwargs";

        /// <summary>
        /// The int filler only selects this overload; 0 is passed on to PyCompound.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargs(int __filler)
            : base(0)
        {
        }

        //Error constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error form built from raw text, forwarded unchanged to PyCompound.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargs(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargs(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Forwards a PlainAtom unchanged to PyCompound.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargs(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// Kwargs variant with a single child, KwargsDoubleStarSeq, exposed as slot 0.
    /// </summary>
    public class PyKwargsDoubleStar
        : PyKwargs
    {
        /// <summary>
        /// Set once by a constructor. The validating constructors keep it non-null, and error
        /// constructors leave it null.
        /// </summary>
        public readonly PyKwargsDoubleStarSeq KwargsDoubleStarSeq;
        public const string NodeName = "KwargsDoubleStar";

        #region Builders

        /// <summary>
        /// Lazily creates the NodeFactory on first access and returns the cached instance
        /// afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyKwargsDoubleStar, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Mutable builder; its single slot can be filled with a node, a nested builder or a
        /// default nested builder from the shortcut below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
            : Zenletia.Common.AST.CompoundBuilder<PyKwargsDoubleStar>
        {
            /// <summary>
            /// Either a finished child node or a nested builder; passed by ref so helper calls
            /// change this field.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyKwargsDoubleStarSeq> kwargsDoubleStarSeq;

            /// <summary>
            /// Seeds the slot with the origin's KwargsDoubleStarSeq when an origin is given;
            /// otherwise the slot starts empty.
            /// </summary>
            public Builder(PyKwargsDoubleStar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.kwargsDoubleStarSeq.Value = origin.KwargsDoubleStarSeq;
                }
            }

            /// <summary>
            /// Same constant as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.KwargsDoubleStar; }
            }

            /// <summary>
            /// The KwargsDoubleStarSeq node value associated with this instance of the builder.
            /// Setting this value resets any value or builder associated with the slot.
            /// </summary>
            public PyKwargsDoubleStarSeq KwargsDoubleStarSeq
            {
                get { return this.kwargsDoubleStarSeq.Value; }
                // Null throws ArgumentNullException before SetValue runs, so the slot keeps its
                // previous content.
                set { this.kwargsDoubleStarSeq.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "KwargsDoubleStarSeq value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder associated with the KwargsDoubleStarSeq slot.
            /// If no builder is associated yet, it gets the value from the slot and
            /// creates its builder using the provided factory. This ensures the builder
            /// is both associated with the slot and returned.
            /// </summary>
            public TBuilder GetKwargsDoubleStarSeqBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwargsDoubleStarSeq
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passing the slot by ref lets GetBuilder store the created builder in this
                // instance.
                return this.GetBuilder(factory, ref kwargsDoubleStarSeq);
            }

            /// <summary>
            /// Shortened helper method for getting a PyKwargsDoubleStarSeq builder
            /// </summary>
            public PyKwargsDoubleStarSeq.Builder GetKwargsDoubleStarSeqBuilder()
            {
                // Same as calling the generic overload with PyKwargsDoubleStarSeq.Factory, so the
                // result is typed as PyKwargsDoubleStarSeq.Builder.
                return this.GetKwargsDoubleStarSeqBuilder(PyKwargsDoubleStarSeq.Factory);
            }

            /// <summary>
            /// Sets the KwargsDoubleStarSeq builder.
            /// </summary>
            public void SetKwargsDoubleStarSeqBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyKwargsDoubleStarSeq
            {
                // Attaches a nested builder to the slot; BuildImpl builds it rather than using a
                // stored value.
                this.kwargsDoubleStarSeq.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy of the associated member instance.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyKwargsDoubleStarSeq> GetKwargsDoubleStarSeqSlot()
            {
                // The ref-returning lambda binds the proxy to this builder's field, not to a copy.
                return CreateMemberProxy<Builder, PyKwargsDoubleStarSeq>(this, _ => ref _.kwargsDoubleStarSeq);
            }

            /// <summary>
            /// If a builder is attached to the slot, it is built now and its result is used, ahead
            /// of any stored Value. Only when no builder is attached is Value passed on. For
            /// example, after SetKwargsDoubleStarSeqBuilder(b), each build of this builder calls
            /// b.Build(). With neither set, null reaches PyEmit.Instance.KwargsDoubleStar, and an
            /// ArgumentNullException from that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyKwargsDoubleStar BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargsDoubleStar(
                        this.kwargsDoubleStarSeq.Builder?.Build() ?? this.kwargsDoubleStarSeq.Value
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion

        #region Node Factory

        /// <summary>
        /// Backs Factory: error nodes come from the location or text error constructors, and
        /// CreateBuilder returns a Builder preloaded from the given node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
            : Zenletia.Common.AST.Factory<PyKwargsDoubleStar, Builder>
        {
            protected override PyKwargsDoubleStar CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKwargsDoubleStar(ref location);
            }

            protected override PyKwargsDoubleStar CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                    => new PyKwargsDoubleStar(text);

            public override Builder CreateBuilder(PyKwargsDoubleStar node)
                    => new Builder(node);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
            : this(MemberValidation(kwargsDoubleStarSeq) ? kwargsDoubleStarSeq : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so the conditional in the calling constructors always keeps the
        /// argument. A null argument throws ArgumentNullException named "KwargsDoubleStarSeq"
        /// before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            string memberName = kwargsDoubleStarSeq == null ? "KwargsDoubleStarSeq" : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "PyKwargsDoubleStar must not contain null members.");
            return true;
        }

        // Filling constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq, int __filler)
            : base(0)
        {
            // No validation: the filler int only distinguishes this overload, and
            // Serializer.CreateObject passes in whatever it read.
            KwargsDoubleStarSeq = kwargsDoubleStarSeq;
        }

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(kwargsDoubleStarSeq) ? kwargsDoubleStarSeq : null)
        {
        }

        // Filling constructor with location
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargsDoubleStar(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
            : base(ref locationInfo, false)
        {
            // Same as the filling constructor, with the base recording locationInfo and isError
            // false.
            KwargsDoubleStarSeq = kwargsDoubleStarSeq;
        }

        // Error constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargsDoubleStar(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node from raw text; KwargsDoubleStarSeq stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargsDoubleStar(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location with isError true; the child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargsDoubleStar(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Forwards a PlainAtom to the base without setting the child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargsDoubleStar(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound

        /// <summary>
        /// Matches Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.KwargsDoubleStar; }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; other indices throw
        /// ArgumentException instead of returning a count.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(KwargsDoubleStarSeq);
            else
                throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Copies the child with kwargOrDoubleStars and trackerTokenSource passed through to
        /// KwargsDoubleStarSeq.Copy, wraps the copy with PyEmit.Instance.CreateKwargsDoubleStar and
        /// records it with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKwargsDoubleStar Copy(
              Zenletia.Common.AST.Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateKwargsDoubleStar(
                  KwargsDoubleStarSeq.Copy(kwargOrDoubleStars, trackerTokenSource)
            );
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        #endregion

        #region Replacer

        /// <summary>
        /// Produces a new node from ctx.Apply of the child; this node keeps its readonly child as
        /// is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateKwargsDoubleStar(
                ctx.Apply(KwargsDoubleStarSeq)
            );
        #endregion

        #region Serializer

        /// <summary>
        /// Exported under the ISerializerDelegate contract through MEF so it is found by that type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyKwargsDoubleStar>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the one child; CreateObject must read it back at the same position.
            /// </summary>
            protected override void WriteChildren(PyKwargsDoubleStar node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.KwargsDoubleStarSeq);
            }

            /// <summary>
            /// Casts the object read to PyKwargsDoubleStarSeq, so another type makes the cast
            /// throw. The unvalidated filling constructor stores the value as read.
            /// </summary>
            protected override PyKwargsDoubleStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var KwargsDoubleStarSeq = (PyKwargsDoubleStarSeq)ctx.Read();
                var obj = new PyKwargsDoubleStar(KwargsDoubleStarSeq, 0);
                return obj;
            }
        }

        #endregion

        #region Key used to identify the node at serialization 

        /// <summary>
        /// Returned by Serializer.Key; distinct from the other two keys in this document.
        /// </summary>
        const long uniqueKey = 637818997717405296L;

        #endregion
    }
}
