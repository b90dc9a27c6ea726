/*
 * Represents a LOCAL partitioned-index clause as an immutable syntax node with a required LOCAL
 * keyword and an optional partitioned-table child. GetSlot exposes the children in a fixed order:
 * the keyword at 0 and the table at 1. Replace and the serializer walk them in that same order.
 * Copies and rebuilt nodes are produced through OraEmit. The nested Builder holds only the table
 * child and builds a node either by copying its origin or by asking OraEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraLocalPartitionedIndex : OraClause
	{
		/// <summary>
		/// Required member; the validating constructors throw ArgumentNullException with parameter
		/// name "Local" when it is null.
		/// </summary>
		public new readonly SqlKeyword Local;
		public readonly Option<OraPartitionedTable> PartitionedTable;

		public const string NodeName = "LocalPartitionedIndex";

		/// <summary>
		/// Filled on first read of the Factory property and reused after that.
		/// </summary>
		static OraLocalPartitionedIndex.NodeFactory factory;
		/// <summary>
		/// Returned as the nested Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723779897990L;

		/// <summary>
		/// MemberValidation runs inside the chaining expression, so a null keyword throws before
		/// any field is assigned; on success the keyword is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalPartitionedIndex(SqlKeyword local, Option<OraPartitionedTable> partitionedTable)
			: this(MemberValidation(local) ? local : null, partitionedTable, 0)
		{
		
		}
		/// <summary>
		/// Returns true only so it can be used as a condition in constructor chaining; for null it
		/// throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword local)
		{
			string nameOf_local_ = local == null ? "Local" : null;
			if (nameOf_local_ != null)
			{
				throw new ArgumentNullException(nameOf_local_, "OraLocalPartitionedIndex must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter only tells this overload apart from the validating one, and it does no
		/// null check; the serializer's CreateObject calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLocalPartitionedIndex(SqlKeyword local, Option<OraPartitionedTable> partitionedTable, int __filler)
			: base(0)
		{
			this.Local = local;
			this.PartitionedTable = partitionedTable;
		}
		/// <summary>
		/// Validates the same way as the location-free constructor, but also passes the source
		/// location to the base with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalPartitionedIndex(SqlKeyword local, Option<OraPartitionedTable> partitionedTable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(local) ? local : null, partitionedTable)
		{
		
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalPartitionedIndex(ref LocationInfo locationInfo, SqlKeyword local, Option<OraPartitionedTable> partitionedTable)
			: base(ref locationInfo, false)
		{
			this.Local = local;
			this.PartitionedTable = partitionedTable;
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalPartitionedIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		
		}
		/// <summary>
		/// Used by NodeFactory to build an error node from raw text; Local is left null and the
		/// table Option keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLocalPartitionedIndex(Sequence<PlainAtom> text)
			: base(text)
		{
		
		}
		/// <summary>
		/// Passes true as the error flag; NodeFactory uses this for error nodes built from a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLocalPartitionedIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalPartitionedIndex(PlainAtom node)
			: base(node)
		{
		
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LocalPartitionedIndex;
			}
		}
		/// <summary>
		/// Index 0 fills the slot with the keyword, and index 1 lets the optional table fill it
		/// through its Option. Any other index throws, so valid indexes run from 0 to SlotCount -
		/// 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Local);
			}
			if (index == 1)
			{
				return PartitionedTable.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		/// <summary>
		/// Has to match the number of indexes GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraLocalPartitionedIndex, Builder> Factory
		{
			get
			{
				return OraLocalPartitionedIndex.factory ?? (OraLocalPartitionedIndex.factory = new OraLocalPartitionedIndex.NodeFactory());
			}
		}
		/// <summary>
		/// A null argument (the default) keeps the current table, while any supplied Option, even
		/// an empty one, replaces it. Local is always taken from this node. The new node is
		/// registered through TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLocalPartitionedIndex Copy(Option<OraPartitionedTable>? partitionedTable = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraLocalPartitionedIndex _node = OraEmit.Instance.CreateLocalPartitionedIndex(this.Local, partitionedTable.HasValue ? partitionedTable.Value : this.PartitionedTable);
			TrackCopy(_node, trackerTokenSource);
			return _node;
		}

		/// <summary>
		/// Runs each child through the context in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLocalPartitionedIndex(ctx.Apply<SqlKeyword>(Local), ctx.Apply<OraPartitionedTable>(PartitionedTable));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLocalPartitionedIndex, OraLocalPartitionedIndex.Builder>
		{
			protected override OraLocalPartitionedIndex CreateErrorNode(ref LocationInfo location)
			{
				return new OraLocalPartitionedIndex(ref location);
			}

			protected override OraLocalPartitionedIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLocalPartitionedIndex(text);
			}

			public override OraLocalPartitionedIndex.Builder CreateBuilder(OraLocalPartitionedIndex node)
			{
				return new OraLocalPartitionedIndex.Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraLocalPartitionedIndex>
		{
			public override long Key
			{
				get
				{
					return OraLocalPartitionedIndex.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the keyword and then the optional table; CreateObject reads them back in this
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraLocalPartitionedIndex node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Local);
				node.PartitionedTable.Serialize(ctx);
			}

			protected override OraLocalPartitionedIndex CreateObject(SerializerContext ctx)
			{
				return new OraLocalPartitionedIndex((SqlKeyword)ctx.Read(), Option<OraPartitionedTable>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Only the table child is held here; when an origin exists, its keyword is reused by Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLocalPartitionedIndex>
		{
			Member<OraPartitionedTable> partitionedTable;

			/// <summary>
			/// With an origin, the table member is seeded only when the origin has a table;
			/// otherwise it stays empty.
			/// </summary>
			public Builder(OraLocalPartitionedIndex origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.PartitionedTable.HasValue)
					{
						this.partitionedTable.Value = origin.PartitionedTable.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.LocalPartitionedIndex;
				}
			}

			public OraPartitionedTable PartitionedTable
			{
				get
				{
					return this.partitionedTable.Value;
				}
				set
				{
					this.partitionedTable.SetValue(value, this);
				}
			}
			/// <summary>
			/// Hands a reference to the member field to the base GetBuilder, so the child builder
			/// it returns is tied to this builder's table slot.
			/// </summary>
			public TBuilder GetPartitionedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPartitionedTable
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OraPartitionedTable, TNode, TBuilder>(factory, ref this.partitionedTable);
			}
			public void SetPartitionedTableBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPartitionedTable
			{
				this.partitionedTable.SetBuilder(builder, this);
			}
			public MemberProxy<OraPartitionedTable> GetPartitionedTableSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes the
				// member in place.
				return CreateMemberProxy<OraLocalPartitionedIndex.Builder, OraPartitionedTable>(this, builder => ref builder.partitionedTable);
			}

			/// <summary>
			/// An attached child builder takes precedence: it is built and its result is used;
			/// otherwise the stored value is used. With an origin, the result is a Copy that keeps
			/// the origin's keyword. Without one, OraEmit creates the node with this builder's
			/// Comments, and an ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraLocalPartitionedIndex BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(Option.New<OraPartitionedTable>((partitionedTable.Builder as IBuilder<OraPartitionedTable>)?.Build() ?? partitionedTable.Value), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.LocalPartitionedIndex((partitionedTable.Builder as IBuilder<OraPartitionedTable>)?.Build() ?? partitionedTable.Value, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
