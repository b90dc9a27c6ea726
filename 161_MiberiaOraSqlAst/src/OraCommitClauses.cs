/*
 * Defines two immutable syntax-tree node classes for commit clauses. One holds two optional
 * children (a comment clause and a write clause). The other holds a required keyword and literal
 * plus an optional fractional-precision child. Each node exposes its children as numbered slots,
 * rebuilds itself through OraEmit in Copy and Replace, and writes its children in a fixed order
 * that its Serializer reads back in the same order. Each has a nested mutable Builder that either
 * copies from an origin node or builds a fresh node through OraEmit. Error nodes come from a
 * NodeFactory that is created on first use and then cached.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a node of type <see cref="OraNodeTypes.CommitCommentWriteClause">CommitCommentWriteClause</see>.
    /// </summary>
    public class OraCommitCommentWriteClause : OraCompound
    {
        /// <summary>
        /// (optional) Represents a child of type <see cref="OraNodeTypes.CommentClause">CommentClause</see>.
        /// </summary>
        public readonly Option<OraCommentClause> Comment;
        /// <summary>
        /// (optional) Represents a child of type <see cref="OraNodeTypes.WriteClause">WriteClause</see>.
        /// </summary>
        public readonly Option<OraWriteClause> Write;
        public const string NodeName = "CommitCommentWriteClause";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Key of this class's Serializer. Each node class here has its own
        /// constant, so the two serializers carry different keys.
        /// </summary>
        private const Int64 uniqueKey = 639276723779984315L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            // Both children are optional, so there is nothing to check. The variable stays null,
            // the throw is never reached, and the method always returns true.
            String what = null;
            
            if (what != null) {
                throw new ArgumentNullException(what, "OraCommitCommentWriteClause must not contain null members."); 
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs before the chained constructor because it sits in the argument
        /// expression. Since it returns true, comment passes through unchanged to the constructor
        /// that takes the int argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommitCommentWriteClause(Option<OraCommentClause> comment, Option<OraWriteClause> write) : this(MemberValidation() ? comment : default, write, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraCommitCommentWriteClause(Option<OraCommentClause> comment, Option<OraWriteClause> write, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? comment : default, write) { }

        /// <summary>
        /// The int argument is never read. It only gives this protected overload a signature
        /// separate from the internal one, so the serializer can assign children directly without
        /// going through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommitCommentWriteClause(Option<OraCommentClause> comment, Option<OraWriteClause> write, int __filler)
            : base(0)
        {
            this.Comment = comment;
            this.Write = write;
        }

        /// <summary>
        /// Passes false for the same base flag that the isError constructor forwards, so nodes
        /// built here are normal nodes that carry a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommitCommentWriteClause(ref LocationInfo locationInfo, Option<OraCommentClause> comment, Option<OraWriteClause> write)
            : base(ref locationInfo, false)
        {
            this.Comment = comment;
            this.Write = write;
        }

        [ExcludeFromCodeCoverage]
        protected OraCommitCommentWriteClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text. It leaves both children as their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCommitCommentWriteClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node that has a location but no children, by passing true as the base
        /// flag. NodeFactory uses this for errors with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCommitCommentWriteClause(ref LocationInfo locationInfo)
           : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCommitCommentWriteClause(PlainAtom node)
           : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CommitCommentWriteClause; }
        }

        /// <summary>
        /// Slot 0 is Comment and slot 1 is Write, which matches SlotCount. Each optional child
        /// fills its slot through Option.Fill. Any index outside 0 to 1 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
            case 0: return this.Comment.Fill(ref slot);
            case 1: return this.Write.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraCommitCommentWriteClause, Builder> Factory
        {
            // The factory is created on first access and then reused for all later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node with the supplied changes, and optionally tracks the copy.
        /// </summary>
        /// <param name="comment">(optional) Represents a child of type <see cref="OraNodeTypes.CommentClause">CommentClause</see>.</param>
        /// <param name="write">(optional) Represents a child of type <see cref="OraNodeTypes.WriteClause">WriteClause</see>.</param>
        /// <param name="trackerTokenSource">Supply <c>null</c> to disable tracking the new node. Otherwise, pass a reference to generate the token.</param>
        [ExcludeFromCodeCoverage]
        public OraCommitCommentWriteClause Copy(Option<OraCommentClause>? comment = null, Option<OraWriteClause>? write = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null nullable argument means "keep the current child", while any Option that is
            // passed, even one without a value, replaces it. For example, Copy(write: w) builds a
            // node with this.Comment and w.
            var copied = OraEmit.Instance.CreateCommitCommentWriteClause(comment == null ? this.Comment : comment.Value, write == null ? this.Write : write.Value);
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before the node is rebuilt, so a replacement made
            // anywhere below this node produces a new parent. Unlike Copy, no tracker token is
            // involved.
            return OraEmit.Instance.CreateCommitCommentWriteClause(ctx.Apply<OraCommentClause>(this.Comment), ctx.Apply<OraWriteClause>(this.Write));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCommitCommentWriteClause, OraCommitCommentWriteClause.Builder>
        {
            /// <summary>
            /// NodeFactory only supplies error nodes and builders. Normal nodes are made through
            /// OraEmit or the Builder.
            /// </summary>
            protected override OraCommitCommentWriteClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraCommitCommentWriteClause(ref location);
            }

            protected override OraCommitCommentWriteClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCommitCommentWriteClause(text);
            }

            public override Builder CreateBuilder(OraCommitCommentWriteClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCommitCommentWriteClause>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here, Comment then Write, must match the read order in CreateObject
            /// below. Otherwise children would be restored into the wrong fields.
            /// </summary>
            protected override void WriteChildren(OraCommitCommentWriteClause node, SerializerContext ctx)
            {
                node.Comment.Serialize(ctx);
                node.Write.Serialize(ctx);
            }

            protected override OraCommitCommentWriteClause CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so Comment is read before Write. This
                // is the same order WriteChildren uses.
                return new OraCommitCommentWriteClause(Option<OraCommentClause>.Read(ctx), Option<OraWriteClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommitCommentWriteClause>
        {
            private Member<OraCommentClause> comment;
            private Member<OraWriteClause> write;

            /// <summary>
            /// Only children that are present in the origin are copied into the members. An absent
            /// Option leaves the member in its default state.
            /// </summary>
            public Builder(OraCommitCommentWriteClause origin = null)
                : base(origin)
            {
                if (origin != null) {
                    if (origin.Comment.HasValue) { this.comment.Value = origin.Comment.Value; }
                    if (origin.Write.HasValue) { this.write.Value = origin.Write.Value; }
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.CommitCommentWriteClause; }
            }

            public OraCommentClause Comment
            {
                get { return this.comment.Value; }
                set { this.comment.SetValue(value, this); }
            }

            public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraCommentClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores the child builder in the comment member. BuildImpl later prefers that
                // builder's Build result over the plain Comment value.
                return GetBuilder<OraCommentClause, TNode, TBuilder>(factory, ref comment);
            }

            public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraCommentClause
            {
                comment.SetBuilder(builder, this);
            }

            public MemberProxy<OraCommentClause> GetCommentSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's own comment member rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, OraCommentClause>(this, a => ref a.comment);
            }

            public OraWriteClause Write
            {
                get { return this.write.Value; }
                set { this.write.SetValue(value, this); }
            }

            public TBuilder GetWriteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraWriteClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraWriteClause, TNode, TBuilder>(factory, ref write);
            }

            public void SetWriteBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraWriteClause
            {
                write.SetBuilder(builder, this);
            }

            public MemberProxy<OraWriteClause> GetWriteSlot()
            {
                // Uses the same reference-returning lambda as GetCommentSlot, here bound to the
                // write member.
                return BaseBuilder.CreateMemberProxy<Builder, OraWriteClause>(this, a => ref a.write);
            }

            /// <summary>
            /// For each child, a nested builder's result wins if one was set; otherwise the plain
            /// value is used. With an origin, the node is rebuilt through Copy so CopyTrackerToken
            /// is applied. Without one, it is created through OraEmit.
            /// </summary>
            protected override OraCommitCommentWriteClause BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(Option.New<OraCommentClause>(comment.Builder?.Build() ?? this.Comment), Option.New<OraWriteClause>(write.Builder?.Build() ?? this.Write), CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.CommitCommentWriteClause(comment: this.comment.Builder?.Build() ?? this.Comment, write: this.write.Builder?.Build() ?? this.Write);
                } catch(ArgumentNullException ane) {
                    // Turns an ArgumentNullException from OraEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }

    /// <summary>
    /// Represents a node of type <see cref="OraNodeTypes.CommitForceClause">CommitForceClause</see>.
    /// </summary>
    public class OraCommitForceClause : OraCompound
    {
        /// <summary>
        /// Represents a child of type <see cref="SqlKeyword">SqlKeyword</see>.
        /// </summary>
        public readonly SqlKeyword Force;
        /// <summary>
        /// Represents a child of type <see cref="SqlLiteral">SqlLiteral</see>.
        /// </summary>
        public readonly SqlLiteral String;
        /// <summary>
        /// (optional) Represents a child of type <see cref="SqlIntervalFractionalPrecision">SqlIntervalFractionalPrecision</see>.
        /// </summary>
        public readonly Option<SqlIntervalFractionalPrecision> Integer;
        public const string NodeName = "CommitForceClause";
        private static NodeFactory factory = null;
        /// <summary>
        /// Used as this class's serializer Key. It differs from the constant in the class above.
        /// </summary>
        private const Int64 uniqueKey = 639276723779986362L;

        /// <summary>
        /// Validation runs before chaining to the constructor that takes the int argument. A null
        /// Force or String therefore throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommitForceClause(SqlKeyword force, SqlLiteral @string, Option<SqlIntervalFractionalPrecision> integer)
            : this(MemberValidation(force, @string) ? force : null, @string, integer, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword force, SqlLiteral @string)
        {
            // Force is checked before String. If both are null, the exception names "Force". Only
            // when Force is set and String is null does it name "String".
            String what = force == null ? "Force" : @string == null ? "String" : null;
            
            if (what != null) {
                throw new ArgumentNullException(what, "OraCommitForceClause must not contain null members."); 
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraCommitForceClause(SqlKeyword force, SqlLiteral @string, Option<SqlIntervalFractionalPrecision> integer, int __filler)
            : base(0)
        {
            this.Force = force;
            this.String = @string;
            this.Integer = integer;
        }
        
        /// <summary>
        /// The location-carrying entry point runs the same null check as the plain internal
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommitForceClause(SqlKeyword force, SqlLiteral @string, Option<SqlIntervalFractionalPrecision> integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(force, @string) ? force : null, @string, integer)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCommitForceClause(ref LocationInfo locationInfo, SqlKeyword force, SqlLiteral @string, Option<SqlIntervalFractionalPrecision> integer)
            : base(ref locationInfo, false)
        {
            this.Force = force;
            this.String = @string;
            this.Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        protected OraCommitForceClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCommitForceClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCommitForceClause(ref LocationInfo locationInfo)
           : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCommitForceClause(PlainAtom node)
           : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CommitForceClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
            // Required children fill their slots directly through slot.Fill. The optional Integer
            // in slot 2 goes through Option.Fill instead.
            case 0: return slot.Fill(Force);
            case 1: return slot.Fill(String);
            case 2: return this.Integer.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraCommitForceClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node with the supplied changes, and optionally tracks the copy.
        /// </summary>
        /// <param name="string">Represents a child of type <see cref="SqlLiteral">SqlLiteral</see>.</param>
        /// <param name="integer">(optional) Represents a child of type <see cref="SqlIntervalFractionalPrecision">SqlIntervalFractionalPrecision</see>.</param>
        /// <param name="trackerTokenSource">Supply <c>null</c> to disable tracking the new node. Otherwise, pass a reference to generate the token.</param>
        [ExcludeFromCodeCoverage]
        public OraCommitForceClause Copy(SqlLiteral @string = null, Option<SqlIntervalFractionalPrecision>? integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Force is always taken from this node, so Copy cannot change the keyword. A null
            // @string keeps the current String, which means Copy can never clear it.
            var copied = OraEmit.Instance.CreateCommitForceClause(this.Force, @string == null ? this.String : @string, integer == null ? this.Integer : integer.Value);
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs all three children through ctx.Apply, so the Force keyword
            // can also be replaced here.
            return OraEmit.Instance.CreateCommitForceClause(ctx.Apply<SqlKeyword>(this.Force), ctx.Apply<SqlLiteral>(this.String), ctx.Apply<SqlIntervalFractionalPrecision>(this.Integer));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCommitForceClause, OraCommitForceClause.Builder>
        {
            protected override OraCommitForceClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraCommitForceClause(ref location);
            }

            protected override OraCommitForceClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCommitForceClause(text);
            }

            public override Builder CreateBuilder(OraCommitForceClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCommitForceClause>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraCommitForceClause node, SerializerContext ctx)
            {
                // The order written here is Force, String, Integer. CreateObject must read them
                // back in exactly this order.
                ctx.Write<SqlKeyword>(node.Force);
                ctx.Write<SqlLiteral>(node.String);
                node.Integer.Serialize(ctx);
            }

            protected override OraCommitForceClause CreateObject(SerializerContext ctx)
            {
                // The two required children are read and cast in write order. The constructor with
                // the int argument skips MemberValidation.
                return new OraCommitForceClause((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), Option<SqlIntervalFractionalPrecision>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommitForceClause>
        {
            /// <summary>
            /// String is held as a plain field rather than a Member, so it has no nested builder.
            /// The builder has no Force field at all: the keyword comes from the origin through
            /// Copy, and the fresh-build call passes no force argument.
            /// </summary>
            private SqlLiteral @string;
            private Member<SqlIntervalFractionalPrecision> integer;

            public Builder(OraCommitForceClause origin = null)
                : base(origin)
            {
                if (origin != null) {
                    // String is required on the node, so it is copied from the origin
                    // unconditionally. Integer is copied only if the origin has a value for it.
                    @string = origin.String;
                    if (origin.Integer.HasValue) { this.integer.Value = origin.Integer.Value; }
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.CommitForceClause; }
            }

            public SqlLiteral String
            {
                get { return @string; }
                set
                { 
                    // Null is rejected only when there is no origin. With an origin, a null String
                    // is accepted because Copy treats null as "keep the origin's String". For
                    // example, setting null and then building returns the origin's literal.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "String value can't be null.");
                    }
                    @string = value;
                    // Records the change, because this field bypasses Member.SetValue.
                    SetModified();
                }
            }

            public SqlIntervalFractionalPrecision Integer
            {
                get { return this.integer.Value; }
                set { this.integer.SetValue(value, this); }
            }

            public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIntervalFractionalPrecision
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlIntervalFractionalPrecision, TNode, TBuilder>(factory, ref integer);
            }

            public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIntervalFractionalPrecision
            {
                integer.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIntervalFractionalPrecision> GetIntegerSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlIntervalFractionalPrecision>(this, a => ref a.integer);
            }

            protected override OraCommitForceClause BuildImpl()
            {
                if (Origin != null) {
                    // A null @string falls back to Origin.String inside Copy. Integer is always
                    // passed explicitly, so the builder's current state decides it.
                    return Origin.Copy(@string, Option.New<SqlIntervalFractionalPrecision>(integer.Builder?.Build() ?? this.Integer), CopyTrackerToken);
                }
                try {
                    // This call also forwards base.Comments, which the fresh-build path of the
                    // other builder does not.
                    return OraEmit.Instance.CommitForceClause(@string: @string, integer: this.integer.Builder?.Build() ?? this.Integer, comments:base.Comments);
                } catch(ArgumentNullException ane) {
                    // Reports a null required member as a missing-member error from the builder
                    // instead of a raw ArgumentNullException.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
