/*
 * Represents a DELETE statement paired with an optional valid-time clause as an immutable
 * syntax-tree node, with a builder for editing and a serializer for persistence. Nodes come from
 * the emitter in Copy, Replace and the builder, or directly from the serializer and the error-node
 * factory. Children are exposed by position, with slot 0 holding the valid time and slot 1 the
 * delete, and the serializer writes and reads them in that same order. The builder either copies
 * an origin node with changed members or, without an origin, asks the emitter for a new node.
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
    public class TdTemporalDelete : SqlStat, IT12DataAst
    {
        /// <summary>
        /// Empty when the statement has no valid-time clause; it still occupies slot 0.
        /// </summary>
        public readonly Option<TdTimeOptionValidTime> ValidTime;
        /// <summary>
        /// Never null in nodes made through the validating constructors; error nodes leave it at
        /// its default.
        /// </summary>
        public readonly SqlDelete Delete;

		public new const string NodeName = "TemporalDelete";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624300910L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDelete? delete)
        {
            string paramName = delete is not null ? null : "Delete";
            if (paramName is not null) throw new ArgumentNullException(paramName, "TdTemporalDelete must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdTemporalDelete(Option<TdTimeOptionValidTime> validTime, SqlDelete delete) : this(MemberValidation(delete) ? validTime : default, delete, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTemporalDelete(Option<TdTimeOptionValidTime> validTime, SqlDelete delete, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete) ? validTime : default, delete) { }

        [ExcludeFromCodeCoverage]
        protected TdTemporalDelete(Option<TdTimeOptionValidTime> validTime, SqlDelete delete, int __filler) : base(0)
        {
            _ = InitToken;
            ValidTime = validTime;
            Delete = delete;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalDelete(ref LocationInfo locationInfo, Option<TdTimeOptionValidTime> validTime, SqlDelete delete) : base(ref locationInfo, false)
        {
            _ = InitToken;
            ValidTime = validTime;
            Delete = delete;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalDelete(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdTemporalDelete(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdTemporalDelete(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdTemporalDelete(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TemporalDelete;

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional valid time and slot 1 the delete statement; any other index
            // throws, so SlotCount must stay at 2.
            switch (index)
            {
                case 0: return ValidTime.Fill(ref slot);
                case 1: return slot.Fill(Delete);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
		public static Factory<TdTemporalDelete, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdTemporalDelete Copy(Option<TdTimeOptionValidTime>? validTime = default, SqlDelete? delete = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateTemporalDelete(validTime.HasValue ? validTime.Value : ValidTime, delete ?? Delete);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateTemporalDelete(ctx.Apply(ValidTime), ctx.Apply(Delete));

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTemporalDelete, Builder>
        {
            /// <summary>
            /// Error nodes, whether from a location or from raw text, carry no children.
            /// </summary>
            protected override TdTemporalDelete CreateErrorNode(ref LocationInfo location)
            {
                return new TdTemporalDelete(ref location);
            }

            protected override TdTemporalDelete CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTemporalDelete(text);
            }

            public override Builder CreateBuilder(TdTemporalDelete node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Reads TdLanguageServices.InitToken, so that type is initialized before any node of this
        /// class is created.
        /// </summary>
        static TdTemporalDelete()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdTemporalDelete>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// ValidTime is written before Delete, and CreateObject reads them in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdTemporalDelete node, SerializerContext ctx)
            {
                node.ValidTime.Serialize(ctx);
                ctx.Write(node.Delete);
            }

            /// <summary>
            /// Goes through the filler constructor, so the result has no null check and no location
            /// info.
            /// </summary>
            protected override TdTemporalDelete CreateObject(SerializerContext ctx) => new TdTemporalDelete(
                Option<TdTimeOptionValidTime>.Read(ctx),
                (SqlDelete)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTemporalDelete>
        {
            /// <summary>
            /// Seeds the members from origin; an empty ValidTime leaves the validTime member unset
            /// instead of storing a value.
            /// </summary>
            public Builder(TdTemporalDelete origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.ValidTime.HasValue) validTime.Value = origin.ValidTime.Value;
                    delete.Value = origin.Delete;
                }
            }

            public override int TypeId => TdConstants.TemporalDelete;
            public TdTimeOptionValidTime ValidTime { get => validTime.Value; set => validTime.SetValue(value, this); }
            private BaseBuilder.Member<TdTimeOptionValidTime> validTime;
            public TBuilder GetValidTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTimeOptionValidTime where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref validTime);

            public void SetValidTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTimeOptionValidTime
                => validTime.SetBuilder(builder, this);

            public MemberProxy<TdTimeOptionValidTime> GetValidTimeSlot() => CreateMemberProxy(this, static builder => ref builder.validTime);

            /// <summary>
            /// Rejects null at once, unlike the ValidTime setter, which passes any value on.
            /// </summary>
            public SqlDelete Delete { get => delete.Value; set => delete.SetValue(value ?? throw new ArgumentNullException("value", "Delete value can't be null."), this); }
            private BaseBuilder.Member<SqlDelete> delete;
            public TBuilder GetDeleteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDelete where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref delete);

            public void SetDeleteBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDelete
                => delete.SetBuilder(builder, this);

            public MemberProxy<SqlDelete> GetDeleteSlot() => CreateMemberProxy(this, static builder => ref builder.delete);

            /// <summary>
            /// For the valid time, a child builder, when set, wins over a plainly assigned value.
            /// With an origin, the result is a copy of it carrying the builder's members and
            /// copy-tracker token; without one, the emitter builds a new node, taking the delete
            /// first and the valid time second.
            /// </summary>
            protected override TdTemporalDelete BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(Option.New(validTime.Builder?.Build() ?? validTime.Value), delete.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.TemporalDelete(delete.GetValue(), validTime.Builder?.Build() ?? validTime.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
