/*
 * Represents the ALL set quantifier as a syntax node with one keyword child. Copy, Replace and the
 * Builder all create new nodes through SqlEmit rather than calling constructors directly. The
 * Serializer restores a node from stored children, and NodeFactory produces error nodes.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// Represents <b>SqlSetQuantifierAll</b>
/// </summary>
[GrammarElement("ALL")]
[Category("Query")]
public class SqlSetQuantifierAll : SqlSetQuantifier
{
	public readonly SqlKeyword All;
	public new const string NodeName = "SetQuantifierAll";

	/// <summary>
	/// Cache for the factory, filled on the first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory = null;

	[ExcludeFromCodeCoverage]
	public new static Factory<SqlSetQuantifierAll, Builder> Factory =>
		factory ?? (factory = new NodeFactory());

	public override string GetSetQuantifierText() => All.Text;

	[ExcludeFromCodeCoverage]
	internal SqlSetQuantifierAll(SqlKeyword all) : this(MemberValidation(all) ? all : default, 0) {}

[ExcludeFromCodeCoverage]  static bool MemberValidation(SqlKeyword all)
	{
		if (all is null)
			throw new ArgumentNullException("All", "SqlSetQuantifierAll must not contain null members.");
		return true;
	}

/// <summary>
/// Assigns the keyword with no null check; the Serializer reaches this constructor with the value
/// it reads back.
/// </summary>
[ExcludeFromCodeCoverage]  protected SqlSetQuantifierAll(SqlKeyword all, int __filler) : base(0) => All = all;

	[ExcludeFromCodeCoverage]
	internal SqlSetQuantifierAll(SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : default) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifierAll(ref LocationInfo locationInfo, SqlKeyword all) : base(ref locationInfo, false) => All = all;

[ExcludeFromCodeCoverage]  protected SqlSetQuantifierAll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

[ExcludeFromCodeCoverage]  protected internal SqlSetQuantifierAll(Sequence<PlainAtom> text) : base(text) {}

[ExcludeFromCodeCoverage]  protected internal SqlSetQuantifierAll(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifierAll(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.SetQuantifierAll;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) =>
		index switch
		{
			0 => slot.Fill(All),
			_ => throw new ArgumentException("Index out of bounds"),
		};

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]  private class NodeFactory : Factory<SqlSetQuantifierAll, Builder>
	{
		protected override SqlSetQuantifierAll CreateErrorNode(ref LocationInfo location) => new SqlSetQuantifierAll(ref location);
		protected override SqlSetQuantifierAll CreateErrorNode(Sequence<PlainAtom> text) => new SqlSetQuantifierAll(text);
		public override Builder CreateBuilder(SqlSetQuantifierAll node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	public SqlSetQuantifierAll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Rebuilds a node with the same keyword through SqlEmit, then passes it and the optional
		// token source to TrackCopy.
		var res = SqlEmit.Instance.CreateSetQuantifierAll(All);
		TrackCopy(res, trackerTokenSource);
		return res;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		SqlEmit.Instance.CreateSetQuantifierAll(ctx.Apply<SqlKeyword>(All));

	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<SqlSetQuantifierAll>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// Writes the single child; CreateObject must read children back in this same order.
		/// </summary>
		protected override void WriteChildren(SqlSetQuantifierAll node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<SqlKeyword>(node.All);
		}

		protected override SqlSetQuantifierAll CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
			new SqlSetQuantifierAll((SqlKeyword)ctx.Read(), 0);
	}
	/// <summary>
	/// Value reported by Serializer.Key; the Distinct serializer uses a different constant.
	/// </summary>
	private const long uniqueKey = 639276723486195021L;

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlSetQuantifierAll>
	{
		public Builder(SqlSetQuantifierAll origin = null) : base(origin) {}

		public override int TypeId => SqlConstants.SetQuantifierAll;

		protected override SqlSetQuantifierAll BuildImpl()
		{
			// A builder opened on an existing node returns a tracked copy of it, and Comments set
			// on the builder are not used in that branch.
			if (!(Origin is null))
			{
				return Origin.Copy(CopyTrackerToken);
			}

			try
			{	
				return SqlEmit.Instance.SetQuantifierAll(Comments);
			}
			catch (ArgumentNullException ex)
			{
				// Turns a null-argument failure from SqlEmit into the builder's missing-member
				// exception.
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
