/*
 * Builds the ADD PARTITION table action node from three children: the Add keyword, an optional
 * IfExists clause and the PartitionLocations sequence. The internal constructors reject a null Add
 * or PartitionLocations, then forward to protected constructors that only assign fields. The
 * serializer and the error-node factory call the protected constructors directly. GetSlot,
 * WriteChildren and CreateObject all take the children in the same order. The Builder keeps
 * editable members and rebuilds a node by copying its origin or through SparkEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public partial class SparkAddPartition
	{
		/// <summary>
		/// This is the validating entry point. MemberValidation either throws or returns true, so
		/// the ternary always passes add through unchanged, and the trailing 0 selects the
		/// assigning constructor.
		/// </summary>
		internal SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations)
			: this(MemberValidation(add, partitionLocations) ? add : null, ifExists, partitionLocations, 0)
		{
		}

		private static bool MemberValidation(SqlKeyword add, Sequence<SparkPartitionLocation> partitionLocations)
		{
			// Only the first null member is reported, and Add is checked before
			// PartitionLocations. For example, if both are null the exception names "Add".
			// IfExists is an Option and is not checked.
			var noNullMemberName = add == null ? "Add" : partitionLocations == null ? "PartitionLocations" : null;
			if (noNullMemberName != null)
			{
				throw new ArgumentNullException(noNullMemberName, "SparkAddPartition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter only gives this assigning constructor a signature distinct from
		/// the validating one, so Serializer.CreateObject can create a node without the null
		/// checks.
		/// </summary>
		protected SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Add = add;
			this.IfExists = ifExists;
			this.PartitionLocations = partitionLocations;
		}

		internal SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(add, partitionLocations) ? add : null, ifExists, partitionLocations)
		{
		}

		protected SparkAddPartition(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Add = add;
			this.IfExists = ifExists;
			this.PartitionLocations = partitionLocations;
		}

		protected SparkAddPartition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		protected internal SparkAddPartition(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		protected internal SparkAddPartition(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		protected SparkAddPartition(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		protected override int AstType
		{
			get { return SparkConstants.AddPartition; }
		}

		/// <summary>
		/// Children are exposed by position in the order Add, IfExists, PartitionLocations, which
		/// matches SlotCount of 3. Any index outside 0 to 2 throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Add);
				case 1:
					return IfExists.Fill(ref slot);
				case 2:
					return PartitionLocations.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 3; }
		}

		private partial class Factory1102 : Factory<SparkAddPartition, Builder>
		{
			protected override SparkAddPartition CreateErrorNode(ref LocationInfo location)
			{
				return new SparkAddPartition(ref location);
			}

			protected override SparkAddPartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkAddPartition(text);
			}

			public override Builder CreateBuilder(SparkAddPartition node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkAddPartition>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written in the same order that CreateObject reads them back, so
			/// changing the order on only one side breaks deserialization.
			/// </summary>
			protected override void WriteChildren(SparkAddPartition node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Add);
				node.IfExists.Serialize(ctx);
				node.PartitionLocations.Serialize(ctx);
			}

			protected override SparkAddPartition CreateObject(SerializerContext ctx)
			{
				return new SparkAddPartition((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SparkPartitionLocation>.Read(ctx), 0);
			}
		}

		public partial class Builder : CompoundBuilder<SparkAddPartition>
		{
			private Member<SqlIfNotExists> ifExists;
			private Sequence<SparkPartitionLocation> partitionLocations;
			private SequenceBuilder<SparkPartitionLocation> partitionLocationsBuilder;

			/// <summary>
			/// The builder is seeded from an existing node. IfExists is copied only when present,
			/// so an absent clause stays unset. Add is not held by the builder and survives only
			/// through Origin.Copy.
			/// </summary>
			public Builder(SparkAddPartition origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.IfExists.HasValue)
					{
						this.ifExists.Value = origin.IfExists.Value;
					}
					this.partitionLocations = origin.PartitionLocations;
				}
			}

			public override int TypeId
			{
				get { return SparkConstants.AddPartition; }
			}

			public SqlIfNotExists IfExists
			{
				get { return this.ifExists.Value; }
				set { this.ifExists.SetValue(value, this); }
			}

			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
			}

			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				this.ifExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
			}

			/// <summary>
			/// The sequence builder is created on first access from the current PartitionLocations
			/// and reused after that. Once it exists, BuildImpl prefers its result over the plain
			/// value.
			/// </summary>
			public SequenceBuilder<SparkPartitionLocation> PartitionLocationsBuilder
			{
				get { return this.partitionLocationsBuilder ?? (this.partitionLocationsBuilder = CreateSequenceBuilder(this.partitionLocations)); }
			}

			public Sequence<SparkPartitionLocation> PartitionLocations
			{
				get { return this.partitionLocations; }
				set
				{
					this.partitionLocations = value;
					this.SetModified();
					// Clearing the cached sequence builder makes BuildImpl use the newly assigned
					// sequence instead of the old builder's contents.
					this.partitionLocationsBuilder = null;
				}
			}

			/// <summary>
			/// For each member, a child builder that has been set is built and used in place of the
			/// stored value. With an origin, the result is a tracked copy that keeps the origin's
			/// Add. Without one, SparkEmit creates the node with the builder's Comments, and any
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SparkAddPartition BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						(Option<SqlIfNotExists>)(((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value),
						((BaseBuilder<Sequence<SparkPartitionLocation>>)this.partitionLocationsBuilder)?.Build() ?? this.partitionLocations,
						this.CopyTrackerToken);
				}
				try
				{
					return SparkEmit.Instance.AddPartition(
						((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value,
						((BaseBuilder<Sequence<SparkPartitionLocation>>)this.partitionLocationsBuilder)?.Build() ?? this.partitionLocations,
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		private static readonly Nil InitToken;

		#region Services

		/// <inheritdoc />
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

		#endregion Services

		#region Static Constructor

		static SparkAddPartition()
		{
			// Reading SparkLanguageServices.InitToken makes the runtime initialize
			// SparkLanguageServices before any SparkAddPartition is constructed.
			InitToken = SparkLanguageServices.InitToken;
		}

		#endregion Static Constructor
	}
}
