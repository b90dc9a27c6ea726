/*
 * Represents a GROUP BY clause node with Group and By keywords and a grouping expression, all
 * three required by the internal constructors. Those constructors run MemberValidation before
 * passing on to the field-setting overloads, while the serializer uses the filler overload, which
 * does no null checks. GetSlot exposes the children in the order Group, By, GroupExpr, and the
 * serializer writes and reads them in that same order. Copy, Replace and the nested Builder make
 * new nodes through VtEmit. The Builder edits only GroupExpr, and Copy keeps Group and By from the
 * source node.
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


	public class VtGroupByClause : VtCompound
	{
		/// <summary>
		/// Set only by the member constructors; the error-node constructors leave all three unset.
		/// </summary>
		public readonly SqlKeyword Group;
		public readonly SqlKeyword By;
		public readonly SqlExpr GroupExpr;

		public new const string NodeName = "GroupByClause";
		static NodeFactory factory = null;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		const long uniqueKey = 639276723730777801L;

		#region Constructors

		/// <summary>
		/// MemberValidation either throws or returns true, so group always passes through the
		/// conditional unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtGroupByClause(SqlKeyword group, SqlKeyword by, SqlExpr groupExpr)
			: this(MemberValidation(group, by, groupExpr) ? group : null, by, groupExpr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword group, SqlKeyword by, SqlExpr groupExpr)
		{
			// Reports only the first null member, checked as Group, By, GroupExpr; with By and
			// GroupExpr both null, paramName is "By".
			string paramName = (group == null ? "Group" : by == null ? "By" : groupExpr == null ? "GroupExpr" : null);
			if (paramName != null)
				throw new ArgumentNullException(paramName, "VtGroupByClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated overload: __filler only gives it a different signature, and the serializer
		/// calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtGroupByClause(SqlKeyword group, SqlKeyword by, SqlExpr groupExpr, int __filler) : base(0)
		{

			this.Group = group;
			this.By = by;
			this.GroupExpr = groupExpr;
		}

		[ExcludeFromCodeCoverage]
		internal VtGroupByClause(SqlKeyword group, SqlKeyword by, SqlExpr groupExpr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(group, by, groupExpr) ? group : null, by, groupExpr)
		{
		}

		/// <summary>
		/// Passes isError as false to the base, while the ref LocationInfo error constructor below
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtGroupByClause(ref LocationInfo locationInfo, SqlKeyword group, SqlKeyword by, SqlExpr groupExpr) : base(ref locationInfo, false)
		{

			this.Group = group;
			this.By = by;
			this.GroupExpr = groupExpr;
		}

		[ExcludeFromCodeCoverage]
		protected VtGroupByClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected VtGroupByClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected VtGroupByClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtGroupByClause(PlainAtom node) : base(node)
		{
		}
		#endregion

		#region AstNode Properties
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.GroupByClause; } }
		#endregion

		#region Abstract Methods Implementation

		/// <summary>
		/// Maps indexes 0 to 2 onto Group, By and GroupExpr, and any other index throws; SlotCount
		/// must stay at 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(this.Group);
			case 1: return slot.Fill(this.By);
			case 2: return slot.Fill(this.GroupExpr);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region Factory
		/// <summary>
		/// The NodeFactory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<VtGroupByClause, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Copy Methods

		/// <summary>
		/// Only GroupExpr can be overridden, and a null argument keeps the current one; Group and
		/// By are always reused, and the new node is linked through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public VtGroupByClause Copy(
			SqlExpr groupExpr = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var irNode =			VtEmit.Instance.CreateGroupByClause(
					this.Group,
					this.By,
					groupExpr ?? this.GroupExpr				);
			TrackCopy(irNode, trackerTokenSource);
			return irNode;
		}

		#endregion
		#region Replace Methods

		/// <summary>
		/// Every child, keywords included, goes through ctx.Apply before the new clause is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return
			VtEmit.Instance.CreateGroupByClause(
				ctx.Apply(this.Group),
				ctx.Apply(this.By),
				ctx.Apply(this.GroupExpr)			);
		}

		#endregion
		#region Node Factory

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtGroupByClause, Builder> {

			protected override VtGroupByClause CreateErrorNode(ref LocationInfo location) {
				return new VtGroupByClause(ref location);
			}

			protected override VtGroupByClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new VtGroupByClause(text);
			}

			public override Builder CreateBuilder(VtGroupByClause node) {
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer

		/// <summary>Responsible for serializer and deserializer the node.</summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtGroupByClause>
		{
			#region Overrides of @SerializerBase<@GenNode>

			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must match the read order in CreateObject: Group, By, GroupExpr.
			/// </summary>
			protected override void WriteChildren(VtGroupByClause node, SerializerContext ctx) {
				ctx.Write(node.Group);
				ctx.Write(node.By);
				ctx.Write(node.GroupExpr);
			}

			/// <summary>
			/// The filler constructor skips MemberValidation for deserialized nodes.
			/// </summary>
			protected override VtGroupByClause CreateObject(SerializerContext ctx) {
				return new VtGroupByClause(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read()					, 0				);
			}

			#endregion
		}
		#endregion

		#region Builder
		/// <summary>
		/// Only GroupExpr can be edited; Group and By come from the origin when the builder copies
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtGroupByClause> {
			Member<SqlExpr> groupExpr;

			public Builder(VtGroupByClause origin = null) : base(origin) {
				if (origin != null) {
					this.groupExpr.Value = origin.GroupExpr;
				}
			}

			public override int TypeId { get { return VtConstants.GroupByClause; } }

			public SqlExpr GroupExpr {
				get { return this.groupExpr.Value; }
				// A null GroupExpr is rejected here rather than at build time.
				set { this.groupExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "GroupExpr value can't be null."), this); }
			}

			public TBuilder GetGroupExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.groupExpr);
			}

			public void SetGroupExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
				this.groupExpr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetGroupExprSlot() {
				return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.groupExpr);
			}
			/// <summary>
			/// With an Origin, the build goes through Copy, so an unset groupExpr, which would be
			/// null, keeps the origin's GroupExpr.
			/// </summary>
			protected override VtGroupByClause BuildImpl() {
				if (this.Origin != null) {
					return Origin.Copy(
						groupExpr: this.groupExpr.GetValue(), 
						trackerTokenSource: CopyTrackerToken);
				} else {
					// A missing GroupExpr surfaces from the emitter as ArgumentNullException and
					// is rethrown as the builder's missing-member exception.
					try {
						return VtEmit.Instance.GroupByClause(
							this.groupExpr.GetValue(),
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
