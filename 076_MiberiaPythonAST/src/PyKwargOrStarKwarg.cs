/*
 * Defines an AST node type with a single child, Kwarg, kept in a readonly field, together with the
 * code that creates, rebuilds and serializes it. Construction goes one of two ways. The nested
 * Builder collects the child as a value or as a nested builder and produces the node through
 * PyEmit.Instance.KwargOrStarKwarg. The internal constructors run MemberValidation inside their
 * this(...) initializer, so a null child is rejected before any base constructor runs. The lazily
 * created Factory makes error nodes and builders preloaded from an existing node. The child is
 * exposed as slot 0 for generic traversal, is rebuilt by Copy and Replace, and round-trips through
 * the exported Serializer.
 */
namespace Miberia.Python.AST
{
    public class PyKwargOrStarKwarg
        : PyKwargOrStar
    {
        /// <summary>
        /// Assigned only by constructors. It is non-null when the node comes through the validating
        /// internal constructors. The error constructors never assign it, so on error nodes it
        /// stays null.
        /// </summary>
        public readonly PyKwarg Kwarg;
        public const string NodeName = "KwargOrStarKwarg";

        #region Builders

        /// <summary>
        /// The first read creates a NodeFactory and caches it in the static field below; later
        /// reads return that same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyKwargOrStarKwarg, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Mutable counterpart of the node: the child lives in the kwarg member until BuildImpl
        /// turns it into a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
            : Zenletia.Common.AST.CompoundBuilder<PyKwargOrStarKwarg>
        {
            /// <summary>
            /// Holds the child either as a finished node (Value) or as a nested builder; the
            /// helpers below take it by ref so they update this field itself.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyKwarg> kwarg;

            /// <summary>
            /// With an origin, the slot starts with that node's Kwarg, so building at once yields
            /// an equivalent node; with null it stays empty until Kwarg or a builder is set.
            /// </summary>
            public Builder(PyKwargOrStarKwarg origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.kwarg.Value = origin.Kwarg;
                }
            }

            /// <summary>
            /// Returns the same constant as the node's AstType, so a builder and the nodes it
            /// produces report one type id.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.KwargOrStarKwarg; }
            }

            /// <summary>
            /// The Kwarg node value associated with this instance of the builder.
            /// Setting this value resets any value or builder associated with the slot.
            /// </summary>
            public PyKwarg Kwarg
            {
                get { return this.kwarg.Value; }
                // The null check runs before SetValue, so a null value throws
                // ArgumentNullException and the slot keeps what it held.
                set { this.kwarg.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Kwarg value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder associated with the Kwarg slot.
            /// If no builder is associated yet, it gets the value from the slot and
            /// creates its builder using the provided factory. This ensures the builder
            /// is both associated with the slot and returned.
            /// </summary>
            public TBuilder GetKwargBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwarg
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The slot is passed by ref so GetBuilder can store the created builder in this
                // builder's own field.
                return this.GetBuilder(factory, ref kwarg);
            }

            /// <summary>
            /// Sets the Kwarg builder.
            /// </summary>
            public void SetKwargBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyKwarg
            {
                this.kwarg.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy of the associated member instance.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyKwarg> GetKwargSlot()
            {
                // The lambda returns the field by reference, so the proxy reaches the slot of this
                // particular builder instead of a copy of it.
                return CreateMemberProxy<Builder, PyKwarg>(this, _ => ref _.kwarg);
            }

            /// <summary>
            /// Reads the slot with GetValue and passes the result to
            /// PyEmit.Instance.KwargOrStarKwarg; an ArgumentNullException from either call is
            /// rethrown as whatever GetMissingMemberException returns for it.
            /// </summary>
            protected override PyKwargOrStarKwarg BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargOrStarKwarg(
                        this.kwarg.GetValue()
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
        /// Backs the public Factory property: both CreateErrorNode overloads go through the error
        /// constructors, and CreateBuilder wraps an existing node in a Builder preloaded with its
        /// child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
            : Zenletia.Common.AST.Factory<PyKwargOrStarKwarg, Builder>
        {
            protected override PyKwargOrStarKwarg CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKwargOrStarKwarg(ref location);
            }

            protected override PyKwargOrStarKwarg CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                    => new PyKwargOrStarKwarg(text);

            public override Builder CreateBuilder(PyKwargOrStarKwarg node)
                    => new Builder(node);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg(PyKwarg kwarg)
            : this(MemberValidation(kwarg) ? kwarg : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, never false, so the "? kwarg : null" in its callers always
        /// yields kwarg. For example, a null kwarg throws ArgumentNullException with parameter name
        /// "Kwarg".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKwarg kwarg)
        {
            string memberName = kwarg == null ? "Kwarg" : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "PyKwargOrStarKwarg must not contain null members.");
            return true;
        }

        // Filling constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(PyKwarg kwarg, int __filler)
            : base(0)
        {
            // No null check here: the int filler only gives this overload its own signature, and
            // Serializer.CreateObject calls it directly with whatever it read.
            Kwarg = kwarg;
        }

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg(PyKwarg kwarg, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(kwarg) ? kwarg : null)
        {
        }

        // Filling constructor with location
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKwarg kwarg)
            : base(ref locationInfo, false)
        {
            // Like the filling constructor, but the base also records locationInfo with isError
            // set to false.
            Kwarg = kwarg;
        }

        // Error constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; Kwarg is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarKwarg(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location: isError is passed as true, and Kwarg is left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarKwarg(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Forwards a PlainAtom to the base constructor without setting Kwarg.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound

        /// <summary>
        /// Same constant as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.KwargOrStarKwarg; }
        }

        /// <summary>
        /// Only index 0 exists, matching SlotCount of 1; any other index throws ArgumentException.
        /// Kwarg is passed to Fill as it is, including null on error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(Kwarg);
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
        /// Copies the child first, handing name, expr and trackerTokenSource through to Kwarg.Copy.
        /// It then wraps that copy in a new node via PyEmit.Instance.CreateKwargOrStarKwarg and
        /// records the original-copy pair with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKwargOrStarKwarg Copy(
              PyName name = null
            , PyExpr expr = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateKwargOrStarKwarg(
                  Kwarg.Copy(name, expr, trackerTokenSource)
            );
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        #endregion

        #region Replacer

        /// <summary>
        /// Builds a fresh node from whatever ctx.Apply returns for the child; this node is left
        /// unchanged because Kwarg is readonly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateKwargOrStarKwarg(
                ctx.Apply(Kwarg)
            );
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF under the ISerializerDelegate contract, so it is found by that
        /// contract type rather than referenced by name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyKwargOrStarKwarg>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyKwargOrStarKwarg node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Kwarg);
            }

            /// <summary>
            /// Reads back the one child that WriteChildren wrote, so the two methods must keep the
            /// same order. It goes through the filling constructor, so no null check runs on the
            /// value read, and the cast fails if the stream holds another type.
            /// </summary>
            protected override PyKwargOrStarKwarg CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var Kwarg = (PyKwarg)ctx.Read();
                var obj = new PyKwargOrStarKwarg(Kwarg, 0);
                return obj;
            }
        }

        #endregion

        #region Key used to identify the node at serialization 

        /// <summary>
        /// Returned as Serializer.Key; it differs from the keys of the other node types in this
        /// document.
        /// </summary>
        const long uniqueKey = 637818154176267132L;

        #endregion
    }
}
