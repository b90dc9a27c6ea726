using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Generated AST node class for the HierarchicalQueryClause grammar rule
	/// </summary>	
	public class SqlHierarchicalQueryClause : SqlSelectBodyClause
	{
		/// <summary>
		/// The Items from this SqlHierarchicalQueryClause.
		/// </summary>
		public readonly Sequence<SqlHierarchicalQueryClauseItem> Items;

		/// <summary>
		/// First SqlConnectBy element in the Items from this SqlHierarchicalQueryClause.
		/// </summary>
		public SqlConnectBy ConnectBy { get {return this.Items.OfType<SqlConnectBy>().FirstOrDefault();} }
		/// <summary>
		/// First SqlStartWith element in the Items from this SqlHierarchicalQueryClause.
		/// </summary>
		public SqlStartWith StartWith { get {return this.Items.OfType<SqlStartWith>().FirstOrDefault();} }

		/// <summary>
		/// Name for the HierarchicalQueryClause node used in grammars.
		/// </summary>
		public const string NodeName = "HierarchicalQueryClause";

		/// <summary>
		/// Public entry point for building the node. A null items sequence throws
		/// ArgumentNullException naming "Items" before any field is set. The validator returns true
		/// or throws, so the conditional passes items through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlHierarchicalQueryClause(Sequence<SqlHierarchicalQueryClauseItem> items)
		:
			this
			(
				MemberValidation(items) ? items : null,
				0
			)
		{}

		/// <summary>
		/// Returns true or throws, never false. This lets it sit inside a constructor-chaining
		/// expression, where no statement may run before the base call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SqlHierarchicalQueryClauseItem> items)
		{
			var nullMember = items == null ? "Items" : null;
			if( nullMember != null )
			{
				throw new ArgumentNullException(nullMember, "SqlHierarchicalQueryClause must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Skips validation. The trailing int only tells this overload apart from the public one.
		/// The serializer uses it to rebuild nodes already checked when first made.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClause(Sequence<SqlHierarchicalQueryClauseItem> items, int __filler)
		:
			base(0)
		{
			this.Items = items;
		}
		
		/// <summary>
		/// Same validation as the plain constructor, but also records the source location; the node
		/// is marked as not being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlHierarchicalQueryClause(Sequence<SqlHierarchicalQueryClauseItem> items, ref LocationInfo locationInfo)
		:
			this
			(
				ref locationInfo,
				MemberValidation(items) ? items : null
			)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClause(ref LocationInfo locationInfo, Sequence<SqlHierarchicalQueryClauseItem> items)
		:
			base(ref locationInfo, false)
		{
			this.Items = items;
		}
		
		/// <summary>
		/// With isError true, Items stays null. Code reading Items or ConnectBy on an error node
		/// must allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClause(ref LocationInfo locationInfo, bool isError)
		:
			base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlHierarchicalQueryClause(Sequence<PlainAtom> text)
		:
			base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlHierarchicalQueryClause(ref LocationInfo locationInfo)
		:
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlHierarchicalQueryClause(PlainAtom node)
		:
			base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.HierarchicalQueryClause; } }

		/// <summary>
		/// There is one slot, and index 0 maps to the whole Items sequence. Any other index throws,
		/// so this switch must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return this.Items.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
				}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Created lazily on first use of Factory without locking. Two threads racing may each
		/// build one, but each is an equivalent stateless factory.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Gets  a factory object that can be used to create new nodes or to create node builders for this type of node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlHierarchicalQueryClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlHierarchicalQueryClause, Builder>
		{
			protected override SqlHierarchicalQueryClause CreateErrorNode(ref LocationInfo location)
			{
				return new SqlHierarchicalQueryClause(ref location);
			}
			
			protected override SqlHierarchicalQueryClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlHierarchicalQueryClause(text);
			}

			public override Builder CreateBuilder(SqlHierarchicalQueryClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Identifies this node type in serialized data. Changing it makes stored trees of this
		/// type unreadable by the serializer.
		/// </summary>
		private const long uniqueKey = 639276723485929968L;

		/// <summary>
		/// Creates a copy of this SqlHierarchicalQueryClause optionally replacing some of its members.
		/// </summary>
		/// <param name="items">Value to replace the Items for the new node instance.
		/// If null original member is copied.</param>
		/// <returns>The new node instance.</returns>
		[ExcludeFromCodeCoverage]
		public SqlHierarchicalQueryClause Copy(Sequence<SqlHierarchicalQueryClauseItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null keeps the current Items; there is no way to clear Items through Copy.
			// The copy goes through SqlEmit, so it is validated again.
			var node = SqlEmit.Instance.CreateHierarchicalQueryClause(items ?? this.Items);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateHierarchicalQueryClause(
				ctx.Apply(this.Items));
		}

		/// <summary>
		/// SqlHierarchicalQueryClause mutable builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlHierarchicalQueryClause>
		{
			/// <summary>
			/// Creates a new builder instance.
			/// </summary>
			/// <param name="origin">Existing node used to initialize built values or null for a builder that creates a new node object.</param>
			public Builder(SqlHierarchicalQueryClause origin = null) : base(origin)
			{
				// A builder made from an existing node starts from that node's Items, so a build
				// with no edits reproduces it.
				if(origin != null)
				{
					this.items = origin.Items;
				}
			}

			/// <summary>
			/// See BaseBuilder.TypeId
			/// </summary>
			public override int TypeId { get { return SqlConstants.HierarchicalQueryClause; } }

			private Sequence<SqlHierarchicalQueryClauseItem> items;

			private SequenceBuilder<SqlHierarchicalQueryClauseItem> itemsBuilder;
			/// <summary>
			/// Gets the builder object currently attached to the Items member of  this SqlHierarchicalQueryClause. 
			/// </summary>
			public SequenceBuilder<SqlHierarchicalQueryClauseItem> ItemsBuilder { get { return this.itemsBuilder ?? (this.itemsBuilder = CreateSequenceBuilder(this.items)); } }

			/// <summary>
			/// Gets or sets the value for the Items in this SqlHierarchicalQueryClause node.
			/// </summary>
			public Sequence<SqlHierarchicalQueryClauseItem> Items { get { return this.items; } set{ this.items = value; SetModified(); itemsBuilder = null; } } 

			/// <summary>
			/// A builder made from an existing node copies that node, which keeps copy tracking. A
			/// builder without one creates a fresh node, and a missing member is reported as a
			/// builder-specific exception.
			/// </summary>
			protected override SqlHierarchicalQueryClause BuildImpl()
			{
				if(Origin != null)
				{
					// A pending ItemsBuilder wins over the Items field. Setting Items drops the
					// sequence builder so a later value is not hidden by it.
					return Origin.Copy( this.itemsBuilder?.Build() ?? this.items , this.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.HierarchicalQueryClause( this.itemsBuilder?.Build() ?? this.items );
				}
				catch(ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}

			}

		/// <summary>
		/// Defines how to serialize an AST of this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlHierarchicalQueryClause>
		{
			public override long Key { get { return SqlHierarchicalQueryClause.uniqueKey; } }

			protected override void WriteChildren(SqlHierarchicalQueryClause node, SerializerContext ctx)
			{
				node.Items.Serialize(ctx);
			}

			/// <summary>
			/// Reads back in the order WriteChildren wrote. Validation is skipped, since the data
			/// came from a node that passed it.
			/// </summary>
			protected override SqlHierarchicalQueryClause CreateObject(SerializerContext ctx)
			{
				return new SqlHierarchicalQueryClause(Sequence<SqlHierarchicalQueryClauseItem>.Read(ctx), 0);
			}
		}
	}
}
