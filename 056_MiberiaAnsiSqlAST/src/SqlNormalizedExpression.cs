/*
 * Defines the AST node for the SQL IS [NOT] [normal form] NORMALIZED predicate: a required
 * operand, the required IS and NORMALIZED keywords, and optional NOT and normal-form parts held as
 * Option values. The validating constructors check only the three required members, while
 * serialization and error recovery use unchecked protected constructors. GetSlot, WriteChildren
 * and CreateObject all walk the members in the same five-position order, and the optional parts
 * fill or serialize themselves. Copy and the builder's origin path keep the IS and NORMALIZED
 * keywords of the source node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
public class SqlNormalizedExpression : SqlPredicate {
	public readonly SqlExpr Left;
	public readonly SqlKeyword Is;
	public readonly Option<SqlNotKeywordBase> Not;
	public readonly Option<SqlNormalForm> NormalForm;
	public readonly SqlKeyword Normalized;

	/// <summary>
	/// Validation runs in the chained call's argument. It throws on a null Left, Is or Normalized
	/// before any field is set and otherwise returns true, so the null branch is never reached; Not
	/// and NormalForm are not checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlNormalizedExpression(SqlExpr left
		, SqlKeyword @is
		, Option<SqlNotKeywordBase> not
		, Option<SqlNormalForm> normalForm
		, SqlKeyword normalized)
	: this(MemberValidation(left, @is, normalized)
			? left : null
		, @is
		, not
		, normalForm
		, normalized, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr left
		, SqlKeyword @is, SqlKeyword normalized) {
		// Names the first null member in the order Left, Is, Normalized; for example, with both Is
		// and Normalized null it reports Is.
		string param =
			 left == null ? nameof(Left)
			: @is == null ? nameof(Is)
			: normalized == null ? nameof(Normalized)
			: null;
		if (param != null) {
			throw new ArgumentNullException(
				param, 
				"SqlNormalizedExpression must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Unchecked store used by the Serializer; the int parameter only selects this overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlNormalizedExpression(SqlExpr left, SqlKeyword @is, Option<
		SqlNotKeywordBase> not, Option<SqlNormalForm> normalForm, SqlKeyword 
		normalized, 
		int __filler)
	: base(0) {
		this.Left = left;
		this.Is = @is;
		this.Not = not;
		this.NormalForm = normalForm;
		this.Normalized = normalized;
	}

	[ExcludeFromCodeCoverage]
	internal SqlNormalizedExpression(SqlExpr left, SqlKeyword @is, Option<
		SqlNotKeywordBase> not, Option<SqlNormalForm> normalForm, 
		SqlKeyword normalized, ref LocationInfo 
		locationInfo)
	: this(ref locationInfo, MemberValidation(left, @is, normalized) ? left 
		: null, @is, not, normalForm, normalized) { }

	[ExcludeFromCodeCoverage]
	protected SqlNormalizedExpression(ref LocationInfo locationInfo, SqlExpr 
		left, SqlKeyword @is, Option<SqlNotKeywordBase> not, 
		Option<SqlNormalForm> normalForm, SqlKeyword normalized)
	: base(ref locationInfo, false) {
		this.Left = left;
		this.Is = @is;
		this.Not = not;
		this.NormalForm = normalForm;
		this.Normalized = normalized;
	}

	[ExcludeFromCodeCoverage]
	protected SqlNormalizedExpression(ref LocationInfo locationInfo, bool 
		isError)
	: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlNormalizedExpression(Sequence<PlainAtom> text)
	: base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlNormalizedExpression(ref LocationInfo locationInfo)
	: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected SqlNormalizedExpression(PlainAtom node)
	: base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType {
		get {
			return SqlConstants.NormalizedExpression;
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		// Optional members fill the slot through their own Fill, so Option handles an absent NOT
		// or normal form; indices above 4 throw, in line with SlotCount 5.
		switch (index) {
			case 0:
			return slot.Fill(this.Left);
			case 1:
			return slot.Fill(this.Is);
			case 2:
			return this.Not.Fill(ref slot);
			case 3:
			return this.NormalForm.Fill(ref slot);
			case 4:
			return slot.Fill(this.Normalized);
			default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get {
			return 5;
		}
	}

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<SqlNormalizedExpression,
		SqlNormalizedExpression.Builder> Factory {
		get {
			if (factory == null) { factory = new NodeFactory(); }
			return factory;
		}
	}

	[ExcludeFromCodeCoverage]
	public SqlNormalizedExpression Copy(
		SqlExpr left = null, Option<SqlNotKeywordBase>? not = null
		, Option<SqlNormalForm>? normalForm = null, 
		ICopyTrackerTokenSource trackerTokenSource = null) {
		// A null argument keeps the current value, whereas an Option with no value clears that
		// part; Is and Normalized are always reused from this node.
		var result = SqlEmit.Instance.CreateNormalizedExpression(
			left ?? this.Left, this.Is, not ?? this.Not, normalForm ?? 
			this.NormalForm, this.Normalized);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Every member, the optional ones included, is passed through the replacer context to
		// build the new node.
		return SqlEmit.Instance.CreateNormalizedExpression(ctx.Apply(this.Left)
			, ctx.Apply(this.Is), ctx.Apply(this.Not), ctx.Apply(this.NormalForm)
			, ctx.Apply(this.Normalized));
	}

	public const string NodeName = "NormalizedExpression";
	protected internal override Precedence Precedence {
		get {
			return Precedence.Atomic;
		}
	}

	private const long uniqueKey = 639276723486127505L;

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlNormalizedExpression,
		SqlNormalizedExpression.Builder> {
		protected override
		SqlNormalizedExpression CreateErrorNode(ref LocationInfo location) {
			return new SqlNormalizedExpression(ref location);
		}

		protected override
		SqlNormalizedExpression CreateErrorNode(Sequence<PlainAtom> text) {
			return new SqlNormalizedExpression(text);
		}

		public override
		SqlNormalizedExpression.Builder CreateBuilder(SqlNormalizedExpression
			node) {
			return new SqlNormalizedExpression.Builder(node);
		}

	}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : 
		Compound.CompoundSerializer<SqlNormalizedExpression>
		{
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(
				SqlNormalizedExpression node,
				SerializerContext ctx)
			{
				// This order must match CreateObject: Left, Is, Not, NormalForm, Normalized.
				ctx.Write(node.Left);
				ctx.Write(node.Is);
				node.Not.Serialize(ctx);
				node.NormalForm.Serialize(ctx);
				ctx.Write(node.Normalized);
			}

			protected override SqlNormalizedExpression CreateObject(
				SerializerContext ctx)
			{
				// Optional parts are read with Option<T>.Read, mirroring their Serialize calls in
				// WriteChildren.
				return new SqlNormalizedExpression((SqlExpr)ctx.Read(),
					(SqlKeyword)ctx.Read(), 
					Option<SqlNotKeywordBase>.Read(ctx), 
					Option<SqlNormalForm>.Read(ctx), 
					(SqlKeyword)ctx.Read(),
					0);
			}
		}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlNormalizedExpression> {
		private Member<SqlExpr> left;
		private Member<SqlNotKeywordBase> not;
		/// <summary>
		/// Held as a plain value rather than a Member, so it has no child builder and its setter
		/// calls SetModified itself.
		/// </summary>
		private SqlNormalForm normalForm;

		public Builder(SqlNormalizedExpression origin = null)
			: base(origin) {
			if (origin != null) {
				this.left.Value = origin.Left;
				// Optional parts are copied only when present; otherwise the builder's fields keep
				// their defaults.
				if (origin.Not.HasValue) this.not.Value = origin.Not.Value;
				if (origin.NormalForm.HasValue) this.normalForm = 
					origin.NormalForm.Value;
			}
		}

		public override int TypeId {
			get {
				return SqlConstants.NormalizedExpression;
			}
		}

		public SqlExpr Left {
			get
			{
				return this.left.Value;
			}
			set { 
				this.left.SetValue(value ?? throw new ArgumentNullException(
					nameof(value), "Left value can't be null."), this);
			}
		}

		public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode,
			TBuilder> factory)
		where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return this.left.GetBuilder(factory, this);
		}

		public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlExpr {
			this.left.SetBuilder(builder, this);
		}
		public MemberProxy<SqlExpr> GetLeftSlot() {
			return CreateMemberProxy(this, (Builder bldr) =>
			   ref bldr.left);
		}

		public SqlNotKeywordBase Not {
			get
			{
				return this.not.Value;
			}
			// Unlike Left, this setter accepts null.
			set { this.not.SetValue(value, this); }
		}

		public TBuilder GetNotBuilder<TNode, TBuilder>(
			IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder,
			IAstBuilder<TNode> {
			return this.not.GetBuilder(factory, this);
		}

		public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlNotKeywordBase {
			this.not.SetBuilder(builder, this);
		}
		public MemberProxy<SqlNotKeywordBase> GetNotSlot() {
			return CreateMemberProxy(this, (Builder bldr) =>
			   ref bldr.not);
		}

		public SqlNormalForm NormalForm {
			get
			{
				return this.normalForm;
			}
			set
			{
				this.normalForm = value;
				SetModified();
			}
		}

		/// <summary>
		/// If a child builder was set for Not, its built result takes precedence over the stored
		/// value. With an origin, the Copy path keeps the origin's IS and NORMALIZED keywords;
		/// otherwise SqlEmit creates the node with the builder's comments, and any
		/// ArgumentNullException it raises becomes the missing-member exception.
		/// </summary>
		protected override SqlNormalizedExpression BuildImpl() {
			if (this.Origin != null) {
				return this.Origin.Copy(this.left.GetValue(), 
					Option.New<SqlNotKeywordBase>(this.not.Builder?.Build() 
					?? this.not.Value), 
					this.normalForm, this.CopyTrackerToken);
			}
			try {
				return SqlEmit.Instance.NormalizedExpression(this.left.GetValue()
				, this.not.Builder?.Build() ?? this.not.Value
				, this.normalForm
				, this.Comments);
			} catch (ArgumentNullException ex) {
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
}
