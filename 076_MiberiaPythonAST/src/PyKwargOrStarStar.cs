/*
 * Defines an AST node type whose only child is StarredExpr, held in a readonly field, along with
 * its builder, factory, copy, replace and serialization support. A caller fills the nested
 * Builder's single slot with a node or a nested builder. BuildImpl then reads the slot and creates
 * the node through PyEmit.Instance.KwargOrStarStar. The internal constructors pass the child
 * through MemberValidation before any base constructor runs. The protected filling constructors
 * skip that check, and the Serializer uses one of them when reading. Error nodes come from the
 * static Factory and leave StarredExpr null.
 */
namespace Miberia.Python.AST
{
    public class PyKwargOrStarStar
        : PyKwargOrStar
    {
        /// <summary>
        /// Set only by constructors; non-null when created through the validating internal
        /// constructors, null on error nodes.
        /// </summary>
        public readonly PyStarredExpr StarredExpr;
        public const string NodeName = "KwargOrStarStar";

        #region Builders

        /// <summary>
        /// Created on the first read and cached in the static field below, so later reads share one
        /// NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyKwargOrStarStar, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Mutable builder for this node; the child sits in the starredExpr member until BuildImpl
        /// produces a node from it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
            : Zenletia.Common.AST.CompoundBuilder<PyKwargOrStarStar>
        {
            /// <summary>
            /// Holds either a finished StarredExpr node or a nested builder; the members below pass
            /// it by ref so changes land in this field.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyStarredExpr> starredExpr;

            /// <summary>
            /// With an origin, the slot is preloaded with its StarredExpr, making a rebuilt node
            /// equivalent to the origin; a null origin leaves the slot empty.
            /// </summary>
            public Builder(PyKwargOrStarStar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.starredExpr.Value = origin.StarredExpr;
                }
            }

            /// <summary>
            /// Same constant the node reports from AstType.
            /// </summary>
            public override int TypeId
            {
                get { return PyConstants.KwargOrStarStar; }
            }

            /// <summary>
            /// The StarredExpr node value associated with this instance of the builder.
            /// Setting this value resets any value or builder associated with the slot.
            /// </summary>
            public PyStarredExpr StarredExpr
            {
                get { return this.starredExpr.Value; }
                // Null is rejected before SetValue is called, so the slot is not touched when an
                // ArgumentNullException is thrown.
                set { this.starredExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StarredExpr value can't be null."), this); }
            }

            /// <summary>
            /// Gets the builder associated with the StarredExpr slot.
            /// If no builder is associated yet, it gets the value from the slot and
            /// creates its builder using the provided factory. This ensures the builder
            /// is both associated with the slot and returned.
            /// </summary>
            public TBuilder GetStarredExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarredExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // By-ref access lets GetBuilder keep the created builder in this instance's slot.
                return this.GetBuilder(factory, ref starredExpr);
            }

            /// <summary>
            /// Sets the StarredExpr builder.
            /// </summary>
            public void SetStarredExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyStarredExpr
            {
                this.starredExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy of the associated member instance.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyStarredExpr> GetStarredExprSlot()
            {
                // The ref-returning lambda points the proxy at this builder's own field rather
                // than at a copy of it.
                return CreateMemberProxy<Builder, PyStarredExpr>(this, _ => ref _.starredExpr);
            }

            /// <summary>
            /// The slot value from GetValue goes to PyEmit.Instance.KwargOrStarStar. If either call
            /// throws ArgumentNullException, it is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override PyKwargOrStarStar BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargOrStarStar(
                        this.starredExpr.GetValue()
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
        /// Concrete factory behind Factory: CreateErrorNode builds error nodes from a location or
        /// from text, and CreateBuilder wraps a node in a preloaded Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
            : Zenletia.Common.AST.Factory<PyKwargOrStarStar, Builder>
        {
            protected override PyKwargOrStarStar CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKwargOrStarStar(ref location);
            }

            protected override PyKwargOrStarStar CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                    => new PyKwargOrStarStar(text);

            public override Builder CreateBuilder(PyKwargOrStarStar node)
                    => new Builder(node);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargOrStarStar(PyStarredExpr starredExpr)
            : this(MemberValidation(starredExpr) ? starredExpr : null, 0)
        {
        }

        /// <summary>
        /// Throws or returns true, so callers' "? starredExpr : null" always picks starredExpr.
        /// Because it runs inside the constructor initializer, a null value, e.g. new
        /// PyKwargOrStarStar(null), throws ArgumentNullException with parameter name "StarredExpr"
        /// before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(PyStarredExpr starredExpr)
        {
            string memberName = starredExpr == null ? "StarredExpr" : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "PyKwargOrStarStar must not contain null members.");
            return true;
        }

        // Filling constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarStar(PyStarredExpr starredExpr, int __filler)
            : base(0)
        {
            // Stores the value without validation. The int filler only separates this overload
            // from the internal one, and deserialization calls it directly.
            StarredExpr = starredExpr;
        }

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKwargOrStarStar(PyStarredExpr starredExpr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starredExpr) ? starredExpr : null)
        {
        }

        // Filling constructor with location
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarStar(ref Zenletia.Common.AST.LocationInfo locationInfo, PyStarredExpr starredExpr)
            : base(ref locationInfo, false)
        {
            // Same as the filling constructor, with the base recording locationInfo and isError
            // false.
            StarredExpr = starredExpr;
        }

        // Error constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarStar(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node from raw text; StarredExpr stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarStar(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location; the base receives isError true and StarredExpr stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarStar(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Passes the PlainAtom to the base constructor and leaves StarredExpr null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKwargOrStarStar(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound

        /// <summary>
        /// Equal to Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.KwargOrStarStar; }
        }

        /// <summary>
        /// One slot only: index 0 returns the fill result for StarredExpr, and every other index
        /// throws ArgumentException, in line with SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(StarredExpr);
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
        /// Copies StarredExpr with expr and trackerTokenSource passed through, then builds a new
        /// node around the copy with PyEmit.Instance.CreateKwargOrStarStar.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKwargOrStarStar Copy(
              PyExpr expr = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateKwargOrStarStar(
                  StarredExpr.Copy(expr, trackerTokenSource)
            );
            // Records the link between this node and its copy through the token source before the
            // copy is returned.
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        #endregion

        #region Replacer

        /// <summary>
        /// Creates a new node from ctx.Apply of the child; the readonly StarredExpr of this node is
        /// not changed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateKwargOrStarStar(
                ctx.Apply(StarredExpr)
            );
        #endregion

        #region Serializer

        /// <summary>
        /// Exported under the ISerializerDelegate contract through MEF, so it is discovered by that
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyKwargOrStarStar>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(PyKwargOrStarStar node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StarredExpr);
            }

            /// <summary>
            /// Reads one object and casts it to PyStarredExpr; an object of another type makes the
            /// cast throw. The unvalidated filling constructor is used, so the value is stored as
            /// read.
            /// </summary>
            protected override PyKwargOrStarStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var StarredExpr = (PyStarredExpr)ctx.Read();
                var obj = new PyKwargOrStarStar(StarredExpr, 0);
                return obj;
            }
        }

        #endregion

        #region Key used to identify the node at serialization 

        /// <summary>
        /// Serializer.Key returns this value; it is distinct from the other keys in this document.
        /// </summary>
        const long uniqueKey = 637818154176277153L;

        #endregion
    }
}
