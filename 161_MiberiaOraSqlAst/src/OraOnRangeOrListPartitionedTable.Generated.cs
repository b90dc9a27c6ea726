/*
 * Represents an Oracle partitioned-table node with one child, an OraOnPartitionedTableSequence,
 * and gives the ways to create, copy, rewrite, serialize and build it. The validated constructors
 * reject a null child with ArgumentNullException. The protected overloads store values directly or
 * make error nodes from a location or raw text. Copy and Replace rebuild the node through
 * OraEmit.Instance. The nested Serializer writes and reads the child, and the Builder puts a node
 * together from a plain value or from a child builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOnRangeOrListPartitionedTable : OraPartitionedTable
	{
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Key by the nested Serializer to tag the serialized data of this node type.
		/// </summary>
		private const long uniqueKey = 639276723779926907L;

		/// <summary>
		/// Validates first, then chains to the filler overload; MemberValidation either throws or
		/// returns true, so the argument always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOnRangeOrListPartitionedTable(
		    	OraOnPartitionedTableSequence listOrRangePartitionSequence) : this(MemberValidation(listOrRangePartitionSequence) ? listOrRangePartitionSequence : null, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraOnPartitionedTableSequence listOrRangePartitionSequence)
		{
			// Names the missing member so the exception's parameter name points at it; for
			// example, a null sequence gives ParamName "ListOrRangePartitionSequence".
			var missingMember = listOrRangePartitionSequence is null ? "ListOrRangePartitionSequence" : null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "OraOnRangeOrListPartitionedTable must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this unvalidated overload a signature distinct from the
		/// validated internal one; the Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOnRangeOrListPartitionedTable(OraOnPartitionedTableSequence listOrRangePartitionSequence, int __filler) : base(0)
		{
			ListOrRangePartitionSequence = listOrRangePartitionSequence;
		}

		public readonly OraOnPartitionedTableSequence ListOrRangePartitionSequence;

		[ExcludeFromCodeCoverage]
		internal OraOnRangeOrListPartitionedTable(
		    	OraOnPartitionedTableSequence listOrRangePartitionSequence
		    , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(listOrRangePartitionSequence) ? listOrRangePartitionSequence : null) { }

		/// <summary>
		/// Passes isError as false, unlike the location-only overload below, which passes true and
		/// is what NodeFactory uses for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOnRangeOrListPartitionedTable(ref LocationInfo locationInfo, OraOnPartitionedTableSequence listOrRangePartitionSequence) : base(ref locationInfo, false)
		{
			ListOrRangePartitionSequence = listOrRangePartitionSequence;
		}

		[ExcludeFromCodeCoverage]
		protected OraOnRangeOrListPartitionedTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// NodeFactory.CreateErrorNode calls the text and location forms; they never assign the
		/// readonly field, so ListOrRangePartitionSequence stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOnRangeOrListPartitionedTable(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraOnRangeOrListPartitionedTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraOnRangeOrListPartitionedTable(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OnRangeOrListPartitionedTable;

	    /// <summary>
	    /// Slot 0 is the only child and any other index throws, which keeps it in step with
	    /// SlotCount of 1.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(ListOrRangePartitionSequence);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Created on first access and cached in the static field, so later reads return the same
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraOnRangeOrListPartitionedTable, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Delegates to the child sequence's own Copy with the given items, passing null on as is,
		/// wraps the result in a new node, and links it to this node through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOnRangeOrListPartitionedTable Copy(
		     Sequence<OraOnPartitionedTableItem, SqlComma> items = null
		    ,ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
		    var node = OraEmit.Instance.CreateOnRangeOrListPartitionedTable(
		     	ListOrRangePartitionSequence.Copy(items, trackerTokenSource)
		    );
			base.TrackCopy(node, trackerTokenSource);
		    return node;
		}

		/// <summary>
		/// Rebuilds the node from whatever ctx.Apply returns for the single child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateOnRangeOrListPartitionedTable(
				ctx.Apply(ListOrRangePartitionSequence)
			);
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraOnRangeOrListPartitionedTable, Builder>
		{
			protected override OraOnRangeOrListPartitionedTable CreateErrorNode(ref LocationInfo location)
			{
				return new OraOnRangeOrListPartitionedTable(ref location);
			}

			protected override OraOnRangeOrListPartitionedTable CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOnRangeOrListPartitionedTable(text);
			}

			public override Builder CreateBuilder(OraOnRangeOrListPartitionedTable node)
			{
				return new Builder(node);
			}

		}
		public const string NodeName = "OnRangeOrListPartitionedTable";
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOnRangeOrListPartitionedTable>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the one child; CreateObject reads it back and hands it to the filler
			/// constructor, so MemberValidation is not run on the value read.
			/// </summary>
			protected override void WriteChildren(OraOnRangeOrListPartitionedTable node, SerializerContext ctx)
			{
				ctx.Write(node.ListOrRangePartitionSequence);
			}

			protected override OraOnRangeOrListPartitionedTable CreateObject(SerializerContext ctx)
			{
				return new OraOnRangeOrListPartitionedTable((OraOnPartitionedTableSequence)ctx.Read(), 0);
			}
		}
		

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnRangeOrListPartitionedTable>
		{
			private Member<OraOnPartitionedTableSequence> listOrRangePartitionSequence;

			public Builder(OraOnRangeOrListPartitionedTable origin = null)
			    : base(origin)
			{
				// Seeds the member from an existing node, so its child carries over into the next
				// build unless it is changed.
				if (origin != null)
				{
					listOrRangePartitionSequence.Value = origin.ListOrRangePartitionSequence;
				}
			}
			public override int TypeId { get { return OraConstants.OnRangeOrListPartitionedTable; } }

			public OraOnPartitionedTableSequence ListOrRangePartitionSequence
			{
				get { return this.listOrRangePartitionSequence.Value; }
				// Null is rejected here, so this setter cannot clear the member.
				set { this.listOrRangePartitionSequence.SetValue(value ?? throw new ArgumentNullException("value", "ListOrRangePartitionSequence value can't be null."), this); }
			}

			/// <summary>
			/// Gets a child builder from factory through the base GetBuilder, which receives the
			/// member by ref and can store the builder in it.
			/// </summary>
			public TBuilder GetListOrRangePartitionSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : OraOnPartitionedTableSequence
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.listOrRangePartitionSequence);
			}

			public OraOnPartitionedTableSequence.Builder GetListOrRangePartitionSequenceBuilder()
			{
				return GetListOrRangePartitionSequenceBuilder(OraOnPartitionedTableSequence.Factory);
			}

			public void SetListOrRangePartitionSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOnPartitionedTableSequence
			{
				this.listOrRangePartitionSequence.SetBuilder(builder, this);
			}

			public MemberProxy<OraOnPartitionedTableSequence> GetListOrRangePartitionSequenceSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<OraOnPartitionedTableSequence, Builder>(static builder => ref builder.listOrRangePartitionSequence));
			}

			protected override OraOnRangeOrListPartitionedTable BuildImpl()
			{
				try
				{
					// A child builder, when set, takes precedence over the stored value; if both
					// are null, null is passed on. An ArgumentNullException thrown during the call
					// is turned into a missing-member exception by GetMissingMemberException.
					return OraEmit.Instance.OnRangeOrListPartitionedTable(
                     	listOrRangePartitionSequence.Builder?.Build()
                     	?? listOrRangePartitionSequence.Value
                     );
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
