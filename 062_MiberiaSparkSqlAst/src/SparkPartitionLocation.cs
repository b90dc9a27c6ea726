/*
 * Defines an immutable syntax-tree node that pairs a required partition clause with an optional
 * location, along with the factory, serializer and builder that create it. Constructors that
 * validate null-check the partition clause and throw ArgumentNullException naming it, while the
 * __filler and error constructors skip the check. The two children are exposed through two ordered
 * slots, and SparkEmit copies or rewrites them. The serializer writes them out and reads them back
 * in a fixed order. The Builder can start from an origin node, and each child can be set directly
 * or through a child builder; building either copies the origin or emits a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Hv.Sql.Ast;
namespace Miberia.Spark.Sql.Ast;

[Category("DDL Content", true, false)]
[GrammarElement("PARTITION LOCATION", true, false)]
public class SparkPartitionLocation : SparkCompound, ISparkAst, IHvAst, IAst, IVisitable<IAst>, ILocatable
{
	/// <summary>
	/// Required child; the validating constructors and the builder's setter both reject null.
	/// </summary>
	public readonly HvPartitionClause PartitionClause;

	/// <summary>
	/// Optional child held as an Option, so absence is a valid state and no constructor checks it.
	/// </summary>
	public readonly Option<HvLocation> Location;

	public const string NodeName = "PartitionLocation";

	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Holds the same value that the nested Serializer returns as its Key.
	/// </summary>
	private const long uniqueKey = 639276723765298898L;

	/// <summary>
	/// MemberValidation either throws or returns true, so the ternary always forwards the given
	/// clause; the trailing 0 selects the non-validating constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SparkPartitionLocation(HvPartitionClause partitionClause, Option<HvLocation> location)
		: this(MemberValidation(partitionClause) ? partitionClause : null, location, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException with parameter name "PartitionClause" when the clause is null,
	/// otherwise returns true so it can sit inside a constructor initializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(HvPartitionClause partitionClause)
	{
		string val = ((partitionClause == null) ? "PartitionClause" : null);
		if (val != null)
		{
			throw new ArgumentNullException(val, "SparkPartitionLocation must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Stores both children without any null check; the Serializer builds nodes through this path,
	/// so nothing read from a stream is re-validated here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SparkPartitionLocation(HvPartitionClause partitionClause, Option<HvLocation> location, int __filler)
		: base(0)
	{
		PartitionClause = partitionClause;
		Location = location;
	}

	/// <summary>
	/// Same validation as the first constructor, but the base also receives source location info
	/// and the node is marked as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SparkPartitionLocation(HvPartitionClause partitionClause, Option<HvLocation> location, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(partitionClause) ? partitionClause : null, location)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SparkPartitionLocation(ref LocationInfo locationInfo, HvPartitionClause partitionClause, Option<HvLocation> location)
		: base(ref locationInfo, isError: false)
	{
		PartitionClause = partitionClause;
		Location = location;
	}

	/// <summary>
	/// Error constructors like this one and the ones below leave both children at their defaults;
	/// NodeFactory reaches them through CreateErrorNode.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SparkPartitionLocation(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal SparkPartitionLocation(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Passes isError true to the base, unlike the validating location constructor, which passes
	/// false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SparkPartitionLocation(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SparkPartitionLocation(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SparkConstants.PartitionLocation;

	/// <summary>
	/// Slot 0 is the partition clause and slot 1 the optional location; any other index throws, so
	/// SlotCount has to stay at 2.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(PartitionClause);
		}
		if (index == 1)
		{
			return Location.Fill(ref slot);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public static Factory<SparkPartitionLocation, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// A null partitionClause keeps this node's clause, so Copy cannot clear it. A null location
	/// keeps the current one, while any supplied Option, even an empty one, replaces it. The new
	/// node is then registered through TrackCopy with the given token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SparkPartitionLocation Copy(HvPartitionClause partitionClause = null, Option<HvLocation>? location = default(Option<HvLocation>?), ICopyTrackerTokenSource trackerTokenSource = null)
	{
		SparkPartitionLocation sparkPartitionLocation = SparkEmit.Instance.CreatePartitionLocation(partitionClause ?? PartitionClause, location.HasValue ? location.Value : Location);
		TrackCopy(sparkPartitionLocation, trackerTokenSource);
		return sparkPartitionLocation;
	}

	/// <summary>
	/// Runs the replacer context over both children and emits a fresh node from the results.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return SparkEmit.Instance.CreatePartitionLocation(ctx.Apply(PartitionClause), ctx.Apply(Location));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SparkPartitionLocation, Builder>
	{
		protected override SparkPartitionLocation CreateErrorNode(ref LocationInfo location)
		{
			return new SparkPartitionLocation(ref location);
		}

		protected override SparkPartitionLocation CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SparkPartitionLocation(text);
		}

		public override Builder CreateBuilder(SparkPartitionLocation node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SparkPartitionLocation>
	{
		public override long Key => 639276723765298898L;

		/// <summary>
		/// Writes the clause before the location, the same order in which CreateObject reads them
		/// back, so the two methods must change together.
		/// </summary>
		protected override void WriteChildren(SparkPartitionLocation node, SerializerContext ctx)
		{
			ctx.Write(node.PartitionClause);
			node.Location.Serialize(ctx);
		}

		/// <summary>
		/// Goes through the non-validating constructor, so no null check is made on the clause read
		/// here.
		/// </summary>
		protected override SparkPartitionLocation CreateObject(SerializerContext ctx)
		{
			return new SparkPartitionLocation((HvPartitionClause)ctx.Read(), Option<HvLocation>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SparkPartitionLocation>
	{
		private static MemberAccessor<HvPartitionClause, Builder> partitionClauseAccessor;

		private static MemberAccessor<HvLocation, Builder> locationAccessor;

		private Member<HvPartitionClause> partitionClause;

		private Member<HvLocation> location;

		/// <summary>
		/// Seeds the members from origin; the location member is filled only when the origin has a
		/// location and stays unset otherwise.
		/// </summary>
		public Builder(SparkPartitionLocation origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				partitionClause.Value = origin.PartitionClause;
				if (origin.Location.HasValue)
				{
					location.Value = origin.Location.Value;
				}
			}
		}

		public override int TypeId => SparkConstants.PartitionLocation;

		public HvPartitionClause PartitionClause
		{
			get
			{
				return partitionClause.Value;
			}
			set
			{
				// Null is rejected here, unlike in the Location setter, because the clause is a
				// required child.
				partitionClause.SetValue(value ?? throw new ArgumentNullException("value", "PartitionClause value can't be null."), this);
			}
		}

		public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref partitionClause);
		}

		/// <summary>
		/// Convenience overload that uses HvPartitionClause.Factory as the child builder factory.
		/// </summary>
		public HvPartitionClause.Builder GetPartitionClauseBuilder()
		{
			return GetPartitionClauseBuilder(HvPartitionClause.Factory);
		}

		public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
		{
			partitionClause.SetBuilder(builder, this);
		}

		/// <summary>
		/// The accessor is built once and shared by all builders; it returns the member field by
		/// reference, so the proxy works on this builder's own field.
		/// </summary>
		public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
		{
			return CreateMemberProxy(this, partitionClauseAccessor ?? (partitionClauseAccessor = new MemberAccessor<HvPartitionClause, Builder>(GetPartitionClauseMember)));
		}

		public HvLocation Location
		{
			get
			{
				return location.Value;
			}
			set
			{
				location.SetValue(value, this);
			}
		}

		public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvLocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref location);
		}

		public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvLocation
		{
			location.SetBuilder(builder, this);
		}

		public MemberProxy<HvLocation> GetLocationSlot()
		{
			return CreateMemberProxy(this, locationAccessor ?? (locationAccessor = new MemberAccessor<HvLocation, Builder>(GetLocationMember)));
		}

		/// <summary>
		/// For each child, a pending child builder takes precedence over the stored value. With an
		/// origin, the result goes through Copy, and because the location is always wrapped in an
		/// Option the origin's location is replaced by whatever the builder holds. Without an
		/// origin, a missing clause surfaces as ArgumentNullException, which is rethrown as a
		/// missing-member exception.
		/// </summary>
		protected override SparkPartitionLocation BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, Option.New(((IBuilder<HvLocation>)location.Builder)?.Build() ?? location.Value), base.CopyTrackerToken);
			}
			try
			{
				return SparkEmit.Instance.PartitionLocation(((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value, ((IBuilder<HvLocation>)location.Builder)?.Build() ?? location.Value);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}

		private static ref Member<HvPartitionClause> GetPartitionClauseMember(Builder builder)
		{
			return ref builder.partitionClause;
		}

		private static ref Member<HvLocation> GetLocationMember(Builder builder)
		{
			return ref builder.location;
		}
	}
}
