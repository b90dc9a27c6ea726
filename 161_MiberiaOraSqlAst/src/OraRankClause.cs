using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System;
	using System.ComponentModel.Composition;

	/// <summary>
	/// Syntax-tree node for an Oracle rank clause: HIERARCHY, a hierarchy reference, ORDER BY with
	/// an ordering list, then an optional WITHIN LEVEL, PARENT or ANCESTOR part. Only the WITHIN
	/// part may be absent; every other member is required.
	/// </summary>
	public class OraRankClause : OraCompound
	{
        /// <summary>Gets the keyword 'HIERARCHY'.</summary>
        /// <value>A <see cref="SqlKeyword"/> that represents the SQL 'HIERARCHY' keyword.</value>
        public readonly SqlKeyword Hierarchy;

        /// <summary>Gets the hierarchy reference.</summary>
        /// <value>A <see cref="SqlName"/> that represents the referenced hierarchy.</value>
        public readonly SqlName  HierarchyRef;

        /// <summary>Gets the keyword 'ORDER'.</summary>
        /// <value>A <see cref="SqlKeyword"/> that represents the SQL 'ORDER' keyword.</value>
		public readonly SqlKeyword Order;

		/// <summary>Gets the keyword 'BY'.</summary>
		/// <value>A <see cref="SqlKeyword"/> that represents the SQL 'BY' keyword.</value>
		public readonly SqlKeyword By;

        /// <summary>Gets the list of ORDER BY clauses.</summary>
        /// <value>A <see cref="Sequence{SqlOrderDirection,SqlComma}"/> representing the list of ORDER BY clauses.</value>
		public readonly Sequence<SqlOrderDirection, SqlComma> OrderByClauses;
        
        /// <summary>Gets the optional WITHIN LEVEL, PARENT or ANCESTOR clause.</summary>
        /// <value>An option that contains the WITHIN clause if present.</value>
		public readonly Option<OraWithInLevelParentAncestor> WithClause;

		public const string NodeName = "RankClause";
		
		private static OraRankClause.NodeFactory factory;

		/// <summary>
		/// Serialized data is tagged with this key, and it is used to pick the serializer when
		/// reading. It must stay unchanged, and no other serializer may use it, or earlier
		/// serialized trees can no longer be read.
		/// </summary>
		private const long uniqueKey = 639276723780085242L;

		[ExcludeFromCodeCoverage]
		/// <summary>Initializes a new instance of the <see cref="OraRankClause" /> class.</summary>
		/// <param name="hierarchy">A <see cref="SqlKeyword"/> that represents the SQL 'HIERARCHY' keyword.</param>
		/// <param name="hierarchyRef">A <see cref="SqlName"/> node that represents the hierarchy reference.</param>
		/// <param name="order">A <see cref="SqlKeyword" /> node that represents the SQL 'ORDER' keyword.</param>
		/// <param name="by">A <see cref="SqlKeyword" /> node that represents the SQL 'BY' keyword.</param>
		/// <param name="orderByClauses">A <see cref="Sequence{SqlOrderDirection, SqlComma}" /> node that represents the ORDER BY list values.</param>
		/// <param name="withClause">An <see cref="Option{OraWithInLevelParentAncestor}" /> node that represents the optional WITHIN clause.</param>
		internal OraRankClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses, Option<OraWithInLevelParentAncestor> withClause)
			: this(MemberValidation(hierarchy, hierarchyRef, order, by, orderByClauses) ? hierarchy : null, hierarchyRef, order, by, orderByClauses, withClause, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses)
		{
			// Only the first null member, in declaration order, is named. For example, if both
			// order and by are null, the exception names "Order". WithClause is never checked
			// because an empty Option stands for a missing WITHIN part.
			var nullMemberName = hierarchy == null ? "Hierarchy" : hierarchyRef == null ? "HierarchyRef" : order == null ? "Order" : by == null ? "By" : orderByClauses == null ? "OrderByClauses" : null;
			if (nullMemberName != null) {
				throw new ArgumentNullException(nullMemberName, nameof(OraRankClause) + " must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraRankClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses, Option<OraWithInLevelParentAncestor> withClause, int __filler)
			: base(0)
		{
			this.Hierarchy = hierarchy;
			this.HierarchyRef = hierarchyRef;
			this.Order = order;
			this.By = by;
			this.OrderByClauses = orderByClauses;
			this.WithClause = withClause;
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Initializes a new instance of the <see cref="OraRankClause" /> class.</summary>
		/// <param name="hierarchy">A <see cref="SqlKeyword"/> that represents the SQL 'HIERARCHY' keyword.</param>
		/// <param name="hierarchyRef">A <see cref="SqlName"/> node that represents the hierarchy reference.</param>
		/// <param name="order">A <see cref="SqlKeyword" /> node that represents the SQL 'ORDER' keyword.</param>
		/// <param name="by">A <see cref="SqlKeyword" /> node that represents the SQL 'BY' keyword.</param>
		/// <param name="orderByClauses">A <see cref="Sequence{SqlOrderDirection, SqlComma}" /> node that represents the ORDER BY list values.</param>
		/// <param name="withClause">An <see cref="Option{OraWithInLevelParentAncestor}" /> node that represents the optional WITHIN clause.</param>
		/// <param name="locationInfo">The <see cref="LocationInfo" /> information.</param>
		internal OraRankClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses, Option<OraWithInLevelParentAncestor> withClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(hierarchy, hierarchyRef, order, by, orderByClauses) ? hierarchy : null, hierarchyRef, order, by, orderByClauses, withClause)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="OraRankClause" /> class.</summary>
		/// <param name="locationInfo">The <see cref="LocationInfo" /> information.</param>
		/// <param name="hierarchy">A <see cref="SqlKeyword"/> that represents the SQL 'HIERARCHY' keyword.</param>
		/// <param name="hierarchyRef">A <see cref="SqlName"/> node that represents the hierarchy reference.</param>
		/// <param name="order">A <see cref="SqlKeyword" /> node that represents the SQL 'ORDER' keyword.</param>
		/// <param name="by">A <see cref="SqlKeyword" /> node that represents the SQL 'BY' keyword.</param>
		/// <param name="orderByClauses">A <see cref="Sequence{SqlOrderDirection, SqlComma}" /> node that represents the ORDER BY list values.</param>
		/// <param name="withClause">An <see cref="Option{OraWithInLevelParentAncestor}" /> node that represents the optional WITHIN clause.</param>
		[ExcludeFromCodeCoverage]
		protected OraRankClause(ref LocationInfo locationInfo, SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses, Option<OraWithInLevelParentAncestor> withClause)
			: base(ref locationInfo, false)
		{
			this.Hierarchy = hierarchy;
			this.HierarchyRef = hierarchyRef;
			this.Order = order;
			this.By = by;
			this.OrderByClauses = orderByClauses;
			this.WithClause = withClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraRankClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRankClause(Sequence<PlainAtom> text) : base (text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRankClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRankClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RankClause; } }

		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the field order 0 to 5. Slot count and the serializer's write
            // and read order use the same sequence, so all of them must change together.
            switch (index) {
                case 0:
                    return slot.Fill(this.Hierarchy);
                case 1:
                    return slot.Fill(this.HierarchyRef);
                case 2:
                    return slot.Fill(this.Order);
                case 3:
                    return slot.Fill(this.By);
                case 4:
                    return this.OrderByClauses.Fill(ref slot);
                case 5:
                    return this.WithClause.Fill(ref slot);
                default:
                    // Any index outside 0 to 5 is rejected, matching SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraRankClause, OraRankClause.Builder> Factory { get { return factory ?? (factory = new OraRankClause.NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public OraRankClause Copy(SqlName hierarchyRef = null, Sequence<SqlOrderDirection, SqlComma> orderByClauses = null, Option<OraWithInLevelParentAncestor>? withClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Hierarchy, Order and By always come from this node. A null argument keeps the
			// current child. For withClause, null keeps the current Option, while an explicit
			// empty Option removes the WITHIN part.
			var newNode = OraEmit.Instance.CreateRankClause(this.Hierarchy, hierarchyRef ?? this.HierarchyRef, this.Order, this.By, orderByClauses ?? this.OrderByClauses, withClause.HasValue ? withClause.Value : this.WithClause);
			// The copy is recorded with the tracker so it can be related back to this node.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer, including the keywords, so a replacement can
			// reach any position in the clause.
			return OraEmit.Instance.CreateRankClause(
				ctx.Apply(this.Hierarchy),
				ctx.Apply(this.HierarchyRef),
				ctx.Apply(this.Order),
				ctx.Apply(this.By),
				ctx.Apply(this.OrderByClauses),
				ctx.Apply(this.WithClause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRankClause, OraRankClause.Builder>
		{
			protected override OraRankClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraRankClause(ref location);
			}

			protected override OraRankClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRankClause(text);
			}

			public override OraRankClause.Builder CreateBuilder(OraRankClause node)
			{
				return new OraRankClause.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraRankClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraRankClause node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject exactly.
				ctx.Write(node.Hierarchy);
				ctx.Write(node.HierarchyRef);
				ctx.Write(node.Order);
				ctx.Write(node.By);
				SequenceExt.Serialize(node.OrderByClauses, ctx);
				node.WithClause.Serialize(ctx);
			}

			protected override OraRankClause CreateObject(SerializerContext ctx)
			{
				// This reads children in the order WriteChildren wrote them, using the constructor
				// that skips validation.
				return new OraRankClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlOrderDirection, SqlComma>.Read(ctx), Option<OraWithInLevelParentAncestor>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Represents a <see cref="CompoundBuilder{TNode}"/> to create <see cref="OraRankClause"/> instances.</summary>
		public class Builder : CompoundBuilder<OraRankClause>
		{
			private Member<SqlName> hierarchyRef;
			private Sequence<SqlOrderDirection, SqlComma> orderByClauses;
			private SequenceBuilder<SqlOrderDirection, SqlComma> orderByClausesBuilder;
            /// <summary>
            /// The keywords are not held here. When an origin exists, the rebuilt node takes them
            /// from it through Copy.
            /// </summary>
            private Member<OraWithInLevelParentAncestor> withClause;

			public Builder(OraRankClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
                    // Members are seeded from the origin so that unchanged members survive
                    // BuildImpl. The WITHIN member stays unset when the origin has none.
                    this.hierarchyRef.Value = origin.HierarchyRef;
                    this.orderByClauses = origin.OrderByClauses;
                    if (origin.WithClause.HasValue)
                    {
                        this.withClause.Value = origin.WithClause.Value; 
                    }
				}
            }

			public override int TypeId { get { return OraConstants.RankClause; } }

			public SqlName HierarchyRef
			{
				get
				{
					return this.hierarchyRef.Value;
				}
				set
				{
					// A null hierarchy reference is rejected here rather than at build time.
					this.hierarchyRef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "HierarchyRef value can't be null."), this);
				}
			}

			public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.hierarchyRef);
			}

			public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.hierarchyRef.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetHierarchyRefSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.hierarchyRef);
			}

			/// <summary>
			/// The sequence builder is created on first use from the current list. When it exists,
			/// BuildImpl uses its result instead of the list.
			/// </summary>
			public SequenceBuilder<SqlOrderDirection, SqlComma> OrderByClausesBuilder { get { return this.orderByClausesBuilder ?? (this.orderByClausesBuilder = CreateSequenceBuilder(this.orderByClauses)); } }

			public Sequence<SqlOrderDirection, SqlComma> OrderByClauses
			{
				get
				{
					return this.orderByClauses;
				}
				set
				{
					this.orderByClauses = value;
					this.SetModified();
					// The cached sequence builder is dropped so the assigned list is not
					// overridden at build time by an older builder's result.
					this.orderByClausesBuilder = null;
				}
			}

            public OraWithInLevelParentAncestor WithClause
            {
                get
                {
                    return this.withClause.Value;
                }
                set
                {
                    // Unlike HierarchyRef, null is passed through here, since the WITHIN part is
                    // optional.
                    this.withClause.SetValue(value, this);
                }
            }

			public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraWithInLevelParentAncestor where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
                return GetBuilder(factory, ref this.withClause);
			}

			public OraWithInLevelParentAncestor.Builder GetWithClauseBuilder()
			{
				return GetWithClauseBuilder(OraWithInLevelParentAncestor.Factory);
			}

			public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraWithInLevelParentAncestor
			{
				this.withClause.SetBuilder(builder, this);
			}

			public MemberProxy<OraWithInLevelParentAncestor> GetWithClauseSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.withClause);
			}

			protected override OraRankClause BuildImpl()
			{
                if (this.Origin != null)
                {
                    // With an origin, the node is rebuilt through Copy, keeping its keywords. A
                    // pending child builder takes priority over a directly set value, for both the
                    // ordering list and the WITHIN part.
                    return this.Origin.Copy(this.hierarchyRef.GetValue(), this.orderByClausesBuilder?.Build() ?? this.orderByClauses, Option.New<OraWithInLevelParentAncestor>(this.withClause.Builder?.Build() ?? this.withClause.Value), this.CopyTrackerToken);
                }
				try
				{
				    // Without an origin, the keywords are produced by the emitter, and the
				    // builder's comments are attached to the new node.
				    return OraEmit.Instance.RankClause(this.hierarchyRef.GetValue(), this.orderByClausesBuilder?.Build() ?? this.orderByClauses, this.withClause.Builder?.Build() ?? this.withClause.Value, this.Comments);
                } catch (ArgumentNullException annEx)
				{
					// A null required member is reported as a missing-member error from the
					// builder, not as the raw argument exception.
					throw this.GetMissingMemberException(annEx);
                }
            }
		}
    }
}
