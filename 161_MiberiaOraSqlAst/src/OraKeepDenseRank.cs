/*
 * Represents a KEEP node with seven children in a fixed order: the keep keyword, left parenthesis,
 * dense-rank keyword, first/last keyword, order-by, right parenthesis, and an optional partition
 * clause. The constructors check the six required children for null before any field is set, and
 * error-node constructors leave all children unset. GetSlot, the Serializer and Replace all visit
 * the children in that same order, so a change to one must be matched in the others. The Builder
 * edits only the keyword, order-by and partition clause, then either copies an origin node or
 * emits a fresh one through OraEmit.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraKeepDenseRank : OraCompound, ISqlPostFunction
	{
		public readonly SqlKeyword Keep;
		public readonly SqlPunctuator Lpar;
		public readonly SqlKeyword Dense_Rank;
		public readonly OraFirstOrLastKeyword Keyword;
		public readonly SqlOrderBy OrderBy;
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Optional child: when absent the Option is empty, and slot 6 and the serializer let the
		/// Option fill or write itself.
		/// </summary>
		public readonly Option<OraOverWindowPartitionClause> OverPartitionClause;

		public const string NodeName = "KeepDenseRank";

		#region Constructors and factory

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key so this node type can be identified in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779813547L;

		/// <summary>
		/// MemberValidation runs inside the chained argument list, so a null member throws before
		/// any field is assigned; it only ever returns true, so keep passes through unchanged, and
		/// the trailing 0 selects the field-assigning overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraKeepDenseRank(SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause)
			: this(MemberValidation(keep, lpar, dense_Rank, keyword, orderBy, rpar) ? keep : null, lpar, dense_Rank, keyword, orderBy, rpar, overPartitionClause, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar)
		{
			// Checks run in declaration order and report only the first null; for example, with
			// both lpar and rpar null the exception names "Lpar".
			var error =
				keep == null ? "Keep" :
				lpar == null ? "Lpar" :
				dense_Rank == null ? "Dense_Rank" :
				keyword == null ? "Keyword" :
				orderBy == null ? "OrderBy" :
				rpar == null ? "Rpar" :
                null;
			if(error != null)
				throw new System.ArgumentNullException(error, "OraKeepDenseRank must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation; the extra int only separates this overload from
		/// the checked one, and Serializer.CreateObject calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraKeepDenseRank(SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause, int __filler)
			:base(0)
		{
			this.Keep = keep;
			this.Lpar = lpar;
			this.Dense_Rank = dense_Rank;
			this.Keyword = keyword;
			this.OrderBy = orderBy;
			this.Rpar = rpar;
			this.OverPartitionClause = overPartitionClause;
		}

		/// <summary>
		/// Same null checks as the first constructor, but records source location info through the
		/// base constructor with isError false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraKeepDenseRank(SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(keep, lpar, dense_Rank, keyword, orderBy, rpar) ? keep : null, lpar, dense_Rank, keyword, orderBy, rpar, overPartitionClause)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraKeepDenseRank(ref LocationInfo locationInfo, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause)
			: base(ref locationInfo, false)
		{
			this.Keep = keep;
			this.Lpar = lpar;
			this.Dense_Rank = dense_Rank;
			this.Keyword = keyword;
			this.OrderBy = orderBy;
			this.Rpar = rpar;
			this.OverPartitionClause = overPartitionClause;
		}

		/// <summary>
		/// Sets no children, so every member field stays null and OverPartitionClause stays at its
		/// default.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraKeepDenseRank(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; NodeFactory uses it when the node cannot be parsed into
		/// members.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraKeepDenseRank(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: passes isError true and leaves every child unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraKeepDenseRank(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraKeepDenseRank(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.KeepDenseRank; }
		}

		/// <summary>
		/// Index order must match WriteChildren and CreateObject; any index outside 0 to 6 throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Keep);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(Dense_Rank);
				case 3: return slot.Fill(Keyword);
				case 4: return slot.Fill(OrderBy);
				case 5: return slot.Fill(Rpar);
				case 6: return OverPartitionClause.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 7; }
		}

		/// <summary>
		/// Hands out the shared NodeFactory that builds error nodes and Builders for this type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraKeepDenseRank, OraKeepDenseRank.Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}

		/// <summary>
		/// Arguments left null keep this node's value, and Keep, Lpar, Dense_Rank and Rpar always
		/// come from this node; the partition clause takes a nullable Option so a caller can pass
		/// an empty Option to drop the clause, which differs from null meaning keep the current
		/// one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraKeepDenseRank Copy(OraFirstOrLastKeyword keyword = null, SqlOrderBy orderBy = null, Option<OraOverWindowPartitionClause>? overPartitionClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateKeepDenseRank(Keep, Lpar, Dense_Rank, keyword ?? Keyword, orderBy ?? OrderBy, Rpar, overPartitionClause.HasValue ? overPartitionClause.Value : OverPartitionClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes each child, the optional clause included, through ctx.Apply and rebuilds the node
		/// from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateKeepDenseRank(
				ctx.Apply<SqlKeyword>(Keep),
				ctx.Apply<SqlPunctuator>(Lpar),
				ctx.Apply<SqlKeyword>(Dense_Rank),
				ctx.Apply<OraFirstOrLastKeyword>(Keyword),
				ctx.Apply<SqlOrderBy>(OrderBy),
				ctx.Apply<SqlPunctuator>(Rpar),
				ctx.Apply<OraOverWindowPartitionClause>(OverPartitionClause));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraKeepDenseRank, OraKeepDenseRank.Builder>
		{
			protected override OraKeepDenseRank CreateErrorNode(ref LocationInfo location)
			{
				return new OraKeepDenseRank(ref location);
			}
			
			protected override OraKeepDenseRank CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraKeepDenseRank(text);
			}

			public override OraKeepDenseRank.Builder CreateBuilder(OraKeepDenseRank node)
			{
				return new OraKeepDenseRank.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraKeepDenseRank>
		{

			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Write order defines the stream layout and must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraKeepDenseRank node, SerializerContext ctx)
			{
				ctx.Write(node.Keep);
				ctx.Write(node.Lpar);
				ctx.Write(node.Dense_Rank);
				ctx.Write(node.Keyword);
				ctx.Write(node.OrderBy);
				ctx.Write(node.Rpar);
				node.OverPartitionClause.Serialize(ctx);
			}

			/// <summary>
			/// Reads children back in write order and uses the unvalidated constructor, so null
			/// children in the stream are not rejected here.
			/// </summary>
			protected override OraKeepDenseRank CreateObject(SerializerContext ctx)
			{
				return new OraKeepDenseRank(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(OraFirstOrLastKeyword)ctx.Read(),
					(SqlOrderBy)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Option<OraOverWindowPartitionClause>.Read(ctx)
					, 0);
			}
		}


		/// <summary>
		/// Only the keyword, order-by and partition clause can be edited; the keywords and
		/// parentheses come from the origin through Copy, or are produced by OraEmit.KeepDenseRank
		/// when there is no origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraKeepDenseRank>
		{
			private OraFirstOrLastKeyword keyword;
			private Member<SqlOrderBy> orderBy;
			private Member<OraOverWindowPartitionClause> overPartitionClause;

			public Builder(OraKeepDenseRank origin = null)
				: base(origin) 
			{
				if(origin != null)
				{
					this.keyword = origin.Keyword;
					this.orderBy.Value = origin.OrderBy;
					// The clause is copied only when present; otherwise the member stays at its
					// default value.
					if(origin.OverPartitionClause.HasValue)
						this.overPartitionClause.Value = origin.OverPartitionClause.Value;
				}
			}
			
			public override int TypeId { get { return OraConstants.KeepDenseRank; } }
			
			public OraFirstOrLastKeyword Keyword 
			{ 
				get { return keyword; }
				set
				{
					// Null is accepted once an origin exists, because BuildImpl hands a null
					// keyword to Copy, which then falls back to the origin's keyword.
					if(Origin == null && value == null)
						throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}
			
			public SqlOrderBy OrderBy 
			{ 
				get { return orderBy.Value; }
				// Null is always rejected here, whether or not the builder has an origin.
				set { orderBy.SetValue(value ?? throw new System.ArgumentNullException("value", "OrderBy value can't be null."), this); }
			}
			
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The nested builder is stored in the orderBy member, and BuildImpl prefers its
				// Build result over the stored value.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);
			}
			
			public Miberia.AnsiSql.AST.SqlOrderBy.Builder GetOrderByBuilder()
			{
				return this.GetOrderByBuilder(Miberia.AnsiSql.AST.SqlOrderBy.Factory);
			}

			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
			{
				orderBy.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlOrderBy> GetOrderBySlot()
			{
				return CreateMemberProxy<OraKeepDenseRank.Builder, SqlOrderBy>(this, builder => ref builder.orderBy);
			}
			
			public OraOverWindowPartitionClause OverPartitionClause 
			{ 
				get { return overPartitionClause.Value; }
				set
				{ 
					// Null is accepted because the clause is optional.
					overPartitionClause.SetValue(value, this); 
				}
			}
			
			public TBuilder GetOverPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverWindowPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraOverWindowPartitionClause, TNode, TBuilder>(factory, ref overPartitionClause);
			}

			public void SetOverPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOverWindowPartitionClause
			{
				overPartitionClause.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraOverWindowPartitionClause> GetOverPartitionClauseSlot()
			{
				return CreateMemberProxy<OraKeepDenseRank.Builder, OraOverWindowPartitionClause>(this, builder => ref builder.overPartitionClause);
			}

			/// <summary>
			/// With an origin, the clause is wrapped with Option.New, so the argument to Copy
			/// always has a value and the builder's own clause, seeded from the origin, decides the
			/// result instead of Copy's fallback.
			/// </summary>
			protected override OraKeepDenseRank BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(keyword, orderBy.Builder?.Build() ?? orderBy.Value, overPartitionClause: Option.New(overPartitionClause.Builder?.Build() ?? overPartitionClause.Value), CopyTrackerToken);
				// Without an origin, a null required member makes KeepDenseRank throw, and that
				// error is turned into the builder's missing-member exception; Comments are
				// attached to the new node.
				try
				{
					return OraEmit.Instance.KeepDenseRank(keyword, orderBy.Builder?.Build() ?? orderBy.Value, overPartitionClause.Builder?.Build() ?? overPartitionClause.Value, Comments);
				}
				catch(System.ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
	}
}
