/*
 * Represents a comment attached to a view specification, holding one SqlCommentClause in its
 * single child slot. The node is created in several ways: by validating internal constructors, by
 * an unvalidated overload used when deserializing, by location or text overloads that the lazily
 * built factory uses for error nodes, and by Copy and Replace, which both go through SqlEmit. Its
 * Builder keeps the comment in a member slot that accepts either a value or a child builder, and
 * it passes the value it reads to SqlEmit when built.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Definition of the node SqlViewComment.
    /// </summary>
    /// <heirarchy>
    /// SqlViewSpecification
    ///  |SqlViewComment
    /// </heirarchy>
    public class SqlViewComment : SqlViewSpecification
    {
        /// <summary>
        /// Gets the CommentClause in the child slot 0.
        /// </summary>
        public readonly SqlCommentClause Comment;
        /// <summary>
        /// The node name of the SqlViewComment.
        /// </summary>
        public new const string NodeName = "ViewComment";

        /// <summary>
        /// MemberValidation runs in the initializer before delegation and either returns true or
        /// throws, so a null comment never reaches the stored field through this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlViewComment(SqlCommentClause  comment):
                this (MemberValidation(comment)? comment : null, 0)
        {}

[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCommentClause  comment)
        {
            string __memberName = null;
            // A null comment sets the member name to "Comment" inside the condition, which makes
            // the test true and names that member in the ArgumentNullException.
            if(comment == null ? (__memberName = "Comment") != null : false)
                throw new System.ArgumentNullException(__memberName, "SqlViewComment must not contain null members.");
            return true;
        }

        /// <summary>
        /// Sets Comment with no null check, and the deserializer calls this directly. The int
        /// exists only to keep the signature apart from the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlViewComment(SqlCommentClause  comment, int __filler) :
                                                                                          base (0)

        {
            this.Comment = comment;
        }

        [ExcludeFromCodeCoverage]
        internal SqlViewComment(SqlCommentClause  comment, ref LocationInfo locationInfo) :
                this (ref locationInfo, MemberValidation(comment)? comment : null)
        {}

        /// <summary>
        /// Passes false for isError, marking this as a regular node that carries a comment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlViewComment(ref LocationInfo locationInfo, SqlCommentClause  comment) :
                                                                                              base (ref locationInfo, false)

        {
            this.Comment = comment;
        }

        [ExcludeFromCodeCoverage]
         protected SqlViewComment(ref LocationInfo locationInfo, bool isError) :
                                                                                              base (ref locationInfo, isError)

        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlViewComment(Sequence<PlainAtom> text) :
                base (text)
        {
        }

        /// <summary>
        /// Error-node constructor, used by the factory's CreateErrorNode: isError is forced to true
        /// and Comment stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlViewComment(ref LocationInfo locationInfo) :
                base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlViewComment(PlainAtom node) :
                base (node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ViewComment; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Only index 0 is valid and yields the comment, consistent with SlotCount
                // returning 1. Any other index throws ArgumentException.
                case 0: return slot.Fill(Comment);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    
    
        [ExcludeFromCodeCoverage]
        private class Factory119 : Factory<SqlViewComment, Builder >
        {
            protected override SqlViewComment CreateErrorNode(ref LocationInfo location)
            {
                return new SqlViewComment(ref location);
            }

            protected override SqlViewComment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlViewComment(text);
            }

            public override Builder CreateBuilder(SqlViewComment  node)
            {
                return new Builder((SqlViewComment)node);
            }
        }

        private static Factory119 factory;
        /// <summary>
        /// Gets the Factory for SqlViewComment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlViewComment, Builder > Factory
        {
            // Created on the first read of Factory and reused afterwards.
            get { return factory ??  (factory = new Factory119()); }
        }

    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlViewComment >
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlViewComment  node,SerializerContext ctx)
            {
                // Writes only the comment child, which CreateObject reads back as the single
                // object and casts to SqlCommentClause.
                ctx.Write(node.Comment);
            }

            protected override SqlViewComment CreateObject(SerializerContext ctx)
            {
                return new SqlViewComment((SqlCommentClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlViewComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies the comment clause by calling its Copy with the same literal and token
            // source, so Comment must be non-null, which error nodes do not satisfy. The copy is
            // then tracked.
            SqlViewComment copy = SqlEmit.Instance.CreateViewComment(this.Comment.Copy(literal, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replacement creates a new node from the comment after the replacer context has
            // applied its changes.
            return SqlEmit.Instance.CreateViewComment(ctx.Apply(this.Comment));
        }

        /// <summary>
        /// Defines a builder for SqlViewComment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder  : CompoundBuilder<SqlViewComment >
        {
            private BaseBuilder.Member<SqlCommentClause > comment;
public Builder(SqlViewComment origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the member with the origin's comment instance, so building without
                    // changes passes that same comment to SqlEmit.
                    comment.Value = origin.Comment;
                }
            }

            public override int TypeId { get { return SqlConstants.ViewComment; } }

            /// <summary>
            /// Gets or sets the SqlCommentClause for the child slot 0.
            /// </summary>
            public SqlCommentClause  Comment { get { return comment.Value; } set { comment.SetValue(value ?? throw new System.ArgumentNullException("value", "Comment value can't be null."), this);} }

            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlCommentClause  where TBuilder :BaseBuilder, IAstBuilder<TNode>
            {
                // Asks the base builder for a child builder of the factory's type, passing the
                // member by ref so that call can update the slot itself.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref this.comment);
            }

            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCommentClause 
            {
                this.comment.SetBuilder(builder, this);
            }
public MemberProxy<SqlCommentClause > GetCommentSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's comment member
                // directly instead of a copy.
                return CreateMemberProxy(this, (ref Builder builder)=> ref builder.comment);
            }
            protected override SqlViewComment BuildImpl()
            {
                try
                {
                    // GetValue supplies the comment. An ArgumentNullException from it or from
                    // SqlEmit becomes the builder's missing-member exception.
                    return SqlEmit.Instance.ViewComment(comment.GetValue());
                }
                catch(System.ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }

        private static readonly long uniqueKey = 638514699498955490;
    }
}
