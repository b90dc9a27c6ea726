/*
 * Models a COMMENT ON statement as an immutable node. It has a required keyword and three optional
 * members: the ON keyword, the commented object type and an as-is comment. Option<T> holds each
 * optional member and handles its own slot filling, serialization and deserialization, so each
 * member keeps a fixed position whether present or not. Builder tracks ON as a nullable bool
 * rather than a node and builds through either Copy on an origin or SqlEmit.CommentOn. Copy
 * converts that bool back into an Option holding Keyword.On, or an empty one.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using cmp = System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    ///<summary type="SqlCommentOn">
    ///<Sequence>
    ///	<Item type="SqlKeyword">SqlKeyword</Item>
    ///	<Item multiplicity="optional" type="SqlKeyword">SqlKeyword</Item>
    ///	<Item multiplicity="optional">ISqlCommentType</Item>
    ///	<Item multiplicity="optional">SqlAsIsComment</Item>
    ///	<Item type="SqlCommentClause">SqlCommentClause</Item>
    ///</Sequence>
    ///</summary>
    [GrammarElementAttribute("COMMENT", true, false)]
    [CategoryAttribute("Statement", true, false)]
    public class SqlCommentOn: SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
    {
        /// <summary>
        /// Only Comment is checked for null on construction. The optional members are Option
        /// values, not references.
        /// </summary>
        public const string NodeName = "CommentOn";
        public readonly SqlKeyword Comment;
        public readonly Option<SqlKeyword> On;
        public readonly Option<ISqlCommentType> CommentedObjectType;
        public readonly Option<SqlAsIsComment> AsIsComment;
        
        /// <summary>
        /// Classifies the statement as a comment element, with a fixed code-unit category of
        /// "OTHER".
        /// </summary>
        public ElementKind GetElementKind() => ElementKind.Comment;

        public String CodeUnitCategory => "OTHER";
        
        /// <summary>
        /// Validates only the comment keyword, then delegates to the protected constructor that has
        /// no location. Each Option argument is passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCommentOn
        (
            SqlKeyword comment,
            Option<SqlKeyword> on,
            Option<ISqlCommentType> commentedObjectType,
            Option<SqlAsIsComment> asIsComment
        ): 
            this(comment: MemberValidation(comment: comment) ? comment : null, on: on, commentedObjectType: commentedObjectType, asIsComment: asIsComment, __filler: 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlKeyword comment
        )
        {
            // Only one member can be missing, so the chain reduces to a single null test on
            // comment.
            string nullMemberName = null
                ?? (comment == null ? nameof(Comment) : null);
            
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCommentOn must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// __filler only separates this overload from the internal one. No validation is done, so
        /// the Serializer's CreateObject relies on the stream holding a non-null keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentOn
        (
            SqlKeyword comment,
            Option<SqlKeyword> on,
            Option<ISqlCommentType> commentedObjectType,
            Option<SqlAsIsComment> asIsComment,
            int __filler
        )
        : base(0)
        {
            this.Comment = comment;
            this.On = on;
            this.CommentedObjectType = commentedObjectType;
            this.AsIsComment = asIsComment;
        }

        /// <summary>
        /// The located variant runs the same comment check and reaches the protected constructor
        /// that marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCommentOn
        (
            SqlKeyword comment,
            Option<SqlKeyword> on,
            Option<ISqlCommentType> commentedObjectType,
            Option<SqlAsIsComment> asIsComment,
            ref LocationInfo locationInfo
        ): 
            this(ref locationInfo, MemberValidation(comment: comment) ? comment : null, on, commentedObjectType, asIsComment)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentOn
        (
            ref LocationInfo locationInfo,
            SqlKeyword comment,
            Option<SqlKeyword> on,
            Option<ISqlCommentType> commentedObjectType,
            Option<SqlAsIsComment> asIsComment
        ) : 
            base(ref locationInfo, isError: false)
        {
            this.Comment = comment;
            this.On = on;
            this.CommentedObjectType = commentedObjectType;
            this.AsIsComment = asIsComment;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentOn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw atoms. All members are left at their
        /// defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCommentOn(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCommentOn(ref LocationInfo locationInfo) : base(locationInfo: ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentOn(PlainAtom node) : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CommentOn;
        #region Private methods.
        
        /// <summary>
        /// Slot 0 is filled directly from the required keyword. Slots 1 to 3 are filled by each
        /// Option itself, so an absent member still occupies its index. Any index past 3 throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Comment);
                case 1:
                    return this.On.Fill(ref slot);
                case 2:
                    return this.CommentedObjectType.Fill(ref slot);
                case 3:
                    return this.AsIsComment.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion Private methods.

        #region Factory.
        /// <summary>
        /// Returned by the Serializer as its Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485192548;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCommentOn, SqlCommentOn.Builder>
        {
            protected override SqlCommentOn CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCommentOn(locationInfo: ref location);
            }

            protected override SqlCommentOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCommentOn(text: text);
            }

            public override SqlCommentOn.Builder CreateBuilder(SqlCommentOn node)
            {
                return new Builder(origin: node);
            }
        }
        
        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created on first access and then reused through the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCommentOn, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion // Factory.

        #region Serializer
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [cmp.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCommentOn>
        {
            public override long Key => SqlCommentOn.uniqueKey;
            
            /// <summary>
            /// Written in member order. Each optional member writes its own Option form, and
            /// CreateObject must read the members back in exactly this sequence.
            /// </summary>
            protected override void WriteChildren(SqlCommentOn node, SerializerContext ctx)
            {
                ctx.Write(node: node.Comment);
                node.On.Serialize(ctx);
                node.CommentedObjectType.Serialize(ctx);
                node.AsIsComment.Serialize(ctx);
            }

            protected override SqlCommentOn CreateObject(SerializerContext ctx)
            {
                var comment = (SqlKeyword)ctx.Read();
                // Option<T>.Read mirrors Option.Serialize, so the three optional reads must follow
                // the keyword read in the same order.
                var on = Option<SqlKeyword>.Read(ctx);
                var commentedObjectType = Option<ISqlCommentType>.Read(ctx);
                var asIsComment = Option<SqlAsIsComment>.Read(ctx);

                return new SqlCommentOn(comment: comment, on: on, commentedObjectType: commentedObjectType, asIsComment: asIsComment, __filler: 0);
            }
        }
        #endregion //Serializer
        #region SqlCommentOnBuilder

        /// <summary>
        /// ON is tracked as a flag rather than a node, because its only possible content is the ON
        /// keyword. The comment keyword is not editable here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SqlCommentOn>
        {
            private bool? on;
            private BaseBuilder.Member<ISqlCommentType> commentedObjectType;
            private BaseBuilder.Member<SqlAsIsComment> asIsComment;

            public Builder(SqlCommentOn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // An origin with ON gives true, and an origin without it gives null rather
                    // than false. Null later tells Copy to keep the origin's ON as it is.
                    this.on = origin.On.HasValue ? true : default(bool?);
                    if (origin.CommentedObjectType.HasValue)
                    {
                        commentedObjectType.Value = origin.CommentedObjectType.Value;
                    }
                    if (origin.AsIsComment.HasValue)
                    {
                        asIsComment.Value = origin.AsIsComment.Value;
                    }
                }
            }
            
            public override int TypeId => SqlConstants.CommentOn;
            
            /// <summary>
            /// null means unspecified, true means include ON, and false means drop it. Setting the
            /// flag marks the builder as modified.
            /// </summary>
            public bool? On { get => this.on; set { this.on = value; this.SetModified(); } }
            /// <summary>
            /// The getter casts the stored value to ISqlCommentType.
            /// </summary>
            public ISqlCommentType CommentedObjectType { get => (ISqlCommentType)commentedObjectType.Value; set => commentedObjectType.SetValue(value, this); }
            public TBuilder GetCommentedObjectTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlCommentType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.commentedObjectType);
            }

            public void SetCommentedObjectTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlCommentType
            {
                commentedObjectType.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlCommentType> GetCommentedObjectTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.commentedObjectType);
            }
            public SqlAsIsComment AsIsComment { get => asIsComment.Value; set => asIsComment.SetValue(value, this); }
            public TBuilder GetAsIsCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsIsComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asIsComment);
            }

            public void SetAsIsCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsIsComment
            {
                asIsComment.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsIsComment> GetAsIsCommentSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.asIsComment);
            }
            
            /// <summary>
            /// When both are set, a nested builder wins over a stored value. With an origin, both
            /// members are wrapped with Option.New and always passed to Copy, so Copy's
            /// keep-current fallback is never used for them and whatever the builder holds replaces
            /// the origin's. The ON flag is passed unchanged.
            /// </summary>
            protected override SqlCommentOn BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(on: this.on, commentedObjectType: Option.New<ISqlCommentType>(this.commentedObjectType.Builder?.Build() ?? (ISqlCommentType)this.commentedObjectType.Value), asIsComment: Option.New<SqlAsIsComment>(this.asIsComment.Builder?.Build() ?? this.asIsComment.Value), trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, SqlEmit builds the statement and carries over the
                    // builder's Comments. An ArgumentNullException from there is turned into a
                    // missing-member exception.
                    return SqlEmit.Instance.CommentOn(on: this.on, commentedObjectType: this.commentedObjectType.Builder?.Build() ?? (ISqlCommentType)this.commentedObjectType.Value, asIsComment: this.asIsComment.Builder?.Build() ?? this.asIsComment.Value, comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion // SqlCommentOnBuilder

        #region Copy methods.
        /// <summary>
        /// Each null argument keeps the current member, and the comment keyword is always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCommentOn Copy
        (
            bool? on = null,
            Option<ISqlCommentType>? commentedObjectType = null,
            Option<SqlAsIsComment>? asIsComment = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // ON maps as follows: null keeps this.On, true wraps Keyword.On as a SqlKeyword, and
            // false gives an empty Option. For example, Copy(on: false) on a statement with ON
            // yields a copy without it, while Copy() yields an equal copy.
            var result = SqlEmit.Instance.CreateCommentOn(comment: this.Comment, on: on.HasValue ? on.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.On : Option.Empty : this.On, commentedObjectType: commentedObjectType.HasValue ? commentedObjectType.Value : this.CommentedObjectType, asIsComment: asIsComment.HasValue ? asIsComment.Value : this.AsIsComment);

            TrackCopy(copy: result, trackerTokenSource: trackerTokenSource);

            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every member passes through the replacer context, including the optional ones, and a
            // new statement is built from the results.
            var comment = ctx.Apply(this.Comment);
            var on = ctx.Apply(this.On);
            var commentedObjectType = ctx.Apply(this.CommentedObjectType);
            var asIsComment = ctx.Apply(this.AsIsComment);

            var result = SqlEmit.Instance.CreateCommentOn(comment: comment, on: on, commentedObjectType: commentedObjectType, asIsComment: asIsComment);
            return result;
        }
        #endregion // Copy Methods.
    }
}
