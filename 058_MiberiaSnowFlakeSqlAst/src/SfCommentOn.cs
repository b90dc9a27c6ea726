/*
 * Defines the Snowflake form of the COMMENT ON syntax node, extending the ANSI SqlCommentOn node
 * with an optional IfExists member. Nodes are built through the validating internal constructors,
 * rebuilt through Copy or Replace, or assembled by the nested Builder, which either copies an
 * origin node or asks SfEmit to create a new one. GetSlot, the Serializer and Replace all visit
 * the five members in one order: Comment, IfExists, On, CommentedObjectType, AsIsComment. Writing
 * and reading depend on that order matching. A static constructor pulls in SfLanguageServices
 * before any node is created, and Services hands that same instance back.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCommentOn : SqlCommentOn, ISfAst
    {
        public const string NodeName = "CommentOn";

        /// <summary>
        /// Optional IF EXISTS clause. It is typed as SqlIfNotExists and ordered right after
        /// Comment. The error-node constructors leave it at its default Option value.
        /// </summary>
        [Compound.AfterAttribute("Comment")]
        public readonly Option<SqlIfNotExists> IfExists;

        ///<param name="comment">An <see cref="SqlKeyword"/> that cannot be null.</param>
        ///<param name="ifExists">An <see cref="Option{SqlIfNotExists}"/> that cannot be null (use <see cref="Option.Empty"/> to indicate absence).</param>
        ///<param name="on">An <see cref="Option{SqlKeyword}"/> that cannot be null (use <see cref="Option.Empty"/> to indicate absence).</param>
        ///<param name="commentedObjectType">An <see cref="Option{ISqlCommentType}"/> that cannot be null (use <see cref="Option.Empty"/> to indicate absence).</param>
        ///<param name="asIsComment">An <see cref="Option{SqlAsIsComment}"/> that cannot be null (use <see cref="Option.Empty"/> to indicate absence).</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCommentOn(SqlKeyword comment, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> on, Option<ISqlCommentType> commentedObjectType, Option<SqlAsIsComment> asIsComment) : this(MemberValidation(comment) ? comment : null, ifExists, on, commentedObjectType, asIsComment, 0)
        {
        }

        /// <summary>
        /// Rejects a null Comment keyword with ArgumentNullException. It returns true only so it
        /// can sit inside a constructor-chaining expression, which cannot hold statements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword comment)
        {
            // Name is non-null exactly when Comment is missing. It doubles as the parameter name
            // reported in the exception.
            string name = comment == null ? "Comment" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SfCommentOn must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only tells this overload apart from the validating internal one with
        /// the same member parameters. Callers pass 0 and get no null check on Comment.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCommentOn(SqlKeyword comment, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> on, Option<ISqlCommentType> commentedObjectType, Option<SqlAsIsComment> asIsComment, int __filler) : base(comment, on, commentedObjectType, asIsComment, 0)
        {
            // The discarded read touches this class's static state, whose static constructor reads
            // SfLanguageServices.InitToken. That initializes SfLanguageServices before the node is
            // used.
            _ = InitToken;
            IfExists = ifExists;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also records source location.
        /// It forwards to the protected location overload, which puts the ref parameter first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCommentOn(SqlKeyword comment, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> on, Option<ISqlCommentType> commentedObjectType, Option<SqlAsIsComment> asIsComment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(comment) ? comment : null, ifExists, on, commentedObjectType, asIsComment)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCommentOn(ref LocationInfo locationInfo, SqlKeyword comment, Option<SqlIfNotExists> ifExists, Option<SqlKeyword> on, Option<ISqlCommentType> commentedObjectType, Option<SqlAsIsComment> asIsComment) : base(ref locationInfo, comment, on, commentedObjectType, asIsComment)
        {
            _ = InitToken;
            IfExists = ifExists;
        }

        /// <summary>
        /// Error-node constructor. The base gets the isError flag, and IfExists is not assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCommentOn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCommentOn(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always builds an error node by passing true for isError. NodeFactory uses it when only a
        /// location is known.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCommentOn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCommentOn(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Numeric node kind, shared with Builder.TypeId, so a node and its builder report the same
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CommentOn; } }

        /// <summary>
        /// Maps a child index to a member for generic tree traversal. Indexes run from 0 to
        /// SlotCount - 1. For example, index 1 fills IfExists, or leaves the slot empty when it is
        /// absent.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Comment is the only required member, so it fills the slot directly instead
                    // of going through Option.Fill.
                    return slot.Fill(Comment);
                case 1:
                    return IfExists.Fill(ref slot);
                case 2:
                    {
                        Option<SqlKeyword> @on = On;
                        return @on.Fill(ref slot);
                    }
                case 3:
                    {
                        Option<ISqlCommentType> commentedObjectType = CommentedObjectType;
                        return commentedObjectType.Fill(ref slot);
                    }
                case 4:
                    {
                        Option<SqlAsIsComment> asIsComment = AsIsComment;
                        return asIsComment.Fill(ref slot);
                    }
                default:
                    // Any index outside 0 to 4 is an error rather than an empty slot.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders for this node
        /// type. The public Factory property exposes it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCommentOn, Builder>
        {
            protected override SfCommentOn CreateErrorNode(ref LocationInfo location)
            {
                return new SfCommentOn(ref location);
            }

            protected override SfCommentOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCommentOn(text);
            }

            public override Builder CreateBuilder(SfCommentOn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition can discover it. Key returns the
        /// constant uniqueKey.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCommentOn>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfCommentOn node, SerializerContext ctx)
            {
                // Writes members in slot order. CreateObject must read them back in exactly this
                // sequence.
                ctx.Write(node.Comment);
                node.IfExists.Serialize(ctx);
                {
                    Option<SqlKeyword> @on = node.On;
                    @on.Serialize(ctx);
                    {
                        Option<ISqlCommentType> commentedObjectType = node.CommentedObjectType;
                        commentedObjectType.Serialize(ctx);
                        {
                            Option<SqlAsIsComment> asIsComment = node.AsIsComment;
                            asIsComment.Serialize(ctx);
                        }
                    }
                }
            }

            protected override SfCommentOn CreateObject(SerializerContext ctx)
            {
                // Reads members in the order WriteChildren wrote them. It uses the filler
                // overload, which skips MemberValidation.
                return new SfCommentOn((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<ISqlCommentType>.Read(ctx), Option<SqlAsIsComment>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Optional members are held as BaseBuilder.Member values,
        /// which carry either a finished child node or a child builder. On is reduced to a nullable
        /// flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCommentOn>
        {
            private BaseBuilder.Member<SqlIfNotExists> ifExists;
            /// <summary>
            /// On only records whether the ON keyword is present. A null value means no choice has
            /// been made.
            /// </summary>
            private bool? on;
            private BaseBuilder.Member<ISqlCommentType> commentedObjectType;
            private BaseBuilder.Member<SqlAsIsComment> asIsComment;

            /// <summary>
            /// Preloads only the members present on the origin. An absent member stays unset, and
            /// on stays null rather than false.
            /// </summary>
            public Builder(SfCommentOn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                    {
                        ifExists.Value = origin.IfExists.Value;
                    }
                    {
                        Option<SqlKeyword> @on = origin.On;
                        if (@on.HasValue)
                        {
                            Builder builder = this;
                            @on = origin.On;
                            // The second read of origin.On repeats the check above, so on is
                            // always set to true here.
                            builder.on = @on.HasValue;
                        }
                        {
                            Option<ISqlCommentType> commentedObjectType = origin.CommentedObjectType;
                            if (commentedObjectType.HasValue)
                            {
                                this.commentedObjectType.Value = origin.CommentedObjectType.Value;
                            }
                            {
                                Option<SqlAsIsComment> asIsComment = origin.AsIsComment;
                                if (asIsComment.HasValue)
                                {
                                    this.asIsComment.Value = origin.AsIsComment.Value;
                                }
                            }
                        }
                    }
                }
            }

            public override int TypeId { get { return SfConstants.CommentOn; } }

            public SqlIfNotExists IfExists
            {
                get
                {
                    return ifExists.Value;
                }
                set
                {
                    ifExists.SetValue(value, this);
                }
            }

            /// <summary>
            /// Creates or returns a child builder for IfExists through the given factory, so the
            /// member can be edited in place before Build.
            /// </summary>
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifExists.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the ifExists field by reference, so external code can read
            /// or replace the member through the builder.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }

            public bool? On
            {
                get
                {
                    return on;
                }
                set
                {
                    // Unlike the Member-backed properties, a plain bool? does not signal a change
                    // on its own, so SetModified is called explicitly.
                    on = value;
                    SetModified();
                }
            }

            public ISqlCommentType CommentedObjectType
            {
                get
                {
                    return commentedObjectType.Value;
                }
                set
                {
                    commentedObjectType.SetValue(value, this);
                }
            }

            public TBuilder GetCommentedObjectTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlCommentType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref commentedObjectType);
            }

            public void SetCommentedObjectTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlCommentType
            {
                commentedObjectType.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlCommentType> GetCommentedObjectTypeSlot()
            {
                return CreateMemberProxy<Builder, ISqlCommentType>(this, builder => ref builder.commentedObjectType);
            }

            public SqlAsIsComment AsIsComment
            {
                get
                {
                    return asIsComment.Value;
                }
                set
                {
                    asIsComment.SetValue(value, this);
                }
            }

            public TBuilder GetAsIsCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsIsComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref asIsComment);
            }

            public void SetAsIsCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsIsComment
            {
                asIsComment.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsIsComment> GetAsIsCommentSlot()
            {
                return CreateMemberProxy<Builder, SqlAsIsComment>(this, builder => ref builder.asIsComment);
            }

            /// <summary>
            /// Each optional member uses its child builder's result when one is attached, otherwise
            /// its stored value.
            /// </summary>
            protected override SfCommentOn BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building goes through Copy, which keeps the origin's
                    // Comment. The three optional members are always passed, so they replace the
                    // origin's values. A null on keeps the origin's On.
                    return base.Origin.Copy(Option.New(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value), on, Option.New(((IBuilder<ISqlCommentType>)commentedObjectType.Builder)?.Build() ?? commentedObjectType.Value), Option.New(((IBuilder<SqlAsIsComment>)asIsComment.Builder)?.Build() ?? asIsComment.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SfEmit creates a fresh node from the builder's members
                    // and attached Comments.
                    return SfEmit.Instance.CommentOn(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value, on, ((IBuilder<ISqlCommentType>)commentedObjectType.Builder)?.Build() ?? commentedObjectType.Value, ((IBuilder<SqlAsIsComment>)asIsComment.Builder)?.Build() ?? asIsComment.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure into an exception that names the missing
                    // member.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Created lazily on first access to Factory, then reused.
        /// </summary>
        private static SfCommentOn.NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfCommentOn, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Serializer identity returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724022977303L;

        /// <summary>
        /// A null argument keeps the current member. A supplied Option replaces it, and
        /// Option.Empty removes it. Comment is always carried over.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfCommentOn Copy(Option<SqlIfNotExists>? ifExists = null, bool? on = null, Option<ISqlCommentType>? commentedObjectType = null, Option<SqlAsIsComment>? asIsComment = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The bool on is expanded into a keyword: true gives Keyword.On, false gives
            // Option.Empty. For example, Copy(on: false) yields the same statement without ON.
            SfCommentOn sffCommentOn = SfEmit.Instance.CreateCommentOn(Comment, ifExists.HasValue ? ifExists.Value : IfExists, on.HasValue ? (on.Value ? ((Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.On) : (Option<SqlKeyword>)Option.Empty) : On, commentedObjectType.HasValue ? commentedObjectType.Value : CommentedObjectType, asIsComment.HasValue ? asIsComment.Value : AsIsComment);
            // Records the copy against the optional tracker token source before returning it.
            TrackCopy(sffCommentOn, trackerTokenSource);
            return sffCommentOn;
        }

        /// <summary>
        /// Runs the replacer over every member, including Comment, and builds a new node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCommentOn(ctx.Apply<SqlKeyword>(Comment), ctx.Apply<SqlIfNotExists>(IfExists), ctx.Apply<SqlKeyword>(On), ctx.Apply<ISqlCommentType>(CommentedObjectType), ctx.Apply<SqlAsIsComment>(AsIsComment));
        }

        /// <summary>
        /// Binds this node to the Snowflake language services rather than the ANSI ones of its
        /// base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// Copies the shared token. Reading SfLanguageServices.InitToken here is what initializes
        /// that type.
        /// </summary>
        static SfCommentOn()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        private static readonly Nil InitToken;
    }
}
