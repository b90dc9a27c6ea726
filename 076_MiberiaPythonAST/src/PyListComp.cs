/*
 * Models a Python list comprehension as four children in source order: opening bracket, named
 * expression, for/if clauses and closing bracket. The public constructors run MemberValidation
 * before assigning anything, so a node with a null child cannot be built. The error-node
 * constructors assign no children at all. The nested factory creates error nodes and builders,
 * Copy and Replace rebuild the node through PyEmit, and the serializer writes and reads the
 * children in slot order. The Builder keeps the named expression and clauses as mutable members
 * and turns them into a node, either by copying an origin or by emitting a new one.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PyListComp : PyCompound
    {
        /// <summary>
        /// The children are readonly, so any edit produces a new node through Copy, Replace or the
        /// Builder.
        /// </summary>
        public readonly PyPunctuator Lbracket;
        public readonly PyNamedExpr NamedExpr;
        public readonly PyForIfClauses ForIfClauses;
        public readonly PyPunctuator Rbracket;

        public const string NodeName = "ListComp";

        /// <summary>
        /// Created lazily by the Factory property on its first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637818348182553482L;
        public static Factory<PyListComp, PyListComp.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Validation runs in the constructor initializer, ahead of the chained constructor, so a
        /// null child throws before any field is set. MemberValidation only returns true, so
        /// lbracket always passes through the ternary unchanged.
        /// </summary>
        internal PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket)
            : this(MemberValidation(lbracket, namedExpr, forIfClauses, rbracket) ? lbracket : null, namedExpr, forIfClauses, rbracket, 0)
        {
        }

        /// <summary>
        /// Checks the members in slot order and reports only the first null one. For example, with
        /// lbracket and namedExpr both null, the exception names "Lbracket".
        /// </summary>
        private static bool MemberValidation(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket)
        {
            string missing = lbracket is null ? "Lbracket"
                : namedExpr is null ? "NamedExpr"
                : forIfClauses is null ? "ForIfClauses"
                : rbracket is null ? "Rbracket"
                : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "PyListComp must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating one.
        /// Deserialization calls it, so nodes read by the serializer skip MemberValidation.
        /// </summary>
        protected PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket, int __filler)
            : base(0)
        {
            Lbracket = lbracket;
            NamedExpr = namedExpr;
            ForIfClauses = forIfClauses;
            Rbracket = rbracket;
        }

        /// <summary>
        /// Validates like the four-argument constructor and also hands the location to the base.
        /// </summary>
        internal PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbracket, namedExpr, forIfClauses, rbracket) ? lbracket : null, namedExpr, forIfClauses, rbracket)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, which marks a node with all children present.
        /// </summary>
        protected PyListComp(ref LocationInfo locationInfo, PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket)
            : base(ref locationInfo, false)
        {
            Lbracket = lbracket;
            NamedExpr = namedExpr;
            ForIfClauses = forIfClauses;
            Rbracket = rbracket;
        }

        protected PyListComp(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Called by the factory's text-based CreateErrorNode. All four children remain null.
        /// </summary>
        protected internal PyListComp(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and assigns no children, so every child stays null.
        /// </summary>
        protected internal PyListComp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyListComp(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => PyConstants.ListComp;

        /// <summary>
        /// Indices follow source order: 0 and 3 are the bracket tokens, filled as atoms, and 1 and
        /// 2 are compound children. Any index outside 0..3 throws, in line with SlotCount being 4.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Lbracket);
                case 1:
                    return slot.Fill((ICompound)NamedExpr);
                case 2:
                    return slot.Fill((ICompound)ForIfClauses);
                case 3:
                    return slot.Fill((Atom)Rbracket);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;

    }

    partial class PyListComp
    {
        /// <summary>
        /// Declared new to hide an inherited member named NodeFactory. It provides the error-node
        /// and builder constructors.
        /// </summary>
        private new class NodeFactory : Factory<PyListComp, PyListComp.Builder>
        {

            protected override PyListComp CreateErrorNode(ref LocationInfo location) =>
                new PyListComp(ref location);
            protected override PyListComp CreateErrorNode(Sequence<PlainAtom> text) =>
                new PyListComp(text);

            public override PyListComp.Builder CreateBuilder(PyListComp node) =>
                new PyListComp.Builder(node);
        }
    }

    partial class PyListComp
    {
        /// <summary>
        /// Always reuses this node's brackets. A null argument keeps the current child, so Copy can
        /// swap a child but never remove it. For example, Copy(namedExpr: e) gives a node with e
        /// and the original clauses, which is then handed to TrackCopy together with the token
        /// source.
        /// </summary>
        public PyListComp Copy(
           PyNamedExpr namedExpr = null,
           PyForIfClauses forIfClauses = null,
           Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateListComp(
                Lbracket,
                namedExpr ?? NamedExpr,
                forIfClauses ?? ForIfClauses,
                Rbracket
            );

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        /// <summary>
        /// Runs the replacer context over every child, brackets included, and emits a new node from
        /// the results.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateListComp(
            ctx.Apply(Lbracket),
            ctx.Apply(NamedExpr),
            ctx.Apply(ForIfClauses),
            ctx.Apply(Rbracket));
    }

    partial class PyListComp
    {
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyListComp>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This order must match the reads in CreateObject. Reordering only one side makes each
            /// cast receive the wrong child.
            /// </summary>
            protected override void WriteChildren(PyListComp node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                ctx.Write(node.NamedExpr);
                ctx.Write(node.ForIfClauses);
                ctx.Write(node.Rbracket);
            }

            /// <summary>
            /// The named __filler argument picks the non-validating constructor. The casts rely on
            /// the children arriving in the order WriteChildren used.
            /// </summary>
            protected override PyListComp CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var result = new PyListComp(
                    (PyPunctuator)ctx.Read(),
                    (PyNamedExpr)ctx.Read(),
                    (PyForIfClauses)ctx.Read(),
                    (PyPunctuator)ctx.Read(),
                    __filler : 0);
                return result;
            }
        }

    }

    partial class PyListComp
    {
        public class Builder : CompoundBuilder<PyListComp>
        {
            /// <summary>
            /// With an origin, the builder is seeded with that node's NamedExpr and clauses.
            /// Without one, both members stay unset until they are assigned.
            /// </summary>
            public Builder(PyListComp origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    namedExpr.Value = origin.NamedExpr;
                    forIfClauses.Value = origin.ForIfClauses;
                }
            }
            public override int TypeId => PyConstants.ListComp;

            /// <summary>
            /// Null is rejected, so this property can replace the member but not clear it.
            /// </summary>
            public PyNamedExpr NamedExpr
            {
                get { return namedExpr.Value; }
                set
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "NamedExpr value can't be null.");
                    namedExpr.SetValue(value, this);
                }
            }
            /// <summary>
            /// Passes the backing member by reference so the base GetBuilder works on the member
            /// itself and not on a copy.
            /// </summary>
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref namedExpr);
            }

            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyNamedExpr
            {
                namedExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a generic slot representing the private member <see cref="NamedExpr"/> for manipulation using Slot APIs.
            /// </summary>
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.namedExpr);
            }
            public PyForIfClauses ForIfClauses
            {
                get { return forIfClauses.Value; }
                set
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "ForIfClauses value can't be null.");
                    forIfClauses.SetValue(value, this);
                }
            }
            public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyForIfClauses
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref forIfClauses);
            }

            /// <summary>
            /// Shortcut that uses the default PyForIfClauses.Factory.
            /// </summary>
            public PyForIfClauses.Builder GetForIfClausesBuilder()
            {
                return GetForIfClausesBuilder(PyForIfClauses.Factory);
            }

            public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyForIfClauses
            {
                forIfClauses.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a generic slot representing the private member <see cref="ForIfClauses"/> for manipulation using Slot APIs.
            /// </summary>
            public MemberProxy<PyForIfClauses> GetForIfClausesSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.forIfClauses);
            }

            /// <summary>
            /// Backing members that BuildImpl resolves. The clauses member can also hold a nested
            /// builder.
            /// </summary>
            private BaseBuilder.Member<PyNamedExpr> namedExpr;
            private BaseBuilder.Member<PyForIfClauses> forIfClauses;

            /// <summary>
            /// With an origin, Copy builds the node, so the brackets come from the origin and the
            /// result is tracked with CopyTrackerToken. Because Copy keeps a child when given null,
            /// an unset member keeps the origin's child. Without an origin, a new node is emitted
            /// with the builder's Comments. For the clauses, a nested builder's output wins over
            /// the stored value.
            /// </summary>
            protected override PyListComp BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                namedExpr.GetValue(),
                forIfClauses.Builder?.Build() ?? forIfClauses.Value,
                CopyTrackerToken

                );

                // Only the fresh-node path is guarded. An ArgumentNullException from the emitter
                // is rethrown as the base's missing-member exception, while failures on the Copy
                // path propagate as they are.
                try
                {
                    return PyEmit.Instance.ListComp(
                    namedExpr.GetValue(),
                    forIfClauses.Builder?.Build() ?? forIfClauses.Value,
                    Comments

                    );
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }
}
