/*
 * Represents the quantity part of a FETCH FIRST clause as an immutable node holding a required
 * row-count expression and an optional PERCENT keyword. Construction validates that the row count
 * is present. Copy and Replace produce new nodes through SqlEmit, and the Serializer writes and
 * reads the two children in a fixed order. The nested Builder keeps the row count as a value or a
 * child builder and keeps PERCENT as a nullable flag, then rebuilds a node by copying the origin
 * or emitting a new quantity.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

public class SqlFetchFirstQuantity : SqlCompound
{
	/// <summary>
	/// Required child; MemberValidation throws if it is null.
	/// </summary>
	public readonly SqlExpr RowCount;
	/// <summary>
	/// An empty Option means no PERCENT keyword; this member is never validated.
	/// </summary>
	public readonly Option<SqlKeyword> Percent;

	#region Static metadata


	public const string NodeName = "FetchFirstQuantity";



	#endregion // Static metadata
	#region Factory and creation


	private static NodeFactory factory;


#line hidden // uniqueKey
	private const long uniqueKey = 639276723486277380L;



	/// <summary>
	/// The validation call throws on a null rowCount or returns true, so rowCount is always what
	/// gets passed on.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlFetchFirstQuantity(SqlExpr rowCount, Option<SqlKeyword> percent) : this(MemberValidation(rowCount) ? rowCount : null, percent, /*dummy*/0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr rowCount)
	{
		// The row count is the only member checked; it is reported by name as "RowCount".
		string failedMember =
			rowCount == null ? "RowCount" :
			null;

		#line hidden
		if (failedMember != null)
			throw new System.ArgumentNullException(failedMember, "SqlFetchFirstQuantity must not contain null members.");

		return true;
	}

	/// <summary>
	/// Don't call this protected constructor directly
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstQuantity(SqlExpr rowCount, Option<SqlKeyword> percent, int __filler) : base(/*zero*/0)
	{
		#line hidden
		RowCount = rowCount;
		Percent = percent;
	}

	/// <summary>
	/// Same check as above, plus a source location, with the node marked non-error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlFetchFirstQuantity(SqlExpr rowCount, Option<SqlKeyword> percent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rowCount) ? rowCount : null, percent)
	{
	}

	/// <summary>
	/// Don't call this protected constructor directly
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstQuantity(ref LocationInfo locationInfo, SqlExpr rowCount, Option<SqlKeyword> percent) : base(ref locationInfo, false)
	{
		#line hidden
		RowCount = rowCount;
		Percent = percent;
	}


	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstQuantity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SqlFetchFirstQuantity(Sequence<PlainAtom> text) : base(text) { }


	[ExcludeFromCodeCoverage]
	protected internal SqlFetchFirstQuantity(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlFetchFirstQuantity(PlainAtom node) : base(node)
	{
	}

	/// <summary>
	/// Type identifier of this class
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.FetchFirstQuantity; } }

	/// <summary>
	/// Gets slot by index. Note: Try to avoid using this method
	/// </summary>
	/// <param name="index">Index of slot</param>
	/// <param name="slot">Output slot object</param>
	/// <returns>Slot parameter (by ref)</returns>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot 0 is the row count and slot 1 the optional PERCENT keyword, matching SlotCount 2.
		switch (index) {
			case 0:
				return slot.Fill(RowCount);
			case 1:
				return Percent.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");

	}

	/// <summary>
	/// Number of slots that this node has
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	/// <summary>
	/// Gets a factory object that creates new instances of this class
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlFetchFirstQuantity, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	#endregion // Factory and creation

	#region Copy

	[ExcludeFromCodeCoverage]
	public SqlFetchFirstQuantity Copy(SqlExpr rowCount = null, bool? percent = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null rowCount keeps the current one. For percent, true yields a PERCENT keyword, false
		// yields an empty Option and null keeps the current Percent; for example, Copy(percent:
		// false) removes an existing PERCENT.
		var result = SqlEmit.Instance.CreateFetchFirstQuantity(rowCount ?? RowCount, percent.HasValue ? percent.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Percent : Option.Empty : Percent);
		TrackCopy(result, trackerTokenSource);
		return result;
	}


	#endregion // Copy

	#region Replace

	[ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
	{
		// Rebuilds the node from the replacer's results for both children.
		return SqlEmit.Instance.CreateFetchFirstQuantity(ctx.Apply(RowCount), ctx.Apply(Percent));
	}


	#endregion // Replace


	#region NodeFactory


	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlFetchFirstQuantity, Builder>
	{
		/// <summary>
		/// Error nodes come from the location or raw-text constructors and have no children set.
		/// </summary>
		protected override SqlFetchFirstQuantity CreateErrorNode(ref LocationInfo location)
		{
			return new SqlFetchFirstQuantity(ref location);
		}

		protected override SqlFetchFirstQuantity CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlFetchFirstQuantity(text);
		}

		public override Builder CreateBuilder(SqlFetchFirstQuantity node)
		{
			return new Builder(node);
		}
	}


	#endregion // NodeFactory
	#region Serializer

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<SqlFetchFirstQuantity>
	{
		/// <summary>
		/// Unique ID of this serializable class
		/// </summary>
		public override long Key { get { return uniqueKey; } }


		/// <summary>
		/// Writes the node and its children (as node or token)
		/// </summary>
		/// <param name="node"></param>
		/// <param name="ctx"></param>
		protected override void WriteChildren(SqlFetchFirstQuantity node, SerializerContext ctx)
		{
			// The row count is written before the optional Percent, and CreateObject reads them in
			// that same order.
			ctx.Write(node.RowCount);
			node.Percent.Serialize(ctx);
		}

		/// <summary>
		/// Creates an object from the reader context. The data is assigned afterwards by method Serializable.Read
		/// </summary>
		/// <param name="ctx">Input reader context</param>
		/// <returns>The instance object that wil be assigned (Serializable.Read)</returns>
		protected override SqlFetchFirstQuantity CreateObject(SerializerContext ctx)
		{
			// Uses the unvalidated dummy-int constructor for deserialized data.
			return new SqlFetchFirstQuantity((SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), /*dummy*/0);
		}
	}


	#endregion // Serializer

	#region Builder

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlFetchFirstQuantity>
	{
		/// <summary>
		/// Holds either a plain expression or a child builder; GetValue is used when building.
		/// </summary>
		private BaseBuilder.Member<SqlExpr> rowCount;
		/// <summary>
		/// Null means unset. When building from an origin, null tells Copy to keep the origin's
		/// PERCENT.
		/// </summary>
		private bool? percent;

		public Builder(SqlFetchFirstQuantity origin = null) : base(origin)
		{
			if (origin == null)
				return;

			this.rowCount.Value = origin.RowCount;
			// The flag is set to true only when the origin has PERCENT; otherwise it stays null,
			// and BuildImpl's Copy then keeps the origin's empty Percent.
			if (origin.Percent.HasValue)
				this.percent = origin.Percent.HasValue;
		}

		public override int TypeId { get { return SqlConstants.FetchFirstQuantity; } }

		public SqlExpr RowCount
		{
			get
			{
				return this.rowCount.Value;
			}

			set
			{
				// The setter rejects null; the row count can still be left unset by never
				// assigning it, and building without an origin then fails.
				this.rowCount.SetValue(value ?? throw new System.ArgumentNullException("value", "RowCount value can't be null."), this);
			}
		}

		public TBuilder GetRowCountBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref this.rowCount);
		}

		public void SetRowCountBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : SqlExpr
		{
			this.rowCount.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetRowCountSlot()
		{
			return CreateMemberProxy(this, e => ref e.rowCount);
		}

		public bool? Percent
		{
			get { return this.percent; }
			set
			{
				this.percent = value;
				SetModified();
			}
		}

		protected override SqlFetchFirstQuantity BuildImpl()
		{
			if(Origin != null) {
				// Passes the nullable flag straight to Copy, so true adds PERCENT, false removes
				// it and null keeps it.
				return Origin.Copy(rowCount.GetValue(), this.percent, CopyTrackerToken);
			}
			else {
				try {
					// Without an origin, a missing row count surfaces as an ArgumentNullException,
					// which is converted below into the builder's missing-member exception.
					return SqlEmit.Instance.FetchFirstQuantity(rowCount.GetValue(), this.percent, this.Comments);
				}
				catch(System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}


	#endregion // Builder
}
