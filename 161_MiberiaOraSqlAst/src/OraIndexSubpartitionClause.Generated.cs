// Added: the generated half of the partial node class whose members Statement.DDL.Index.cs declares (the
// first commit holds only that half; OraEmit's factories, the delegate provider, the AMG matchers and the
// parser take the class); written in the form of the other node classes of this part.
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
	/// Oracle index subpartition clause: a STORE IN clause or a sequence of subpartitions.
	/// </summary>
	public partial class OraIndexSubpartitionClause : OraPartitionedTable
	{


		/// <summary>
		/// Syntax-tree node for an index subpartition clause with one child,
		/// StoreInOrPartitionSequence, a choice between a STORE IN clause and a partition sequence.
		/// Nodes come from the validating internal constructors or from OraEmit, are copied or
		/// rewritten through Copy and Replace, are edited through Builder, and are written and read
		/// back by Serializer. Every path that makes a node from a value ends in a constructor that
		/// stores the child, and GetSlot with SlotCount exposes that child as slot 0.
		/// </summary>
		public new const string NodeName = "IndexSubpartitionClause";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer returns this as its Key, which ties nodes it writes to this type when they
		/// are read back.
		/// </summary>
		private const long uniqueKey = 639392762103622652L;

		/// <summary>
		/// Runs MemberValidation before chaining, then stores the value through the filler
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexSubpartitionClause(Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence) : this(MemberValidation(storeInOrPartitionSequence) ? storeInOrPartitionSequence : default(Choice<OraStoreIn, OraOnPartitionedTableSequence>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence)
		{
			string missingMember =

				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraIndexSubpartitionClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only selects this overload; it stores the child without validation,
		/// which lets Serializer rebuild a node from whatever it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexSubpartitionClause(Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence, int __filler) : base(0)
		{
			StoreInOrPartitionSequence = storeInOrPartitionSequence;
		}

		/// <summary>
		/// Like the first constructor but also records a source location; the chained constructor
		/// passes false to the base, so the node is not marked as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexSubpartitionClause(Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(storeInOrPartitionSequence) ? storeInOrPartitionSequence : default(Choice<OraStoreIn, OraOnPartitionedTableSequence>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexSubpartitionClause(ref LocationInfo locationInfo, Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence) : base(ref locationInfo, false)
		{
			StoreInOrPartitionSequence = storeInOrPartitionSequence;
		}

		/// <summary>
		/// Leaves the child unset and passes the caller's flag on, so the caller decides whether
		/// the node is an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraIndexSubpartitionClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraIndexSubpartitionClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passes true to the base, so the node is always marked as an error; NodeFactory uses this
		/// for error nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraIndexSubpartitionClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexSubpartitionClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.IndexSubpartitionClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child and any other index throws, which keeps GetSlot in step
			// with SlotCount of 1.
			switch (index)
			{
				case 0: return StoreInOrPartitionSequence.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraIndexSubpartitionClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current child: Copy() reproduces this node's choice, while
		/// Copy(x) builds the same node type around x. Either way the new node is made through
		/// OraEmit and registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraIndexSubpartitionClause Copy(Choice<OraStoreIn, OraOnPartitionedTableSequence>? storeInOrPartitionSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraIndexSubpartitionClause copy = OraEmit.Instance.CreateIndexSubpartitionClause(storeInOrPartitionSequence ?? StoreInOrPartitionSequence);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply maps the child, and a new node is built around the result instead of this
			// node being changed.
			return OraEmit.Instance.CreateIndexSubpartitionClause(ctx.Apply(StoreInOrPartitionSequence));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraIndexSubpartitionClause, Builder>
		{
			protected override OraIndexSubpartitionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraIndexSubpartitionClause(ref location);
			}

			protected override OraIndexSubpartitionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraIndexSubpartitionClause(text);
			}

			public override Builder CreateBuilder(OraIndexSubpartitionClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraIndexSubpartitionClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraIndexSubpartitionClause node, SerializerContext ctx)
			{
				// CreateObject must read in the same order WriteChildren writes; with one child
				// that is a single Choice value.
				node.StoreInOrPartitionSequence.Serialize(ctx);
			}

			protected override OraIndexSubpartitionClause CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialization skips MemberValidation.
				return new OraIndexSubpartitionClause(Choice<OraStoreIn, OraOnPartitionedTableSequence>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraIndexSubpartitionClause>
		{
			private Choice<OraStoreIn, OraOnPartitionedTableSequence> storeInOrPartitionSequence;

			public Builder(OraIndexSubpartitionClause origin = null) : base(origin)
			{
				// Starting from the origin's child means an untouched builder reproduces the
				// origin.
				if (origin != null)
				{
					storeInOrPartitionSequence = origin.StoreInOrPartitionSequence;
				}
			}

			public override int TypeId => OraConstants.IndexSubpartitionClause;

			public Choice<OraStoreIn, OraOnPartitionedTableSequence> StoreInOrPartitionSequence
			{
				get => storeInOrPartitionSequence;
				set
				{
					// Edits are refused once the builder is read-only, and SetModified records
					// that the builder changed.
					CheckReadOnly();
					storeInOrPartitionSequence = value;
					SetModified();
				}
			}

			protected override OraIndexSubpartitionClause BuildImpl()
			{
				if (Origin != null)
				{
					// The builder's value is passed as a non-null argument, so it always replaces
					// the origin's child, whether or not the setter was used.
					return Origin.Copy(storeInOrPartitionSequence, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateIndexSubpartitionClause(storeInOrPartitionSequence);
				}
				catch (ArgumentNullException exception)
				{
					// Turns a null-argument failure from OraEmit into the builder's missing-member
					// exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
