/*
 * Represents the DISTINCT set quantifier as a syntax node whose only child is its keyword. New
 * instances come from SqlEmit, whether through Copy, Replace or the Builder. The Serializer writes
 * and reads that one child, and NodeFactory supplies error nodes and builders. Error nodes built
 * from a location or from text carry no keyword.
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
/// Represents <b>SqlSetQuantifierDistinct</b>
/// </summary>
[GrammarElement("DISTINCT")]
[Category("Query")]
public class SqlSetQuantifierDistinct : SqlSetQuantifier
{
	public readonly SqlKeyword Distinct;
	public new const string NodeName = "SetQuantifierDistinct";

	/// <summary>
	/// Stays null until Factory is first read; that read creates the NodeFactory and stores it
	/// here.
	/// </summary>
	private static NodeFactory factory = null;

	[ExcludeFromCodeCoverage]
	public new static Factory<SqlSetQuantifierDistinct, Builder> Factory =>
		factory ?? (factory = new NodeFactory());

	public override string GetSetQuantifierText() => Distinct.Text;

	[ExcludeFromCodeCoverage]
	internal SqlSetQuantifierDistinct(SqlKeyword distinct) : this(MemberValidation(distinct) ? distinct : default, 0) {}

[ExcludeFromCodeCoverage]  static bool MemberValidation(SqlKeyword distinct)
	{
		if (distinct is null)
			throw new ArgumentNullException("Distinct", "SqlSetQuantifierDistinct must not contain null members.");
		return true;
	}

/// <summary>
/// Skips validation; deserialization uses this overload, passing 0 for the int argument.
/// </summary>
[ExcludeFromCodeCoverage]  protected SqlSetQuantifierDistinct(SqlKeyword distinct, int __filler) : base(0) => Distinct = distinct;

	[ExcludeFromCodeCoverage]
	internal SqlSetQuantifierDistinct(SqlKeyword distinct, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(distinct) ? distinct : default) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifierDistinct(ref LocationInfo locationInfo, SqlKeyword distinct) : base(ref locationInfo, false) => Distinct = distinct;

/// <summary>
/// None of these four constructors assigns Distinct, so it stays null on the nodes they produce.
/// </summary>
[ExcludeFromCodeCoverage]  protected SqlSetQuantifierDistinct(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

[ExcludeFromCodeCoverage]  protected internal SqlSetQuantifierDistinct(Sequence<PlainAtom> text) : base(text) {}

[ExcludeFromCodeCoverage]  protected internal SqlSetQuantifierDistinct(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuantifierDistinct(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.SetQuantifierDistinct;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) =>
		index switch
		{
			0 => slot.Fill(Distinct),
			_ => throw new ArgumentException("Index out of bounds"),
		};

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]  private class NodeFactory : Factory<SqlSetQuantifierDistinct, Builder>
	{
		protected override SqlSetQuantifierDistinct CreateErrorNode(ref LocationInfo location) => new SqlSetQuantifierDistinct(ref location);
		protected override SqlSetQuantifierDistinct CreateErrorNode(Sequence<PlainAtom> text) => new SqlSetQuantifierDistinct(text);
		public override Builder CreateBuilder(SqlSetQuantifierDistinct node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	public SqlSetQuantifierDistinct Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// The copy shares the same keyword object; TrackCopy then receives the new node together
		// with the caller's token source, which may be null.
		var res = SqlEmit.Instance.CreateSetQuantifierDistinct(Distinct);
		TrackCopy(res, trackerTokenSource);
		return res;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		SqlEmit.Instance.CreateSetQuantifierDistinct(ctx.Apply<SqlKeyword>(Distinct));

	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<SqlSetQuantifierDistinct>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(SqlSetQuantifierDistinct node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Only the keyword is written, so CreateObject reads exactly one value back.
			ctx.Write<SqlKeyword>(node.Distinct);
		}

		protected override SqlSetQuantifierDistinct CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
			new SqlSetQuantifierDistinct((SqlKeyword)ctx.Read(), 0);
	}
	/// <summary>
	/// Returned by Serializer.Key; it differs from the constant used by the ALL serializer.
	/// </summary>
	private const long uniqueKey = 639276723486196033L;

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlSetQuantifierDistinct>
	{
		public Builder(SqlSetQuantifierDistinct origin = null) : base(origin) {}

		public override int TypeId => SqlConstants.SetQuantifierDistinct;

		protected override SqlSetQuantifierDistinct BuildImpl()
		{
			// When the builder wraps an existing node, it returns a copy tracked with the
			// builder's token instead of building from Comments.
			if (!(Origin is null))
			{
				return Origin.Copy(CopyTrackerToken);
			}

			try
			{	
				return SqlEmit.Instance.SetQuantifierDistinct(Comments);
			}
			catch (ArgumentNullException ex)
			{
				// An ArgumentNullException from SqlEmit is rethrown as the builder's
				// missing-member exception.
				throw this.GetMissingMemberException(ex);
			}
		}
	}
}
