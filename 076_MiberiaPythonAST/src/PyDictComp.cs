/*
 * Models a Python dictionary comprehension as four children in source order: opening brace,
 * key/value pair, for/if clauses and closing brace. The public constructors call MemberValidation
 * first, so a node with a null child is never built. The error-node constructors leave every child
 * null. The nested factory creates error nodes and builders, and Copy and Replace rebuild the node
 * through PyEmit. The serializer writes the children in slot order and reads them back in that
 * same order, and the Builder turns its mutable members into a node, either by copying an origin
 * or by emitting a fresh one.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PyDictComp : PyCompound
    {
        /// <summary>
        /// The children are readonly, so any change produces a new node through Copy, Replace or
        /// the Builder.
        /// </summary>
        public readonly PyPunctuator Lbrace;
        public readonly PyKvpair Kvpair;
        public readonly PyForIfClauses ForIfClauses;
        public readonly PyPunctuator Rbrace;

        public const string NodeName = "DictComp";

        /// <summary>
        /// Created lazily by the Factory property on its first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637819255740360145L;
        public static Factory<PyDictComp, PyDictComp.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before the chained
        /// constructor, so a null child throws before any field is assigned. Because it only ever
        /// returns true, the ternary always passes lbrace through unchanged.
        /// </summary>
        internal PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace)
            : this(MemberValidation(lbrace, kvpair, forIfClauses, rbrace) ? lbrace : null, kvpair, forIfClauses, rbrace, 0)
        {
        }

        /// <summary>
        /// Checks the members in slot order and reports only the first null one. For example, with
        /// kvpair and rbrace both null, the exception names "Kvpair".
        /// </summary>
        private static bool MemberValidation(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace)
        {
            string missing = lbrace is null ? "Lbrace"
                : kvpair is null ? "Kvpair"
                : forIfClauses is null ? "ForIfClauses"
                : rbrace is null ? "Rbrace"
                : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "PyDictComp must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only sets this overload apart from the validating
        /// constructor with the same four members. The serializer calls it, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        protected PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace, int __filler)
            : base(0)
        {
            Lbrace = lbrace;
            Kvpair = kvpair;
            ForIfClauses = forIfClauses;
            Rbrace = rbrace;
        }

        /// <summary>
        /// Validates exactly like the four-argument constructor but also hands the location to the
        /// base.
        /// </summary>
        internal PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, kvpair, forIfClauses, rbrace) ? lbrace : null, kvpair, forIfClauses, rbrace)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, which marks a node whose children are all present.
        /// </summary>
        protected PyDictComp(ref LocationInfo locationInfo, PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            Kvpair = kvpair;
            ForIfClauses = forIfClauses;
            Rbrace = rbrace;
        }

        protected PyDictComp(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by the factory's text-based CreateErrorNode. All four children stay null.
        /// </summary>
        protected internal PyDictComp(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and assigns no children, so all four stay null.
        /// </summary>
        protected internal PyDictComp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyDictComp(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => PyConstants.DictComp;

        /// <summary>
        /// Indices follow source order: 0 and 3 are the brace tokens, filled as atoms, and 1 and 2
        /// are compound children. Any index outside 0..3 throws, which agrees with SlotCount being
        /// 4.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Lbrace);
                case 1:
                    return slot.Fill((ICompound)Kvpair);
                case 2:
                    return slot.Fill((ICompound)ForIfClauses);
                case 3:
                    return slot.Fill((Atom)Rbrace);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;

    }

    partial class PyDictComp
    {
        /// <summary>
        /// Declared new to hide an inherited member named NodeFactory. It supplies the constructors
        /// for error nodes and builders.
        /// </summary>
        private new class NodeFactory : Factory<PyDictComp, PyDictComp.Builder>
        {

            protected override PyDictComp CreateErrorNode(ref LocationInfo location) =>
                new PyDictComp(ref location);
            protected override PyDictComp CreateErrorNode(Sequence<PlainAtom> text) =>
                new PyDictComp(text);

            public override PyDictComp.Builder CreateBuilder(PyDictComp node) =>
                new PyDictComp.Builder(node);
        }
    }

    partial class PyDictComp
    {
        /// <summary>
        /// Keeps this node's braces. A null argument keeps the current child, so Copy can replace a
        /// child but never clear it. For example, Copy(forIfClauses: c) gives a node with the same
        /// Kvpair and with c as its clauses, and the result is then passed with the token source to
        /// TrackCopy.
        /// </summary>
        public PyDictComp Copy(
           PyKvpair kvpair = null,
           PyForIfClauses forIfClauses = null,
           Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateDictComp(
                Lbrace,
                kvpair ?? Kvpair,
                forIfClauses ?? ForIfClauses,
                Rbrace
            );

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        /// <summary>
        /// Applies the replacer context to every child, including both braces, and emits a new node
        /// from the results.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateDictComp(
            ctx.Apply(Lbrace),
            ctx.Apply(Kvpair),
            ctx.Apply(ForIfClauses),
            ctx.Apply(Rbrace));
    }

    partial class PyDictComp
    {
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover this
        /// serializer.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDictComp>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject. Changing only one of them
            /// makes each cast in CreateObject receive the wrong child.
            /// </summary>
            protected override void WriteChildren(PyDictComp node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.Kvpair);
                ctx.Write(node.ForIfClauses);
                ctx.Write(node.Rbrace);
            }

            /// <summary>
            /// The named __filler argument selects the non-validating constructor. The casts assume
            /// the stream holds the children in the order WriteChildren wrote them.
            /// </summary>
            protected override PyDictComp CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var result = new PyDictComp(
                    (PyPunctuator)ctx.Read(),
                    (PyKvpair)ctx.Read(),
                    (PyForIfClauses)ctx.Read(),
                    (PyPunctuator)ctx.Read(),
                    __filler : 0);
                return result;
            }
        }

    }

    partial class PyDictComp
    {
        public class Builder : CompoundBuilder<PyDictComp>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's Kvpair and clauses. Without one,
            /// both members start unset until they are assigned.
            /// </summary>
            public Builder(PyDictComp origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    kvpair.Value = origin.Kvpair;
                    forIfClauses.Value = origin.ForIfClauses;
                }
            }
            public override int TypeId => PyConstants.DictComp;

            /// <summary>
            /// Null is rejected here, so this property can set the member but cannot clear it.
            /// </summary>
            public PyKvpair Kvpair
            {
                get { return kvpair.Value; }
                set
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "Kvpair value can't be null.");
                    kvpair.SetValue(value, this);
                }
            }
            /// <summary>
            /// Passes the backing member by reference so the base GetBuilder can act on the member
            /// itself rather than on a copy of it.
            /// </summary>
            public TBuilder GetKvpairBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKvpair
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref kvpair);
            }

            public void SetKvpairBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKvpair
            {
                kvpair.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a generic slot representing the private member <see cref="Kvpair"/> for manipulation using Slot APIs.
            /// </summary>
            public MemberProxy<PyKvpair> GetKvpairSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.kvpair);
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
            /// Shortcut that uses the default PyForIfClauses.Factory as the builder factory.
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
            /// Backing members that BuildImpl resolves. The clauses member may also carry a nested
            /// builder.
            /// </summary>
            private BaseBuilder.Member<PyKvpair> kvpair;
            private BaseBuilder.Member<PyForIfClauses> forIfClauses;

            /// <summary>
            /// With an origin, the node is built by Copy, so the braces come from the origin and
            /// the copy is tracked with CopyTrackerToken. Because Copy keeps a child when given
            /// null, an unset member leaves the origin's child in place. Otherwise a fresh node is
            /// emitted with the builder's Comments. The clauses member prefers its nested builder's
            /// output over its stored value.
            /// </summary>
            protected override PyDictComp BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                kvpair.GetValue(),
                forIfClauses.Builder?.Build() ?? forIfClauses.Value,
                CopyTrackerToken

                );

                // Only the fresh-node path is wrapped. An ArgumentNullException from the emitter
                // becomes the base's missing-member exception, while errors from the Copy path
                // above propagate unchanged.
                try
                {
                    return PyEmit.Instance.DictComp(
                    kvpair.GetValue(),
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
