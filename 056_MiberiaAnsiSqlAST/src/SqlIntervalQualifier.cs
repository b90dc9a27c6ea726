/*
 * Defines the AST node for an interval qualifier: a required start datetime field, optionally
 * followed by a TO keyword and an end field. GetText renders the qualifier from the fields'
 * keyword texts. GetSlot exposes the three children in order, and the serializer writes them in
 * that same order. Only Start is null-checked by the validating constructors; To and End are
 * Option values that may be empty. New nodes come from SqlEmit through Copy, Replace or the nested
 * Builder. Each Builder member may hold either a finished node or a nested builder that is built
 * together with the qualifier.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Visitor;
    using LocationInfo = global::Zenletia.Common.AST.LocationInfo;
    using ICopyTrackerTokenSource = global::Zenletia.Common.Tools.ICopyTrackerTokenSource;
    using ReplacerContext = global::Zenletia.Common.Tools.ReplacerContext;
	/// <summary>
	/// Class <c>SqlIntervalQualifier</c> represents a node of Ast.
	/// </summary>
	public partial class SqlIntervalQualifier : SqlCompound, ISqlPostFunction
	{
	    public readonly SqlSingleDateTimeField Start;
	    public readonly Option<SqlKeyword> To;
	    public readonly Option<SqlSingleDateTimeField> End;
        public const string NodeName = "IntervalQualifier";
        const long uniqueKey = 639276723486296025L;
        /// <summary>
        /// Whether To is present decides the form. With To, the result is the start keyword text,
        /// then " TO ", then the end keyword text, so End is read as present whenever To is.
        /// Without To, only the start keyword text is returned and End is ignored.
        /// </summary>
        public virtual string GetText()
        {
            if (this.To.HasValue)
                return this.Start.Keyword.Value.Text
                    + " TO "
                    + this.End.Value.Keyword.Value.Text;
            return this.Start.Keyword.Value.Text;
        }

        [ExcludeFromCodeCoverage]
        internal SqlIntervalQualifier(SqlSingleDateTimeField start, Option<SqlKeyword> to, Option<SqlSingleDateTimeField> end)
            : this(
                MemberValidation(start) ? start : default(SqlSingleDateTimeField),
                to, end,
                0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSingleDateTimeField start)
        {
            // Only Start is checked here; an empty To or End is allowed.
            string memberMessages = start is null ? "Start" : 
                                null;
            if (memberMessages != null)
                throw new ArgumentNullException(memberMessages, "SqlIntervalQualifier must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only selects this overload. It bypasses validation so the serializer can rebuild
        /// the node directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
	    protected SqlIntervalQualifier(SqlSingleDateTimeField start, Option<SqlKeyword> to, Option<SqlSingleDateTimeField> end, int __filler)
	        : base(0)
	    {
	        this.Start = start;
	        this.To = to;
	        this.End = end;
	    }

        [ExcludeFromCodeCoverage]
        internal SqlIntervalQualifier(SqlSingleDateTimeField start, Option<SqlKeyword> to, Option<SqlSingleDateTimeField> end, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(start) ? start : default(SqlSingleDateTimeField),
                to, end)
        {
        }
        /// <summary>
        /// Passes false as the error flag, which gives a valid node with a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalQualifier(ref LocationInfo locationInfo, SqlSingleDateTimeField start, Option<SqlKeyword> to, Option<SqlSingleDateTimeField> end)
            :
            base(ref locationInfo, false)
        {
            this.Start = start;
            this.To = to;
            this.End = end;
        }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalQualifier(ref LocationInfo locationInfo, bool isError)
                  : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
	    protected internal SqlIntervalQualifier(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
	    protected internal SqlIntervalQualifier(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalQualifier(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.IntervalQualifier; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slots are Start, To and End in that order. The two Option slots delegate to
            // their own Fill.
            switch (index)
            {
            case 0: return slot.Fill(this.Start);
            case 1: return this.To.Fill(ref slot);
            case 2: return this.End.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Cached factory, created on the first read of Factory.
        /// </summary>
        static Factory<SqlIntervalQualifier, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalQualifier, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public SqlIntervalQualifier Copy(SqlSingleDateTimeField start = null, bool? to = null, Option<SqlSingleDateTimeField>? end = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. For to, true puts a Keyword.To keyword in
            // place of the current one, and false empties To. When end is given, it replaces End
            // entirely, even if it is an empty Option.
            var node = SqlEmit.Instance.CreateIntervalQualifier(start ?? this.Start, to.HasValue ? (to.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.To : Option.Empty) : this.To, end.HasValue ? end.Value : this.End);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The children pass through the context before the new node is built, so replacements
            // inside them appear in the result.
            return SqlEmit.Instance.CreateIntervalQualifier(ctx.Apply(this.Start), ctx.Apply(this.To), ctx.Apply(this.End));
        }

        // Factories
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlIntervalQualifier, Builder>
        {
            protected override SqlIntervalQualifier CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalQualifier(ref location);
            }

            protected override SqlIntervalQualifier CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalQualifier(text);
            }

            public override Builder CreateBuilder(SqlIntervalQualifier node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlIntervalQualifier>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlIntervalQualifier node, SerializerContext ctx)
            {
                // The order Start, To, End must match the reads in CreateObject.
                ctx.Write(node.Start);
                node.To.Serialize(ctx);
                node.End.Serialize(ctx);
            }

            protected override SqlIntervalQualifier CreateObject( SerializerContext ctx)
            {
                // Uses the filler constructor, so a Start read from the stream is not
                // null-checked.
                return new SqlIntervalQualifier(
                    (SqlSingleDateTimeField)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlSingleDateTimeField>.Read(ctx),
                    0
                    );
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalQualifier>
        {
            /// <summary>
            /// Static and shared by all builders. It is set on the first GetStartSlot call to a
            /// lambda that returns a reference to the start field.
            /// </summary>
            static MemberAccessor<SqlSingleDateTimeField, Builder> startAccessor;
            static MemberAccessor<SqlSingleDateTimeField, Builder> endAccessor;
            Member<SqlSingleDateTimeField> start;
            /// <summary>
            /// When there is an origin, null means keep the origin's To; true adds the TO keyword
            /// and false removes it.
            /// </summary>
            bool? to;
            Member<SqlSingleDateTimeField> end;
            public Builder(SqlIntervalQualifier origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    this.start.Value = origin.Start;
                    // to is set only when the origin has a TO. For an origin without one, to stays
                    // null, and Copy treats null as keeping the empty To.
                    if (origin.To.HasValue)
                        this.to = origin.To.HasValue;
                    if (origin.End.HasValue)
                        this.end.Value = origin.End.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.IntervalQualifier; } }


            public SqlSingleDateTimeField Start
            {
                get { return this.start.Value; }
                // Null is refused even when an Origin exists, unlike the End setter.
                set { this.start.SetValue(value ?? throw new ArgumentNullException("value", "Start value can't be null."), this); }
            }

            /// <summary>
            /// Gets a nested builder for Start through the factory, so Start can be edited in place
            /// and is built when this builder is.
            /// </summary>
            public TBuilder GetStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSingleDateTimeField
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.start);
            }

            public void SetStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSingleDateTimeField
            {
                this.start.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the start field through the cached ref accessor.
            /// </summary>
            public MemberProxy<SqlSingleDateTimeField> GetStartSlot()
            {
                return CreateMemberProxy<Builder, SqlSingleDateTimeField>(this, startAccessor
                    ?? (startAccessor = e => ref e.start));
            }

            public bool? To
            {
                get { return this.to; }
                set
                {
                    this.to = value;
                    this.SetModified();
                }
            }


            public SqlSingleDateTimeField End
            {
                get { return this.end.Value; }
                // Null is accepted here, since End is optional.
                set { this.end.SetValue(value, this); }
            }

            public TBuilder GetEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSingleDateTimeField
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.end);
            }

            public void SetEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSingleDateTimeField
            {
                this.end.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSingleDateTimeField> GetEndSlot()
            {
                return CreateMemberProxy<Builder, SqlSingleDateTimeField>(this, endAccessor
                    ?? (endAccessor = e => ref e.end));
            }

            /// <summary>
            /// For both Start and End, a nested builder takes priority over a plain value.
            /// </summary>
            protected override SqlIntervalQualifier BuildImpl()
            {
                if (this.Origin is object)
                {
                    // end is always passed as a non-null Option, so Copy replaces the origin's End
                    // with the builder's end instead of keeping it. Because the constructor loaded
                    // the origin's End, that End carries over unless it was changed.
                    return this.Origin.Copy(
                        start.Builder?.Build() ?? start.Value, 
                        to,
                        Option.New<SqlSingleDateTimeField>(end.Builder?.Build() ?? end.Value),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit receives the raw to flag and end value. Any
                    // ArgumentNullException it throws is converted below.
                    return SqlEmit.Instance.IntervalQualifier(
                                start.Builder?.Build() ?? start.Value, 
                                to,
                                end.Builder?.Build() ?? end.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    #region Backing members
    #endregion
	}
}
