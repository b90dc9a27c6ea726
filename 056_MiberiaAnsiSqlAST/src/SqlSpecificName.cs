/*
 * Represents a routine characteristic node made of a required keyword followed by a required name.
 * The internal constructors reject a null member, slots expose the keyword and then the name, and
 * Replace, Copy and the Serializer all rebuild the node from these two children. The Builder edits
 * only the name; the keyword comes from the origin node when copying, or is left to SqlEmit when
 * building anew.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
public class SqlSpecificName : SqlCompound, ISqlRoutineCharacteristic {
	public readonly SqlKeyword Specific;
	public readonly SqlName SpecificName;

	public const string NodeName = "SpecificName";
	[ExcludeFromCodeCoverage]
	internal SqlSpecificName(SqlKeyword specific, SqlName specificName) : this(MemberValidation(specific, specificName) ? specific : null, specificName, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword specific, SqlName specificName)
	{
		// Reports the first null member: a null keyword names "Specific", and a present keyword
		// with a null name names NodeName, "SpecificName". With both present nothing is thrown and
		// true is returned.
		string missingMember = (specific == null ? "Specific" : (specificName == null ? NodeName : null));
		if (missingMember != null) throw new System.ArgumentNullException(missingMember, "SqlSpecificName must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected SqlSpecificName(SqlKeyword specific, SqlName specificName, [NotUsed] int __filler) : base(0)
	{
		Specific = specific;
		SpecificName = specificName;
	}

	[ExcludeFromCodeCoverage]
	internal SqlSpecificName(SqlKeyword specific, SqlName specificName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(specific, specificName) ? specific : null, specificName) { }

	[ExcludeFromCodeCoverage]
	protected SqlSpecificName(ref LocationInfo locationInfo, SqlKeyword specific, SqlName specificName)
			: base(ref locationInfo, false)
	{
		Specific = specific;
		SpecificName = specificName;
	}

	[ExcludeFromCodeCoverage]
	protected SqlSpecificName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlSpecificName(Sequence<PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal SqlSpecificName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


	[ExcludeFromCodeCoverage]
	protected SqlSpecificName(PlainAtom node) : base(node) { }


	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.SpecificName; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0) return slot.Fill(Specific);
		if (index == 1) return slot.Fill(SpecificName);
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
	public static Factory<SqlSpecificName, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	[ExcludeFromCodeCoverage]
	public SqlSpecificName Copy(SqlName specificName = default, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		SqlSpecificName copy = SqlEmit.Instance.CreateSpecificName(this.Specific, specificName ?? this.SpecificName);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SqlEmit.Instance.CreateSpecificName(ctx.Apply(this.Specific), ctx.Apply(this.SpecificName));
	}

	/// <summary>
	/// SpecificName
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlSpecificName>
	{
		/// <summary>
		/// Only the name is taken from the origin; the builder holds no keyword at all.
		/// </summary>
		public Builder(SqlSpecificName origin = null) : base(origin)
		{
			if (origin != null)
			{
				specificName.Value = origin.SpecificName;
			}
		}

		public override int TypeId { get { return SqlConstants.SpecificName; } }

		public SqlName SpecificName
		{
			get { return specificName.Value; }
			// Null is rejected at once here rather than surfacing later in BuildImpl.
			set { specificName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SpecificName value can't be null."), this); }
		}
		public TBuilder GetSpecificNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder(factory, ref specificName);
		}

		public void SetSpecificNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
		{
			specificName.SetBuilder(builder, this);
		}

		public MemberProxy<SqlName> GetSpecificNameSlot()
		{
			return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.specificName);
		}
		Member<SqlName> specificName;

		/// <summary>
		/// With an origin, the node is copied with the current name and the origin's keyword.
		/// Without one, SqlEmit builds the node from the name and the builder's comments, and an
		/// ArgumentNullException is rewritten as the builder's missing-member exception.
		/// </summary>
		protected override SqlSpecificName BuildImpl()
		{
			if (Origin != null) {
				return Origin.Copy(specificName.GetValue(), CopyTrackerToken);
			}
			try {
				return SqlEmit.Instance.SpecificName(specificName.GetValue(), base.Comments);
			} catch (ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
	}

	static Factory<SqlSpecificName, Builder> factory;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlSpecificName, Builder>
	{
		protected override SqlSpecificName CreateErrorNode(ref LocationInfo location)
		{
			return new SqlSpecificName(ref location);
		}

		protected override SqlSpecificName CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlSpecificName(text);
		}

		public override Builder CreateBuilder(SqlSpecificName node) { return new Builder(node); }
	}

	const long uniqueKey = 639276723486414462L;
	/// <summary>
	/// Binary Serializer for SqlSpecificName
	/// </summary>
	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : Compound.CompoundSerializer<SqlSpecificName>
	{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// Writes the keyword and then the name; CreateObject casts the reads back in that order
		/// and passes them to the unchecked constructor, bypassing MemberValidation.
		/// </summary>
		protected override void WriteChildren(SqlSpecificName node, SerializerContext ctx)
		{
			ctx.Write(node.Specific);
			ctx.Write(node.SpecificName);
		}

		protected override SqlSpecificName CreateObject(SerializerContext ctx)
		{
			return new SqlSpecificName(
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(),
				0
			);
		}
	}
	}
}
