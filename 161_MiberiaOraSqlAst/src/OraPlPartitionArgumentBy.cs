// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// PARTITION argument BY {ANY | HASH | RANGE | VALUE} of PARALLEL_ENABLE.
	/// </summary>
	public class OraPlPartitionArgumentBy : OraCompound
	{
		/// <summary>
		/// All four members are required and none is an Option, so every slot holds a child on a
		/// validated node.
		/// </summary>
		public readonly SqlKeyword Partition;
		public readonly SqlExpr Argument;
		public readonly SqlKeyword By;
		public readonly OraPlPartitionArgumentByValue Value;

		public new const string NodeName = "PlPartitionArgumentBy";
		/// <summary>
		/// Lazily filled by the Factory property and kept for all later calls.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Long key under which the Serializer writes and recognises this node type. Changing it
		/// makes earlier data unreadable, and it must not equal another type's key.
		/// </summary>
		private const long uniqueKey = 639351436887028742L;

		/// <summary>
		/// MemberValidation is evaluated as part of the argument list, so it throws before the
		/// four-field constructor runs. When it returns true, the ternary hands partition through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentBy(SqlKeyword partition, SqlExpr argument, SqlKeyword @by, OraPlPartitionArgumentByValue value) : this(MemberValidation(partition, argument, @by, value) ? partition : default(SqlKeyword), argument, @by, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword partition, SqlExpr argument, SqlKeyword @by, OraPlPartitionArgumentByValue value)
		{
			// The first null in the order Partition, Argument, By, Value is the one named. With
			// Partition set and Argument null, the exception names Argument even when By and Value
			// are null too.
			string missingMember =
				partition == null ? "Partition" :
				argument == null ? "Argument" :
				@by == null ? "By" :
				value == null ? "Value" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraPlPartitionArgumentBy must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This overload performs no null checks, and its int parameter only distinguishes it.
		/// Serializer's CreateObject passes 0 to reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentBy(SqlKeyword partition, SqlExpr argument, SqlKeyword @by, OraPlPartitionArgumentByValue value, int __filler) : base(0)
		{
			Partition = partition;
			Argument = argument;
			By = @by;
			Value = value;
		}

		/// <summary>
		/// Same checks as the constructor above, plus the source location handed to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentBy(SqlKeyword partition, SqlExpr argument, SqlKeyword @by, OraPlPartitionArgumentByValue value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partition, argument, @by, value) ? partition : default(SqlKeyword), argument, @by, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlExpr argument, SqlKeyword @by, OraPlPartitionArgumentByValue value) : base(ref locationInfo, false)
		{
			Partition = partition;
			Argument = argument;
			By = @by;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlPartitionArgumentBy(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Location-only error node: it passes true for isError and leaves the four members
		/// unassigned, as NodeFactory expects.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlPartitionArgumentBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPartitionArgumentBy(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlPartitionArgumentBy;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Every slot fills directly from its field, in the order WriteChildren writes them,
			// and SlotCount stays 4.
			switch (index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return slot.Fill(Argument);
				case 2: return slot.Fill(By);
				case 3: return slot.Fill(Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<OraPlPartitionArgumentBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Null means keep: a null argument or value takes this node's own, so Copy cannot set
		/// either one to null. Partition and By always come from this node. For example,
		/// Copy(value: v) keeps Argument and replaces Value with v.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPartitionArgumentBy Copy(SqlExpr argument = null, OraPlPartitionArgumentByValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlPartitionArgumentBy copy = OraEmit.Instance.CreatePlPartitionArgumentBy(Partition, argument ?? Argument, By, value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Apply is called on each child in slot order, and OraEmit then builds the replacement
			// from the four results.
			return OraEmit.Instance.CreatePlPartitionArgumentBy(ctx.Apply(Partition), ctx.Apply(Argument), ctx.Apply(By), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPartitionArgumentBy, Builder>
		{
			protected override OraPlPartitionArgumentBy CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlPartitionArgumentBy(ref location);
			}

			protected override OraPlPartitionArgumentBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlPartitionArgumentBy(text);
			}

			public override Builder CreateBuilder(OraPlPartitionArgumentBy node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlPartitionArgumentBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraPlPartitionArgumentBy node, SerializerContext ctx)
			{
				// Each child is written with ctx.Write in slot order. CreateObject casts the four
				// reads back in this same order.
				ctx.Write<SqlKeyword>(node.Partition);
				ctx.Write<SqlExpr>(node.Argument);
				ctx.Write<SqlKeyword>(node.By);
				ctx.Write<OraPlPartitionArgumentByValue>(node.Value);
			}

			protected override OraPlPartitionArgumentBy CreateObject(SerializerContext ctx)
			{
				return new OraPlPartitionArgumentBy((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (OraPlPartitionArgumentByValue)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlPartitionArgumentBy>
		{
			private SqlKeyword partition;
			private SqlExpr argument;
			private SqlKeyword @by;
			private OraPlPartitionArgumentByValue value;

			public Builder(OraPlPartitionArgumentBy origin = null) : base(origin)
			{
				// Building from an existing node preloads its four members. A fresh builder leaves
				// them unset.
				if (origin != null)
				{
					partition = origin.Partition;
					argument = origin.Argument;
					@by = origin.By;
					value = origin.Value;
				}
			}

			public override int TypeId => OraConstants.PlPartitionArgumentBy;

			public SqlKeyword Partition
			{
				get => partition;
				set
				{
					// The read-only check comes before the assignment, so a locked builder throws
					// without changing the field.
					CheckReadOnly();
					partition = value;
					SetModified();
				}
			}

			public SqlExpr Argument
			{
				get => argument;
				set
				{
					CheckReadOnly();
					argument = value;
					SetModified();
				}
			}

			public SqlKeyword By
			{
				get => @by;
				set
				{
					CheckReadOnly();
					@by = value;
					SetModified();
				}
			}

			public OraPlPartitionArgumentByValue Value
			{
				get => value;
				set
				{
					CheckReadOnly();
					value = value;
					SetModified();
				}
			}

			protected override OraPlPartitionArgumentBy BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, argument and value go to Copy, where a null one falls back
					// to the origin's. Partition and By stay the origin's.
					return Origin.Copy(argument, value, CopyTrackerToken);
				}
				try
				{
					// Without an origin, every one of the four fields must be set for creation to
					// succeed.
					return OraEmit.Instance.CreatePlPartitionArgumentBy(partition, argument, @by, value);
				}
				catch (ArgumentNullException exception)
				{
					// A missing member reported as ArgumentNullException is translated by
					// GetMissingMemberException into the builder's own error.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
