/*
 * Defines the AST node for a SQL null test: the expression being tested, plus an option node that
 * tells IS NULL apart from IS NOT NULL. Callers create nodes through the validating internal
 * constructors, the Builder or Copy, while serialization and error recovery use protected
 * constructors that skip the null checks. Negation is read from the option node and decides both
 * the operator text given to visitors and the flag passed to the decomposed null test. GetSlot
 * exposes the children in the fixed order expression then option, the same order the Serializer
 * writes and reads them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Sql predicate.
	/// </summary>
	[Category("Operator", true)]
	public class SqlNullPredicate : SqlPredicate, IDynamicGrammarElement, ISqlNullCheck
	{
		public readonly SqlExpr RowValuePredicand;
		public readonly SqlNullPredicateOption NullPredicateOption ;

		public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
		{
			return NullPredicateOption.GetPartialGrammarElement(elementsContext);
		}

		public SqlExpr GetNullCheckOperand()
		{
			return RowValuePredicand;
		}

		public bool IsNegated()
		{
			// Negated only when the option is the IS NOT NULL form and its Not part is present;
			// any other option type, or an IS NOT NULL option without Not, counts as a plain IS
			// NULL.
			return NullPredicateOption is SqlNullPredicateIsNotNull isNotNull
				&& isNotNull.Not.HasValue;
		}

		public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(
			Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
		{
			// The visitor receives the operator as text, "is not null" or "is null", together with
			// the operand; the option node itself is not visited here.
			return visitor.Unary(
				IsNegated() ? "is not null" : "is null",
				RowValuePredicand);
		}

		protected internal override Snowflake.SnowConvert.Testbed.Contracts.PredicateNode
			DecomposePredicateNode(Snowflake.SnowConvert.Testbed.Contracts
				.PredicateDecompositionContext context)
		{
			// Uses the same negation test as IsNegated; the two must stay in step or visitors and
			// decomposition would disagree about the polarity.
			bool not = NullPredicateOption is SqlNullPredicateIsNotNull isNotNull
				&& isNotNull.Not.HasValue;
			return context.NullTest(this, RowValuePredicand, not);
		}

	/// <summary>
	/// Validation runs inside the chained call's argument, so a null member throws before any field
	/// is set; MemberValidation either throws or returns true, so the null branch of the
	/// conditional is never taken.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlNullPredicate(SqlExpr rowValuePredicand
		, SqlNullPredicateOption nullPredicateOption)
	: this(MemberValidation(rowValuePredicand, nullPredicateOption) 
			? rowValuePredicand : null
		, nullPredicateOption, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr rowValuePredicand
		, SqlNullPredicateOption nullPredicateOption) {
		// Reports the first null member in field order: with both arguments null, the exception
		// names RowValuePredicand.
		string param =
			 rowValuePredicand == null ? nameof(RowValuePredicand)
			: nullPredicateOption == null ? nameof(NullPredicateOption)
			: null;
		if (param != null) {
			throw new ArgumentNullException(
				param, 
				"SqlNullPredicate must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Stores members without checks; the int parameter only selects this overload, and the
	/// Serializer uses it to rebuild nodes from children it has already written.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlNullPredicate(SqlExpr rowValuePredicand
		, SqlNullPredicateOption nullPredicateOption, 
		int __filler)
	: base(0) {
		this.RowValuePredicand = rowValuePredicand;
		this.NullPredicateOption = nullPredicateOption;
	}

	[ExcludeFromCodeCoverage]
	internal SqlNullPredicate(SqlExpr rowValuePredicand
		, SqlNullPredicateOption nullPredicateOption, 
		ref LocationInfo
		locationInfo)
	: this(ref locationInfo, MemberValidation(rowValuePredicand,
		nullPredicateOption) ? rowValuePredicand
		: null, nullPredicateOption) { }

	[ExcludeFromCodeCoverage]
	protected SqlNullPredicate(ref LocationInfo locationInfo, SqlExpr rowValuePredicand
		, SqlNullPredicateOption nullPredicateOption)
	: base(ref locationInfo, false) {
		this.RowValuePredicand = rowValuePredicand;
		this.NullPredicateOption = nullPredicateOption;
	}

	[ExcludeFromCodeCoverage]
	protected SqlNullPredicate(ref LocationInfo locationInfo, bool
		isError)
	: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlNullPredicate(Sequence<PlainAtom> text)
	: base(text) { }

	/// <summary>
	/// Error node at a location, created by NodeFactory; both members stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlNullPredicate(ref LocationInfo locationInfo)
	: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected SqlNullPredicate(PlainAtom node)
	: base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType {
		get {
			return SqlConstants.NullPredicate;
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		// Slot indices follow field order and must agree with SlotCount; any index other than 0 or
		// 1 throws.
		switch (index) {
			case 0:
			return slot.Fill(this.RowValuePredicand);
			case 1:
			return slot.Fill(this.NullPredicateOption);
			default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get {
			return 2;
		}
	}

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<SqlNullPredicate,
		SqlNullPredicate.Builder> Factory {
		get {
			// Creates the factory on first access and returns that same instance on later calls.
			if (factory == null) { factory = new NodeFactory(); }
			return factory;
		}
	}

	[ExcludeFromCodeCoverage]
	public SqlNullPredicate Copy(
		SqlExpr rowValuePredicand = null, SqlNullPredicateOption nullPredicateOption = null
		, 
		ICopyTrackerTokenSource trackerTokenSource = null) {
		// A null argument means keep the current member, so Copy cannot clear a member; the result
		// is built through SqlEmit and then registered with TrackCopy.
		var result = SqlEmit.Instance.CreateNullPredicate(rowValuePredicand ?? this.RowValuePredicand
			, nullPredicateOption ?? this.NullPredicateOption);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Builds a new node with each child passed through the replacer context, instead of
		// changing this instance.
		return SqlEmit.Instance.CreateNullPredicate(ctx.Apply(this.RowValuePredicand)
			, ctx.Apply(this.NullPredicateOption));
	}

	public const string NodeName = "NullPredicate";
	protected internal override Precedence Precedence {
		get {
			return Precedence.Atomic;
		}
	}

	private const long uniqueKey = 639276723486128647L;

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlNullPredicate,
		SqlNullPredicate.Builder> {
		protected override
		SqlNullPredicate CreateErrorNode(ref LocationInfo location) {
			return new SqlNullPredicate(ref location);
		}

		protected override
		SqlNullPredicate CreateErrorNode(Sequence<PlainAtom> text) {
			return new SqlNullPredicate(text);
		}

		public override
		SqlNullPredicate.Builder CreateBuilder(SqlNullPredicate
			node) {
			return new SqlNullPredicate.Builder(node);
		}

	}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : 
		Compound.CompoundSerializer<SqlNullPredicate>
		{
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(
				SqlNullPredicate node,
				SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.RowValuePredicand);
				ctx.Write(node.NullPredicateOption);
			}

			protected override SqlNullPredicate CreateObject(
				SerializerContext ctx)
			{
				// Reads the children back in the order they were written and uses the unchecked
				// constructor.
				return new SqlNullPredicate((SqlExpr)ctx.Read(),
					(SqlNullPredicateOption)ctx.Read(),
					0);
			}
		}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlNullPredicate> {
		private Member<SqlExpr> rowValuePredicand;
		private Member<SqlNullPredicateOption> nullPredicateOption;

		/// <summary>
		/// A builder made from an existing node starts with that node's members and later takes the
		/// Copy path in BuildImpl.
		/// </summary>
		public Builder(SqlNullPredicate origin = null)
			: base(origin) {
			if (origin != null) {
				this.rowValuePredicand.Value = origin.RowValuePredicand;
				this.nullPredicateOption.Value = origin.NullPredicateOption;
			}
		}

		public override int TypeId {
			get {
				return SqlConstants.NullPredicate;
			}
		}

		public SqlExpr RowValuePredicand {
			get
			{
				return this.rowValuePredicand.Value;
			}
			set { 
				// Null is rejected when the property is set, not at build time.
				this.rowValuePredicand.SetValue(value ?? throw new ArgumentNullException(
					nameof(value), "RowValuePredicand value can't be null."), this);
			}
		}

		public TBuilder GetRowValuePredicandBuilder<TNode, TBuilder>(IBuilderFactory<TNode,
			TBuilder> factory)
		where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return this.rowValuePredicand.GetBuilder(factory, this);
		}

		public void SetRowValuePredicandBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlExpr {
			this.rowValuePredicand.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetRowValuePredicandSlot() {
			return CreateMemberProxy(this, (Builder bldr) =>
			   ref bldr.rowValuePredicand);
		}

		public SqlNullPredicateOption NullPredicateOption {
			get
			{
				return this.nullPredicateOption.Value;
			}
			set { 
				this.nullPredicateOption.SetValue(value ?? throw new ArgumentNullException(
					nameof(value), "NullPredicateOption value can't be null."), this);
			}
		}

		public TBuilder GetNullPredicateOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,
			TBuilder> factory)
		where TNode : SqlNullPredicateOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return this.nullPredicateOption.GetBuilder(factory, this);
		}

		public void SetNullPredicateOptionBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlNullPredicateOption {
			this.nullPredicateOption.SetBuilder(builder, this);
		}
		public MemberProxy<SqlNullPredicateOption> GetNullPredicateOptionSlot() {
			return CreateMemberProxy(this, (Builder bldr) =>
			   ref bldr.nullPredicateOption);
		}

		protected override SqlNullPredicate BuildImpl() {
			// With an origin, the result is a copy of it carrying the builder's current members.
			// Without one, SqlEmit builds a fresh node, and any ArgumentNullException it raises is
			// turned into the builder's missing-member exception.
			if (this.Origin != null) {
				return this.Origin.Copy(this.rowValuePredicand.GetValue()
					, this.nullPredicateOption.GetValue()
					, this.CopyTrackerToken);
			}
			try {
				return SqlEmit.Instance.NullPredicate(this.rowValuePredicand.GetValue()
					, this.nullPredicateOption.GetValue());
			} catch (ArgumentNullException ex) {
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
}
