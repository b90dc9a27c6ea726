/*
 * A syntax-tree node with six readonly children in source order: a subpartition keyword, a BY
 * keyword, a range-or-list-or-hash keyword, and a column name between two punctuators. The
 * internal constructors null-check all six through MemberValidation and then chain to protected
 * constructors that only store them. GetSlot and SlotCount expose the children by index 0 to 5,
 * and the Serializer writes and reads them in that same order. Copy and Replace return new nodes
 * built through GPEmit. The nested Builder edits only the range-or-list-or-hash keyword and the
 * column.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Miberia.GP.Sql.Ast
{
    public partial class GPSubpartitionBy : GPCompound, IGPPartitionOption
    {
		/// <summary>
		/// The children are declared in the same order that GetSlot numbers them and the Serializer
		/// writes them, so keep all three in step when adding or reordering a member.
		/// </summary>
		public readonly GPKeyword Subpartition;
		public readonly SqlKeyword By;
		public readonly PgRangeOrListOrHashKeyword RangeOrListOrHash;
		public readonly SqlPunctuator Lpar;
		public readonly SqlName Column;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "SubpartitionBy";
		
		[DebuggerHidden]
		[CLSCompliant(false)]
		internal GPSubpartitionBy(GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar)
			: this(MemberValidation(subpartition, by, rangeOrListOrHash, lpar, column, rpar) ? subpartition : null, by, rangeOrListOrHash, lpar, column, rpar, 0)
		{
		}

		[DebuggerHidden]
		[CLSCompliant(false)]
		internal GPSubpartitionBy(GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(subpartition, by, rangeOrListOrHash, lpar, column, rpar) ? subpartition : null, by, rangeOrListOrHash, lpar, column, rpar)
		{
		}
		#region Constructors
		[DebuggerHidden]
		[CLSCompliant(false)]
		private static bool MemberValidation(GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar)
		{

			String memberName;
			// Members are checked in declaration order and only the first null one is named: if
			// both By and Column are null, the exception's parameter name is "By".
			if (subpartition == null) memberName = "Subpartition";
			else if (by == null) memberName = "By";
			else if (rangeOrListOrHash == null) memberName = "RangeOrListOrHash";
			else if (lpar == null) memberName = "Lpar";
			else if (column == null) memberName = "Column";
			else if (rpar == null) memberName = "Rpar";
			else memberName = null;
			if (memberName != null) throw new ArgumentNullException(memberName, "GPSubpartitionBy must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without any null check; the Serializer calls it directly with 0, so
		/// deserialized nodes bypass MemberValidation.
		/// </summary>
		[DebuggerStepThrough]
		[Obsolete("Use the GPEmit class to create nodes.")]
		[CLSCompliant(false)]
		protected GPSubpartitionBy(GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Subpartition = subpartition;
			By = by;
			RangeOrListOrHash = rangeOrListOrHash;
			Lpar = lpar;
			Column = column;
			Rpar = rpar;
		}

		[DebuggerStepThrough]
		[Obsolete("Use the GPEmit class to create nodes.")]
		[CLSCompliant(false)]
		protected GPSubpartitionBy(ref LocationInfo locationInfo, GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Subpartition = subpartition;
			By = by;
			RangeOrListOrHash = rangeOrListOrHash;
			Lpar = lpar;
			Column = column;
			Rpar = rpar;
		}

		[DebuggerStepThrough]
		protected GPSubpartitionBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[DebuggerStepThrough]
		protected internal GPSubpartitionBy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node with a location only: it passes isError as true, leaves all six children
		/// null, and is what NodeFactory.CreateErrorNode returns.
		/// </summary>
		[DebuggerStepThrough]
		[CLSCompliant(false)]
		protected internal GPSubpartitionBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[DebuggerStepThrough]
		protected GPSubpartitionBy(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#region Public properties and methods
		protected override int AstType { get { return GPConstants.SubpartitionBy; } }

		[DebuggerHidden]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 5 map to the children in source order; any other index, including a
			// negative one, throws.
			switch (index)
			{
				case 0: return slot.Fill(Subpartition);
				case 1: return slot.Fill(By);
				case 2: return slot.Fill(RangeOrListOrHash);
				case 3: return slot.Fill(Lpar);
				case 4: return slot.Fill(Column);
				case 5: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount { get { return 6; } }

		private static Factory<GPSubpartitionBy, Builder> factory;

		public static Factory<GPSubpartitionBy, Builder> Factory 
		{ 
			get
			{
				return factory ?? ( factory = new NodeFactory() ); 
			}
		}
		
		[CLSCompliant(false)]
		public GPSubpartitionBy Copy(PgRangeOrListOrHashKeyword rangeOrListOrHash = null, SqlName column = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep the current value, so Copy can swap the keyword or the
			// column but cannot clear either; the other four tokens are always carried over.
			GPSubpartitionBy theCopy = GPEmit.Instance.CreateSubpartitionBy(Subpartition, By, rangeOrListOrHash == null ? RangeOrListOrHash : rangeOrListOrHash, Lpar, column == null ? Column : column, Rpar);
			TrackCopy(theCopy, trackerTokenSource);
			return theCopy;
		}

		[CLSCompliant(false)]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateSubpartitionBy(ctx.Apply(Subpartition),ctx.Apply(By),ctx.Apply(RangeOrListOrHash),ctx.Apply(Lpar),ctx.Apply(Column),ctx.Apply(Rpar));
		}

		#endregion

		#region Builder

		private sealed class NodeFactory : Factory<GPSubpartitionBy, Builder>
		{
			[DebuggerStepThrough]
			protected override GPSubpartitionBy CreateErrorNode(ref LocationInfo location)
			{
				return new GPSubpartitionBy(ref location);
			}

			[DebuggerStepThrough]
			protected override GPSubpartitionBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPSubpartitionBy(text);
			}

			[DebuggerStepThrough]
			public override Builder CreateBuilder(GPSubpartitionBy node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer

		private const long uniqueKey = 639276723828043225L;

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization system can find it
		/// by composition.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPSubpartitionBy>
		{
			public override long Key { get { return uniqueKey; } }

			[DebuggerHidden]
			protected override void WriteChildren(GPSubpartitionBy node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// CreateObject reads the children back in exactly this order, so the two methods
				// must change together.
				ctx.Write(node.Subpartition);
				ctx.Write(node.By);
				ctx.Write(node.RangeOrListOrHash);
				ctx.Write(node.Lpar);
				ctx.Write(node.Column);
				ctx.Write(node.Rpar);
			}

			[CLSCompliant(false)]
			[DebuggerStepThrough]
			protected override GPSubpartitionBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new GPSubpartitionBy((GPKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (PgRangeOrListOrHashKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		#endregion
	}




	 
	public partial class GPSubpartitionBy 
	{
		#region Builder
		/// <summary>
		/// Only RangeOrListOrHash and Column are editable; the two keywords and the parentheses
		/// cannot be set through this builder.
		/// </summary>
		[DebuggerStepThrough]
		public class Builder : CompoundBuilder<GPSubpartitionBy>
		{
			/// <summary>
			/// A plain field, whereas column is a Member that can hold either a finished SqlName or
			/// a nested builder.
			/// </summary>
			private PgRangeOrListOrHashKeyword rangeOrListOrHash;
			private Member<SqlName> column;

			[DebuggerStepThrough]
			[StackTraceHidden]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public Builder(GPSubpartitionBy origin = null) 
				: base(origin)
			{
				if (origin != null)
				{
					rangeOrListOrHash = origin.RangeOrListOrHash;
					column.Value = origin.Column;
				}
			}

			public override int TypeId { get { return GPConstants.SubpartitionBy; } }


			[CLSCompliant(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public PgRangeOrListOrHashKeyword RangeOrListOrHash 
			{ 
				get
				{
					return rangeOrListOrHash;
				} 
				set
				{

					// Null is refused only without an origin: with one, a null keyword reaches
					// Copy in BuildImpl and the origin's keyword is kept.
					if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "RangeOrListOrHash value can't be null.");
					rangeOrListOrHash = value;
					SetModified();
				} 
			}


			[CLSCompliant(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public SqlName Column 
			{ 
				get
				{
					return column.Value;
				} 
				set
				{

					// Unlike RangeOrListOrHash, Column rejects null even when an origin exists.
					column.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Column value can't be null."), this);
				} 
			}



		[DebuggerStepThrough]
		public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Miberia.AnsiSql.AST.SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref column);
		}

		[DebuggerStepThrough]
		[CLSCompliant(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : Miberia.AnsiSql.AST.SqlName
		{
			column.SetBuilder(builder, this);
		}

		[DebuggerStepThrough]
		/// <summary>
		/// Gets a proxy class to allow manipulation as a slot container.
		/// </summary>
		/// <returns>The proxy class.</returns>
		[StackTraceHidden]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnSlot()
		{
			return CreateMemberProxy(this, ColumnMemberAccessor);
		}

		/// <summary>
		/// Returns the column field by reference, so the member proxy can read and write it on
		/// whichever builder it is given.
		/// </summary>
		private static readonly MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder> ColumnMemberAccessor = builder => ref builder.column;

			[DebuggerStepThrough]
			protected override GPSubpartitionBy BuildImpl()
			{
				// With an origin, the result is a copy that keeps the four fixed tokens; Comments
				// are not passed on this path.
				if (Origin != null) return Origin.Copy(rangeOrListOrHash, column.GetValue(), CopyTrackerToken);
				try
				{
				    // Only the two editable members and Comments go to the emitter; an
				    // ArgumentNullException from it is rethrown through GetMissingMemberException.
				    return GPEmit.Instance.SubpartitionBy(rangeOrListOrHash,column.GetValue(),Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}

}
