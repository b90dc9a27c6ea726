/*
 * Represents an optional AS or IS keyword followed by a required literal comment as an immutable
 * tree node, together with its factory, serializer and builder. The internal constructors check
 * Comment for null before any field is set, while the filler and error-node constructors skip that
 * check. Slot access puts AsOrIs at index 0 and Comment at index 1, and the serializer writes and
 * reads them in that same order. Copy, Replace and the builder never change this node; each
 * produces a new one through SqlEmit.Instance, and the builder goes through Copy when it started
 * from an existing node.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlAsIsComment : SqlCompound {
        public readonly Option<SqlAsIsKeyword> AsOrIs;
        public readonly SqlLiteralExpr Comment;
        public const string NodeName = "AsIsComment";
        private static SqlAsIsComment.NodeFactory factory;
        private const long uniqueKey = 639276723485188687L;
        /// <summary>
        /// Throws ArgumentNullException naming Comment when comment is null, and otherwise returns
        /// true; AsOrIs is not checked. It returns a bool so that constructor initializers, which
        /// cannot hold statements, can call it inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLiteralExpr comment) {
            string _nullmember = comment == null ? "Comment" : null;
            if (_nullmember != null) {
                throw new System.ArgumentNullException(_nullmember, "SqlAsIsComment must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The conditional always yields asOrIs, because MemberValidation either returns true or
        /// throws, so the check runs before the chained constructor assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAsIsComment(Option<SqlAsIsKeyword> asOrIs, SqlLiteralExpr comment) : this(MemberValidation(comment) ? asOrIs : default, comment, 0) { }

        /// <summary>
        /// Uses the same validation pattern, but passes the source location on to the
        /// location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAsIsComment(Option<SqlAsIsKeyword> asOrIs, SqlLiteralExpr comment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(comment) ? asOrIs : default, comment) { }

        /// <summary>
        /// The int parameter only separates this overload from the validating one, and the
        /// serializer builds nodes through it. It assigns both members without running
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsIsComment(Option<SqlAsIsKeyword> asOrIs, SqlLiteralExpr comment, int __filler) : base(0){
            AsOrIs = asOrIs;
            Comment = comment;
        }
        [ExcludeFromCodeCoverage]
        protected SqlAsIsComment(ref LocationInfo locationInfo, Option<SqlAsIsKeyword> asOrIs, SqlLiteralExpr comment) : base(ref locationInfo, false){
            AsOrIs = asOrIs;
            Comment = comment;
        }
        /// <summary>
        /// Error-node constructors carry a location or raw text instead of members, so AsOrIs and
        /// Comment keep their default values. The factory uses the location and text forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsIsComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlAsIsComment(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlAsIsComment(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlAsIsComment(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.AsIsComment; } }
        /// <summary>
        /// Maps index 0 to AsOrIs, which fills the slot through the option's own Fill method, and
        /// index 1 to Comment, matching SlotCount of 2. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0){ return AsOrIs.Fill(ref slot); }
            if (index == 1){ return slot.Fill(Comment); }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// The factory is created on first access and then kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAsIsComment, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// A null nullable Option keeps this node's AsOrIs, while any supplied value, even an empty
        /// option, replaces it. A null comment keeps the current Comment, so Comment cannot be
        /// cleared this way. For example, Copy(comment: c) gives a new node with the same AsOrIs
        /// and Comment c, which TrackCopy then records against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAsIsComment
            Copy(Option<SqlAsIsKeyword>? asOrIs = default(Option<SqlAsIsKeyword>?), 
                SqlLiteralExpr comment = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
                ) {
            var result = SqlEmit.Instance.CreateAsIsComment(asOrIs.HasValue ? asOrIs.Value : this.AsOrIs, comment ?? this.Comment);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Emits a new node from the replacer's result for each child, taken in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateAsIsComment(ctx.Apply(this.AsOrIs), ctx.Apply(this.Comment));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlAsIsComment, Builder> {
            protected override SqlAsIsComment CreateErrorNode(ref LocationInfo location) { return new SqlAsIsComment(ref location); }
            protected override SqlAsIsComment CreateErrorNode(Sequence<PlainAtom> text) { return new SqlAsIsComment(text); }
            public override Builder CreateBuilder(SqlAsIsComment node) { return new Builder(node); }
        }
        /// <summary>
        /// Exported for composition as an ISerializerDelegate, and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAsIsComment> {
            public override long Key {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes AsOrIs before Comment. CreateObject reads them back in that order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlAsIsComment node, SerializerContext ctx) {
            node.AsOrIs.Serialize(ctx);
            ctx.Write<SqlLiteralExpr>(node.Comment);
            }
            protected override SqlAsIsComment CreateObject(SerializerContext ctx) {
                return new SqlAsIsComment(Option<SqlAsIsKeyword>.Read(ctx), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Starting from an existing node copies its Comment, and its AsOrIs only when present;
        /// otherwise the asOrIs field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAsIsComment> {
            private SqlAsIsKeyword asOrIs;
            private BaseBuilder.Member<SqlLiteralExpr> comment;
            public Builder(SqlAsIsComment origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.AsOrIs.HasValue) {
                        this.asOrIs = origin.AsOrIs.Value;
                    }
                    this.comment.Value = origin.Comment;
                }
            }
            public override int TypeId {
                get { return SqlConstants.AsIsComment; }
            }
            /** <summary> Gets/sets the As Or Is node.</summary>*/
            public SqlAsIsKeyword AsOrIs {
                get { return asOrIs; }
                set {
                    this.asOrIs = value;
                    SetModified();
                }
            }
            /** <summary> Gets/sets the Comment node.</summary> <exception cref="System.ArgumentNullException"> If set to null.</exception>*/
            public SqlLiteralExpr Comment {
                get { return this.comment.Value; }
                set {
                    this.comment.SetValue(value ?? throw new System.ArgumentNullException("value", "Comment value can't be null."), this);
                }
            }
            /** <summary>Gets and allows to set the builders for the Comment node.</summary>*/
            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>{
                return(GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.comment));
            }
            /** <summary>Sets a builder for the Comment node.</summary> */
            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr{
                this.comment.SetBuilder(builder, this);
            }
            /** <summary>Gets the slot information for the Comment node.</summary>*/
            public MemberProxy<SqlLiteralExpr> GetCommentSlot() {
                return CreateMemberProxy(this, r=>ref r.comment);
            }
            /// <summary>
            /// With an origin, building goes through Origin.Copy so the copy is tracked with
            /// CopyTrackerToken, and a null from comment.GetValue() makes Copy keep the origin's
            /// Comment. Without an origin a fresh node is emitted, and an ArgumentNullException
            /// from it becomes the base builder's missing-member exception.
            /// </summary>
            protected override SqlAsIsComment BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(
                        asOrIs:asOrIs,
                        comment:comment.GetValue(),
                        trackerTokenSource:CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.AsIsComment(
                        comment.GetValue(),
                        asOrIs);
                }catch(System.ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
            }
        }
    }
}
