/*
 * Represents an epoch query node with a Time keyword and an expression, placed after the At
 * keyword held by the VtEpochQuery base, plus an optional query statement. The internal
 * constructors reject a null At, Time or Expr, but deserialization uses the filler overload, which
 * does no null checks. GetSlot and SlotCount expose four children in the order At, Time, Expr,
 * Query, and the serializer writes and reads them in that same order. Copy, Replace and the nested
 * Builder all make new nodes through VtEmit rather than changing this one, since its members are
 * readonly.
 */
using CoreAST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Vt.Sql.Ast
{
	using Miberia.AnsiSql.AST;


	public class VtEpochTime : VtEpochQuery
	{
		/// <summary>
		/// The After attributes put At, Time and Expr in one sequence, the same order GetSlot and
		/// the serializer use.
		/// </summary>
		[After("At")]
		public readonly SqlKeyword Time;

		[After("Time")]
		public readonly SqlExpr Expr;

		public new const string NodeName = "EpochTime";
		static NodeFactory factory = null;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		const long uniqueKey = 639276723730775721L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the initializer, before the base constructor, and either
		/// throws or returns true, so the conditional always passes at through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtEpochTime(SqlKeyword at, SqlKeyword time, SqlExpr expr, Option<SqlStat> query)
			: this(MemberValidation(at, time, expr) ? at : null, time, expr, query, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword at, SqlKeyword time, SqlExpr expr)
		{
			// Checks At, Time, Expr in that order and reports only the first null one; for
			// example, with Time and Expr both null, paramName is "Time".
			string paramName = (at == null ? "At" : time == null ? "Time" : expr == null ? "Expr" : null);
			if (paramName != null)
				throw new ArgumentNullException(paramName, "VtEpochTime must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated overload: the unused __filler argument only gives it a different signature
		/// from the internal constructor, and the serializer calls it with 0, so members read from
		/// a stream are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtEpochTime(SqlKeyword at, SqlKeyword time, SqlExpr expr, Option<SqlStat> query, int __filler)
			: base(at, query, 0)
		{

			this.Time = time;
			this.Expr = expr;
		}

		/// <summary>
		/// Same validation as the first constructor, but it also passes the source location on to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtEpochTime(SqlKeyword at, SqlKeyword time, SqlExpr expr, Option<SqlStat> query, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(at, time, expr) ? at : null, time, expr, query)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtEpochTime(ref LocationInfo locationInfo, SqlKeyword at, SqlKeyword time, SqlExpr expr, Option<SqlStat> query)
			: base(ref locationInfo, at, query)
		{

			this.Time = time;
			this.Expr = expr;
		}

		/// <summary>
		/// Error-node constructors leave Time and Expr unset, and the ref LocationInfo overload
		/// below always passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtEpochTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected VtEpochTime(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected VtEpochTime(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtEpochTime(PlainAtom node) : base(node)
		{
		}
		#endregion

		#region AstNode Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.EpochTime; } }
		#endregion

		#region Abstract Methods Implementation

		/// <summary>
		/// Maps child indexes 0 to 3 onto At, Time, Expr and Query, and any other index throws;
		/// SlotCount must stay in step with this switch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(this.At);
			case 1: return slot.Fill(this.Time);
			case 2: return slot.Fill(this.Expr);
			// Query is an Option, so it fills the slot itself instead of going through slot.Fill.
			case 3: return this.Query.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		#endregion

		#region Factory
		/// <summary>
		/// The NodeFactory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<VtEpochTime, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Copy Methods

		/// <summary>
		/// Base-class copy hook that keeps Expr and passes on only the query override.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override VtEpochQuery CopyEpochQuery(Option<SqlStat>? query, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(query: query, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null expr keeps the current Expr. Query is a nullable Option: leaving it null keeps
		/// this.Query, while any Option given, even one without a value, replaces it. At and Time
		/// are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public VtEpochTime Copy(
			SqlExpr expr = null,
			Option<SqlStat>? query = default(Option<SqlStat>?),
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var irNode =			VtEmit.Instance.CreateEpochTime(
					this.At,
					this.Time,
					expr ?? this.Expr,
	query.HasValue ? query.Value : this.Query				);
			// Links the new node to this one through TrackCopy before returning it.
			TrackCopy(irNode, trackerTokenSource);
			return irNode;
		}

		#endregion
		#region Replace Methods

		/// <summary>
		/// Unlike Copy, every child goes through ctx.Apply, including the At and Time keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return
			VtEmit.Instance.CreateEpochTime(
				ctx.Apply(this.At),
				ctx.Apply(this.Time),
				ctx.Apply(this.Expr),
				ctx.Apply(this.Query)			);
		}

		#endregion
		#region Node Factory

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtEpochTime, Builder> {

			protected override VtEpochTime CreateErrorNode(ref LocationInfo location) {
				return new VtEpochTime(ref location);
			}

			protected override VtEpochTime CreateErrorNode(Sequence<PlainAtom> text) {
				return new VtEpochTime(text);
			}

			public override Builder CreateBuilder(VtEpochTime node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer

		/// <summary>Responsible for serializer and deserializer the node.</summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtEpochTime>
		{
			#region Overrides of @SerializerBase<@GenNode>

			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: At, Time, Expr, then
			/// Query.
			/// </summary>
			protected override void WriteChildren(VtEpochTime node, SerializerContext ctx) {
				ctx.Write(node.At);
				ctx.Write(node.Time);
				ctx.Write(node.Expr);
				node.Query.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized nodes skip MemberValidation.
			/// </summary>
			protected override VtEpochTime CreateObject(SerializerContext ctx) {
				return new VtEpochTime(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
					 Option<SqlStat>.Read(ctx)					, 0				);
			}

			#endregion
		}
		#endregion

		#region Builder
		/// <summary>
		/// The builder holds only Expr and Query; At and Time can't be edited through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtEpochTime> {
			Member<SqlExpr> expr;
			Member<SqlStat> query;

			public Builder(VtEpochTime origin = null) : base(origin) {
				if (origin != null) {
					this.expr.Value = origin.Expr;
					// Query is copied into the builder only when the origin has one; otherwise it
					// stays unset.
					if (origin.Query.HasValue) {
						this.query.Value = origin.Query.Value;
					}
				}
			}

			public override int TypeId { get { return VtConstants.EpochTime; } }

			public SqlExpr Expr {
				get { return this.expr.Value; }
				// Expr rejects null, while the Query setter below accepts it.
				set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
				this.expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot() {
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.expr);
			}
			public SqlStat Query {
				get { return this.query.Value; }
				set { this.query.SetValue(value, this); }
			}

			public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlStat
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.query);
			}

			public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlStat {
				this.query.SetBuilder(builder, this);
			}

			public MemberProxy<SqlStat> GetQuerySlot() {
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.query);
			}
			/// <summary>
			/// A pending nested Query builder is built and takes the place of a directly set value.
			/// With an Origin the result goes through Copy, so a null expr keeps the origin's Expr.
			/// </summary>
			protected override VtEpochTime BuildImpl() {
				if (this.Origin != null) {
					return Origin.Copy(
						expr: this.expr.GetValue(), 
						query: new Option<SqlStat>(this.query.Builder?.Build() ?? this.query.Value),
						trackerTokenSource: CopyTrackerToken);
				} else {
					// The emitter reports missing members as ArgumentNullException, which is
					// rethrown as the builder's missing-member exception.
					try {
						return VtEmit.Instance.EpochTime(
							this.expr.GetValue(),
					(this.query.Builder?.Build() ?? this.query.Value),
							this.Comments					);
					} catch (ArgumentNullException ex) {
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
