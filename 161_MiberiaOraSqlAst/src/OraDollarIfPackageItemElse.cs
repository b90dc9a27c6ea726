/*
 * Defines the syntax-tree node for a '$else' branch that holds a sequence of declaration items,
 * along with its factory, serializer and builder. The validating constructors run MemberValidation
 * inside their initializer, so a null keyword or item sequence throws ArgumentNullException before
 * any field is set; the deserializer and error-node paths skip that check. Slots, serialization
 * and replacement all visit the two members in the same order: keyword, then items. The Builder
 * either copies an origin node or emits a fresh one through OraEmit, and it passes only the items
 * and the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Oracle dollar if package item else.
	/// </summary>
	/// <remarks>
	///		
	///		OraDollarIfPackageItemElse := DollarElse  Items .
	///				
	///		DollarElse := 
	///			'$else'
	///		.
	///		
	///		Items :=
	///			| Items  Item 
	///		.
	///		
	///		Item := 
	///			| PackageItemDeclaration 
	///			| StatementOrEmpty 
	///		.
	///  </remarks>
	[NodeSupport(NodeSupportKind.ExtendedNode)]
	public class OraDollarIfPackageItemElse : OraCompound
	{
		/// <summary>
		/// MemberValidation either returns true or throws, so this conditional always passes
		/// dollarElse through. The call sits in the initializer so that the check runs before the
		/// chained constructor assigns any field.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItemElse(OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items)
			: this(MemberValidation(dollarElse, items) ? dollarElse : null, items, 0)
		{
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items)
		{
			// Only the first null member, in declaration order, is reported. If both members are
			// null, the exception names DollarElse.
			string name = dollarElse == null ? "DollarElse" : items == null ? "Items" : null;
			if (name != null)
				throw new ArgumentNullException(name, "OraDollarIfPackageItemElse must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Assigns the fields without checking them. The int argument is not used; it separates
		/// this overload from the validating one that takes the same two nodes, and the Serializer
		/// calls it with 0.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElse(OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items, int __filler): base(0)
		{
			this.DollarElse = dollarElse;
			this.Items = items;

		}

		#region Constructors for internally-created nodes

		/// <summary>
		/// Applies the same validation, then chains to the location-aware constructor, which passes
		/// false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItemElse(OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dollarElse, items) ? dollarElse : null, items)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElse(ref LocationInfo locationInfo, OraKeyword dollarElse, Sequence<ISqlDeclarationItem> items)
			: base(ref locationInfo, false)
		{
			this.DollarElse = dollarElse;
			this.Items = items;
		}

		#endregion Constructors for internally-created nodes

		#region Constructors for error nodes

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElse(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected OraDollarIfPackageItemElse(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		#endregion Constructors for error nodes

		#region Constructors for parser-produced nodes (by Architect)

		/// <summary>
		/// Passes true as the base flag, the same position the isError overload fills, and leaves
		/// both fields null. NodeFactory builds its location-based error nodes through this
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraDollarIfPackageItemElse(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElse(PlainAtom node)
			: base(node)
		{
		}
		#endregion Constructors for parser-produced nodes (by Architect)

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DollarIfPackageItemElse; }
		}

		/// <summary>
		/// Slot 0 is the keyword, and slot 1 delegates filling to the item sequence. Any other
		/// index throws, so SlotCount below must change together with this method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.DollarElse);
			if (index == 1) return this.Items.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		#region Constants

		public const string NodeName = "DollarIfPackageItemElse";

		#endregion Constants

		#region Factory and deserialization

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<OraDollarIfPackageItemElse, Builder> Factory 
		{
			// The factory is created on first access and reused after that. The 'new' modifier
			// hides the base class's Factory member.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion Factory and deserialization

		#region Replication

		/// <summary>
		/// A null items argument keeps the current sequence, so Copy cannot clear Items. DollarElse
		/// always carries over unchanged. TrackCopy then links the replica to this node through the
		/// token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDollarIfPackageItemElse Copy(Sequence<ISqlDeclarationItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDollarIfPackageItemElse replica = OraEmit.Instance.CreateDollarIfPackageItemElse(
				dollarElse: this.DollarElse,
				items: items ?? this.Items);
			this.TrackCopy(replica, trackerTokenSource);
			return replica;
		}

		/// <summary>
		/// Builds a new node from each child after the replacer context has mapped it, keyword
		/// first, then items.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateDollarIfPackageItemElse(
				dollarElse: ctx.Apply<OraKeyword>(this.DollarElse),
				items: ctx.Apply<ISqlDeclarationItem>(this.Items));
		}

		#endregion Replication

		#region Factory

		/// <summary>
		/// Routes error-node and builder creation back to this class's constructors and to its
		/// Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDollarIfPackageItemElse, Builder>
		{
			[ExcludeFromCodeCoverage]
			override protected OraDollarIfPackageItemElse CreateErrorNode(ref LocationInfo location)
			{
				return new OraDollarIfPackageItemElse(ref location);
			}

			[ExcludeFromCodeCoverage]
			override protected OraDollarIfPackageItemElse CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDollarIfPackageItemElse(text);
			}

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraDollarIfPackageItemElse node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory

		#region Serialization

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so that a composition container can
		/// discover it. Key returns the uniqueKey constant declared at the end of the class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDollarIfPackageItemElse>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the keyword, then the items. CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(OraDollarIfPackageItemElse node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.DollarElse);
				node.Items.Serialize(ctx);
			}


			/// <summary>
			/// Uses the non-validating constructor, so null members that were read back are not
			/// rejected here.
			/// </summary>
			protected override OraDollarIfPackageItemElse CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraDollarIfPackageItemElse((OraKeyword)ctx.Read(), Sequence<ISqlDeclarationItem>.Read(ctx), 0);
			}

		}

		#endregion Serialization

		#region Builder

		/// <summary>
		/// Keeps the items either as a plain sequence or as a SequenceBuilder created on demand.
		/// When both exist, the builder's result wins at build time.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDollarIfPackageItemElse>
		{
			private Sequence<ISqlDeclarationItem> items;
			private Zenletia.Common.AST.SequenceBuilder<ISqlDeclarationItem> itemsBuilder;

			public Builder(OraDollarIfPackageItemElse origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.items = origin.Items;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.DollarIfPackageItemElse; }
			}

			public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlDeclarationItem> ItemsBuilder
			{
				// On first access the SequenceBuilder is seeded from the current items field.
				// Later edits go through it rather than through that field.
				get { return this.itemsBuilder ?? (this.itemsBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.ISqlDeclarationItem>(this.items)); }
			}

			public global::Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDeclarationItem> Items 
			{ 
				get { return this.items; }
			 	// Assigning a sequence marks the builder modified and drops any pending
			 	// SequenceBuilder, so edits made through ItemsBuilder before this assignment are
			 	// discarded.
			 	set
			 	{
			 		this.items = value;
			 		this.SetModified();
			 		this.itemsBuilder = null;
			 	}
			}

			/// <summary>
			/// With an origin, this copies the origin with the chosen items and the copy tracker
			/// token, which keeps the origin's keyword. Without one, it emits a node from the items
			/// and the comments. An ArgumentNullException from that call is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraDollarIfPackageItemElse BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);

				try
				{
					return OraEmit.Instance.DollarIfPackageItemElse(this.itemsBuilder?.Build() ?? this.items, this.Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		#endregion Builder

		#region Fields

		public readonly OraKeyword DollarElse;
		public readonly Sequence<ISqlDeclarationItem> Items;

		#endregion Fields

		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639312833179161755L;
	}
}
