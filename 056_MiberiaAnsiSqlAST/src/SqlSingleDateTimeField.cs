/*
 * Represents a datetime field node with two optional children, a datetime keyword and an interval
 * precision. Nodes come from SqlEmit, the Builder or the Serializer. GetSlot exposes the children
 * in a fixed order, and Replace rebuilds the node from what the replacer context returns for each
 * child. The Builder either edits a copy of an existing node or assembles a new one, and
 * NodeFactory supplies builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
public class SqlSingleDateTimeField : SqlCompound {
	public readonly Option<SqlDateTimeKeyword>  Keyword;
	public readonly Option<SqlDataTypeSize>  IntervalPrecision;

	public const string NodeName = "SingleDateTimeField";
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation()
	{
		// No member name is ever assigned here, so this never throws and always returns true; the
		// internal constructors still call it before forwarding the keyword.
		string missingMember = null;
		if (missingMember != null) throw new System.ArgumentNullException(missingMember, "SqlSingleDateTimeField must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	internal SqlSingleDateTimeField(Option<SqlDateTimeKeyword>  keyword, Option<SqlDataTypeSize>  intervalPrecision) : this(MemberValidation() ? keyword : default, intervalPrecision, 0) { }

	[ExcludeFromCodeCoverage]
	internal SqlSingleDateTimeField(Option<SqlDateTimeKeyword>  keyword, Option<SqlDataTypeSize>  intervalPrecision, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? keyword : default, intervalPrecision) { }

	/// <summary>
	/// The unused int only sets this signature apart from the validating internal constructor with
	/// the same member parameters; it skips validation and takes no location, and the Serializer
	/// calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlSingleDateTimeField(Option<SqlDateTimeKeyword>  keyword, Option<SqlDataTypeSize>  intervalPrecision, [NotUsed] int __filler) : base(0)
	{
		Keyword = keyword;
		IntervalPrecision = intervalPrecision;
	}

	[ExcludeFromCodeCoverage]
	protected SqlSingleDateTimeField(ref LocationInfo locationInfo, Option<SqlDateTimeKeyword>  keyword, Option<SqlDataTypeSize>  intervalPrecision)
			: base(ref locationInfo, false)
	{
		Keyword = keyword;
		IntervalPrecision = intervalPrecision;
	}

	/// <summary>
	/// Constructors from here down assign no members, so Keyword and IntervalPrecision keep their
	/// default values; the location-only and text ones build NodeFactory's error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlSingleDateTimeField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlSingleDateTimeField(Sequence<PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlSingleDateTimeField(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


	[ExcludeFromCodeCoverage]
	protected SqlSingleDateTimeField(PlainAtom node) : base(node) { }


	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.SingleDateTimeField; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0) return Keyword.Fill(ref slot);
		if (index == 1) return IntervalPrecision.Fill(ref slot);
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
	public static Factory<SqlSingleDateTimeField, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	[ExcludeFromCodeCoverage]
	public SqlSingleDateTimeField Copy(Option<SqlDateTimeKeyword>?  keyword = default, Option<SqlDataTypeSize>?  intervalPrecision = default, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		SqlSingleDateTimeField copy = SqlEmit.Instance.CreateSingleDateTimeField(keyword.HasValue ? keyword.Value : this.Keyword, intervalPrecision.HasValue ? intervalPrecision.Value : this.IntervalPrecision);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SqlEmit.Instance.CreateSingleDateTimeField(ctx.Apply(this.Keyword), ctx.Apply(this.IntervalPrecision));
	}

	/// <summary>
	/// SingleDateTimeField
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlSingleDateTimeField>
	{
		/// <summary>
		/// Seeds the builder from an existing node, copying only the members whose Option holds a
		/// value, so empty members stay unset.
		/// </summary>
		public Builder(SqlSingleDateTimeField origin = null) : base(origin)
		{
			if (origin != null)
			{
				if (origin.Keyword.HasValue) keyword = origin.Keyword.Value;
				if (origin.IntervalPrecision.HasValue) intervalPrecision.Value = origin.IntervalPrecision.Value;
			}
		}

		public override int TypeId { get { return SqlConstants.SingleDateTimeField; } }

		public SqlDateTimeKeyword  Keyword
		{
			get { return keyword; }
			set {
				keyword = value;
				SetModified();
			}
		}

		SqlDateTimeKeyword  keyword;


		public SqlDataTypeSize  IntervalPrecision
		{
			get { return intervalPrecision.Value; }
			set { intervalPrecision.SetValue(value, this); }
		}
		public TBuilder GetIntervalPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlDataTypeSize
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref intervalPrecision);
		}

		public void SetIntervalPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
		{
			intervalPrecision.SetBuilder(builder, this);
		}

		public MemberProxy<SqlDataTypeSize> GetIntervalPrecisionSlot()
		{
			return CreateMemberProxy<Builder, SqlDataTypeSize>(this, builder => ref builder.intervalPrecision);
		}
		Member<SqlDataTypeSize> intervalPrecision;

		/// <summary>
		/// With an origin, the result is a Copy of it carrying this builder's members; otherwise
		/// SqlEmit builds a fresh node. For the precision, a nested builder, when set, is built and
		/// takes precedence over the stored value. An ArgumentNullException from SqlEmit is turned
		/// into the builder's missing-member exception.
		/// </summary>
		protected override SqlSingleDateTimeField BuildImpl()
		{
			if (Origin != null) {
				return Origin.Copy(keyword, Option.New(intervalPrecision.Builder?.Build() ?? intervalPrecision.Value), CopyTrackerToken);
			}
			try {
				return SqlEmit.Instance.SingleDateTimeField(keyword, intervalPrecision.Builder?.Build() ?? intervalPrecision.Value);
			} catch (ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
	}

	static Factory<SqlSingleDateTimeField, Builder> factory;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlSingleDateTimeField, Builder>
	{
		protected override SqlSingleDateTimeField CreateErrorNode(ref LocationInfo location)
		{
			return new SqlSingleDateTimeField(ref location);
		}

		protected override SqlSingleDateTimeField CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlSingleDateTimeField(text);
		}

		public override Builder CreateBuilder(SqlSingleDateTimeField node) { return new Builder(node); }
	}

	const long uniqueKey = 639276723486413346L;
	/// <summary>
	/// Binary Serializer for SqlSingleDateTimeField
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Compound.CompoundSerializer<SqlSingleDateTimeField>
	{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// Children are written in slot order, and CreateObject reads them back in that same order,
		/// so the two must change together.
		/// </summary>
		protected override void WriteChildren(SqlSingleDateTimeField node, SerializerContext ctx)
		{
			node.Keyword.Serialize(ctx);
			node.IntervalPrecision.Serialize(ctx);
		}

		protected override SqlSingleDateTimeField CreateObject(SerializerContext ctx)
		{
			return new SqlSingleDateTimeField(
				Option<SqlDateTimeKeyword>.Read(ctx),
				Option<SqlDataTypeSize>.Read(ctx),
				0
			);
		}
	}
	}
}
