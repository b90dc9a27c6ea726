/*
 * Represents a syntax-tree node made of a keyword, either a SqlKeyword or a TdKeyword, followed by
 * an optional by-expression sequence. The keyword is required, so the checked constructors throw
 * when the chosen value is null, while the sequence may be absent. GetSlot and the nested
 * serializer both handle the keyword before the sequence, and the serializer rebuilds nodes
 * through the unchecked filler constructor. Copy and Replace emit new nodes through
 * TdEmit.Instance. The Builder tracks the keyword either as a plain value or through a lazily made
 * choice builder, and resolves whichever one applies when it builds.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdHashOrPartitionOrDimension : TdCompound
    {
        public readonly Choice<SqlKeyword, TdKeyword> Keyword;
        public readonly Option<TdByExpressionSequence> ByExpressionSequence;
        public const string NodeName = "HashOrPartitionOrDimension";
        /// <summary>
        /// Validation covers only the keyword, so an empty byExpressionSequence is accepted as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHashOrPartitionOrDimension(Choice<SqlKeyword, TdKeyword> keyword, Option<TdByExpressionSequence> byExpressionSequence) : this(MemberValidation(keyword) ? keyword : default, byExpressionSequence, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdHashOrPartitionOrDimension(Choice<SqlKeyword, TdKeyword> keyword, Option<TdByExpressionSequence> byExpressionSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : default, byExpressionSequence) { }

        /// <summary>
        /// The int parameter only tells this overload apart from the checked one. It skips
        /// validation and is the constructor the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHashOrPartitionOrDimension(Choice<SqlKeyword, TdKeyword> keyword, Option<TdByExpressionSequence> byExpressionSequence, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.ByExpressionSequence = byExpressionSequence;
        }
        /// <summary>
        /// Checks the Value held by the Choice, not which kind is chosen, and reports the parameter
        /// name Keyword when that value is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlKeyword, TdKeyword> keyword)
        {
            var nullMember = keyword.Value == null ? "Keyword" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(TdHashOrPartitionOrDimension)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdHashOrPartitionOrDimension(ref LocationInfo locationInfo, Choice<SqlKeyword, TdKeyword> keyword, Option<TdByExpressionSequence> byExpressionSequence) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.ByExpressionSequence = byExpressionSequence;
        }
        [ExcludeFromCodeCoverage]
        protected TdHashOrPartitionOrDimension(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdHashOrPartitionOrDimension(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds an error node at a location. NodeFactory uses this overload and the text overload
        /// to make placeholders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHashOrPartitionOrDimension(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdHashOrPartitionOrDimension(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.HashOrPartitionOrDimension; } }
        /// <summary>
        /// Each member fills the slot itself, so Choice and Option deal with an absent sequence or
        /// with either keyword kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Keyword.Fill(ref slot);
                case 1: return this.ByExpressionSequence.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Holds the NodeFactory made on the first read of Factory, which later reads return.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdHashOrPartitionOrDimension, TdHashOrPartitionOrDimension.Builder> Factory
        {
            get
            {
                return
                    factory == null ?
                    factory = new NodeFactory() : factory;
            }
        }
        private const long uniqueKey = 639276723623600605L;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHashOrPartitionOrDimension, TdHashOrPartitionOrDimension.Builder>
        {
            protected override TdHashOrPartitionOrDimension CreateErrorNode(ref LocationInfo location)
            {
                return new TdHashOrPartitionOrDimension(ref location);
            }
            protected override TdHashOrPartitionOrDimension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHashOrPartitionOrDimension(text);
            }
            public override TdHashOrPartitionOrDimension.Builder CreateBuilder(TdHashOrPartitionOrDimension node)
            {
                return new TdHashOrPartitionOrDimension.Builder(node);
            }
        }
        /// <summary>
        /// The MEF Export attribute publishes this as an ISerializerDelegate for the composition
        /// container.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdHashOrPartitionOrDimension>
        {
            public override long Key { get { return TdHashOrPartitionOrDimension.uniqueKey; } }
            protected override void WriteChildren(TdHashOrPartitionOrDimension node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                node.ByExpressionSequence.Serialize(ctx);
            }
            /// <summary>
            /// Reads the choice first and the option second, matching WriteChildren; the two orders
            /// must stay in step.
            /// </summary>
            protected override TdHashOrPartitionOrDimension CreateObject(SerializerContext ctx)
            {
                return new TdHashOrPartitionOrDimension(Choice<SqlKeyword, TdKeyword>.Read(ctx), Option<TdByExpressionSequence>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// A keyword whose Kind is 0, as with the default argument, means the current Keyword is
        /// kept. The sequence parameter is a nullable Option: null keeps the current sequence, and
        /// any Option passed in replaces it, even one that holds no value. So Copy() returns a node
        /// with the same keyword and sequence, and it is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdHashOrPartitionOrDimension Copy(Choice<SqlKeyword, TdKeyword> keyword = default(Choice<SqlKeyword, TdKeyword>), Option<TdByExpressionSequence>? byExpressionSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var theCopy = TdEmit.Instance.CreateHashOrPartitionOrDimension(keyword.Kind == 0 ? this.Keyword : keyword, byExpressionSequence.HasValue ? byExpressionSequence.Value : this.ByExpressionSequence);
            base.TrackCopy(theCopy, trackerTokenSource);
            return theCopy;
        }
        /// <summary>
        /// Applies the replacer context to the keyword choice and to the optional sequence, then
        /// emits a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateHashOrPartitionOrDimension(ctx.Apply<SqlKeyword, TdKeyword>(this.Keyword),
                                                 ctx.Apply(this.ByExpressionSequence));
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHashOrPartitionOrDimension>
        {
            /// <summary>
            /// The keyword is copied as a plain value. The sequence member is set only when the
            /// origin has one, so an absent sequence stays unset in the builder.
            /// </summary>
            public Builder(TdHashOrPartitionOrDimension origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    if (origin.ByExpressionSequence.HasValue)
                    {
                        this.byExpressionSequence.Value = origin.ByExpressionSequence.Value;
                    }
                }
            }
            private Choice<SqlKeyword, TdKeyword> keyword;
            /// <summary>
            /// When this is non-null it wins over keyword at build time. Setting Keyword clears it.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, TdKeyword> keywordBuilder;
            private Member<TdByExpressionSequence> byExpressionSequence;
            public override int TypeId { get { return TdConstants.HashOrPartitionOrDimension; } }
            /// <summary>
            /// Made on first access from whatever keyword is stored at that moment. Edits made
            /// through it replace keyword only when the builder is built.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, TdKeyword> KeywordBuilder
            {
                get { return this.keywordBuilder ?? (this.keywordBuilder = CreateChoiceBuilder(this.keyword)); }
            }
            public Choice<SqlKeyword, TdKeyword> Keyword
            {
                get
                {
                    return this.keyword;
                }
                // The null check applies only to builders without an origin; with an origin, a
                // null-valued choice is stored. Setting also marks the builder modified and drops
                // any keyword builder, so a stale builder cannot override the new value when the
                // node is built.
                set
                {
                    if (this.Origin == null)
                        if (value.Value == null)
                            throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    base.SetModified();
                    this.keywordBuilder = null;
                }
            }
            public TdByExpressionSequence ByExpressionSequence
            {
                get
                {
                    return this.byExpressionSequence.Value;
                }
                set
                {
                    // There is no null check because the sequence is optional.
                    this.byExpressionSequence.SetValue(value, this);
                }
            }
            public TBuilder GetByExpressionSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdByExpressionSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdByExpressionSequence, TNode, TBuilder>(factory, ref this.byExpressionSequence);
            }
            /// <summary>
            /// Convenience overload that uses TdByExpressionSequence.Factory.
            /// </summary>
            public TdByExpressionSequence.Builder GetByExpressionSequenceBuilder()
            {
                return this.GetByExpressionSequenceBuilder(TdByExpressionSequence.Factory);
            }
            public void SetByExpressionSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdByExpressionSequence
            {
                this.byExpressionSequence.SetBuilder(builder, this);
            }
            public MemberProxy<TdByExpressionSequence> GetByExpressionSequenceSlot()
            {
                return CreateMemberProxy(this, b => ref b.byExpressionSequence);
            }
            /// <summary>
            /// A pending keyword builder is built first and its result is written back into
            /// keyword. The sequence comes from its child builder if there is one, otherwise from
            /// the stored value. With an origin, that result is wrapped in Option.New and passed to
            /// Copy, which always replaces the origin's sequence. Without an origin, a new node is
            /// emitted, and any ArgumentNullException from that call is rethrown as the
            /// missing-member exception.
            /// </summary>
            protected override TdHashOrPartitionOrDimension BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.keywordBuilder != null ? this.keyword = this.keywordBuilder.Build() : this.keyword, Option.New(this.byExpressionSequence.Builder?.Build() ?? this.byExpressionSequence.Value), CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.HashOrPartitionOrDimension(keywordBuilder != null ? this.keyword = this.keywordBuilder.Build() : this.keyword, byExpressionSequence.Builder?.Build() ?? byExpressionSequence.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
