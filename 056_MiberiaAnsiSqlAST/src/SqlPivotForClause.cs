/*
 * Defines an immutable syntax-tree node for the FOR part of a pivot clause. The node holds a
 * keyword, the pivot columns and an IN clause, in that order. The internal constructors reject any
 * null child before the base constructor runs, while the protected constructors and
 * deserialization store the children unchecked. Slots, serialization and replacement all visit the
 * children in the same order. The nested Builder edits only the columns and the IN clause; it has
 * no member for the keyword.
 */
#pragma warning disable CS0219
#pragma warning disable SA1028
#pragma warning disable SA1118
#pragma warning disable SA1129
#pragma warning disable SA1200
#pragma warning disable SA1201
#pragma warning disable SA1204
#pragma warning disable SA1208
#pragma warning disable SA1209
#pragma warning disable SA1307
#pragma warning disable SA1312
#pragma warning disable SA1402
#pragma warning disable SA1403
#pragma warning disable SA1601
#pragma warning disable SA1602
#pragma warning disable SA1623
#pragma warning disable SA1624
#pragma warning disable SA1625
#pragma warning disable SA1627
#pragma warning disable SA1633
#pragma warning disable SA1636

namespace Miberia.AnsiSql.AST
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	public class SqlPivotForClause : SqlCompound
	{
		public readonly SqlKeyword For;
		/// <summary>
		/// This member is typed as an interface, and GetSlot casts it to ICompound, so the
		/// implementation must also be an ICompound for slot access to work.
		/// </summary>
		public readonly ISqlPivotColumn Columns;
		public readonly SqlPivotInClause InClause;
		
		public new const string NodeName = "PivotForClause";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the nested serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723486343555L;

		[ExcludeFromCodeCoverage]
		internal SqlPivotForClause(
			SqlKeyword @for
			, ISqlPivotColumn columns
			, SqlPivotInClause inClause
		) : this(MemberValidation(@for, columns, inClause) ? @for : null, columns, inClause, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword @for
			, ISqlPivotColumn columns
			, SqlPivotInClause inClause
		)
		{
			// Reports only the first null child in declaration order. For example, with both
			// columns and inClause null, the exception names Columns.
			var emptyMemberName = @for is null ? "For"
				: columns is null ? "Columns"
				: inClause is null ? "InClause"
				: null;
				
			if (!(emptyMemberName is null))
			{
				throw new System.ArgumentNullException(emptyMemberName, "SqlPivotForClause must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores the children without checks. The trailing int only separates this signature from
		/// the validating overload, and the serializer relies on this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlPivotForClause(
			SqlKeyword @for
			, ISqlPivotColumn columns
			, SqlPivotInClause inClause
			, int __filler
		) : base(0)
		{
			this.For = @for;
			this.Columns = columns;
			this.InClause = inClause;
		}

		[ExcludeFromCodeCoverage]
		internal SqlPivotForClause(
			SqlKeyword @for
			, ISqlPivotColumn columns
			, SqlPivotInClause inClause
			, ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(@for, columns, inClause) ? @for : null, columns, inClause)
		{}

		/// <summary>
		/// Stores the children unchecked like the filler overload, but gives the base the location
		/// and false as its error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlPivotForClause(
			ref LocationInfo locationInfo
			, SqlKeyword @for
			, ISqlPivotColumn columns
			, SqlPivotInClause inClause
		) : base(ref locationInfo, false)
		{
			this.For = @for;
			this.Columns = columns;
			this.InClause = inClause;
		}

		[ExcludeFromCodeCoverage]
		protected SqlPivotForClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal SqlPivotForClause(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Creates a childless node with the error flag set; NodeFactory uses it for error nodes
		/// built from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlPivotForClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SqlPivotForClause(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get => SqlConstants.PivotForClause; }


		/// <summary>
		/// Maps indexes 0 to 2 to the children, matching SlotCount; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(For);
				case 1: return slot.Fill((ICompound)Columns);
				case 2: return slot.Fill(InClause);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 3; }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlPivotForClause, Builder>
		{
			protected override SqlPivotForClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlPivotForClause(ref location);
			}

			protected override SqlPivotForClause CreateErrorNode(Sequence<PlainAtom> tokens)
			{
				return new SqlPivotForClause(tokens);
			}

			public override Builder CreateBuilder(SqlPivotForClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlPivotForClause, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

		/// <summary>
		/// The For keyword is always carried over, and a null argument keeps the current child, so
		/// Copy cannot clear a member. The result is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotForClause Copy(ISqlPivotColumn columns = null, SqlPivotInClause inClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreatePivotForClause(For, columns ?? Columns, inClause ?? InClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreatePivotForClause(ctx.Apply(For), ctx.Apply(Columns), ctx.Apply(InClause));
		}

		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlPivotForClause>
		{
			public override long Key { get => uniqueKey; }
			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in this same
			/// order.
			/// </summary>
			protected override void WriteChildren(SqlPivotForClause node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.Columns);
				ctx.Write(node.InClause);
			}

			protected override SqlPivotForClause CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the unchecked constructor, so deserialized children are
				// not null-checked.
				return new SqlPivotForClause((SqlKeyword)ctx.Read(), (ISqlPivotColumn)ctx.Read(), (SqlPivotInClause)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlPivotForClause>
		{
			/// <summary>
			/// The keyword has no member here, so in the copy path it always comes from the origin.
			/// </summary>
			private Member<ISqlPivotColumn> columns;
			private Member<SqlPivotInClause> inClause;

			/// <summary>
			/// Preloads the members from origin so the getters show its children before any edit.
			/// </summary>
			public Builder(SqlPivotForClause origin = null) : base(origin) 
			{
				if (!(origin is null))
				{
					this.columns.Value = origin.Columns;
					this.inClause.Value = origin.InClause;
				}
			}
			
			public override int TypeId { get => SqlConstants.PivotForClause; }

			public ISqlPivotColumn Columns
			{
				get => columns.Value;
				set => columns.SetValue(value ?? throw new System.ArgumentNullException("value", "Columns value can't be null."), this);
			}

			public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: class, ISqlPivotColumn
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref columns);
			}

			public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlPivotColumn
			{
				columns.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlPivotColumn> GetColumnsSlot() =>
				CreateMemberProxy<Builder, ISqlPivotColumn>(this, b => ref b.columns);

			public SqlPivotInClause InClause
			{
				get => inClause.Value;
				set => inClause.SetValue(value ?? throw new System.ArgumentNullException("value", "InClause value can't be null."), this);
			}

			public TBuilder GetInClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlPivotInClause
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref inClause);
			}

			/// <summary>
			/// Shortcut for the generic overload that uses SqlPivotInClause's own factory.
			/// </summary>
			public SqlPivotInClause.Builder GetInClauseBuilder() =>
				this.GetInClauseBuilder(SqlPivotInClause.Factory);

			public void SetInClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlPivotInClause
			{
				inClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlPivotInClause> GetInClauseSlot() =>
				CreateMemberProxy<Builder, SqlPivotInClause>(this, b => ref b.inClause);

		protected override SqlPivotForClause BuildImpl()
		{
			// With an origin, the node is produced through Copy, which keeps the origin's keyword
			// and registers the copy with CopyTrackerToken.
			if (Origin is not null) return Origin.Copy(columns.GetValue(), inClause.GetValue(), CopyTrackerToken);
			try
			{
				// Without an origin, SqlEmit builds the node from the columns, the IN clause and
				// the builder's Comments. A missing member's ArgumentNullException is rethrown
				// through GetMissingMemberException.
				return SqlEmit.Instance.PivotForClause(columns.GetValue(), inClause.GetValue(), Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
		}
	}
}
#pragma warning restore CS0219
#pragma warning restore SA1028
#pragma warning restore SA1118
#pragma warning restore SA1129
#pragma warning restore SA1200
#pragma warning restore SA1201
#pragma warning restore SA1204
#pragma warning restore SA1208
#pragma warning restore SA1209
#pragma warning restore SA1307
#pragma warning restore SA1312
#pragma warning restore SA1402
#pragma warning restore SA1403
#pragma warning restore SA1601
#pragma warning restore SA1602
#pragma warning restore SA1623
#pragma warning restore SA1624
#pragma warning restore SA1625
#pragma warning restore SA1627
#pragma warning restore SA1633
#pragma warning restore SA1636
