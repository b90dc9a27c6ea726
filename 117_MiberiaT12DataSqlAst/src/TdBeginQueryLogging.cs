/*
 * Represents a BEGIN QUERY LOGGING statement as an immutable syntax-tree node with required Begin,
 * Query, Logging and On parts and optional WithOptions, Mode and Limit parts. The internal
 * constructors check the required parts and throw for the first one that is null. The protected
 * constructors only assign, and the serializer and the error factory use them. GetSlot, the
 * serializer and Replace all walk the children in one fixed seven-position order. Builder gathers
 * edits to the optional parts and On, then either copies its origin node or emits a new node
 * through TdEmit.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Runtime;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Query, Logging and On live in the base class, which is why the constructors pass them to
    /// base and only assign Begin and the three optional members here.
    /// </summary>
    public class TdBeginQueryLogging : TdBaseQueryLogging
    {
        public const string NodeName = "BeginQueryLogging";
        [First]
        public readonly SqlKeyword Begin;
        [After("Logging")]
        public readonly Option<TdBegingQueryLoggingWithOptions> WithOptions;
        [After("WithOptions")]
        public readonly Option<TdQueryLoggingMode> Mode;
        [After("Mode")]
        public readonly Option<TdQueryLoggingLimit> Limit;
        /// <summary>
        /// Validation runs inside the constructor initializer through a conditional expression,
        /// because an initializer cannot hold statements. MemberValidation either throws or returns
        /// true, so begin passes through unchanged. The trailing 0 selects the protected overload
        /// that does not validate.
        /// </summary>
        internal TdBeginQueryLogging(SqlKeyword begin,
            SqlKeyword query,
            TdKeyword logging,
            Option<TdBegingQueryLoggingWithOptions> withOptions,
            Option<TdQueryLoggingMode> mode,
            Option<TdQueryLoggingLimit> limit,
            TdQueryLoggingOn on)
            : this(MemberValidation(begin, query, logging, on) ? begin : null!,
                query, logging, withOptions, mode, limit, on, 0) { }

        static bool MemberValidation(
            SqlKeyword begin,
            SqlKeyword query,
            TdKeyword logging,
            TdQueryLoggingOn on)
        {
            // Only the four required parts are checked, in the order Begin, Query, Logging, On,
            // and the first null one names the exception. For example, if both query and on are
            // null, the exception names "Query". Optional members are Option values and are not
            // checked.
            string? missingMember = begin is null ? "Begin" :
                 query is null ? "Query" :
                 logging is null ? "Logging" :
                 on is null ? "On" :
                 null;

            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(TdBeginQueryLogging)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler argument only gives this overload a signature distinct from the
        /// internal one, so a caller can skip validation. The serializer's CreateObject calls it
        /// with 0.
        /// </summary>
        protected TdBeginQueryLogging(
            SqlKeyword begin,
            SqlKeyword query,
            TdKeyword logging,
            Option<TdBegingQueryLoggingWithOptions> withOptions,
            Option<TdQueryLoggingMode> mode,
            Option<TdQueryLoggingLimit> limit,
            TdQueryLoggingOn on,
            int __filler)
            : base(query, logging, on, 0)
        {
            Begin = begin;
            WithOptions = withOptions;
            Mode = mode;
            Limit = limit;
        }

        /// <summary>
        /// Works the same way as the first internal constructor, but also records source location
        /// through the location-taking protected overload.
        /// </summary>
        internal TdBeginQueryLogging(SqlKeyword begin,
            SqlKeyword query,
            TdKeyword logging,
            Option<TdBegingQueryLoggingWithOptions> withOptions,
            Option<TdQueryLoggingMode> mode,
            Option<TdQueryLoggingLimit> limit,
            TdQueryLoggingOn on,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(begin, query, logging, on) ? begin : null!, query, logging, withOptions, mode, limit, on) { }

        protected TdBeginQueryLogging(
            ref LocationInfo locationInfo,
            SqlKeyword begin,
            SqlKeyword query,
            TdKeyword logging,
            Option<TdBegingQueryLoggingWithOptions> withOptions,
            Option<TdQueryLoggingMode> mode,
            Option<TdQueryLoggingLimit> limit,
            TdQueryLoggingOn on)
            : base(ref locationInfo, query, logging, on)
        {
            Begin = begin;
            WithOptions = withOptions;
            Mode = mode;
            Limit = limit;
        }

        protected TdBeginQueryLogging(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal TdBeginQueryLogging(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Passes true as the error flag, so the node is built as an error node.
        /// NodeFactory.CreateErrorNode uses this overload when it has a location.
        /// </summary>
        protected internal TdBeginQueryLogging(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        protected TdBeginQueryLogging(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// Uses the same constant as Builder.TypeId, which ties the builder to this node kind.
        /// </summary>
        protected override int AstType => TdConstants.BeginQueryLogging;

        /// <summary>
        /// Slot indexes run from 0 to 6, which matches SlotCount 7, and their order matches
        /// WriteChildren and Replace. The optional members fill their slot through Option.Fill
        /// rather than slot.Fill. Any index above 6 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Begin);
                case 1: return slot.Fill(Query);
                case 2: return slot.Fill(Logging);
                case 3: return WithOptions.Fill(ref slot);
                case 4: return Mode.Fill(ref slot);
                case 5: return Limit.Fill(ref slot);
                case 6: return slot.Fill(On);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        static NodeFactory factory = null!;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623785371L;
        /// <summary>
        /// The NodeFactory is created on first access and reused after that.
        /// </summary>
        public static Factory<TdBeginQueryLogging, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<TdBeginQueryLogging, Builder>
        {
            protected override TdBeginQueryLogging CreateErrorNode(ref LocationInfo location)
            {
                return new TdBeginQueryLogging(ref location);
            }
            protected override TdBeginQueryLogging CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBeginQueryLogging(text);
            }

            public override Builder CreateBuilder(TdBeginQueryLogging node)
            {
                return (new Builder(node));
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBeginQueryLogging>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject, or the children
            /// would be read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdBeginQueryLogging node, SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.Query);
                ctx.Write(node.Logging);
                node.WithOptions.Serialize(ctx);
                node.Mode.Serialize(ctx);
                node.Limit.Serialize(ctx);
                ctx.Write(node.On);
            }
            protected override TdBeginQueryLogging CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so each ctx.Read call consumes the
                // next child in the order WriteChildren wrote them. The final 0 picks the
                // constructor that does not validate.
                return new TdBeginQueryLogging((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), Option<TdBegingQueryLoggingWithOptions>.Read(ctx), Option<TdQueryLoggingMode>.Read(ctx), Option<TdQueryLoggingLimit>.Read(ctx), (TdQueryLoggingOn)ctx.Read(), 0);

            }

        }


        public new class Builder : CompoundBuilder<TdBeginQueryLogging>
        {
            Member<TdBegingQueryLoggingWithOptions> withOptions;
            Member<TdQueryLoggingMode> mode;
            Member<TdQueryLoggingLimit> limit;
            Member<TdQueryLoggingOn> on;

            /// <summary>
            /// Copies any optional values that are present, plus On, from the origin. Begin, Query
            /// and Logging have no builder members, so they reach a rebuilt node only through
            /// Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(TdBeginQueryLogging origin = null!)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.WithOptions.HasValue)
                    {
                        withOptions.Value = origin.WithOptions.Value;
                    }
                    if (origin.Mode.HasValue)
                    {
                        mode.Value = origin.Mode.Value;
                    }
                    if (origin.Limit.HasValue)
                    {
                        limit.Value = origin.Limit.Value;
                    }

                    on.Value = origin.On;
                }
            }

            public override int TypeId => TdConstants.BeginQueryLogging;

            public TdBegingQueryLoggingWithOptions WithOptions
            {
                get => withOptions.Value;
                set => withOptions.SetValue(value, this);
            }
            /// <summary>
            /// Hands out a nested builder for WithOptions. BuildImpl gives that builder's result
            /// priority over a value set directly.
            /// </summary>
            public TBuilder GetWithOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdBegingQueryLoggingWithOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref withOptions); }
            /// <summary>
            /// Shortcut that uses the node type's own Factory. Only WithOptions has this
            /// parameterless form.
            /// </summary>
            public TdBegingQueryLoggingWithOptions.Builder GetWithOptionsBuilder()
            { return GetWithOptionsBuilder(TdBegingQueryLoggingWithOptions.Factory); }
            public void SetWithOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdBegingQueryLoggingWithOptions
            { withOptions.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns the field by reference, so the proxy can read and write
            /// withOptions without capturing this builder instance.
            /// </summary>
            public MemberProxy<TdBegingQueryLoggingWithOptions> GetWithOptionsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.withOptions);
            }
            public TdQueryLoggingMode Mode
            {
                get => mode.Value;
                set => mode.SetValue(value, this);
            }
            public TBuilder GetModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdQueryLoggingMode
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref mode); }

            public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdQueryLoggingMode
            { mode.SetBuilder(builder, this); }
            public MemberProxy<TdQueryLoggingMode> GetModeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.mode);
            }
            public TdQueryLoggingLimit Limit
            {
                get => limit.Value;
                set => limit.SetValue(value, this);
            }
            public TBuilder GetLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdQueryLoggingLimit
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref limit); }

            public void SetLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdQueryLoggingLimit
            { limit.SetBuilder(builder, this); }
            public MemberProxy<TdQueryLoggingLimit> GetLimitSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.limit);
            }
            public TdQueryLoggingOn On
            {
                get => on.Value;
                // Unlike the optional members, On is required, so a null value is rejected here
                // instead of failing later at build time.
                set => on.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"On value can't be null."), this);
            }
            public TBuilder GetOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdQueryLoggingOn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return GetBuilder(factory, ref on); }

            public void SetOnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdQueryLoggingOn
            { on.SetBuilder(builder, this); }
            public MemberProxy<TdQueryLoggingOn> GetOnSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.on);
            }

            /// <summary>
            /// For each member, a nested builder wins over a value set directly. With an origin,
            /// the result goes through Copy, so the origin's Begin, Query and Logging are kept.
            /// Without one, the node is emitted from On, the optional values and the builder's
            /// Comments. An ArgumentNullException from the emitter is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdBeginQueryLogging BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                            withOptions: Option.New(withOptions.Builder?.Build() ?? withOptions.Value),
                            mode: Option.New(mode.Builder?.Build() ?? mode.Value),
                            limit: Option.New(limit.Builder?.Build() ?? limit.Value),
                            on: on.GetValue(),
                            trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.BeginQueryLogging(on.GetValue(), withOptions.Builder?.Build() ?? withOptions.Value, mode.Builder?.Build() ?? mode.Value, limit.Builder?.Build() ?? limit.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }

            }
        }


        /// <summary>
        /// The base class can only vary On, so this forwards to Copy and leaves every optional
        /// member as it is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdBaseQueryLogging CopyBaseQueryLogging(TdQueryLoggingOn on, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(on: on, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current value". Because the optional parameters are
        /// nullable Option values, a caller can still pass an Option with no value to clear a
        /// member. Begin, Query and Logging are always reused from this node.
        /// </summary>
        public TdBeginQueryLogging Copy(
            Option<TdBegingQueryLoggingWithOptions>? withOptions = null,
            Option<TdQueryLoggingMode>? mode = null,
            Option<TdQueryLoggingLimit>? limit = null,
            TdQueryLoggingOn? on = null,
            ICopyTrackerTokenSource? trackerTokenSource = null
            )
        {
            TdBeginQueryLogging newNode = TdEmit.Instance.CreateBeginQueryLogging(
                Begin, Query, Logging,
                withOptions.HasValue ? withOptions.Value : WithOptions,
                mode.HasValue ? mode.Value : Mode,
                limit.HasValue ? limit.Value : Limit,
                on ?? On);
            // Records newNode as a copy of this node with the given token source, which may be
            // null.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to every child in slot order and builds a new node from the
            // results.
            return TdEmit.Instance.CreateBeginQueryLogging(ctx.Apply(Begin), ctx.Apply(Query), ctx.Apply(Logging), ctx.Apply(WithOptions), ctx.Apply(Mode), ctx.Apply(Limit), ctx.Apply(On));
        }
    }
}
