/*
 * Two immutable syntax-tree node types for a PostgreSQL cursor OPEN statement that can carry a
 * bound value. PgCursorOpenBound extends SqlOpenStatement with an optional PgCursorOpenBoundValue
 * that sits after the cursor name. PgCursorOpenBoundValue holds one choice between a
 * PgArgumentAssignment and a SqlArgumentList. Each type exposes its children through numbered
 * slots, a lazily created factory for error nodes and builders, Copy and Replace methods that
 * rebuild through PgEmit.Instance, and a serializer that writes the children in slot order and
 * reads them back in that same order. Each Builder gathers members, possibly starting from an
 * existing node, and either copies that origin or emits a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using LocationInfo = Zenletia.Common.AST.LocationInfo;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Open and CursorName are required, and the internal constructors check them through
	/// MemberValidation; CursorValue and Using are optional members.
	/// </summary>
	public class PgCursorOpenBound : SqlOpenStatement, IPgAst
	{
        /// <summary>
        /// Optional member held in slot 2, directly after CursorName in slot 1; it is absent when
        /// the statement has no bound value.
        /// </summary>
        [After("CursorName")]
        public readonly Option<PgCursorOpenBoundValue> CursorValue;
        public const string NodeName = "CursorOpenBound";
        /// <summary>
        /// Set by the static constructor from PgLanguageServices.InitToken, so initializing this
        /// type also initializes PgLanguageServices; the instance constructors only read it into a
        /// discard.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723731811237L;

		/// <summary>
		/// Validation runs inside the constructor initializer, before any base constructor.
		/// MemberValidation throws on null, so the ternary always passes open on. The trailing 0
		/// selects the protected overload, whose signature would otherwise be the same as this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PgCursorOpenBound(
            SqlKeyword open, SqlName cursorName, Option<PgCursorOpenBoundValue> cursorValue, Option<SqlUsing> @using)
            : this(MemberValidation(open, cursorName) ? open : default, cursorName, cursorValue, @using, 0)
        {
        }

		[ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword open, SqlName cursorName)
        {
            // Open is checked first, so when both members are null the exception names "Open". The
            // string becomes the ArgumentNullException parameter name.
            string msg = open == null
                ? "Open" : cursorName == null
                ? "CursorName" : null;
            if (msg != null)
                throw new ArgumentNullException(msg, $"{nameof(PgCursorOpenBound)} must not contain null members.");
            // Returns true only so that the check can be used as the condition of a ternary in a
            // constructor initializer.
            return true;
        }

		/// <summary>
		/// Does no null checks. Serializer.CreateObject and the validated internal constructor
		/// reach the base constructor through this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBound(SqlKeyword open, SqlName cursorName, Option<PgCursorOpenBoundValue> cursorValue, Option<SqlUsing> @using, int __filler)
            : base(open, cursorName, @using, default)
        {
            // This read has no effect on the result. The static field is only touched.
            _ = InitToken;
            this.CursorValue = cursorValue;
        }

		/// <summary>
		/// Same validation as the overload above, but also records source location through the ref
		/// LocationInfo overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PgCursorOpenBound(
            SqlKeyword open, SqlName cursorName, Option<PgCursorOpenBoundValue> cursorValue, Option<SqlUsing> @using, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(open, cursorName) ? open : default, cursorName, cursorValue, @using)
        {
        }
		
		/// <summary>
		/// Unvalidated. The location is passed to the base constructor together with the members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBound(ref LocationInfo locationInfo,
            SqlKeyword open, SqlName cursorName, Option<PgCursorOpenBoundValue> cursorValue, Option<SqlUsing> @using)
            : base(ref locationInfo, open, cursorName, @using)
        {
            _ = InitToken;
            this.CursorValue = cursorValue;
        }

		/// <summary>
		/// Error-node form. CursorValue is not assigned, so it keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBound(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = PgCursorOpenBound.InitToken;
        }

		/// <summary>
		/// Error node built from raw atoms. NodeFactory.CreateErrorNode(text) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PgCursorOpenBound(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = PgCursorOpenBound.InitToken;
        }

		/// <summary>
		/// Error node with isError fixed to true. NodeFactory.CreateErrorNode(location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PgCursorOpenBound(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = PgCursorOpenBound.InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBound(PlainAtom node)
            : base(node)
        {
			_ = PgCursorOpenBound.InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CursorOpenBound;
            }
        }

        /// <summary>
        /// Slot order is Open, CursorName, CursorValue, Using, and it matches the serializer's
        /// write order. The optional members fill through their Option, so slots 2 and 3 handle
        /// absence themselves. Any index outside 0 to 3 throws, which keeps this method in step
        /// with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Open);
                case 1: return slot.Fill(this.CursorName);
                case 2: return this.CursorValue.Fill(ref slot);
                case 3: return this.Using.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 4;
            }
        }

		/// <summary>
		/// Creates error nodes through the protected error constructors, and Builders that start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgCursorOpenBound, Builder>
        {
            protected override PgCursorOpenBound CreateErrorNode(ref LocationInfo location)
            {
                return new PgCursorOpenBound(ref location);
            }

            protected override PgCursorOpenBound CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCursorOpenBound(text);
            }

            public override Builder CreateBuilder(PgCursorOpenBound node)
            {
                return new Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        public static Factory<PgCursorOpenBound, Builder> Factory
        {
            get
            {
                // Lazy creation: the first read stores the NodeFactory, and later reads return the
                // same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

		/// <summary>
		/// Open is always taken from this node and cannot be changed here. A null cursorName keeps
		/// the current one. For the optional members, a null Nullable keeps the current member,
		/// while any Option passed in replaces it, including one that holds no value, which clears
		/// the member. The new node is then registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public PgCursorOpenBound Copy(SqlName cursorName = null, Option<PgCursorOpenBoundValue>? cursorValue = null, Option<SqlUsing>? @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateCursorOpenBound(
                this.Open, 
                cursorName ?? this.CursorName, cursorValue.HasValue ? cursorValue.Value : this.CursorValue,
                @using.HasValue ? @using.Value : this.Using);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and emits a new node
            // from the results.
            return PgEmit.Instance.CreateCursorOpenBound(
                 
                 ctx.Apply<SqlKeyword>(this.Open), 
                 ctx.Apply<SqlName>(this.CursorName), 
                 ctx.Apply<PgCursorOpenBoundValue>(this.CursorValue), 
                 ctx.Apply<SqlUsing>(this.Using));
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so MEF composition can find it without a direct
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCursorOpenBound>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject. Options serialize
            /// themselves, so their presence is recorded as well.
            /// </summary>
            protected override void WriteChildren(PgCursorOpenBound node, SerializerContext ctx)
            {
                ctx.Write(node.Open);
                ctx.Write(node.CursorName);
                node.CursorValue.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            protected override PgCursorOpenBound CreateObject(SerializerContext ctx)
            {
                // Reads the four children in write order and uses the unvalidated constructor
                // through the trailing 0, so MemberValidation does not run on deserialized data.
                return new PgCursorOpenBound((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<PgCursorOpenBoundValue>.Read(ctx), Option<SqlUsing>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }

        /// <summary>
        /// Runs once, before the first use of the type, and links its initialization to
        /// PgLanguageServices.
        /// </summary>
        static PgCursorOpenBound()
        {
            PgCursorOpenBound.InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Holds no Open member. When there is an origin, Copy keeps the origin's Open. Otherwise
        /// PgEmit.Instance.CursorOpenBound is called without one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCursorOpenBound>
        {
            Member<SqlName> cursorName;
            Member<PgCursorOpenBoundValue> cursorValue;
            Member<SqlUsing> @using;

            /// <summary>
            /// Optional members are copied only when the origin has them, so an absent CursorValue
            /// or Using stays unset in the builder.
            /// </summary>
            public Builder(PgCursorOpenBound origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.cursorName.Value = origin.CursorName;
	                if (origin.CursorValue.HasValue) this.cursorValue.Value = origin.CursorValue.Value;
                    if (origin.Using.HasValue) this.@using.Value = origin.Using.Value;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CursorOpenBound; }
            }

            public SqlName CursorName
            {
                get { return this.cursorName.Value; }
                set
                {
                    // Null is rejected by the throw expression before SetValue runs, so the member
                    // never holds a null cursor name.
                    this.cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CursorName)} value can't be null."), this);
                }
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a nested builder from the given factory and stores it in the
                // cursorName member, where BuildImpl reads it through GetValue.
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's cursorName
                // member in place.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.cursorName);
            }

            public PgCursorOpenBoundValue CursorValue
            {
                get { return this.cursorValue.Value; }
                set
                {
                    // Null is accepted here because CursorValue is optional.
                    this.cursorValue.SetValue(value, this);
                }
            }

            public TBuilder GetCursorValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgCursorOpenBoundValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PgCursorOpenBoundValue, TNode, TBuilder>(factory, ref this.cursorValue);
            }

            public PgCursorOpenBoundValue.Builder GetCursorValueBuilder()
            {
                // Convenience overload that uses the node type's own Factory.
                return this.GetCursorValueBuilder(PgCursorOpenBoundValue.Factory);
            }

            public void SetCursorValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgCursorOpenBoundValue
            {
                this.cursorValue.SetBuilder(builder, this);
            }

            public MemberProxy<PgCursorOpenBoundValue> GetCursorValueSlot()
            {
                return CreateMemberProxy<Builder, PgCursorOpenBoundValue>(this, builder => ref builder.cursorValue);
            }

            public SqlUsing Using
            {
                get { return this.@using.Value; }
                set
                {
                    // Null is accepted here because USING is optional.
                    this.@using.SetValue(value, this);
                }
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref this.@using);
            }

            public SqlUsing.Builder GetUsingBuilder()
            {
                return this.GetUsingBuilder(SqlUsing.Factory);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUsing
            {
                this.@using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, builder => ref builder.@using);
            }

            /// <summary>
            /// For each optional member, a nested builder's output takes priority over a stored
            /// value.
            /// </summary>
            protected override PgCursorOpenBound BuildImpl()
            {
                // On the origin path every optional member is passed inside a non-null Nullable,
                // so Copy replaces both optional members with the builder's content. Members the
                // builder did not change still reproduce the origin's, because the constructor
                // loaded them.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.cursorName.GetValue(), 
                        Option.New(this.cursorValue.Builder?.Build() ?? this.cursorValue.Value), 
                        Option.New(this.@using.Builder?.Build() ?? this.@using.Value), 
                        this.CopyTrackerToken
                        );
                try
                {
                    // Named arguments pass the builder's comments along as well. A missing
                    // required member shows up as an ArgumentNullException.
                    return PgEmit.Instance.CursorOpenBound(
                        this.cursorName.GetValue(), cursorValue: this.cursorValue.Builder?.Build() ?? this.cursorValue.Value, @using: this.@using.Builder?.Build() ?? this.@using.Value, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the base builder's missing-member
                    // exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

	/// <summary>
	/// Holds exactly one child, Expression, which is either an argument assignment or an argument
	/// list.
	/// </summary>
	public class PgCursorOpenBoundValue : PgCompound
	{
        public readonly Choice<PgArgumentAssignment, SqlArgumentList> Expression;
		public const string NodeName = "CursorOpenBoundValue";
        static NodeFactory factory;
        const long uniqueKey = 639276723731813067L;

		[ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<PgArgumentAssignment, SqlArgumentList> expression)
        {

            // Only the chosen value is checked. A Choice whose Value is null fails with the
            // parameter name "Expression".
            string msg = expression.Value == null ? "Expression" : null;
            if (msg != null)
                throw new ArgumentNullException(msg, $"{nameof(PgCursorOpenBoundValue)} must not contain null members.");
            return true;
        }

		/// <summary>
		/// Validates, then passes 0 to reach the unvalidated protected overload with the same
		/// member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList> expression) : this(MemberValidation(expression) ? expression : default, 0) { }

		/// <summary>
		/// Same check as above, but also records source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList> expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? expression : default) { }

		/// <summary>
		/// Unvalidated; Serializer.CreateObject also uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList> expression, int __filler)
            : base(0)
        {
            this.Expression = expression;
        }

		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBoundValue(ref LocationInfo locationInfo,
                        Choice<PgArgumentAssignment, SqlArgumentList> expression)
			: base(ref locationInfo, false)
        {
            this.Expression = expression;
        }

		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBoundValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

		[ExcludeFromCodeCoverage]
        protected internal PgCursorOpenBoundValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		[ExcludeFromCodeCoverage]
        protected internal PgCursorOpenBoundValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage]
        protected PgCursorOpenBoundValue(PlainAtom node)
            : base(node)
        {
        }

		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CursorOpenBoundValue;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, and it must agree with SlotCount of 1.
            if (index == 0) return this.Expression.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

		[ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgCursorOpenBoundValue, PgCursorOpenBoundValue.Builder>
        {
            protected override PgCursorOpenBoundValue CreateErrorNode(ref LocationInfo location)
            {
                return new PgCursorOpenBoundValue(ref location);
            }

            protected override PgCursorOpenBoundValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCursorOpenBoundValue(text);
            }

            public override PgCursorOpenBoundValue.Builder CreateBuilder(PgCursorOpenBoundValue node)
            {
                return new PgCursorOpenBoundValue.Builder(node);
            }
        }

		[ExcludeFromCodeCoverage]
        public static Factory<PgCursorOpenBoundValue, PgCursorOpenBoundValue.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

		/// <summary>
		/// An argument with Kind 0 keeps the current Expression, and any other Kind replaces it.
		/// The copy is then tracked like the outer node's copies.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public PgCursorOpenBoundValue Copy(Choice<PgArgumentAssignment, SqlArgumentList> expression = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateCursorOpenBoundValue(
                expression.Kind == 0 ? this.Expression : expression);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer receives both alternative types, so it can substitute either branch of
            // the choice.
            return PgEmit.Instance.CreateCursorOpenBoundValue(
                 ctx.Apply<PgArgumentAssignment, SqlArgumentList>(this.Expression));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCursorOpenBoundValue>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PgCursorOpenBoundValue node, SerializerContext ctx)
            {
                // The Choice serializes itself, including which alternative it holds, and
                // CreateObject reads it back in the same form.
                node.Expression.Serialize(ctx);
            }

            protected override PgCursorOpenBoundValue CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so a null choice value read from the
                // stream is not rejected here.
                return new PgCursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCursorOpenBoundValue>
        {
            /// <summary>
            /// Holds the current choice. The constructor loads it from the origin when there is
            /// one.
            /// </summary>
            Choice<PgArgumentAssignment, SqlArgumentList> expression;
            /// <summary>
            /// Created lazily by ExpressionBuilder. When it exists at build time, its output
            /// replaces expression.
            /// </summary>
            ChoiceBuilder<PgArgumentAssignment, SqlArgumentList> expressionBuilder;

            public Builder(PgCursorOpenBoundValue origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expression = origin.Expression;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CursorOpenBoundValue; }
            }

            public ChoiceBuilder<PgArgumentAssignment, SqlArgumentList> ExpressionBuilder
            {
                get
                {
                    // The first read creates a choice builder seeded from the current expression,
                    // and later reads reuse it until Expression is set again.
                    return this.expressionBuilder ?? (this.expressionBuilder = this.CreateChoiceBuilder(this.expression));
                }
            }

            public Choice<PgArgumentAssignment, SqlArgumentList> Expression
            {
                get { return this.expression; }
                set
                {
                    // A null value is rejected only for a new node. With an origin, the check is
                    // skipped.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(Expression)} value can't be null.");
                    this.expression = value;
                    base.SetModified();
                    // Dropping the nested builder keeps a stale builder from overriding the value
                    // just set when BuildImpl runs.
                    this.expressionBuilder = null;
                }
            }

            protected override PgCursorOpenBoundValue BuildImpl()
            {
                // The assignment inside the condition stores the nested builder's result back into
                // expression before Copy receives it.
                if (this.Origin != null)
                    return this.Origin.Copy((this.expressionBuilder != null ? this.expression = this.expressionBuilder.Build() : this.expression), this.CopyTrackerToken);
                try
                {
					var emit = PgEmit.Instance;
                    // Uses the same nested-builder precedence as the origin path. A missing
                    // expression surfaces as an ArgumentNullException.
                    return emit.CursorOpenBoundValue((this.expressionBuilder != null ? this.expression = this.expressionBuilder.Build() : this.expression));
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
