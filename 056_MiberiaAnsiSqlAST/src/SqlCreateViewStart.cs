/*
 * Represents the opening of a CREATE VIEW statement as an immutable syntax node. The node holds
 * the CREATE keyword, a sequence of start options, the VIEW keyword and an optional IF NOT EXISTS
 * part. The validating internal constructors null-check the keywords and the option sequence
 * before storing them, while the error constructors build placeholder nodes without members.
 * GetSlot and SlotCount expose the four children in source order, and the nested Serializer writes
 * and reads them in that same order. Copy, Replace and the Builder all produce new nodes through
 * SqlEmit.Instance instead of changing this one, whose fields are readonly.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The four readonly fields are set once by the member constructors and are left unset in nodes
    /// made by the error constructors.
    /// </summary>
    public class SqlCreateViewStart : SqlViewStart
    {
        public readonly SqlKeyword Create;
        public readonly Sequence<SqlStartOption> OptionalStart;
        public readonly SqlKeyword View;
        public readonly Option<SqlIfNotExists> IfNotExists;

        public const string NodeName = "CreateViewStart";

        public override string GetPartialGrammarElement(IElementsContext context)
        {
            // Only the first start option decides the text. If MATERIALIZED comes first, the
            // result is the fixed CREATE MATERIALIZED VIEW string. A MATERIALIZED in second place,
            // any other first option, or a null first entry falls through to the base class,
            // because type patterns never match null.
            switch (OptionalStart.First)
            {
                case SqlMaterializedOption:
                    return "CREATE MATERIALIZED VIEW";
                case SqlRecursive:
                    return "CREATE RECURSIVE VIEW";
                default:
                    return base.GetPartialGrammarElement(context);
            }
        }

        #region Class Initializers

        /// <summary>
        /// MemberValidation runs as an argument of the constructor chain, so a null Create,
        /// OptionalStart or View throws before any base constructor runs. The ternary always yields
        /// create, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateViewStart(SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view, Option<SqlIfNotExists> ifNotExists) : this(MemberValidation(create, optionalStart, view) ? create : null, optionalStart, view, ifNotExists, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, with both Create and View null, the exception names Create. IfNotExists
            // is never checked here.
            var memberName =
            create == null ? "Create" :
            optionalStart == null ? "OptionalStart" :
            view == null ? "View" :
            null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SqlCreateViewStart must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without validation and hands 0 to the base filler overload.
        /// Serializer.CreateObject uses this overload, so members read back from a stream skip the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateViewStart(SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view, Option<SqlIfNotExists> ifNotExists, int __filler) : base(0)
        {
            Create = create;
            OptionalStart = optionalStart;
            View = view;
            IfNotExists = ifNotExists;
        }

        /// <summary>
        /// The located variant validates the same three members, then records the source location
        /// with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateViewStart(SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, optionalStart, view) ? create : null, optionalStart, view, ifNotExists)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCreateViewStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> optionalStart, SqlKeyword view, Option<SqlIfNotExists> ifNotExists) : base(ref locationInfo, false)
        {
            Create = create;
            OptionalStart = optionalStart;
            View = view;
            IfNotExists = ifNotExists;
        }

        /// <summary>
        /// Lets a subclass choose isError, whereas the location-only overload below always passes
        /// true. In both cases no member is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateViewStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this overload and the next one to make error nodes, from raw text or
        /// from a location, with every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateViewStart(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateViewStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlCreateViewStart(PlainAtom node) : base(node)
        { }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateViewStart;

        /// <summary>
        /// Maps the child index to a member in source order, from 0 for Create to 3 for
        /// IfNotExists. The sequence and the option fill the slot themselves. Any index outside
        /// 0..3 throws, so SlotCount must stay at 4 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return OptionalStart.Fill(ref slot);
                case 2: return slot.Fill(View);
                case 3: return IfNotExists.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateViewStart, SqlCreateViewStart.Builder>
        {
            protected override SqlCreateViewStart CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateViewStart(ref location);
            }

            protected override SqlCreateViewStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateViewStart(text);
            }

            public override SqlCreateViewStart.Builder CreateBuilder(SqlCreateViewStart node)
            {
                return new SqlCreateViewStart.Builder(node);
            }
            public NodeFactory()
            { }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateViewStart, SqlCreateViewStart.Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and cached in the static field for
                // later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create and View always come from this node. A null optionalStart or ifNotExists keeps
        /// the current value, so Copy() with no arguments rebuilds from the same four members.
        /// TrackCopy then links the new node to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateViewStart Copy(Sequence<SqlStartOption> optionalStart = null, Option<SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SqlEmit.Instance.CreateCreateViewStart(this.Create, optionalStart ?? this.OptionalStart, this.View, ifNotExists ?? this.IfNotExists);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace passes every child, including both keywords, through ctx.Apply
            // before rebuilding through SqlEmit.
            return SqlEmit.Instance.CreateCreateViewStart(ctx.Apply(this.Create), ctx.Apply(this.OptionalStart), ctx.Apply(this.View), ctx.Apply(this.IfNotExists));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateViewStart>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Create, OptionalStart, View, IfNotExists must match CreateObject,
            /// which reads the children back by position.
            /// </summary>
            protected override void WriteChildren(SqlCreateViewStart node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.OptionalStart.Serialize(ctx);
                ctx.Write(node.View);
                node.IfNotExists.Serialize(ctx);
            }

            protected override SqlCreateViewStart CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the four reads consume the stream in
                // the order WriteChildren wrote it.
                return new SqlCreateViewStart((SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateViewStart>
        {
            /// <summary>
            /// Seeds the builder from origin's option sequence and, only when one is present, its
            /// IfNotExists value. The keywords are not copied, because BuildImpl takes them from
            /// Origin through Copy.
            /// </summary>
            public Builder(SqlCreateViewStart origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.optionalStart = origin.OptionalStart;
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                }
            }

            public override int TypeId => SqlConstants.CreateViewStart;

            private Sequence<SqlStartOption> optionalStart;
            private SequenceBuilder<SqlStartOption> optionalStartBuilder;

            public SequenceBuilder<SqlStartOption> OptionalStartBuilder
            {
                get
                {
                    // The sequence builder is made lazily from the currently stored sequence. Once
                    // it exists, BuildImpl prefers its output over that stored sequence.
                    return optionalStartBuilder ?? (optionalStartBuilder = CreateSequenceBuilder(this.optionalStart));
                }
            }

            public Sequence<SqlStartOption> OptionalStart
            {
                get
                {
                    return this.optionalStart;
                }
                set
                {
                    this.optionalStart = value;
                    this.SetModified();
                    // Clearing the sequence builder makes BuildImpl use the newly assigned
                    // sequence instead of output from a builder created for the old one.
                    this.optionalStartBuilder = null;
                }
            }

            private Member<SqlIfNotExists> ifNotExists;

            public SqlIfNotExists IfNotExists
            {
                get
                {
                    return this.ifNotExists.Value;
                }
                set
                {
                    this.ifNotExists.SetValue(value, this);
                }
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.ifNotExists);
            }

            /// <summary>
            /// With an origin, the edits go through Origin.Copy, so the origin's keywords are kept,
            /// and a pending member builder takes precedence over a stored value. Without an
            /// origin, SqlEmit builds the node from the options, IfNotExists and the comments, and
            /// an ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override SqlCreateViewStart BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.optionalStartBuilder?.Build() ?? this.optionalStart, Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CreateViewStart(this.optionalStartBuilder?.Build() ?? this.optionalStart, this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Serializer.Key returns this value. Each node type in this document uses a different
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723485611081L;
    }
}
