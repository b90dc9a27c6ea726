/*
 * Defines the syntax-tree node for a '$elsif' branch: its keyword, a condition expression, a
 * '$then' keyword and a sequence of declaration items, along with its factory, serializer and
 * builder. The validating constructors check all four members in declaration order and throw
 * ArgumentNullException on the first null, before any field is assigned. The deserializer and
 * error-node constructors bypass that check. GetSlot, WriteChildren, CreateObject and Replace all
 * walk the members in the same four-step order, so any change to the members must be made in all
 * of them. The Builder tracks only the condition and the items; both keywords come from the origin
 * on a copy or are left to OraEmit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Oracle dollar if package item elsif.
	/// </summary>
	/// <remarks>
	///		
	///		OraDollarIfPackageItemElsif := DollarElsif  ConditionalExpression  DollarThen  Items .
	///				
	///		DollarElsif := 
	///			'$elsif'
	///		.
	///		
	///		DollarThen := 
	///			'$then'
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
	public class OraDollarIfPackageItemElsif : OraCompound
	{
		/// <summary>
		/// MemberValidation returns true or throws, so dollarElsif always passes through unchanged.
		/// Evaluating it in the initializer makes the null check run before the chained constructor
		/// stores anything.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItemElsif(OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items)
			: this(MemberValidation(dollarElsif, conditionalExpression, dollarThen, items) ? dollarElsif : null, conditionalExpression, dollarThen, items, 0)
		{
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items)
		{
			// The chained conditionals stop at the first null. For example, with both the
			// condition and the items null, the reported name is ConditionalExpression.
			string name = dollarElsif == null ? "DollarElsif" : conditionalExpression == null ? "ConditionalExpression" : dollarThen == null ? "DollarThen" : items == null ? "Items" : null;
			if (name != null)
				throw new ArgumentNullException(name, "OraDollarIfPackageItemElsif must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Stores the four members without validation. The unused int only separates this overload
		/// from the validating constructor with the same parameter list, and the Serializer passes
		/// 0.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElsif(OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items, int __filler): base(0)
		{
			this.DollarElsif = dollarElsif;
			this.ConditionalExpression = conditionalExpression;
			this.DollarThen = dollarThen;
			this.Items = items;

		}

		#region Constructors for internally-created nodes

		/// <summary>
		/// Validates the members first, then defers to the location-aware constructor, which passes
		/// false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDollarIfPackageItemElsif(OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dollarElsif, conditionalExpression, dollarThen, items) ? dollarElsif : null, conditionalExpression, dollarThen, items)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElsif(ref LocationInfo locationInfo, OraKeyword dollarElsif, SqlExpr conditionalExpression, OraKeyword dollarThen, Sequence<ISqlDeclarationItem> items)
			: base(ref locationInfo, false)
		{
			this.DollarElsif = dollarElsif;
			this.ConditionalExpression = conditionalExpression;
			this.DollarThen = dollarThen;
			this.Items = items;
		}

		#endregion Constructors for internally-created nodes

		#region Constructors for error nodes

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElsif(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		internal protected OraDollarIfPackageItemElsif(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		#endregion Constructors for error nodes

		#region Constructors for parser-produced nodes (by Architect)

		/// <summary>
		/// Passes true as the base flag and leaves all four fields null. NodeFactory uses this for
		/// error nodes at a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraDollarIfPackageItemElsif(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraDollarIfPackageItemElsif(PlainAtom node)
			: base(node)
		{
		}
		#endregion Constructors for parser-produced nodes (by Architect)

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DollarIfPackageItemElsif; }
		}

		/// <summary>
		/// Slots 0 to 3 follow the grammar order: keyword, condition, keyword, items. The item
		/// sequence fills its own slot, and any other index throws, which matches SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.DollarElsif);
				case 1: return slot.Fill(this.ConditionalExpression);
				case 2: return slot.Fill(this.DollarThen);
				case 3: return this.Items.Fill(ref slot);

                default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		#region Constants

		public const string NodeName = "DollarIfPackageItemElsif";

		#endregion Constants

		#region Factory and deserialization

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static new Factory<OraDollarIfPackageItemElsif, Builder> Factory 
		{
			// The factory is created on first access and reused after that. The 'new' modifier
			// hides the base class's Factory member.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion Factory and deserialization

		#region Replication

		/// <summary>
		/// A null argument keeps the existing condition or items, so Copy can replace these two
		/// members but cannot clear either one. Both keywords always carry over from this node.
		/// TrackCopy records the replica against the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDollarIfPackageItemElsif Copy(SqlExpr conditionalExpression = null, Sequence<ISqlDeclarationItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDollarIfPackageItemElsif replica = OraEmit.Instance.CreateDollarIfPackageItemElsif(
				dollarElsif: this.DollarElsif,
				conditionalExpression: conditionalExpression ?? this.ConditionalExpression,
				dollarThen: this.DollarThen,
				items: items ?? this.Items);
			this.TrackCopy(replica, trackerTokenSource);
			return replica;
		}

		/// <summary>
		/// Every child, including both keywords, passes through the replacer context before the new
		/// node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateDollarIfPackageItemElsif(
				dollarElsif: ctx.Apply<OraKeyword>(this.DollarElsif),
				conditionalExpression: ctx.Apply<SqlExpr>(this.ConditionalExpression),
				dollarThen: ctx.Apply<OraKeyword>(this.DollarThen),
				items: ctx.Apply<ISqlDeclarationItem>(this.Items));
		}

		#endregion Replication

		#region Factory

		/// <summary>
		/// Routes error-node and builder creation back to this class's constructors and to its
		/// Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDollarIfPackageItemElsif, Builder>
		{
			[ExcludeFromCodeCoverage]
			override protected OraDollarIfPackageItemElsif CreateErrorNode(ref LocationInfo location)
			{
				return new OraDollarIfPackageItemElsif(ref location);
			}

			[ExcludeFromCodeCoverage]
			override protected OraDollarIfPackageItemElsif CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDollarIfPackageItemElsif(text);
			}

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraDollarIfPackageItemElsif node)
			{
				return new Builder(node);
			}
		}

		#endregion Factory

		#region Serialization

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. Key returns the uniqueKey constant
		/// declared at the end of the class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDollarIfPackageItemElsif>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the members in slot order. CreateObject reads them back in exactly this
			/// sequence, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraDollarIfPackageItemElsif node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.DollarElsif);
				ctx.Write<SqlExpr>(node.ConditionalExpression);
				ctx.Write<OraKeyword>(node.DollarThen);
				node.Items.Serialize(ctx);
			}


			/// <summary>
			/// Arguments are evaluated left to right, which is what makes the four reads line up
			/// with the write order. The non-validating constructor is used, so nulls that are read
			/// back are accepted.
			/// </summary>
			protected override OraDollarIfPackageItemElsif CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraDollarIfPackageItemElsif((OraKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (OraKeyword)ctx.Read(), Sequence<ISqlDeclarationItem>.Read(ctx), 0);
			}

		}

		#endregion Serialization

		#region Builder

		/// <summary>
		/// The condition is held in a BaseBuilder.Member, which can carry either a finished SqlExpr
		/// or a nested builder. The items are held as a sequence plus an optional SequenceBuilder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDollarIfPackageItemElsif>
		{
			private BaseBuilder.Member<SqlExpr> conditionalExpression;
			private Sequence<ISqlDeclarationItem> items;
			private Zenletia.Common.AST.SequenceBuilder<ISqlDeclarationItem> itemsBuilder;

			public Builder(OraDollarIfPackageItemElsif origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin node so that an unedited builder rebuilds
					// the same condition.
					this.conditionalExpression.Value = origin.ConditionalExpression;
					this.items = origin.Items;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.DollarIfPackageItemElsif; }
			}

			public global::Miberia.AnsiSql.AST.SqlExpr ConditionalExpression
			{
			 	get { return this.conditionalExpression.Value; }
			 	// Rejects null with ArgumentNullException. Unlike Copy, this means the condition
			 	// can never be reset to "not set" through this setter.
			 	set { this.conditionalExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConditionalExpression value can't be null."), this); }
			}

			/// <summary>Gets the ConditionalExpression builder, obtaining it from the specified factory 
			/// if it's the first access.</summary>
			public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlExpr
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				// Delegates to the base GetBuilder, passing the member by reference so that the
				// base can store the builder it obtains from the factory. The summary above states
				// that the builder is obtained from the factory only on first access.
				return base.GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.conditionalExpression);
			}

			public void SetConditionalExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: global::Miberia.AnsiSql.AST.SqlExpr
			{
				// Hands the nested builder to the member, together with this builder as the owner.
				this.conditionalExpression.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetConditionalExpressionSlot()
			{
				// The lambda returns a reference to the field, so the proxy reads and writes the
				// live member rather than a copy of it.
				return CreateMemberProxy(this, builder => ref builder.conditionalExpression);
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
			 	// SequenceBuilder, so edits made earlier through ItemsBuilder are lost.
			 	set
			 	{
			 		this.items = value;
			 		this.SetModified();
			 		this.itemsBuilder = null;
			 	}
			}

			/// <summary>
			/// With an origin, this copies it using the member's current value and the chosen
			/// items, and keeps the origin's keywords. Without one, it emits a node from the
			/// condition, the items and the comments. An ArgumentNullException from that call is
			/// turned into GetMissingMemberException's exception.
			/// </summary>
			protected override OraDollarIfPackageItemElsif BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.conditionalExpression.GetValue(), this.itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);

				try
				{
					return OraEmit.Instance.DollarIfPackageItemElsif(this.conditionalExpression.GetValue(), this.itemsBuilder?.Build() ?? this.items, this.Comments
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

		public readonly OraKeyword DollarElsif;
		public readonly SqlExpr ConditionalExpression;
		public readonly OraKeyword DollarThen;
		public readonly Sequence<ISqlDeclarationItem> Items;

		#endregion Fields

		/// <summary>
		/// Returned by Serializer.Key for this node type.
		/// </summary>
		const long uniqueKey = 639312833179163601L;
	}
}
