// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// ALTER TABLE ... SET ACCESS METHOD name.
    /// </summary>
    public class PgAlterTableAccessMethod : SqlAlterTableAction, IPgAst
    {
        /// <summary>
        /// Set holds the SET keyword; the builder has no member for it, and Copy always reuses this
        /// node's Set, so only Replace can swap it.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly PgCommentOnAccess Access;
        public readonly PgWithClause With;

        public const string NodeName = "AlterTableAccessMethod";

        /// <summary>
        /// Assigned once in the static constructor; every instance constructor below reads it into
        /// a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Identifies this node type in a serialized stream and must differ from every other
        /// serializer key; changing it leaves trees serialized earlier unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723710305130L;
        /// <summary>
        /// Created on first use by Factory without a lock; concurrent first reads may each build
        /// one and the last assignment is kept.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken forces that type's static initialization before
        /// this node type is first used.
        /// </summary>
        static PgAlterTableAccessMethod()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs; it either returns true or throws, so set always passes
        /// through the conditional unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableAccessMethod(SqlKeyword set, PgCommentOnAccess access, PgWithClause @with)
            : this(MemberValidation(set, access, @with) ? set : default, access, @with, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, PgCommentOnAccess access, PgWithClause @with)
        {
            // Checks in member order, so when several are null only the first is named; for
            // example, with set present and both access and with null, the exception names
            // "Access".
            string fieldName =
                set == null ? "Set" :
                access == null ? "Access" :
                @with == null ? "With" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgAlterTableAccessMethod must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This is the non-validating path, shared by deserialization and the validating
        /// constructor above; the int only sets the signature apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableAccessMethod(SqlKeyword set, PgCommentOnAccess access, PgWithClause @with, int __filler)
            : base(0)
        {
            _ = InitToken;
            Set = set;
            Access = access;
            With = @with;
        }

        /// <summary>
        /// Same null check as the first constructor, but the node keeps its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableAccessMethod(SqlKeyword set, PgCommentOnAccess access, PgWithClause @with, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, access, @with) ? set : default, access, @with)
        {
        }

        /// <summary>
        /// Passes isError false, so this builds a normal node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableAccessMethod(ref LocationInfo locationInfo, SqlKeyword set, PgCommentOnAccess access, PgWithClause @with)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Set = set;
            Access = access;
            With = @with;
        }

        /// <summary>
        /// Only the location and error flag are set here; Set, Access and With stay null on such a
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableAccessMethod(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableAccessMethod(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; always passes true, so the node is marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableAccessMethod(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableAccessMethod(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableAccessMethod;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0 Set, 1 Access, 2 With must agree with SlotCount and with the
            // serializer's write and read order.
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Access);
                case 2: return slot.Fill(With);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableAccessMethod, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgAlterTableAccessMethod Copy(PgCommentOnAccess access = null, PgWithClause @with = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so Copy(access: a) returns a node with this
            // Set, a and this With; the result is then linked to this node by TrackCopy.
            var copy = PgEmit.Instance.CreateAlterTableAccessMethod(Set, access ?? Access, @with ?? With);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Set included, goes through the replacer and the node is rebuilt through
            // the emitter, so unlike Copy a replacement can change Set.
            return PgEmit.Instance.CreateAlterTableAccessMethod(ctx.Apply(Set), ctx.Apply(Access), ctx.Apply(With));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAlterTableAccessMethod, Builder>
        {
            protected override PgAlterTableAccessMethod CreateErrorNode(ref LocationInfo location) => new PgAlterTableAccessMethod(ref location);

            protected override PgAlterTableAccessMethod CreateErrorNode(Sequence<PlainAtom> text) => new PgAlterTableAccessMethod(text);

            public override Builder CreateBuilder(PgAlterTableAccessMethod node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableAccessMethod>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableAccessMethod node, SerializerContext ctx)
            {
                // Written in slot order; CreateObject must read the children back in exactly this
                // order.
                ctx.Write(node.Set);
                ctx.Write(node.Access);
                ctx.Write(node.With);
            }

            protected override PgAlterTableAccessMethod CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so members read from the stream skip
                // MemberValidation.
                return new PgAlterTableAccessMethod((SqlKeyword)ctx.Read(), (PgCommentOnAccess)ctx.Read(), (PgWithClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableAccessMethod>
        {
            private Member<PgCommentOnAccess> access;
            private Member<PgWithClause> @with;

            /// <summary>
            /// With an origin, Access and With start from its children and BuildImpl makes a copy;
            /// without one both start unset and a fresh node is emitted.
            /// </summary>
            public Builder(PgAlterTableAccessMethod origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    access.Value = origin.Access;
                    @with.Value = origin.With;
                }
            }

            public override int TypeId => PgConstants.AlterTableAccessMethod;

            public PgCommentOnAccess Access
            {
                get => this.access.Value;
                // A null assignment throws at once rather than at Build time.
                set => this.access.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Access value can't be null."), this);
            }

            public TBuilder GetAccessBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgCommentOnAccess
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.access);
            }

            public void SetAccessBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgCommentOnAccess
            {
                this.access.SetBuilder(builder, this);
            }

            public MemberProxy<PgCommentOnAccess> GetAccessSlot()
            {
                // The proxy refers to the access field by reference, so writes through it change
                // this builder's member directly.
                return CreateMemberProxy(this, static builder => ref builder.access);
            }

            public PgWithClause With
            {
                get => this.@with.Value;
                set => this.@with.SetValue(value ?? throw new ArgumentNullException(nameof(value), "With value can't be null."), this);
            }

            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgWithClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.@with);
            }

            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgWithClause
            {
                this.@with.SetBuilder(builder, this);
            }

            public MemberProxy<PgWithClause> GetWithSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.@with);
            }

            protected override PgAlterTableAccessMethod BuildImpl()
            {
                // With an origin, the build goes through Copy, which keeps the origin's Set and
                // records copy tracking with this builder's token.
                if (Origin != null)
                {
                    return Origin.Copy(access.GetValue(), @with.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from Access, With and the builder's
                    // comments only.
                    return PgEmit.Instance.AlterTableAccessMethod(access.GetValue(), @with.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException raised by the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
