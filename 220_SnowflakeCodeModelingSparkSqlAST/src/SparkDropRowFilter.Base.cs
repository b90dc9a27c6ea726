/*
 * Builds the DROP ROW FILTER action node, whose own child is RowFilter. The optional IfExist
 * clause is passed to and held by the SparkDropAction base. The internal constructors reject a
 * null RowFilter and then forward to protected constructors that just assign it, and the
 * serializer uses the protected one directly. Slot order, write order and read order are all
 * RowFilter first, then IfExist. The Builder mirrors both members and rebuilds a node either as a
 * copy of its origin or through SparkEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public partial class SparkDropRowFilter
	{
		/// <summary>
		/// MemberValidation throws or returns true, so rowFilter passes through unchanged, and the
		/// 0 argument selects the assigning constructor.
		/// </summary>
		internal SparkDropRowFilter(SparkRowFilter rowFilter, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist)
			: this(MemberValidation(rowFilter) ? rowFilter : null, ifExist, 0)
		{
		}

		private static bool MemberValidation(SparkRowFilter rowFilter)
		{
			var noNullMemberName = rowFilter == null ? "RowFilter" : null;
			if (noNullMemberName != null)
			{
				throw new ArgumentNullException(noNullMemberName, "SparkDropRowFilter must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only separates this unchecked constructor from the validating one that has the
		/// same leading parameters.
		/// </summary>
		protected SparkDropRowFilter(SparkRowFilter rowFilter, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, int __filler)
			: base(ifExist, 0)
		{
			this.RowFilter = rowFilter;
		}

		/// <summary>
		/// Applies the same null check as the constructor above, and also hands locationInfo by
		/// reference to the base.
		/// </summary>
		internal SparkDropRowFilter(SparkRowFilter rowFilter, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(rowFilter) ? rowFilter : null, ifExist)
		{
		}

		protected SparkDropRowFilter(ref LocationInfo locationInfo, SparkRowFilter rowFilter, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist)
			: base(ref locationInfo, ifExist)
		{
			this.RowFilter = rowFilter;
		}

		/// <summary>
		/// The error-node constructors record only a location or raw text and leave RowFilter
		/// unset.
		/// </summary>
		protected SparkDropRowFilter(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal SparkDropRowFilter(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		protected internal SparkDropRowFilter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected SparkDropRowFilter(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType
		{
			get { return SparkConstants.DropRowFilter; }
		}

		/// <summary>
		/// Index 0 is RowFilter and index 1 is the base class's IfExist, matching SlotCount of 2.
		/// Any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(RowFilter);
				case 1:
					return IfExist.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 2; }
		}

		private partial class Factory1101 : Factory<SparkDropRowFilter, Builder>
		{
			protected override SparkDropRowFilter CreateErrorNode(ref LocationInfo location)
			{
				return new SparkDropRowFilter(ref location);
			}

			protected override SparkDropRowFilter CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkDropRowFilter(text);
			}

			public override Builder CreateBuilder(SparkDropRowFilter node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkDropRowFilter>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The order here must match CreateObject, which reads RowFilter first and then the
			/// optional IfExist.
			/// </summary>
			protected override void WriteChildren(SparkDropRowFilter node, SerializerContext ctx)
			{
				ctx.Write<SparkRowFilter>(node.RowFilter);
				node.IfExist.Serialize(ctx);
			}

			protected override SparkDropRowFilter CreateObject(SerializerContext ctx)
			{
				return new SparkDropRowFilter((SparkRowFilter)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), 0);
			}
		}

		public partial class Builder : CompoundBuilder<SparkDropRowFilter>
		{
			private Member<SparkRowFilter> rowFilter;
			private Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist;

			/// <summary>
			/// RowFilter is always copied from the origin, and IfExist only when the option has a
			/// value.
			/// </summary>
			public Builder(SparkDropRowFilter origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.rowFilter.Value = origin.RowFilter;
					if (origin.IfExist.HasValue)
					{
						this.ifExist.Value = origin.IfExist.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return SparkConstants.DropRowFilter; }
			}

			public SparkRowFilter RowFilter
			{
				get { return this.rowFilter.Value; }
				// Null is rejected at assignment, so RowFilter cannot be cleared through this
				// property the way IfExist can.
				set { this.rowFilter.SetValue((value ?? throw new ArgumentNullException("value", "RowFilter value can't be null.")), this); }
			}

			public TBuilder GetRowFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkRowFilter where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SparkRowFilter, TNode, TBuilder>(factory, ref this.rowFilter);
			}

			public void SetRowFilterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkRowFilter
			{
				this.rowFilter.SetBuilder((IAstBuilder<SparkRowFilter>)builder, this);
			}

			public MemberProxy<SparkRowFilter> GetRowFilterSlot()
			{
				// The proxy reaches the rowFilter member by reference, so edits made through it
				// land in this builder.
				return CreateMemberProxy<Builder, SparkRowFilter>(this, builder => ref builder.rowFilter);
			}

			public Miberia.AnsiSql.AST.SqlIfNotExists IfExist
			{
				get { return this.ifExist.Value; }
				set { this.ifExist.SetValue(value, this); }
			}

			public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExist);
			}

			public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
			{
				this.ifExist.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, builder => ref builder.ifExist);
			}

			/// <summary>
			/// For each member, a child builder that has been set is built and used in place of the
			/// stored value. With an origin, Copy replaces both members and tracks the copy.
			/// Without one, SparkEmit creates a new node, and an ArgumentNullException from it is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override SparkDropRowFilter BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						((IBuilder<SparkRowFilter>)this.rowFilter.Builder)?.Build() ?? this.rowFilter.Value,
						(Option<Miberia.AnsiSql.AST.SqlIfNotExists>)(((IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value),
						this.CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.DropRowFilter(
						((IBuilder<SparkRowFilter>)this.rowFilter.Builder)?.Build() ?? this.rowFilter.Value,
						((IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
