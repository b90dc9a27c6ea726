/*
 * Represents the PARTITION ... SET LOCATION action of an ALTER TABLE statement as an immutable
 * tree node with three children: a partition clause, the SET keyword and a location. The public
 * constructors check every child for null before the field-assigning constructors run. Error nodes
 * come from NodeFactory and leave the children null. Tree walkers see the children in slot order 0
 * Partition, 1 Set, 2 Location, and the Serializer writes and reads them in that same order.
 * Builder edits only the partition and location, and Copy, Replace and BuildImpl all produce the
 * new node through SparkEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	[Category("DDL Content", true, false)]
	[GrammarElement("PARTITION SET LOCATION", true, false)]
	public class SparkPartitionSetLocation : SqlAlterTableAction
	{
		/// <summary>
		/// Slot 0 and the first value serialized; the error-node constructors leave it null.
		/// </summary>
		public readonly HvPartitionClause Partition;

		/// <summary>
		/// Slot 1. Builder has no member for it, and Copy carries it over unchanged.
		/// </summary>
		public readonly SqlKeyword Set;

		public readonly HvLocation Location;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, because no statement can run
		/// before this(...). It returns true, so the partition passes through unchanged to the
		/// assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkPartitionSetLocation(HvPartitionClause partition, SqlKeyword set, HvLocation location)
			: this(MemberValidation(partition, set, location) ? partition : null, set, location, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvPartitionClause partition, SqlKeyword set, HvLocation location)
		{
			// Only the first null child is reported, checked in the order Partition, Set,
			// Location. For example, a non-null partition with a null set throws with parameter
			// name "Set", even if location is also null.
			string text = ((partition == null) ? "Partition" : ((set == null) ? "Set" : ((location == null) ? "Location" : null)));
			if (text != null)
			{
				throw new ArgumentNullException(text, "SparkPartitionSetLocation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation. The int parameter is not read; it gives this
		/// overload a signature distinct from the validating one, and the Serializer calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkPartitionSetLocation(HvPartitionClause partition, SqlKeyword set, HvLocation location, int __filler)
			: base(0)
		{
			object reservedInitToken = InitToken;
			Partition = partition;
			Set = set;
			Location = location;
		}

		/// <summary>
		/// Performs the same validation as the first constructor and also attaches the source
		/// location passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkPartitionSetLocation(HvPartitionClause partition, SqlKeyword set, HvLocation location, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partition, set, location) ? partition : null, set, location)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkPartitionSetLocation(ref LocationInfo locationInfo, HvPartitionClause partition, SqlKeyword set, HvLocation location)
			: base(ref locationInfo, false)
		{
			object reservedInitToken = InitToken;
			Partition = partition;
			Set = set;
			Location = location;
		}

		[ExcludeFromCodeCoverage]
		protected SparkPartitionSetLocation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			object reservedInitToken = InitToken;
		}

		/// <summary>
		/// Error node built from raw text and used by NodeFactory; all three children remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkPartitionSetLocation(Sequence<PlainAtom> text)
			: base(text)
		{
			object reservedInitToken = InitToken;
		}

		/// <summary>
		/// Error node for a source location: it passes isError as true and leaves all three
		/// children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkPartitionSetLocation(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			object reservedInitToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkPartitionSetLocation(PlainAtom node)
			: base(node)
		{
			object reservedInitToken = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.PartitionSetLocation;

		/// <summary>
		/// Maps slot indexes to children: 0 Partition and 2 Location as compounds, 1 Set as an
		/// atom. Any other index throws, so callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill((ICompound)Partition), 
				1 => slot.Fill((Atom)Set), 
				2 => slot.Fill((ICompound)Location), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		/// <summary>
		/// Must equal the number of cases GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on first access and then cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkPartitionSetLocation, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current child, so calling with no arguments yields a copy with
		/// the same partition, Set keyword and location. Set cannot be replaced here. The copy is
		/// registered through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkPartitionSetLocation Copy(HvPartitionClause partition = null, HvLocation location = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SparkPartitionSetLocation sparkPartitionSetLocation = SparkEmit.Instance.CreatePartitionSetLocation(partition ?? Partition, Set, location ?? Location);
			TrackCopy(sparkPartitionSetLocation, trackerTokenSource);
			return sparkPartitionSetLocation;
		}

		/// <summary>
		/// Rebuilds the node from all three children, Set included, after the replacer context has
		/// transformed them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreatePartitionSetLocation(ctx.Apply(Partition), ctx.Apply(Set), ctx.Apply(Location));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		/// <summary>
		/// Mutable editor that holds only the partition and the location; the Set keyword is not a
		/// member of it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkPartitionSetLocation>
		{
			private Member<HvPartitionClause> partition;

			private Member<HvLocation> location;

			/// <summary>
			/// When editing an existing node, starts from that node's partition and location so
			/// unchanged members carry over.
			/// </summary>
			public Builder(SparkPartitionSetLocation origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					partition.Value = origin.Partition;
					location.Value = origin.Location;
				}
			}

			public override int TypeId => SparkConstants.PartitionSetLocation;

			public HvPartitionClause Partition
			{
				get
				{
					return partition.Value;
				}
				set
				{
					// Rejects null with an ArgumentNullException named "value" instead of storing
					// it.
					partition.SetValue(value ?? throw new ArgumentNullException("value", "Partition value can't be null."), this);
				}
			}

			public TBuilder GetPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<HvPartitionClause, TNode, TBuilder>(factory, ref partition);
			}

			/// <summary>
			/// Shortcut that uses HvPartitionClause.Factory to create the partition sub-builder.
			/// </summary>
			public HvPartitionClause.Builder GetPartitionBuilder()
			{
				return GetPartitionBuilder<HvPartitionClause, HvPartitionClause.Builder>(HvPartitionClause.Factory);
			}

			public void SetPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
			{
				partition.SetBuilder(builder, this);
			}

			/// <summary>
			/// Exposes the partition member by reference through a proxy, so it can be read or
			/// replaced from outside the builder.
			/// </summary>
			public MemberProxy<HvPartitionClause> GetPartitionSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.partition);
			}

			public HvLocation Location
			{
				get
				{
					return location.Value;
				}
				set
				{
					location.SetValue(value ?? throw new ArgumentNullException("value", "Location value can't be null."), this);
				}
			}

			public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvLocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<HvLocation, TNode, TBuilder>(factory, ref location);
			}

			public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvLocation
			{
				location.SetBuilder(builder, this);
			}

			public MemberProxy<HvLocation> GetLocationSlot()
			{
				return CreateMemberProxy(this, ((Builder builder) => ref builder.location));
			}

			/// <summary>
			/// With an origin, copies that node and prefers a nested partition builder's result
			/// over the stored value. Without an origin, SparkEmit builds a fresh node from the
			/// location, partition and comments, in that argument order.
			/// </summary>
			protected override SparkPartitionSetLocation BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(partition.Builder?.Build() ?? partition.Value, location.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.PartitionSetLocation(location.GetValue(), partition.Builder?.Build() ?? partition.Value, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing member surfaces as an ArgumentNullException, which
					// GetMissingMemberException converts before it is rethrown.
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// Supplies the base Factory with error nodes and with builders that edit an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkPartitionSetLocation, Builder>
		{
			protected override SparkPartitionSetLocation CreateErrorNode(ref LocationInfo location)
			{
				return new SparkPartitionSetLocation(ref location);
			}

			protected override SparkPartitionSetLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkPartitionSetLocation(text);
			}

			public override Builder CreateBuilder(SparkPartitionSetLocation node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkPartitionSetLocation>
		{
			/// <summary>
			/// Identifies this node type's serializer. WriteChildren and CreateObject must keep the
			/// same child order.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkPartitionSetLocation node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.Set);
				ctx.Write(node.Location);
			}

			protected override SparkPartitionSetLocation CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three reads match the write order
				// Partition, Set, Location. The filler constructor skips null validation.
				return new SparkPartitionSetLocation((HvPartitionClause)ctx.Read(), (SqlKeyword)ctx.Read(), (HvLocation)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723765203130L;

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		public const string NodeName = "PartitionSetLocation";

		/// <summary>
		/// Copies the shared init token from SparkLanguageServices once, before the type is first
		/// used.
		/// </summary>
		static SparkPartitionSetLocation()
		{
			InitToken = SparkLanguageServices.InitToken;
		}
	}
}
