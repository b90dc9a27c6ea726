/*
 * Defines the syntax tree node for the ALTER TABLE action that changes a table's owner, wrapping a
 * single PgOwnerTo child. The node marks itself as out of scope through ISqlOutOfScopeFlagger. Its
 * internal constructors reject a null child, and its protected constructors build error nodes or
 * skip the check. Copy passes a replacement owner value down to the child's own Copy. The nested
 * Builder holds the child in a member that can be a value or a nested PgOwnerTo builder. BuildImpl
 * always emits a new node from that member through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.Interfaces;
    using Zenletia.Common.Serialization;

    public class PgAlterTableOwnerTo : SqlAlterTableAction, IPgAst, ISqlOutOfScopeFlagger, ISqlCompound, ISql
    {
        public const string NodeName = "AlterTableOwnerTo";
        /// <summary>
        /// The only child; it is set by the member constructors and stays null on error-node paths.
        /// </summary>
        public readonly PgOwnerTo OwnerTo;
        /// <summary>
        /// Always true for this node type, whatever its content, including error nodes.
        /// </summary>
        public bool IsOutOfScope => true;

        [ExcludeFromCodeCoverage]
        internal PgAlterTableOwnerTo(PgOwnerTo ownerTo) : this(MemberValidation(ownerTo) ? ownerTo : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgOwnerTo ownerTo)
        {
            string paramName = ownerTo == null ? nameof(OwnerTo) : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "PgAlterTableOwnerTo must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOwnerTo(PgOwnerTo ownerTo, int __filler) : base(0)
        {
            _ = InitToken;
            this.OwnerTo = ownerTo;
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterTableOwnerTo(PgOwnerTo ownerTo, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ownerTo) ? ownerTo : null) { }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOwnerTo(ref LocationInfo locationInfo, PgOwnerTo ownerTo) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.OwnerTo = ownerTo;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOwnerTo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableOwnerTo(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableOwnerTo(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableOwnerTo(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableOwnerTo;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.OwnerTo);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableOwnerTo, PgAlterTableOwnerTo.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731468713L;

        static PgAlterTableOwnerTo()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableOwnerTo, PgAlterTableOwnerTo.Builder>
        {

            protected override PgAlterTableOwnerTo CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableOwnerTo(ref location);
            }

            protected override PgAlterTableOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableOwnerTo(text);
            }

            public override Builder CreateBuilder(PgAlterTableOwnerTo node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgAlterTableOwnerTo Copy(Choice<SqlName, PgOwnerToKeyword> value = default(Choice<SqlName, PgOwnerToKeyword>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // The value is forwarded to the child's Copy together with the tracker source, so the
            // child is copied, with its owner value replaced when one is given, and that new child
            // is wrapped in a new node, which is tracked as well.
            var ret = PgEmit.Instance.CreateAlterTableOwnerTo(this.OwnerTo.Copy(value, trackerTokenSource));
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child is passed through the replacer context, and a new node is emitted around
            // the result.
            return PgEmit.Instance.CreateAlterTableOwnerTo(ctx.Apply(this.OwnerTo));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableOwnerTo>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableOwnerTo node, SerializerContext ctx)
            {
                ctx.Write(node.OwnerTo);
            }

            protected override PgAlterTableOwnerTo CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written by WriteChildren and skips null validation
                // through the filler overload.
                return new PgAlterTableOwnerTo((PgOwnerTo)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableOwnerTo>
        {
            public Builder(PgAlterTableOwnerTo origin = default(PgAlterTableOwnerTo)) : base(origin)
            {
                // Seeds the member from the origin, so the build uses the origin's child unless a
                // new value or child builder replaces it.
                if (origin != null)
                {
                    this.ownerTo.Value = origin.OwnerTo;
                }
            }

            public override int TypeId => PgConstants.AlterTableOwnerTo;

            public PgOwnerTo OwnerTo
            {
                get
                {
                    return this.ownerTo.Value;
                }
                set
                {
                    // Null is rejected here, so building without a value requires that the member
                    // was seeded from an origin or set through a child builder.
                    this .ownerTo.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OwnerTo value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder of type <typeparamref name="TBuilder"/> built by the given factory.
            /// The child builder is defined by the structure of the current node.
            /// </summary>
            /// <returns>A builder of type <typeparamref name="TBuilder"/> used to compound nodes of type <typeparamref name="TNode"/></returns>
            public TBuilder GetOwnerToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgOwnerTo
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets, or creates through the factory, the child builder kept in the ownerTo
                // member, so the owner clause can be edited piece by piece.
                return this.GetBuilder(factory, ref this.ownerTo);
            }

            public PgOwnerTo.Builder GetOwnerToBuilder()
            {
                // Uses the owner node's own factory, which gives a PgOwnerTo.Builder without the
                // caller naming types.
                return this.GetOwnerToBuilder<PgOwnerTo, PgOwnerTo.Builder>(factory: PgOwnerTo.Factory);
            }

            public void SetOwnerToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgOwnerTo
            {
                this.ownerTo.SetBuilder(builder, this);
            }

            public MemberProxy<PgOwnerTo> GetOwnerToSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's member and not on a copy.
                return CreateMemberProxy(this , static builder => ref builder.ownerTo);
            }

            private Member<PgOwnerTo> ownerTo ;

            /// <summary>
            /// There is no origin branch here: the node is always emitted fresh from the member's
            /// current value, which came from the origin, a setter or a child builder.
            /// </summary>
            protected override PgAlterTableOwnerTo BuildImpl()
            {
                try
                {
                    // GetValue resolves the member to a node; if the result is null, PgEmit's
                    // ArgumentNullException is rethrown as the builder's missing-member exception.
                    return PgEmit.Instance.AlterTableOwnerTo(this.ownerTo.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
