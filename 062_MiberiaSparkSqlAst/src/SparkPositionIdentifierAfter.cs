/*
 * Defines the node for an AFTER position: a required keyword and an optional name, with a factory,
 * serializer and builder. The validating constructors throw ArgumentNullException naming After
 * when the keyword is null; the __filler and error constructors do not check. Slots, the
 * serializer and Replace all handle the keyword first and the name second. The builder tracks only
 * the name, so the keyword travels with an origin node through Copy.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
namespace Miberia.Spark.Sql.Ast;

[Category("DDL Content", true, false)]
[GrammarElement("AFTER", true, false)]
public class SparkPositionIdentifierAfter : SparkPositionIdentifier
{
	/// <summary>
	/// Required child; the validating constructors reject null.
	/// </summary>
	public readonly SqlKeyword After;

	/// <summary>
	/// Optional name; no constructor checks it.
	/// </summary>
	public readonly Option<SqlName> Identifier;

	public const string NodeName = "PositionIdentifierAfter";

	private static NodeFactory factory;

	/// <summary>
	/// Holds the same value that the nested Serializer returns as its Key.
	/// </summary>
	private const long uniqueKey = 639276723765301743L;

	/// <summary>
	/// MemberValidation either throws or returns true, so the given keyword is always forwarded to
	/// the non-validating constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SparkPositionIdentifierAfter(SqlKeyword after, Option<SqlName> identifier)
		: this(MemberValidation(after) ? after : null, identifier, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException with parameter name "After" for a null keyword, otherwise
	/// returns true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword after)
	{
		string val = ((after == null) ? "After" : null);
		if (val != null)
		{
			throw new ArgumentNullException(val, "SparkPositionIdentifierAfter must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// No null check here; the Serializer creates nodes through this path when reading.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifierAfter(SqlKeyword after, Option<SqlName> identifier, int __filler)
		: base(0)
	{
		After = after;
		Identifier = identifier;
	}

	[ExcludeFromCodeCoverage]
	internal SparkPositionIdentifierAfter(SqlKeyword after, Option<SqlName> identifier, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(after) ? after : null, identifier)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifierAfter(ref LocationInfo locationInfo, SqlKeyword after, Option<SqlName> identifier)
		: base(ref locationInfo, isError: false)
	{
		After = after;
		Identifier = identifier;
	}

	/// <summary>
	/// Error constructors like this one and the ones below leave both children at their defaults;
	/// NodeFactory uses the location and text forms.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifierAfter(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SparkPositionIdentifierAfter(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SparkPositionIdentifierAfter(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SparkPositionIdentifierAfter(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SparkConstants.PositionIdentifierAfter;

	/// <summary>
	/// Slot 0 is the keyword and slot 1 the optional name; any other index throws, in line with a
	/// SlotCount of 2.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(After);
		}
		if (index == 1)
		{
			return Identifier.Fill(ref slot);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<SparkPositionIdentifierAfter, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Copy can change only the name, and the keyword is always taken from this node. A null
	/// identifier keeps the current name, while any supplied Option, including an empty one,
	/// replaces it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SparkPositionIdentifierAfter Copy(Option<SqlName>? identifier = default(Option<SqlName>?), ICopyTrackerTokenSource trackerTokenSource = null)
	{
		SparkPositionIdentifierAfter sparkPositionIdentifierAfter = SparkEmit.Instance.CreatePositionIdentifierAfter(After, identifier.HasValue ? identifier.Value : Identifier);
		TrackCopy(sparkPositionIdentifierAfter, trackerTokenSource);
		return sparkPositionIdentifierAfter;
	}

	/// <summary>
	/// Unlike Copy, the replacer context can substitute the keyword as well as the name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SparkEmit.Instance.CreatePositionIdentifierAfter(ctx.Apply(After), ctx.Apply(Identifier));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SparkPositionIdentifierAfter, Builder>
	{
		protected override SparkPositionIdentifierAfter CreateErrorNode(ref LocationInfo location)
		{
			return new SparkPositionIdentifierAfter(ref location);
		}

		protected override SparkPositionIdentifierAfter CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SparkPositionIdentifierAfter(text);
		}

		public override Builder CreateBuilder(SparkPositionIdentifierAfter node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SparkPositionIdentifierAfter>
	{
		public override long Key => 639276723765301743L;

		/// <summary>
		/// The keyword is written before the name, the order in which CreateObject reads them back.
		/// </summary>
		protected override void WriteChildren(SparkPositionIdentifierAfter node, SerializerContext ctx)
		{
			ctx.Write(node.After);
			node.Identifier.Serialize(ctx);
		}

		protected override SparkPositionIdentifierAfter CreateObject(SerializerContext ctx)
		{
			return new SparkPositionIdentifierAfter((SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SparkPositionIdentifierAfter>
	{
		private static MemberAccessor<SqlName, Builder> identifierAccessor;

		private Member<SqlName> identifier;

		/// <summary>
		/// Only the name is taken from origin, and only when the origin has one; the builder has no
		/// field for the keyword.
		/// </summary>
		public Builder(SparkPositionIdentifierAfter origin = null)
			: base(origin)
		{
			if (origin != null && origin.Identifier.HasValue)
			{
				identifier.Value = origin.Identifier.Value;
			}
		}

		public override int TypeId => SparkConstants.PositionIdentifierAfter;

		public SqlName Identifier
		{
			get
			{
				return identifier.Value;
			}
			// No null check is made here, unlike the required-member setters.
			set
			{
				identifier.SetValue(value, this);
			}
		}

		public TBuilder GetIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref identifier);
		}

		public void SetIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
		{
			identifier.SetBuilder(builder, this);
		}

		public MemberProxy<SqlName> GetIdentifierSlot()
		{
			return CreateMemberProxy(this, identifierAccessor ?? (identifierAccessor = new MemberAccessor<SqlName, Builder>(GetIdentifierMember)));
		}

		/// <summary>
		/// A pending child builder takes precedence over the stored name. With an origin, the name
		/// goes into the origin's copy, so the origin's keyword is kept and its name is always
		/// replaced. Without an origin, the emitter receives only the name and the builder's
		/// Comments; an ArgumentNullException from it is rethrown as a missing-member exception.
		/// </summary>
		protected override SparkPositionIdentifierAfter BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(Option.New(((IBuilder<SqlName>)identifier.Builder)?.Build() ?? identifier.Value), base.CopyTrackerToken);
			}
			try
			{
				return SparkEmit.Instance.PositionIdentifierAfter(((IBuilder<SqlName>)identifier.Builder)?.Build() ?? identifier.Value, base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}

		/// <summary>
		/// Returns the field by reference so that the shared accessor reaches this builder's own
		/// member.
		/// </summary>
		private static ref Member<SqlName> GetIdentifierMember(Builder builder)
		{
			return ref builder.identifier;
		}
	}
}
