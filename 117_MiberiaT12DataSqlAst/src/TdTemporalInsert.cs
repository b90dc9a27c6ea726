/*
 * Represents an INSERT statement paired with an optional valid-time clause as an immutable
 * syntax-tree node, together with its builder and serializer. The insert is required and the valid
 * time may be empty; construction through the validating constructors rejects a null insert.
 * Positional slots, serialization order and the builder's member order all follow the same
 * sequence: valid time first, then insert. Edits produce new nodes through the emitter rather than
 * changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdTemporalInsert : SqlStat, IT12DataAst
    {
        /// <summary>
        /// An empty Option means no valid-time clause; slot 0 is still reported for it.
        /// </summary>
        public readonly Option<TdTimeOptionValidTime> ValidTime;
        /// <summary>
        /// Guaranteed non-null only for nodes built by the two validating constructors.
        /// </summary>
        public readonly SqlInsertStatement Insert;

		public new const string NodeName = "TemporalInsert";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serves as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723624301953L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlInsertStatement? insert)
        {
            string paramName = insert is not null ? null : "Insert";
            if (paramName is not null) throw new ArgumentNullException(paramName, "TdTemporalInsert must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdTemporalInsert(Option<TdTimeOptionValidTime> validTime, SqlInsertStatement insert) : this(MemberValidation(insert) ? validTime : default, insert, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTemporalInsert(Option<TdTimeOptionValidTime> validTime, SqlInsertStatement insert, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insert) ? validTime : default, insert) { }

        [ExcludeFromCodeCoverage]
        protected TdTemporalInsert(Option<TdTimeOptionValidTime> validTime, SqlInsertStatement insert, int __filler) : base(0)
        {
            _ = InitToken;
            ValidTime = validTime;
            Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalInsert(ref LocationInfo locationInfo, Option<TdTimeOptionValidTime> validTime, SqlInsertStatement insert) : base(ref locationInfo, false)
        {
            _ = InitToken;
            ValidTime = validTime;
            Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalInsert(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdTemporalInsert(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdTemporalInsert(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalInsert(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TemporalInsert;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 returns the valid time and index 1 the insert; any other value throws, which
            // is why SlotCount reports 2.
            switch (index)
            {
                case 0: return ValidTime.Fill(ref slot);
                case 1: return slot.Fill(Insert);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
		public static Factory<TdTemporalInsert, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdTemporalInsert Copy(Option<TdTimeOptionValidTime>? validTime = default, SqlInsertStatement? insert = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateTemporalInsert(validTime.HasValue ? validTime.Value : ValidTime, insert ?? Insert);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateTemporalInsert(ctx.Apply(ValidTime), ctx.Apply(Insert));

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTemporalInsert, Builder>
        {
            protected override TdTemporalInsert CreateErrorNode(ref LocationInfo location)
            {
                return new TdTemporalInsert(ref location);
            }

            /// <summary>
            /// Wraps unparsed text as an error node with no children.
            /// </summary>
            protected override TdTemporalInsert CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTemporalInsert(text);
            }

            public override Builder CreateBuilder(TdTemporalInsert node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Touches TdLanguageServices.InitToken so that type is initialized before this class is
        /// used.
        /// </summary>
        static TdTemporalInsert()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdTemporalInsert>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order here, valid time then insert, must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdTemporalInsert node, SerializerContext ctx)
            {
                node.ValidTime.Serialize(ctx);
                ctx.Write(node.Insert);
            }

            /// <summary>
            /// Reads back in write order and builds through the filler constructor, without
            /// location info.
            /// </summary>
            protected override TdTemporalInsert CreateObject(SerializerContext ctx) => new TdTemporalInsert(
                Option<TdTimeOptionValidTime>.Read(ctx),
                (SqlInsertStatement)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTemporalInsert>
        {
            /// <summary>
            /// Copies origin's members; an empty ValidTime is not copied, leaving that member
            /// unset.
            /// </summary>
            public Builder(TdTemporalInsert origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.ValidTime.HasValue) validTime.Value = origin.ValidTime.Value;
                    insert.Value = origin.Insert;
                }
            }

            public override int TypeId => TdConstants.TemporalInsert;
            public TdTimeOptionValidTime ValidTime { get => validTime.Value; set => validTime.SetValue(value, this); }
            private BaseBuilder.Member<TdTimeOptionValidTime> validTime;
            public TBuilder GetValidTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionValidTime where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref validTime);

            public void SetValidTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionValidTime
                => validTime.SetBuilder(builder, this);

            public MemberProxy<TdTimeOptionValidTime> GetValidTimeSlot() => CreateMemberProxy(this, static builder => ref builder.validTime);

            /// <summary>
            /// Null is rejected here, so a builder can only lack an insert if it was never set.
            /// </summary>
            public SqlInsertStatement Insert { get => insert.Value; set => insert.SetValue(value ?? throw new ArgumentNullException("value", "Insert value can't be null."), this); }
            private BaseBuilder.Member<SqlInsertStatement> insert;
            public TBuilder GetInsertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref insert);

            public void SetInsertBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertStatement
                => insert.SetBuilder(builder, this);

            public MemberProxy<SqlInsertStatement> GetInsertSlot() => CreateMemberProxy(this, static builder => ref builder.insert);

            /// <summary>
            /// For the valid time, a child builder takes precedence over a directly set value. With
            /// an origin, the result is a Copy of it using the builder's members and copy-tracker
            /// token; otherwise the emitter's TemporalInsert takes the insert first and the valid
            /// time second.
            /// </summary>
            protected override TdTemporalInsert BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(Option.New(validTime.Builder?.Build() ?? validTime.Value), insert.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.TemporalInsert(insert.GetValue(), validTime.Builder?.Build() ?? validTime.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
