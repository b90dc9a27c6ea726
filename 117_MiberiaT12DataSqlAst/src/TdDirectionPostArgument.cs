/*
 * Defines a syntax-tree node made of a required direction keyword and an optional
 * nulls-first-or-last part held in an Option. It comes with validating constructors, error-node
 * constructors, slot access, copy and replace operations, a serializer and a builder. Only
 * Direction is checked for null, because the optional part may legitimately be empty. The slot,
 * serializer and deserializer orders all put Direction first and the optional part second. The
 * builder keeps the direction as a plain field and the optional part as a member that can also
 * hold a sub-builder.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDirectionPostArgument : SqlCompound, ISqlPostArgument, IT12DataAst
    {
        /// <summary>
        /// Validates Direction alone; an empty NullsFirstLast is accepted as is.
        /// </summary>
        internal TdDirectionPostArgument(SqlDirectionKeyword direction, Option<SqlNullsFirstLast> nullsFirstLast)
            : this((MemberValidation(direction) ? direction : null), nullsFirstLast, 0) { }

        private static bool MemberValidation(SqlDirectionKeyword direction)
        {
            var ArgumentNullName = 
                direction == null ? "Direction" : null;

            if (ArgumentNullName != null)
            {
                throw new System.ArgumentNullException(ArgumentNullName, "TdDirectionPostArgument must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Non-validating store; the int parameter only selects this overload and is also used by
        /// the serializer.
        /// </summary>
        protected TdDirectionPostArgument(SqlDirectionKeyword direction, Option<SqlNullsFirstLast> nullsFirstLast, int __filler)
            : base(0)
        {
            _ = InitToken;

            this.Direction = direction;

            this.NullsFirstLast = nullsFirstLast;
        }

        /// <summary>
        /// Reading TdLanguageServices.InitToken makes that type initialize before the first node of
        /// this type is created.
        /// </summary>
        static TdDirectionPostArgument()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        public readonly SqlDirectionKeyword Direction;
        public readonly Option<SqlNullsFirstLast> NullsFirstLast;

        public const string NodeName = "DirectionPostArgument";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        protected override int AstType { get { return TdConstants.DirectionPostArgument; } }

        internal TdDirectionPostArgument(SqlDirectionKeyword direction, Option<SqlNullsFirstLast> nullsFirstLast, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(direction) ? direction : null), nullsFirstLast) { }

        protected TdDirectionPostArgument(ref LocationInfo locationInfo, SqlDirectionKeyword direction, Option<SqlNullsFirstLast> nullsFirstLast)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Direction = direction;

            this.NullsFirstLast = nullsFirstLast;
        }
        /// <summary>
        /// Members are never assigned here, so Direction stays null and NullsFirstLast keeps its
        /// default.
        /// </summary>
        protected TdDirectionPostArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }


        protected internal TdDirectionPostArgument(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        protected internal TdDirectionPostArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TdDirectionPostArgument(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Direction);
                // The Option fills the slot itself, so whether the optional part is present is
                // decided by Option's own Fill.
                case 1: return NullsFirstLast.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Two slots are reported even when NullsFirstLast holds nothing.
        /// </summary>
        protected override int SlotCount { get { return 2; } }

        public static Factory<TdDirectionPostArgument, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<TdDirectionPostArgument, Builder>
        {
            protected override TdDirectionPostArgument CreateErrorNode(ref LocationInfo location) => new TdDirectionPostArgument(ref location);
            protected override TdDirectionPostArgument CreateErrorNode(Sequence<PlainAtom> text) => new TdDirectionPostArgument(text);
            public override Builder CreateBuilder(TdDirectionPostArgument node) => new Builder(node);
        }

        /// <summary>
        /// Wrapping the Option in Nullable separates "keep" from "clear": leaving nullsFirstLast as
        /// null keeps this node's value, while passing an Option with no value produces a copy
        /// without the nulls part. A null direction likewise keeps the current one.
        /// </summary>
        public TdDirectionPostArgument Copy(SqlDirectionKeyword direction = null, System.Nullable<Option<SqlNullsFirstLast>> nullsFirstLast = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateDirectionPostArgument(direction == null ? this.Direction : direction, nullsFirstLast.HasValue ? nullsFirstLast.Value : this.NullsFirstLast);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer context's result for each child, in field order.
            return TdEmit.Instance.CreateDirectionPostArgument(ctx.Apply(this.Direction), ctx.Apply(this.NullsFirstLast));
        }

        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDirectionPostArgument>
        {
            private const long uniqueKey = 639276723623588562L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdDirectionPostArgument node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Direction);
                // The Option writes itself, including whether it holds a value, and Option.Read in
                // CreateObject reads it back in the same position.
                node.NullsFirstLast.Serialize(ctx);
            }

            protected override TdDirectionPostArgument CreateObject(Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a deserialized Direction is not
                // null-checked.
                return new TdDirectionPostArgument((SqlDirectionKeyword)ctx.Read(), Option<SqlNullsFirstLast>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<TdDirectionPostArgument>
        {
            /// <summary>
            /// Stored as a plain field rather than a Member, so unlike NullsFirstLast it has no
            /// sub-builder.
            /// </summary>
            private SqlDirectionKeyword direction;
            private BaseBuilder.Member<SqlNullsFirstLast> nullsFirstLast;

            public Builder(TdDirectionPostArgument origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.direction = origin.Direction;
                    // Copies the optional part only when present, so an empty Option leaves the
                    // builder member unset.
                    if (origin.NullsFirstLast.HasValue)
                    {
                        this.nullsFirstLast.Value = origin.NullsFirstLast.Value;
                    }
                }
            }
            public override int TypeId => TdConstants.DirectionPostArgument;

            public SqlDirectionKeyword Direction
            {
                get => this.direction;
                set
                {
                    // Null is allowed once an origin exists, because BuildImpl passes it to Copy,
                    // where a null direction means keeping the origin's.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Direction value can't be null.");
                    }
                    this.direction = value;
                    this.SetModified();
                }
            }
            public SqlNullsFirstLast NullsFirstLast
            {
                get => this.nullsFirstLast.Value;
                // Accepts null, since the optional part may be absent.
                set => this.nullsFirstLast.SetValue(value, this);
            }
            public TBuilder GetNullsFirstLastBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNullsFirstLast where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlNullsFirstLast, TNode, TBuilder>(factory, ref this.nullsFirstLast);
            }
            public void SetNullsFirstLastBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNullsFirstLast
            {
                this.nullsFirstLast.SetBuilder(builder, this);
            }
            public MemberProxy<SqlNullsFirstLast> GetNullsFirstLastSlot()
            {
                return CreateMemberProxy<Builder, SqlNullsFirstLast>(this, (member) => ref member.nullsFirstLast);
            }

            protected override TdDirectionPostArgument BuildImpl()
            {
                // The builder's optional part is always wrapped and passed to Copy, so the result
                // follows the builder rather than Copy's fallback to the origin's value.
                if (this.Origin is not null)
                {
                    // A sub-builder, when one was set, takes precedence over the stored value for
                    // the nulls part.
                    return this.Origin.Copy(this.direction, Option.New<SqlNullsFirstLast>(this.nullsFirstLast.Builder?.Build() ?? this.nullsFirstLast.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is emitted from the direction and the optional
                    // part, and an ArgumentNullException from that call becomes the builder's
                    // missing-member exception.
                    return TdEmit.Instance.DirectionPostArgument(direction, this.nullsFirstLast.Builder?.Build() ?? this.nullsFirstLast.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
