/*
 * Models a syntax-tree node that pairs a comment keyword with an object name, and GetCommentType
 * reports the keyword's text. The internal constructors reject null members before the protected
 * constructors store them, while error nodes keep both members null. Slots 0 and 1, the
 * serializer's write and read order, and Replace all use the Keyword-then-ObjectName order. The
 * nested Builder holds the keyword directly but keeps the name in a member cell that can also take
 * a nested builder, and building either copies an origin node or asks PgEmit for a new one.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class PgCommentOnObject : PgCompound, ISqlCommentType
    {
        public readonly PgCommentOnObjectKeyword Keyword;
        public readonly SqlName ObjectName;
        public new const string NodeName = "CommentOnObject";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731578879L;

        /// <summary>
        /// Falls back to an empty string when Keyword is null, which is the case on error nodes
        /// built without members.
        /// </summary>
        public string GetCommentType()=>this.Keyword?.Text ?? "";

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgCommentOnObject(
            PgCommentOnObjectKeyword keyword,
            SqlName objectName)
            : 
            this(
                MemberValidation(keyword, objectName) 
                    ? keyword 
                    : null,
                objectName,
                0 )
        {
        }

        /// <summary>
        /// The first null found wins: if both arguments are null, ArgumentNullException reports
        /// ParamName "Keyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            PgCommentOnObjectKeyword keyword,
            SqlName objectName)
        {
            string key =
                keyword is null 
                    ? "Keyword" 
                    : objectName is null 
                    ? "ObjectName" 
                    : null;

            if (key != null)
            {
                throw new ArgumentNullException(key, "PgCommentOnObject must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without validation. The int parameter only separates this overload
        /// from the validating internal constructor, so the Serializer can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnObject(
            PgCommentOnObjectKeyword keyword,
            SqlName objectName,
            int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.ObjectName = objectName;
        }

        #endregion Constructors

        #region Constructors with Location

        /// <summary>
        /// Validates before chaining in the same way as the location-free constructor, then passes
        /// the location on to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnObject(
            PgCommentOnObjectKeyword keyword,
            SqlName objectName,
            ref LocationInfo locationInfo)
            : 
            this(
                ref locationInfo,
                MemberValidation(keyword, objectName) 
                    ? keyword 
                    : null,
                objectName)
        {
        }

        /// <summary>
        /// Marks the node as non-error, unlike the single-argument location constructor, which
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnObject(
            ref LocationInfo locationInfo,
            PgCommentOnObjectKeyword keyword,
            SqlName objectName)
            : base(ref locationInfo, isError: false)
        {
            this.Keyword = keyword;
            this.ObjectName = objectName;
        }

        /// <summary>
        /// Leaves both members null and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion Constructors with Location

        #region BaseNode Constructors

        /// <summary>
        /// NodeFactory uses these constructors for error nodes from raw text or a location, and
        /// they leave Keyword and ObjectName null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.CommentOnObject; }

        /// <summary>
        /// Index 0 is Keyword and index 1 is ObjectName, which matches SlotCount 2 and the
        /// serializer order. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        #endregion BaseNode Constructors
        #region Node Factory

        /// <summary>
        /// The factory is created lazily on first read and then reused for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgCommentOnObject, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommentOnObject, Builder>
        {
            protected override PgCommentOnObject CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnObject(ref location);
            }
            protected override PgCommentOnObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommentOnObject(text);
            }

            public override Builder CreateBuilder(PgCommentOnObject node)
            {
                return new Builder(node);
            }
        }

        #endregion Node Factory

        #region Copy&Replace Methods

        /// <summary>
        /// A null argument means "keep the current member", so neither member can be cleared this
        /// way. For example, Copy(objectName: n) keeps Keyword and replaces only the name.
        /// TrackCopy then links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnObject Copy(
            PgCommentOnObjectKeyword keyword = null,
            SqlName objectName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCommentOnObject(
                keyword == null ? this.Keyword : keyword,
                objectName ?? this.ObjectName);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to Keyword and then ObjectName, and emits a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCommentOnObject(ctx.Apply(this.Keyword), ctx.Apply(this.ObjectName));
        }
        #endregion Copy&Replace Methods

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and its Key must be unique among
        /// delegates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : PgCommentOnObject.CompoundSerializer<PgCommentOnObject>
        {
            public override long Key
            {
                get
                {
                    return PgCommentOnObject.uniqueKey;
                }
            }

            protected override void WriteChildren(PgCommentOnObject node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.ObjectName);
            }

            /// <summary>
            /// Reads the values in the same order WriteChildren wrote them and skips validation
            /// through the filler constructor.
            /// </summary>
            protected override PgCommentOnObject CreateObject(SerializerContext ctx)
            {
                return
                    new PgCommentOnObject(
                        (PgCommentOnObjectKeyword)ctx.Read(),
                        (SqlName)ctx.Read(),
                        0);
            }
        }

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgCommentOnObject>
        {
            private PgCommentOnObjectKeyword keyword;
            /// <summary>
            /// This member cell holds either a plain value or a nested builder, and GetValue
            /// resolves it when the node is built.
            /// </summary>
            private BaseBuilder.Member<SqlName> objectName;

            public Builder(PgCommentOnObject origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    // Seeds the cell from the origin, so a builder from an existing node starts
                    // with that node's name.
                    this.objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CommentOnObject; }
            }

            public PgCommentOnObjectKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // makes Copy keep the origin's keyword.
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value; this.SetModified();
                }
            }

            public SqlName ObjectName
            {
                get { return this.objectName.Value; }
                // Unlike Keyword, a null name is refused even when there is an origin.
                set { this.objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the name made through the given factory. The cell is passed by
            /// ref, so the builder is attached to this builder's member.
            /// </summary>
            public TBuilder GetObjectNameBuilder
                <TNode, TBuilder>
                (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
            }
            /// <summary>
            /// Attaches an existing builder as the name's source. The cast is needed because the
            /// cell is typed to SqlName while the argument is typed to a subtype.
            /// </summary>
            public void SetObjectNameBuilder<TNode>
                (IAstBuilder<TNode> builder) where TNode : SqlName
            {
                objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            
            /// <summary>
            /// Wraps the name cell in a proxy through a by-ref accessor, so writes through the
            /// proxy reach this builder's field and not a copy.
            /// </summary>
            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                return 
                BaseBuilder.CreateMemberProxy<PgCommentOnObject.Builder, SqlName>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlName, PgCommentOnObject.Builder>((PgCommentOnObject.Builder self) => ref self.objectName));
            }

            /// <summary>
            /// With an origin, it copies that node with the current keyword, the resolved name and
            /// the tracker token. Otherwise PgEmit builds a new node, and an ArgumentNullException
            /// becomes the framework's missing-member exception.
            /// </summary>
            protected override PgCommentOnObject BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.objectName.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.CommentOnObject(
                        this.keyword,
                        this.objectName.GetValue()
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
