namespace Miberia.RS.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	/// <summary>
	/// RSPartitionLocation class.
	/// RuleGrammar: PartitionLocation: Partition PartitionExpr Location LocationExpr
	/// </summary>
	public class RSPartitionLocation : RSCompound
	{
		#region Members
		/// <summary>
		/// Partition.
		/// </summary>
		public readonly SqlKeyword Partition;
		/// <summary>
		/// PartitionExpr.
		/// </summary>
		public readonly SqlParenthesizedExpr PartitionExpr;
		/// <summary>
		/// Location.
		/// </summary>
		public readonly SqlKeyword Location;
		/// <summary>
		/// LocationExpr.
		/// </summary>
		public readonly SqlLiteralExpr LocationExpr;
		#endregion
		
		/// <summary>
		/// Name of <see cref="RSPartitionLocation"/> node type.
		/// </summary>
		public const string NodeName = "PartitionLocation";

		/// <summary>
		/// RSPartitionLocation constructor.
		/// </summary>
		/// <param name="partition"> Partition member.</param>
		/// <param name="partitionExpr"> PartitionExpr member.</param>
		/// <param name="location"> Location member.</param>
		/// <param name="locationExpr"> LocationExpr member.</param>
#pragma warning disable IDE1006
		[ExcludeFromCodeCoverage]
		internal RSPartitionLocation(SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr)
		: this(MemberValidation(partition, partitionExpr, location, locationExpr)
		       ? partition : default, partitionExpr, location, locationExpr, 0)
#pragma warning restore IDE1006
		{
		}

		/// <summary>
		/// Runs inside the constructor chain before any field is set, so a null member fails fast
		/// and names the first missing field in grammar order. It returns true only so it can sit
		/// in a ternary that forwards the partition unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr)
		{
			// Checked in slot order: Partition, PartitionExpr, Location, LocationExpr. When
			// several are null, only the first is reported.
			string paramName =
				partition is null ? nameof(Partition) :
				partitionExpr is null ? nameof(PartitionExpr) :
				location is null ? nameof(Location) :
				locationExpr is null ? nameof(LocationExpr) : default;
			if (paramName is not null)
				throw new ArgumentNullException(paramName, $"{nameof(RSPartitionLocation)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// RSPartitionLocation constructor.
		/// </summary>
		/// <param name="partition"> Partition member.</param>
		/// <param name="partitionExpr"> PartitionExpr member.</param>
		/// <param name="location"> Location member.</param>
		/// <param name="locationExpr"> LocationExpr member.</param>
		/// <param name="__filler">Filler argument.</param>
		[ExcludeFromCodeCoverage]
		protected RSPartitionLocation(SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr, int __filler) : base(0)
		{
			// This constructor does no null check. The serializer and the validating overloads
			// both reach it, so validation is the caller's job here.
			Partition = partition;
			PartitionExpr = partitionExpr;
			Location = location;
			LocationExpr = locationExpr;
		}

		/// <summary>
		/// Constructor for node with known location info.
		/// </summary>
		/// <param name="partition"> Partition member.</param>
		/// <param name="partitionExpr"> PartitionExpr member.</param>
		/// <param name="location"> Location member.</param>
		/// <param name="locationExpr"> LocationExpr member.</param>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		[ExcludeFromCodeCoverage]
		internal RSPartitionLocation(SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(partition, partitionExpr, location, locationExpr) ? partition : default, partitionExpr, location, locationExpr)
		{
		}

		/// <summary>
		/// Constructor for node with known location info.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		/// <param name="partition"> Partition member.</param>
		/// <param name="partitionExpr"> PartitionExpr member.</param>
		/// <param name="location"> Location member.</param>
		/// <param name="locationExpr"> LocationExpr member.</param>
		[ExcludeFromCodeCoverage]
		protected RSPartitionLocation(ref LocationInfo locationInfo, SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr) : base(ref locationInfo)
		{
			Partition = partition;
			PartitionExpr = partitionExpr;
			Location = location;
			LocationExpr = locationExpr;
		}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		/// <param name="isError"> The tree containts errors.</param>
		[ExcludeFromCodeCoverage]
		protected RSPartitionLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="text"> Plain text with errors.</param>
		[ExcludeFromCodeCoverage]
		protected internal RSPartitionLocation(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Error node constructor.
		/// </summary>
		/// <param name="locationInfo"> Initial location info for this node.</param>
		[ExcludeFromCodeCoverage]
		protected internal RSPartitionLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		/// <summary>
		/// Error-node path that wraps a single plain atom. No members are set, so all four fields
		/// stay null on nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPartitionLocation(PlainAtom node) : base(node) {}
		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.PartitionLocation;

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes must keep the grammar order and match SlotCount (4) and the
			// serializer's write order. Reordering any one of them without the others misaligns
			// traversal.
			switch (index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return slot.Fill(PartitionExpr);
				case 2: return slot.Fill(Location);
				case 3: return slot.Fill(LocationExpr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		#region FACTORY

		/// <summary>
		/// Error nodes built here carry no members, and CreateBuilder opens a builder seeded from
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSPartitionLocation, RSPartitionLocation.Builder>
		{
			protected override RSPartitionLocation CreateErrorNode(ref LocationInfo location)
			{
				return new RSPartitionLocation(ref location);
			}

			protected override RSPartitionLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSPartitionLocation(text);
			}

			public override RSPartitionLocation.Builder CreateBuilder(RSPartitionLocation node)
			{
				return new RSPartitionLocation.Builder(node);
			}
		}

		/// <summary>
		/// Lazily created on first access to Factory. Nothing synchronizes this, so concurrent
		/// first calls may each create a factory, and the last write wins.
		/// </summary>
		private static NodeFactory factory = default;

		/// <summary>
		/// Get <see cref = "RSPartitionLocation"/> factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSPartitionLocation, RSPartitionLocation.Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion

		#region RSEmit Forwarding Methods

		/// <summary>
		/// Copies node. Allows member substitution.
		/// </summary>
		/// <param name="partitionExpr">Copy <see cref="PartitionExpr"/> if not <c>null</c>, otherwise don't change mentioned member value.</param>
		/// <param name="locationExpr">Copy <see cref="LocationExpr"/> if not <c>null</c>, otherwise don't change mentioned member value.</param>
		/// <param name="trackerTokenSource">Copy tracker for this operation. (Can be <c>null</c> in which case tracker is not used.)</param>
		/// <returns>Node that is copy of the current.</returns>
		[ExcludeFromCodeCoverage]
		public RSPartitionLocation Copy(SqlParenthesizedExpr partitionExpr = null, SqlLiteralExpr locationExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Keywords are always reused from this node, and only the two expressions can be
			// substituted. A null argument keeps the current value, so Copy cannot clear a member.
			var tmp = RSEmit.Instance.CreatePartitionLocation(this.Partition, partitionExpr ?? this.PartitionExpr, this.Location, locationExpr ?? this.LocationExpr);
			this.TrackCopy(tmp, trackerTokenSource);
			return tmp;
		}

		/// <inheritdoc />
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every slot, keywords included, goes through the replacer, unlike Copy, which keeps
			// the keywords fixed.
			return RSEmit.Instance.CreatePartitionLocation(
				ctx.Apply(this.Partition),
				ctx.Apply(this.PartitionExpr),
				ctx.Apply(this.Location),
				ctx.Apply(this.LocationExpr)
			);
		}
		#endregion
		#region SERIALIZER

		/// <summary>
		/// Exported through MEF as a serializer delegate, so it is found by discovery rather than
		/// by direct reference.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<RSPartitionLocation>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(RSPartitionLocation node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject and the slot order in
				// GetSlot. Nodes already stored depend on this sequence.
				ctx.Write(node.Partition);
				ctx.Write(node.PartitionExpr);
				ctx.Write(node.Location);
				ctx.Write(node.LocationExpr);
			}

			protected override RSPartitionLocation CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, which skips MemberValidation, so a stream that holds a
				// null child yields a node with a null member instead of throwing. C# evaluates
				// arguments left to right, which keeps the four Read calls in write order.
				return new RSPartitionLocation((SqlKeyword)ctx.Read(), (SqlParenthesizedExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
			}
		}
#pragma warning disable IDE1006

		/// <summary>
		/// Identifies this node type in serialized data. Changing it breaks reading of data written
		/// with the old key.
		/// </summary>
		private const long uniqueKey = 639276723832996898L;
		#endregion
		#region BUILDER

		/// <summary>
		/// Holds only the two expression members. The keywords come from Origin when copying, or
		/// from the emitter when building fresh.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSPartitionLocation>
		{
			private Member<SqlParenthesizedExpr> partitionExpr;
			private Member<SqlLiteralExpr> locationExpr;

			public Builder(RSPartitionLocation origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.partitionExpr.Value = origin.PartitionExpr;
					this.locationExpr.Value = origin.LocationExpr;
				}
			}
			public override int TypeId => RSConstants.PartitionLocation;

			/// <inheritdoc cref="RSPartitionLocation.PartitionExpr"/>
			public SqlParenthesizedExpr PartitionExpr
			{
				get => this.partitionExpr.Value;
				// Null is rejected here, so a member can only be left unset, never set to null.
				set => this.partitionExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.PartitionExpr)} value can't be null."), this);
			}
			/// <inheritdoc cref="RSPartitionLocation.PartitionExpr"/>
			public TBuilder GetPartitionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlParenthesizedExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref this.partitionExpr);
			}
			/// <inheritdoc cref="RSPartitionLocation.PartitionExpr"/>
			public SqlParenthesizedExpr.Builder GetPartitionExprBuilder()
			{
				return this.GetPartitionExprBuilder(SqlParenthesizedExpr.Factory);
			}
			/// <inheritdoc cref="RSPartitionLocation.PartitionExpr"/>
			public void SetPartitionExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
				this.partitionExpr.SetBuilder(builder, this);
			}
			/// <summary>
			/// Helps to keep <see cref="RSPartitionLocation.PartitionExpr"/> if parent's copy happen.
			/// </summary>
			public MemberProxy<SqlParenthesizedExpr> GetPartitionExprSlot()
			{
				// The proxy reaches the field by ref, so later writes through it land in this
				// builder's slot.
				return CreateMemberProxy(this, static builder => ref builder.partitionExpr);
			}

			/// <inheritdoc cref="RSPartitionLocation.LocationExpr"/>
			public SqlLiteralExpr LocationExpr
			{
				get => this.locationExpr.Value;
				set => this.locationExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.LocationExpr)} value can't be null."), this);
			}
			/// <inheritdoc cref="RSPartitionLocation.LocationExpr"/>
			public TBuilder GetLocationExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.locationExpr);
			}
			/// <inheritdoc cref="RSPartitionLocation.LocationExpr"/>
			public void SetLocationExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.locationExpr.SetBuilder(builder, this);
			}
			/// <summary>
			/// Helps to keep <see cref="RSPartitionLocation.LocationExpr"/> if parent's copy happen.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetLocationExprSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.locationExpr);
			}

			/// <summary>
			/// With an Origin, unset members fall back to the origin's values through Copy's null
			/// coalescing. Without one, both members must be set, or the emitter throws.
			/// </summary>
			protected override RSPartitionLocation BuildImpl()
			{
				if(this.Origin != null)
				{
					// A pending child builder takes precedence over a stored value for
					// PartitionExpr. LocationExpr reads only through GetValue.
					return this.Origin.Copy(
						(this.partitionExpr.Builder as IBuilder<SqlParenthesizedExpr>)?.Build() ?? this.partitionExpr.Value,
						this.locationExpr.GetValue(),
						this.CopyTrackerToken
					);
				}
				else
				{
					try
					{
						// This emitter overload takes LocationExpr first, then PartitionExpr, the
						// reverse of the field order.
						return RSEmit.Instance.PartitionLocation(
							this.locationExpr.GetValue(),
							(this.partitionExpr.Builder as IBuilder<SqlParenthesizedExpr>)?.Build() ?? this.partitionExpr.Value,
							this.Comments
						);
					}
					catch (ArgumentNullException e)
					{
						// Turns the emitter's null-argument failure into this builder's
						// missing-member error.
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
