/*
 * Defines two immutable syntax nodes for Sybase SQL scan options: one holds a comment-prefix
 * expression with its keywords, and the other holds a literal expression with its keywords. Each
 * node exposes its children in a fixed slot order and rebuilds through SyEmit when copied or
 * replaced. It has a nested serializer that writes and reads the children in the same order. A
 * nested Builder edits only the expression child: from an existing node it copies that node, and
 * with no origin it asks SyEmit to create a new one. Error nodes made from a location or raw text
 * leave every child field null.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    #region Node SyCommentsIntroducedBy

    // Node definition
    public partial class SyCommentsIntroducedBy : SqlCompound
    {
        /// <summary>
        /// Children are readonly, so the only way to change one is Copy, Replace or the Builder,
        /// each of which produces a new node.
        /// </summary>
        public readonly SyKeyword Comments_;
        public readonly SyKeyword Introduced;
        public readonly SqlKeyword By;
        public readonly SqlExpr CommentPrefix;

        public const string NodeName = "CommentsIntroducedBy";

        /// <summary>
        /// Read in every instance constructor; the static constructor assigns it from
        /// SyLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading SyLanguageServices.InitToken here triggers SyLanguageServices' own type
        /// initialization before any node of this type is created.
        /// </summary>
        static SyCommentsIntroducedBy()
        {
            InitToken = SyLanguageServices.InitToken;
        }

        #region Constructors

        /// <summary>
        /// Public-facing creation path: MemberValidation throws ArgumentNullException for the first
        /// null child, checked in declaration order; otherwise it returns true, so the conditional
        /// always passes comments_ through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCommentsIntroducedBy(SyKeyword comments_, SyKeyword introduced, SqlKeyword by, SqlExpr commentPrefix)
            : this (MemberValidation(comments_, introduced, by, commentPrefix) ? comments_ : null, introduced, by, commentPrefix, 0)
        {
        }

        /// <summary>
        /// Example: if introduced and by are both null, the exception names Introduced, because the
        /// chain stops at the first null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyKeyword comments_, SyKeyword introduced, SqlKeyword by, SqlExpr commentPrefix)
        {
            var nullMemberName =
                comments_ == null ? nameof(Comments_) :
                introduced == null ? nameof(Introduced) :
                by == null ? nameof(By) :
                commentPrefix == null ? nameof(CommentPrefix) :
                null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"{nameof(SyCommentsIntroducedBy)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature. The serializer's
        /// CreateObject calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCommentsIntroducedBy(SyKeyword comments_, SyKeyword introduced, SqlKeyword by, SqlExpr commentPrefix, int __filler)
            : base (0)
        {
            _ = InitToken;
            Comments_ = comments_;
            Introduced = introduced;
            By = by;
            CommentPrefix = commentPrefix;
        }

        /// <summary>
        /// Same validation as the four-argument constructor, but it also records the source
        /// location and marks the node as not an error (false).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyCommentsIntroducedBy(SyKeyword comments_, SyKeyword introduced, SqlKeyword by, SqlExpr commentPrefix, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(comments_, introduced, by, commentPrefix) ? comments_ : null, introduced, by, commentPrefix)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCommentsIntroducedBy(ref LocationInfo locationInfo, SyKeyword comments_, SyKeyword introduced, SqlKeyword by, SqlExpr commentPrefix)
            : base (ref locationInfo, false)
        {
            _ = InitToken;
            Comments_ = comments_;
            Introduced = introduced;
            By = by;
            CommentPrefix = commentPrefix;
        }

        /// <summary>
        /// Leaves every child null; the caller chooses the error flag passed to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCommentsIntroducedBy(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCommentsIntroducedBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: the base receives true for isError and children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyCommentsIntroducedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyCommentsIntroducedBy(PlainAtom node) : base (node) 
        {
            _ = InitToken;
        }
        #endregion


        /// <summary>
        /// Type id shared with Builder.TypeId, so both report the same SyConstants value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SyConstants.CommentsIntroducedBy; }
        }

        /// <summary>
        /// Slot order matches declaration order and the serializer's write order. For example,
        /// GetSlot(2) fills By, and any index outside 0..3 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Comments_);
                case 1: return slot.Fill(Introduced);
                case 2: return slot.Fill(By);
                case 3: return slot.Fill(CommentPrefix);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { 
            get { return 4; }
        }

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SyCommentsIntroducedBy, SyCommentsIntroducedBy.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates error nodes through the location or text constructors, and wraps an existing
        /// node in a Builder seeded from it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SyCommentsIntroducedBy, SyCommentsIntroducedBy.Builder>
        {
            protected override SyCommentsIntroducedBy CreateErrorNode(ref LocationInfo location)
            {
                return new SyCommentsIntroducedBy(ref location);
            }
            protected override SyCommentsIntroducedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyCommentsIntroducedBy(text);
            }
            public override SyCommentsIntroducedBy.Builder CreateBuilder(SyCommentsIntroducedBy node)
            {
                return new SyCommentsIntroducedBy.Builder(node);
            }
        }

        // Inner copy method definition
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SyCommentsIntroducedBy Copy(SqlExpr commentPrefix = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SyEmit.Instance.CreateCommentsIntroducedBy(Comments_, Introduced, By, commentPrefix ?? CommentPrefix);
            // Links the new node to this one through the optional tracker token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Runs the replacer over each of the four children in slot order and builds the result
        /// through the emitter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateCommentsIntroducedBy(ctx.Apply(Comments_), ctx.Apply(Introduced), ctx.Apply(By), ctx.Apply(CommentPrefix));
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyCommentsIntroducedBy>
        {

            /// <summary>
            /// Identifies this node type's serializer; SyDelimitedBy uses a different constant.
            /// </summary>
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or children would be
            /// cast to the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(SyCommentsIntroducedBy node, SerializerContext ctx)
            {
                ctx.Write(node.Comments_);
                ctx.Write(node.Introduced);
                ctx.Write(node.By);
                ctx.Write(node.CommentPrefix);
            }

            /// <summary>
            /// Reads the children back in write order and uses the filler constructor, so no null
            /// check runs here.
            /// </summary>
            protected override SyCommentsIntroducedBy CreateObject(SerializerContext ctx)
            {
                return new SyCommentsIntroducedBy(
                    (SyKeyword)ctx.Read(),
                    (SyKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

        /// <summary>
        /// Value returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723919659806L;

        // Builder definition
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyCommentsIntroducedBy>
        {
            /// <summary>
            /// Only CommentPrefix is copied from the origin, because the three keywords are not
            /// editable through the builder.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SyCommentsIntroducedBy origin = null) : base (origin) 
            {
                if (origin != null)
                {
                    commentPrefix.Value = origin.CommentPrefix;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get { return SyConstants.CommentsIntroducedBy; } }

            /// <summary>
            /// The builder's only member; it can hold either a node value or a nested builder.
            /// </summary>
            private Member<SqlExpr> commentPrefix;
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
            public SqlExpr CommentPrefix  
            { 
                get { return commentPrefix.Value; }
                // Assigning null throws immediately, rather than failing later when the node is
                // built.
                set 
                { commentPrefix.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CommentPrefix)} value can't be null.") , this); }
            } 
            /// <summary>
            /// Returns a child builder for CommentPrefix created by the given factory and stores it
            /// in the member through GetBuilder.
            /// </summary>
            public TBuilder GetCommentPrefixBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref commentPrefix);
            }

            /// <summary>
            /// Installs an external builder for CommentPrefix; this builder is passed along as the
            /// owner.
            /// </summary>
            public void SetCommentPrefixBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlExpr 
            {
                commentPrefix.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reads and writes the commentPrefix field through a
            /// ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlExpr> GetCommentPrefixSlot()
            {
                return CreateMemberProxy(this, (SyCommentsIntroducedBy.Builder builder) => ref builder.commentPrefix);
            }

            /// <summary>
            /// With an origin, the result is a copy of that node carrying the current
            /// CommentPrefix. Without one, the emitter receives only the prefix and the builder's
            /// Comments.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SyCommentsIntroducedBy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(commentPrefix.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SyEmit.Instance.CommentsIntroducedBy(commentPrefix.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    #endregion Node
    
    #region Node SyDelimitedBy

    // Node definition
    public partial class SyDelimitedBy : SqlCompound
    {
        public readonly SyKeyword Delimited;
        public readonly SqlKeyword By;
        public readonly SqlExpr LiteralExpr;

        public const string NodeName = "DelimitedBy";

        private static readonly Nil InitToken;

        static SyDelimitedBy()
        {
            InitToken = SyLanguageServices.InitToken;
        }

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so delimited is always passed through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyDelimitedBy(SyKeyword delimited, SqlKeyword by, SqlExpr literalExpr)
            : this (MemberValidation(delimited, by, literalExpr) ? delimited : null, by, literalExpr, 0)
        {
        }

        /// <summary>
        /// Checks Delimited, By and LiteralExpr in that order and names the first null one in the
        /// ArgumentNullException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyKeyword delimited, SqlKeyword by, SqlExpr literalExpr)
        {
            var nullMemberName =
                delimited == null ? nameof(Delimited) :
                by == null ? nameof(By) :
                literalExpr == null ? nameof(LiteralExpr) :
                null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"{nameof(SyDelimitedBy)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Filler overload that skips validation; the serializer uses it when reading nodes back.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyDelimitedBy(SyKeyword delimited, SqlKeyword by, SqlExpr literalExpr, int __filler)
            : base (0)
        {
            _ = InitToken;
            Delimited = delimited;
            By = by;
            LiteralExpr = literalExpr;
        }

        /// <summary>
        /// Validates the children, then records the location with the error flag set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyDelimitedBy(SyKeyword delimited, SqlKeyword by, SqlExpr literalExpr, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(delimited, by, literalExpr) ? delimited : null, by, literalExpr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyDelimitedBy(ref LocationInfo locationInfo, SyKeyword delimited, SqlKeyword by, SqlExpr literalExpr)
            : base (ref locationInfo, false)
        {
            _ = InitToken;
            Delimited = delimited;
            By = by;
            LiteralExpr = literalExpr;
        }

        /// <summary>
        /// Leaves Delimited, By and LiteralExpr null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyDelimitedBy(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from raw text with null children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyDelimitedBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError set to true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyDelimitedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyDelimitedBy(PlainAtom node) : base (node) 
        {
            _ = InitToken;
        }
        #endregion


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SyConstants.DelimitedBy; }
        }

        /// <summary>
        /// For example, index 0 fills Delimited, 2 fills LiteralExpr, and 3 or more throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Delimited);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(LiteralExpr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the three cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { 
            get { return 3; }
        }

        /// <summary>
        /// Created lazily on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SyDelimitedBy, SyDelimitedBy.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SyDelimitedBy, SyDelimitedBy.Builder>
        {
            protected override SyDelimitedBy CreateErrorNode(ref LocationInfo location)
            {
                return new SyDelimitedBy(ref location);
            }
            protected override SyDelimitedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyDelimitedBy(text);
            }
            public override SyDelimitedBy.Builder CreateBuilder(SyDelimitedBy node)
            {
                return new SyDelimitedBy.Builder(node);
            }
        }

        // Inner copy method definition
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SyDelimitedBy Copy(SqlExpr literalExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SyEmit.Instance.CreateDelimitedBy(Delimited, By, literalExpr ?? LiteralExpr);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each of the three children passes through the replacer before the emitter rebuilds the
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateDelimitedBy(ctx.Apply(Delimited), ctx.Apply(By), ctx.Apply(LiteralExpr));
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SyDelimitedBy>
        {

            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Order must match CreateObject: Delimited, By, then LiteralExpr.
            /// </summary>
            protected override void WriteChildren(SyDelimitedBy node, SerializerContext ctx)
            {
                ctx.Write(node.Delimited);
                ctx.Write(node.By);
                ctx.Write(node.LiteralExpr);
            }

            /// <summary>
            /// Casts follow the write order; the filler constructor means no null check runs on
            /// read.
            /// </summary>
            protected override SyDelimitedBy CreateObject(SerializerContext ctx)
            {
                return new SyDelimitedBy(
                    (SyKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

        /// <summary>
        /// Returned by Serializer.Key; it differs from SyCommentsIntroducedBy's key.
        /// </summary>
        private const long uniqueKey = 639276723919661530L;

        // Builder definition
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyDelimitedBy>
        {
            /// <summary>
            /// Seeds only LiteralExpr from the origin node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SyDelimitedBy origin = null) : base (origin) 
            {
                if (origin != null)
                {
                    literalExpr.Value = origin.LiteralExpr;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get { return SyConstants.DelimitedBy; } }

            private Member<SqlExpr> literalExpr;
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
            public SqlExpr LiteralExpr  
            { 
                get { return literalExpr.Value; }
                // Assigning null throws ArgumentNullException naming LiteralExpr.
                set 
                { literalExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LiteralExpr)} value can't be null.") , this); }
            } 
            /// <summary>
            /// Creates and stores a child builder for LiteralExpr through the given factory.
            /// </summary>
            public TBuilder GetLiteralExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref literalExpr);
            }

            public void SetLiteralExprBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlExpr 
            {
                literalExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy over the literalExpr field, reached through a ref-returning accessor.
            /// </summary>
            public MemberProxy<SqlExpr> GetLiteralExprSlot()
            {
                return CreateMemberProxy(this, (SyDelimitedBy.Builder builder) => ref builder.literalExpr);
            }

            /// <summary>
            /// With an origin the result copies it with the current LiteralExpr; otherwise the
            /// emitter gets only LiteralExpr and Comments, and a null-argument failure becomes the
            /// base builder's missing-member exception.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SyDelimitedBy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(literalExpr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SyEmit.Instance.DelimitedBy(literalExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    #endregion Node
}
