/*
 * Defines an AST node for a view specification that holds one HvComment child, together with its
 * factory, serializer and builder. The internal constructors reject a null comment. The protected
 * constructors and the error constructors store whatever they are given, or leave the child unset.
 * The child is exposed to the framework as slot 0 of a one-slot compound, and the serializer
 * writes and reads it in that same position. Copy, Replace and the builder all produce new nodes
 * through HvEmit.Instance rather than calling a constructor here.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Comment specification for a view
    /// </summary>
    public class HvViewComment : SqlViewSpecification
    {
        /// <summary>
        /// Name string for this node kind; the numeric kind is reported separately through AstType.
        /// </summary>
        public const string NodeName = "ViewComment";
        private static readonly Nil InitToken;
        /// <summary>
        /// Comment that has to be set on the view
        /// </summary>
        public readonly HvComment Comment;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723729576630;

        /// <summary>
        /// Comment specification for a view
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvViewComment(HvComment comment)
            : this(MemberValidation(comment) ? comment : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvComment comment)
        {
            // Yields the parameter name only when the comment is null, so the exception names the
            // missing member; on success the method returns true, so the calling constructor's
            // ternary always forwards the original comment.
            var RoslynCA = comment == null ? "Comment" : null;
            if (RoslynCA != null)
                throw new ArgumentNullException(RoslynCA, "HvViewComment must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor for derived types, this constructor will not validate the values
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvViewComment(HvComment comment, int __filler)
            : base(0)
        {
            // Reads and discards the static InitToken, which the static constructor fills from
            // HvLanguageServices.InitToken.
            _ = InitToken;
            Comment = comment;
        }

        [ExcludeFromCodeCoverage]
        internal HvViewComment(HvComment comment, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comment) ? comment : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvViewComment(ref LocationInfo locationInfo, HvComment comment)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Comment = comment;
        }

        /// <summary>
        /// Comment stays null here, and isError is passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvViewComment(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses when only raw text is available; Comment
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvViewComment(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for a location: the base receives isError
        /// true and Comment stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvViewComment(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvViewComment(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Ties the node to HvConstants.ViewComment, the same id the Builder reports as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.ViewComment; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount of 1; any other index, such as 1,
            // throws ArgumentException.
            if (index == 0)
                return slot.Fill(Comment);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the stored instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvViewComment, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public HvViewComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies the child first, passing literal and trackerTokenSource down to
            // HvComment.Copy, then registers the new node with the tracker source.
            HvViewComment newNode = HvEmit.Instance.CreateViewComment(Comment.Copy(literal, trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever the replacer context returns for the single child;
            // this node's own field is not changed.
            return HvEmit.Instance.CreateViewComment(ctx.Apply(Comment));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => HvLanguageServices.Instance;

        static HvViewComment()
        {
            // Runs once, before any instance constructor, so every instance sees the shared token
            // already set.
            InitToken = HvLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvViewComment, Builder>
        {
            protected override HvViewComment CreateErrorNode(ref LocationInfo location)
            {
                return new HvViewComment(ref location);
            }

            protected override HvViewComment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvViewComment(text);
            }

            public override Builder CreateBuilder(HvViewComment node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvViewComment>
        {
            /// <summary>
            /// The serializer identifies itself by the class's fixed uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvViewComment node, SerializerContext ctx)
            {
                // Writes the only child; CreateObject reads exactly one value back, so the order
                // and count here must match it.
                ctx.Write(node.Comment);
            }

            protected override HvViewComment CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null read from the stream is stored as
                // is, and an object that is not an HvComment fails the cast.
                return new HvViewComment((HvComment)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvViewComment>
        {
            private BaseBuilder.Member<HvComment> comment;
            private static BaseBuilder.MemberAccessor<HvComment, Builder> comment_accessor;

            public Builder(HvViewComment origin = null) : base(origin)
            {
                // A builder made without an origin starts with Comment unset.
                if (origin != null)
                {
                    comment.Value = origin.Comment;
                }
            }

            public override int TypeId => HvConstants.ViewComment;

            public HvComment Comment
            {
                get => comment.Value;
                // Rejects null at assignment, so an unset member can only come from never
                // assigning it.
                set => comment.SetValue(value ?? throw new ArgumentNullException("value", "Comment value can't be null."), this);
            }

            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref comment);

            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvComment
                => comment.SetBuilder(builder, this);

            public MemberProxy<HvComment> GetCommentSlot()
                => CreateMemberProxy<Builder, HvComment>(this, comment_accessor ?? (comment_accessor = delegate (Builder builder) { return ref builder.comment; }));

            protected override HvViewComment BuildImpl()
            {
                try
                {
                    // Passes the value from comment.GetValue() to HvEmit.Instance.ViewComment to
                    // produce the node.
                    return HvEmit.Instance.ViewComment(comment.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure during the build into the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
