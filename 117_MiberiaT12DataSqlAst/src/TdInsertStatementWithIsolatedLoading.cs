/*
 * Defines two SQL syntax tree nodes: an INSERT statement that carries an isolated-loading clause
 * between its start and body, and an INSERT values form made of an optional VALUES keyword and an
 * expression sequence. Each node exposes its children as numbered slots, serializes them in that
 * slot order, and is rebuilt through TdEmit when copied or replaced. A nested Builder collects
 * members one at a time, then either copies an origin node or creates a new one. Validating
 * constructors throw on missing required members, while error constructors build a node from a
 * location or raw text with no members.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// An INSERT node with three ordered children: InsertStart, WithIsolatedLoading and Body; the
    /// same order is used by the slots, the serializer and the builder.
    /// </summary>
    [CategoryAttribute("DML", true, false)]
    [GrammarElementAttribute("INSERT", true, false)]
    public class TdInsertStatementWithIsolatedLoading : SqlInsertStatement, IT12DataAst, ITdIsolatedLoadingDml
    {
    	
    	/// <summary>
    	/// Placed after InsertStart, matching slot index 1 and the second value written by the
    	/// serializer.
    	/// </summary>
    	[After(nameof(InsertStart))]
    	public readonly TdWithIsolatedLoading WithIsolatedLoading;
    	
    	/// <summary>
    	/// Every constructor that sets members refuses a null WithIsolatedLoading, but error
    	/// nodes leave it unset, so the clause is present only when the member is not null.
    	/// </summary>
    	public bool HasIsolatedLoadingClause()
    	{
    		return this.WithIsolatedLoading != null;
    	}

        public const string NodeName = "InsertStatementWithIsolatedLoading";
        /// <summary>
        /// Holds the value read from TdLanguageServices.InitToken; every instance constructor reads
        /// it, so TdLanguageServices has been touched before any node of this type exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        
        /// <summary>
        /// Runs once, on the first read of InitToken, and copies the language services token.
        /// </summary>
        static TdInsertStatementWithIsolatedLoading()
        {
            InitToken = TdLanguageServices.InitToken;
        }

		

        /// <summary>
        /// Validates before building, because the argument expression calls MemberValidation before
        /// the chained constructor runs; MemberValidation either throws or returns true, so the
        /// ternary always passes insertStart through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInsertStatementWithIsolatedLoading(SqlInsertStatementStart insertStart, TdWithIsolatedLoading withIsolatedLoading, SqlInsertStatementBody body)
			: this(MemberValidation(insertStart, withIsolatedLoading, body) ? insertStart : null, withIsolatedLoading, body, 0)
		{}

		/// <summary>
		/// Reports only the first null member, checked in the order InsertStart,
		/// WithIsolatedLoading, Body; with insertStart and body both null, the exception names
		/// InsertStart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlInsertStatementStart insertStart, TdWithIsolatedLoading withIsolatedLoading, SqlInsertStatementBody body)
		{
			string memberName = insertStart == null ? "InsertStart" : withIsolatedLoading == null ? "WithIsolatedLoading" : body == null ? "Body" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "TdInsertStatementWithIsolatedLoading must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without checking; the unused int only sets this overload apart from the
		/// validating one, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdInsertStatementWithIsolatedLoading(SqlInsertStatementStart insertStart, TdWithIsolatedLoading withIsolatedLoading, SqlInsertStatementBody body, int __filler)
			: base(insertStart, body, 0)
		{
			var init = InitToken;
			this.WithIsolatedLoading = withIsolatedLoading;
		}

        /// <summary>
        /// Same validation as the constructor without a location, but the location is passed on to
        /// the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TdInsertStatementWithIsolatedLoading(SqlInsertStatementStart insertStart, TdWithIsolatedLoading withIsolatedLoading, SqlInsertStatementBody body, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(insertStart, withIsolatedLoading, body) ? insertStart : null, withIsolatedLoading, body)
        {}

		[ExcludeFromCodeCoverage]
        protected TdInsertStatementWithIsolatedLoading(ref LocationInfo locationInfo, SqlInsertStatementStart insertStart, TdWithIsolatedLoading withIsolatedLoading, SqlInsertStatementBody body)
			: base(ref locationInfo, insertStart, body)
		{
			var init = InitToken;
			this.WithIsolatedLoading = withIsolatedLoading;
		}


		/// <summary>
		/// Leaves WithIsolatedLoading null, which is the case HasIsolatedLoadingClause reports as
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdInsertStatementWithIsolatedLoading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var init = InitToken;
		}
		/// <summary>
		/// Error node built from raw text atoms; no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TdInsertStatementWithIsolatedLoading(Sequence<PlainAtom> text) : base(text)
		{
			var init = InitToken;
		}
		/// <summary>
		/// Error node for a location; isError is fixed to true, and NodeFactory uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TdInsertStatementWithIsolatedLoading(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			var init = InitToken;
		}
		[ExcludeFromCodeCoverage]
        protected TdInsertStatementWithIsolatedLoading(PlainAtom node)
            : base(node) 
        {
            var init = InitToken;
        }

        /// <summary>
        /// Type id shared with Builder.TypeId, so a builder and the node it produces report the
        /// same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.InsertStatementWithIsolatedLoading; } }

		/// <summary>
		/// Indices 0 to 2 return the children in declaration order; any other index throws, in line
		/// with SlotCount being 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
			switch (index)
			{
                case 0: return slot.Fill(this.InsertStart);
                case 1: return slot.Fill(this.WithIsolatedLoading);
                case 2: return slot.Fill(this.Body);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		

		/// <summary>
		/// Created on the first read and cached in the static field below; later reads return the
		/// same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdInsertStatementWithIsolatedLoading, Builder> Factory
		{
			get { return factory == null ? factory = new NodeFactory() : factory; }
		}
		private static NodeFactory factory;
		/// <summary>
		/// Supplies error nodes from a location or from text, and builders seeded with an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdInsertStatementWithIsolatedLoading, Builder>
		{
			protected override TdInsertStatementWithIsolatedLoading CreateErrorNode(ref LocationInfo location)
			{
				return new TdInsertStatementWithIsolatedLoading(ref location);
			}
            protected override TdInsertStatementWithIsolatedLoading CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdInsertStatementWithIsolatedLoading(text);
			}
			public override Builder CreateBuilder(TdInsertStatementWithIsolatedLoading node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// A null argument keeps this node's child, so null can't be used to clear a member; the
		/// result is built through TdEmit and then registered with the tracker.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdInsertStatementWithIsolatedLoading Copy(SqlInsertStatementStart insertStart = null, TdWithIsolatedLoading withIsolatedLoading = null, SqlInsertStatementBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateInsertStatementWithIsolatedLoading(insertStart ?? this.InsertStart, withIsolatedLoading ?? this.WithIsolatedLoading, body ?? this.Body); 
            TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the context to each child and builds a fresh node from the results, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
			=> TdEmit.Instance.CreateInsertStatementWithIsolatedLoading(ctx.Apply(this.InsertStart), ctx.Apply(this.WithIsolatedLoading), ctx.Apply(this.Body));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		/// <summary>
		/// Registered for discovery through the Export attribute; the Key constant identifies this
		/// node type to the serialization layer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdInsertStatementWithIsolatedLoading>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order, because the reads are positional.
			/// </summary>
			protected override void WriteChildren(TdInsertStatementWithIsolatedLoading node, SerializerContext ctx)
			{
				ctx.Write(node.InsertStart);
				ctx.Write(node.WithIsolatedLoading);
				ctx.Write(node.Body);
			}
			/// <summary>
			/// Uses the unvalidated constructor, so a stream holding a null child yields a node
			/// with that member unset instead of throwing.
			/// </summary>
			protected override TdInsertStatementWithIsolatedLoading CreateObject(SerializerContext ctx)
			{
				return new TdInsertStatementWithIsolatedLoading((SqlInsertStatementStart)ctx.Read(), (TdWithIsolatedLoading)ctx.Read(), (SqlInsertStatementBody)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723623904666L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdInsertStatementWithIsolatedLoading>
		{
			/// <summary>
			/// With an origin, the three members start from the origin's children; without one they
			/// start empty, and building fails unless each is set.
			/// </summary>
			public Builder(TdInsertStatementWithIsolatedLoading origin = null) : base(origin)
			{
				if (origin != null)
				{
                    this.insertStart.Value = origin.InsertStart;
                    this.withIsolatedLoading.Value = origin.WithIsolatedLoading;
                    this.body.Value = origin.Body;
				}			
			}

			public override int TypeId { get { return TdConstants.InsertStatementWithIsolatedLoading; } }
			
			public SqlInsertStatementStart InsertStart
			{
				get { return this.insertStart.Value; }
				// Rejects null, so a member can only be missing by never being assigned.
				set { this.insertStart.SetValue(value ?? throw new ArgumentNullException("value", "InsertStart value can't be null."), this); }
			}
			private Member<SqlInsertStatementStart> insertStart;
			/// <summary>
			/// Returns a child builder for InsertStart created by the given factory, through the
			/// base builder's member handling.
			/// </summary>
			public TBuilder GetInsertStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertStatementStart where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder<SqlInsertStatementStart, TNode, TBuilder>(factory, ref this.insertStart);
			}
			public void SetInsertStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertStatementStart
			{
				this.insertStart.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertStatementStart> GetInsertStartSlot()
			{
				// The proxy reaches the member by reference, so writes through it change this
				// builder's field directly.
				return BaseBuilder.CreateMemberProxy<Builder, SqlInsertStatementStart>(this, 
					b => ref b.insertStart);
			}
			
			public TdWithIsolatedLoading WithIsolatedLoading
			{
				get { return this.withIsolatedLoading.Value; }
				set { this.withIsolatedLoading.SetValue(value ?? throw new ArgumentNullException("value", "WithIsolatedLoading value can't be null."), this); }
			}
			private Member<TdWithIsolatedLoading> withIsolatedLoading;
			public TBuilder GetWithIsolatedLoadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdWithIsolatedLoading where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder<TdWithIsolatedLoading, TNode, TBuilder>(factory, ref this.withIsolatedLoading);
			}
			public void SetWithIsolatedLoadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdWithIsolatedLoading
			{
				this.withIsolatedLoading.SetBuilder(builder, this);
			}
			public MemberProxy<TdWithIsolatedLoading> GetWithIsolatedLoadingSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdWithIsolatedLoading>(this, 
					b => ref b.withIsolatedLoading);
			}
			
			public SqlInsertStatementBody Body
			{
				get { return this.body.Value; }
				set { this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
			}
			private Member<SqlInsertStatementBody> body;
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertStatementBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder<SqlInsertStatementBody, TNode, TBuilder>(factory, ref this.body);
			}
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertStatementBody
			{
				this.body.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertStatementBody> GetBodySlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlInsertStatementBody>(this, 
					b => ref b.body);
			}
			
			/// <summary>
			/// With an origin, a Copy is made; insertStart and body come from GetValue, while
			/// withIsolatedLoading prefers a child builder's result and otherwise falls back to its
			/// stored value. A member still null is kept from the origin, because Copy treats null
			/// as "unchanged".
			/// </summary>
			protected override TdInsertStatementWithIsolatedLoading BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						insertStart: this.insertStart.GetValue(),
						withIsolatedLoading: this.withIsolatedLoading.Builder?.Build() ?? this.withIsolatedLoading.Value,
						body: this.body.GetValue(),
						trackerTokenSource: this.CopyTrackerToken);
				}
				else
				{
                    // Without an origin, a missing member surfaces as ArgumentNullException from
                    // TdEmit and is rethrown as the builder's missing-member exception.
                    try {
					    return TdEmit.Instance.InsertStatementWithIsolatedLoading(insertStart: this.insertStart.GetValue(),
					    	body: this.body.GetValue(),
					    	withIsolatedLoading: this.withIsolatedLoading.Builder?.Build() ?? this.withIsolatedLoading.Value);
                    } catch (ArgumentNullException e) {
                        throw this.GetMissingMemberException(e);
                    }
				}
			}
		}
    }
	
    /// <summary>
    /// A VALUES insert form whose keyword is optional and whose expression sequence is required.
    /// </summary>
    public class TdInsertValuesSequence : TdInsertIntoValues
    {
    	
        /// <summary>
        /// Empty when the source had no VALUES keyword; the node is still valid without it.
        /// </summary>
        public readonly Option<SqlKeyword> Values;
        
        public readonly TdExpressionSequence ValuesSequence;

        public const string NodeName = "InsertValuesSequence";

		/// <summary>
		/// Only ValuesSequence is checked; an empty Values option is allowed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdExpressionSequence valuesSequence)
		{
			string memberName = valuesSequence == null ? "ValuesSequence" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "TdInsertValuesSequence must not contain null members.");
			return true;
		}

		/// <summary>
		/// Validates first; when validation passes, the ternary passes values through unchanged, so
		/// default is never reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdInsertValuesSequence(Option<SqlKeyword> values, TdExpressionSequence valuesSequence) : this(MemberValidation(valuesSequence) ? values : default, valuesSequence, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdInsertValuesSequence(Option<SqlKeyword> values, TdExpressionSequence valuesSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valuesSequence) ? values : default, valuesSequence) { }

		/// <summary>
		/// Skips validation and is used by the serializer; base(0) calls the base's location-free
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdInsertValuesSequence(Option<SqlKeyword> values, TdExpressionSequence valuesSequence, int __filler)
			: base(0)
		{
			this.Values = values;
			this.ValuesSequence = valuesSequence;
		}

		/// <summary>
		/// Marked explicitly as not an error, unlike the location-only constructor further down,
		/// which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TdInsertValuesSequence(ref LocationInfo locationInfo, Option<SqlKeyword> values, TdExpressionSequence valuesSequence)
			: base(ref locationInfo, isError: false)
		{
			this.Values = values;
			this.ValuesSequence = valuesSequence;
		}


		[ExcludeFromCodeCoverage]
        protected TdInsertValuesSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
        protected internal TdInsertValuesSequence(Sequence<PlainAtom> text) : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
        protected internal TdInsertValuesSequence(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
        protected TdInsertValuesSequence(PlainAtom node)
            : base(node) 
        {
        }

        /// <summary>
        /// Type id shared with the nested Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.InsertValuesSequence; } }

		/// <summary>
		/// Slot 0 is filled by the option itself, so an absent keyword is handled by Option rather
		/// than by this switch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
			switch (index)
			{
                case 0: return this.Values.Fill(ref slot);
                case 1: return slot.Fill(this.ValuesSequence);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		

		/// <summary>
		/// Created on first read and cached, in the same way as the factory of the INSERT statement
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdInsertValuesSequence, Builder> Factory
		{
			get { return factory == null ? factory = new NodeFactory() : factory; }
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdInsertValuesSequence, Builder>
		{
			protected override TdInsertValuesSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdInsertValuesSequence(ref location);
			}
            protected override TdInsertValuesSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdInsertValuesSequence(text);
			}
			public override Builder CreateBuilder(TdInsertValuesSequence node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The bool? argument picks the keyword: null keeps this.Values, true sets the VALUES
		/// keyword, and false clears it to Option.Empty. For example, Copy(values: false) on a node
		/// that has VALUES returns one without it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdInsertValuesSequence Copy(bool? values = default, TdExpressionSequence valuesSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateInsertValuesSequence(values.HasValue ? (values.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Values : Option.Empty) : this.Values, valuesSequence ?? this.ValuesSequence); 
            TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds from the context-applied option and sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
			=> TdEmit.Instance.CreateInsertValuesSequence(ctx.Apply(this.Values), ctx.Apply(this.ValuesSequence));

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdInsertValuesSequence>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The option writes itself before the sequence; CreateObject reads the option first
			/// with Option&lt;SqlKeyword&gt;.Read, so both sides must keep this order.
			/// </summary>
			protected override void WriteChildren(TdInsertValuesSequence node, SerializerContext ctx)
			{
				node.Values.Serialize(ctx);
				ctx.Write(node.ValuesSequence);
			}
			protected override TdInsertValuesSequence CreateObject(SerializerContext ctx)
			{
				return new TdInsertValuesSequence(Option<SqlKeyword>.Read(ctx), (TdExpressionSequence)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723623905768L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdInsertValuesSequence>
		{
			/// <summary>
			/// values is set only when the origin has the keyword; otherwise it stays null, and
			/// Copy treats null as keeping the origin's empty option.
			/// </summary>
			public Builder(TdInsertValuesSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Values.HasValue)
					{
						this.values = origin.Values.HasValue;
					}
                    this.valuesSequence.Value = origin.ValuesSequence;
				}			
			}

			public override int TypeId { get { return TdConstants.InsertValuesSequence; } }
			
			/// <summary>
			/// Three states: null leaves the keyword unchanged when an origin exists, true adds it,
			/// and false removes it.
			/// </summary>
			public bool? Values
			{
				get { return this.values; }
				// A plain field rather than a Member, so the setter marks the builder modified
				// itself.
				set { this.values = value; this.SetModified(); }
			}
			private bool? values;
			
			public TdExpressionSequence ValuesSequence
			{
				get { return this.valuesSequence.Value; }
				set { this.valuesSequence.SetValue(value ?? throw new ArgumentNullException("value", "ValuesSequence value can't be null."), this); }
			}
			private Member<TdExpressionSequence> valuesSequence;
			public TBuilder GetValuesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdExpressionSequence where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder<TdExpressionSequence, TNode, TBuilder>(factory, ref this.valuesSequence);
			}
			/// <summary>
			/// Shortcut that uses TdExpressionSequence.Factory, so the caller doesn't supply a
			/// factory.
			/// </summary>
			public TdExpressionSequence.Builder GetValuesSequenceBuilder()
			{
				return this.GetValuesSequenceBuilder<TdExpressionSequence, TdExpressionSequence.Builder>(TdExpressionSequence.Factory);
			}
			public void SetValuesSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdExpressionSequence
			{
				this.valuesSequence.SetBuilder(builder, this);
			}
			public MemberProxy<TdExpressionSequence> GetValuesSequenceSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdExpressionSequence>(this, 
					b => ref b.valuesSequence);
			}
			
			/// <summary>
			/// Both paths take the sequence from a child builder when one exists, and otherwise use
			/// the stored value. The origin path goes through Copy, so a null values flag keeps the
			/// origin's keyword.
			/// </summary>
			protected override TdInsertValuesSequence BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						values: this.values,
						valuesSequence: this.valuesSequence.Builder?.Build() ?? this.valuesSequence.Value,
						trackerTokenSource: this.CopyTrackerToken);
				}
				else
				{
                    // Passes the builder's comments along, which the origin path doesn't. A
                    // missing sequence becomes ArgumentNullException, and that is turned into the
                    // missing-member exception.
                    try {
					    return TdEmit.Instance.InsertValuesSequence(
					    	values: this.values,
					    	valuesSequence: this.valuesSequence.Builder?.Build() ?? this.valuesSequence.Value,
					    	comments: this.Comments);
                    } catch (ArgumentNullException e) {
                        throw this.GetMissingMemberException(e);
                    }
				}
			}
		}
    }
}
