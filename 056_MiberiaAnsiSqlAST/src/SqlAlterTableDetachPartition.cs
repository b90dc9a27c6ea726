/*
 * Represents a DETACH PARTITION action of ALTER TABLE as a node holding Detach and Partition
 * keywords and a partition name. It supports validated, located, deserialized and error
 * construction. The public constructors check all three members for null before assigning them,
 * while the filler overload used by the Serializer assigns without checks. GetSlot and the
 * Serializer handle the members in the order Detach, Partition, PartitionName. Copy and the
 * Builder can replace only PartitionName.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlAlterTableDetachPartition : SqlAlterTableAction
	{
        public readonly SqlKeyword
			Detach;
        public readonly SqlKeyword
			Partition;
        public readonly SqlName
			PartitionName;
        public const string NodeName = "AlterTableDetachPartition";
        /// <summary>
        /// Exposed only through Serializer.Key, and differs from the constraint-definition node's
        /// key.
        /// </summary>
        private const long uniqueKey = 639276723485126167L;

		//complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterTableDetachPartition(
			SqlKeyword detach,
			SqlKeyword partition,
			SqlName partitionName
		) : this(MemberValidation(
			detach,
			partition,
			partitionName)
		        ? detach : null,
			partition,
			partitionName, 0)
        { }

		/// <summary>
		/// Throws ArgumentNullException for the first null in the order Detach, Partition,
		/// PartitionName; a null partition together with a null partitionName reports "Partition".
		/// It either returns true or throws, so the callers' ternaries always pass detach on.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword detach,
			SqlKeyword partition,
			SqlName partitionName
		)
		{
			var nullMember =
				detach == null ? nameof(Detach) :
				partition == null ? nameof(Partition) :
				partitionName == null ? nameof(PartitionName) :
				null;

			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "SqlAlterTableDetachPartition must not contain null members.");

			return true;
		}

		//internal constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableDetachPartition(
			SqlKeyword detach,
			SqlKeyword partition,
			SqlName partitionName,
			int __filler)
			: base(0)
		{
			// No validation happens here; the int parameter only gives this overload a distinct
			// signature for Serializer.CreateObject.
			Detach = detach;
			Partition = partition;
			PartitionName = partitionName;
		}

		/// <summary>
		/// Validates first, then chains to the located overload, which marks the node as not an
		/// error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1067:Expressions should not be too complex", Justification = "It is a complex validation that replaces a simple one: RAP0014.md")]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlAlterTableDetachPartition(
			SqlKeyword detach,
			SqlKeyword partition,
			SqlName partitionName,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(detach, partition, partitionName) ? detach : null, partition, partitionName)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableDetachPartition(
			ref LocationInfo locationInfo,
			SqlKeyword detach,
			SqlKeyword partition,
			SqlName partitionName)
			: base(ref locationInfo, false)
		{
			Detach = detach;
			Partition = partition;
			PartitionName = partitionName;

		}

        /// <summary>
        /// The caller picks isError, and all three members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlAlterTableDetachPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        /// <summary>
        /// This and the following two constructors build error or wrapper nodes and leave every
        /// member null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterTableDetachPartition(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlAlterTableDetachPartition(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlAlterTableDetachPartition(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AlterTableDetachPartition;

        /// <summary>
        /// Indices 0, 1 and 2 return Detach, Partition and PartitionName, matching SlotCount; any
        /// other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Detach);
				case 1: return slot.Fill(Partition);
				case 2: return slot.Fill(PartitionName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		//Provides Self creation and serialization services
		private static NodeFactory factory;
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlAlterTableDetachPartition, Builder> Factory => factory ?? (factory = new NodeFactory());
		/// <summary>
		/// Error nodes use the location-only or the text constructor, and CreateBuilder makes the
		/// given node the Builder's origin.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlAlterTableDetachPartition, Builder>
		{
			protected override SqlAlterTableDetachPartition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlAlterTableDetachPartition(ref location);
			}

			protected override SqlAlterTableDetachPartition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlAlterTableDetachPartition(text);
			}

			public override Builder CreateBuilder(SqlAlterTableDetachPartition node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlAlterTableDetachPartition>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// This write order must stay in step with the three reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlAlterTableDetachPartition node, SerializerContext ctx)
			{
				ctx.Write(node.Detach);
				ctx.Write(node.Partition);
				ctx.Write(node.PartitionName);
			}
			/// <summary>
			/// A cast throws InvalidCastException if a position holds another node type; no null
			/// validation runs, because the filler constructor is used.
			/// </summary>
			protected override SqlAlterTableDetachPartition CreateObject(SerializerContext ctx)
			{
				return new SqlAlterTableDetachPartition(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(), 0
                    );

            }

        }

        /// <summary>
        /// Detach and Partition always come from this node, and a null partitionName keeps the
        /// current name, so the name cannot be cleared through Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlAlterTableDetachPartition Copy(
			SqlName partitionName = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			SqlAlterTableDetachPartition res = SqlEmit.Instance.CreateAlterTableDetachPartition(Detach, Partition, partitionName ?? PartitionName);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

        /// <summary>
        /// Unlike Copy, all three members, the keywords included, pass through ctx.Apply.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateAlterTableDetachPartition(ctx.Apply(this.Detach), ctx.Apply(this.Partition), ctx.Apply(this.PartitionName));
		}

        /// <summary>
        /// Holds only the partition name; the two keywords are never builder state.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterTableDetachPartition>
		{
			private Member<SqlName> partitionName;

			public Builder(SqlAlterTableDetachPartition origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the field directly, without the setter's null check.
					partitionName.Value = origin.PartitionName;
				}
			}

			public override int TypeId => SqlConstants.AlterTableDetachPartition;


			public SqlName PartitionName
			{
				get => partitionName.Value;
				// Null is rejected before SetValue, with the parameter name "value".
				set => partitionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionName value can't be null."), this);
			}

			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				partitionName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda points the proxy at this builder's own partitionName field,
			/// so reads and writes through the proxy reach the builder's storage.
			/// </summary>
			public MemberProxy<SqlName> GetPartitionNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.partitionName);
			}

			protected override SqlAlterTableDetachPartition BuildImpl()
			{
				if (Origin != null)
				{
					// The result is Origin.Copy, which keeps the origin's Detach and Partition
					// keywords.
					return Origin.Copy(partitionName.GetValue(), CopyTrackerToken);
				}
				// Only the name and Comments go to SqlEmit, and an ArgumentNullException is
				// rethrown through GetMissingMemberException.
				try
				{
					return SqlEmit.Instance.AlterTableDetachPartition(
						partitionName.GetValue(),
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
                    throw GetMissingMemberException(ex);
                }
			}
	    }
    }
}
