using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// The compound node representing the &lt;plBulkCollectionItem> grammar category.
	/// </summary>
	public class OraPlBulkCollectionItem : SqlArgumentBase 
	{
		/// <summary>
		/// The item of this compound node.
		/// </summary>
		public readonly Choice<SqlHostParameterName, SqlName, SqlExpr> Item;

		/// <summary>
		/// The name of the node.
		/// </summary>
		public new const string NodeName = "PlBulkCollectionItem";

		/// <summary>
		/// The initialization token responsible for initializing static members in
		/// <see cref="OraLanguageServices"/> class.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Initializes static members of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>
		static OraPlBulkCollectionItem()
		{
			// Forces OraLanguageServices static setup to run before the first item is created.
			InitToken = OraLanguageServices.InitToken;
		}
		protected override Precedence Precedence
		{
			get
			{
				// The item is treated as a standalone expression, so an expression placed here is
				// not wrapped in extra parentheses for precedence.
				return Precedence.Primary;
			}
		}

		/// <summary>
		/// Checks for null children before a call to a constructor of this node.
		/// </summary>
		/// <param name="item">
		/// The <see cref="Zenletia.Common.AST.Choice{Miberia.AnsiSql.AST.SqlHostParameterName, Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlExpr}"/> item of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Choice<SqlHostParameterName, SqlName, SqlExpr> item
		)
		{
			// Choice is a struct, so the check is made on its Value rather than on the Choice
			// itself being null.
			string nullMember = item.Value == null ? "Item" : null;
			if ( nullMember != null )
			{
				throw new ArgumentNullException(nullMember, "OraPlBulkCollectionItem must not contain null members.");
			}
			return true;
		} // MemberValidation

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>
		/// <param name="item">
		/// The <see cref="Zenletia.Common.AST.Choice{Miberia.AnsiSql.AST.SqlHostParameterName, Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlExpr}"/> item of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraPlBulkCollectionItem(Choice<SqlHostParameterName, SqlName, SqlExpr> item) : this(MemberValidation(item) ? item : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraPlBulkCollectionItem(Choice<SqlHostParameterName, SqlName, SqlExpr> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default) { }

		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectionItem(
			Choice<SqlHostParameterName, SqlName, SqlExpr> item, 
			int __filler
		) : base(0)
		{
			// The filler overload skips MemberValidation. It is used for deserialization, where
			// the item has already been written as valid.
			_ = InitToken;
			this.Item = item;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		/// <param name="item">
		/// The <see cref="Zenletia.Common.AST.Choice{Miberia.AnsiSql.AST.SqlHostParameterName, Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlExpr}"/> item of this compound node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectionItem(
			ref LocationInfo locationInfo, 
			Choice<SqlHostParameterName, SqlName, SqlExpr> item
		) : base(ref locationInfo, false)
		{
			// Passes false for isError because this is a normal node built with real content.
			_ = InitToken;
			this.Item = item;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>
		/// <remarks>
		/// This constructor is useful to create an error node before the other members.
		/// </remarks>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		/// <param name="isError">
		/// <c>true</c> meaning members of this node can't be <c>null</c>.<br/>
		/// <c>false</c> meaning members can be null, and error should not be reported.
		/// Normal code doesn't pass false value explicitly (it is used internally).
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectionItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class,
		/// reusing the given text node.
		/// </summary>
		/// <remarks>
		/// This constructor is used to initialize an instance that is
		/// serving as an error node, which will, in turn, require an associated
		/// text-node.
		/// </remarks>
		/// <param name="text">
		/// The PlainAtom sequence to use as text of this.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraPlBulkCollectionItem( Sequence<PlainAtom> text ) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>
		/// <remarks>
		/// This constructor is used to create a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class
		/// that serves as an error node.
		/// </remarks>
		/// <param name="locationInfo">
		/// Represents location within a source file or document.
		/// The location information is attached to the node when it is
		/// constructed.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected internal OraPlBulkCollectionItem( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class,
		/// reusing the given text node.
		/// </summary>
		/// <remarks>
		/// This constructor is called from the Reset implementation of the error handler in the
		/// <see cref="Miberia.Ora.Sql.Ast.OraLanguageServices"/> class.
		/// </remarks>
		/// <param name="node">
		/// The text node rooted by this node.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraPlBulkCollectionItem( PlainAtom node ) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.AstType"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.PlBulkCollectionItem;
			}
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.GetSlot"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch ( index )
			{
				case 0:
					// Choice fills the slot with whichever alternative it currently holds.
					return this.Item.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.SlotCount"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must stay equal to the single case handled in GetSlot.
				return 1;
			}
		}

		/// <summary>
		/// Gets the factory to be used to create OraPlBulkCollectionItem nodes.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public new static Factory<OraPlBulkCollectionItem, OraPlBulkCollectionItem.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory;

		/// <summary>
		/// Functional form of the constructor <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem.OraPlBulkCollectionItem"/>.<br/>
		/// Creates a new instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public OraPlBulkCollectionItem Copy(Choice<SqlHostParameterName, SqlName, SqlExpr> item = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice has a default Kind, which stands for "not supplied", so the copy
			// keeps this node's current Item.
			var copy = OraEmit.Instance.CreatePlBulkCollectionItem(item.Kind != default ? item : this.Item	);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The unique key of this node.
		/// </summary>
		private const long uniqueKey = 639276723780474961L;

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Compound.Replace"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			return OraEmit.Instance.CreatePlBulkCollectionItem(
				ctx.Apply<SqlHostParameterName, SqlName, SqlExpr>( this.Item )
			);
		}

		/// <summary>
		/// Overrides <see cref="Zenletia.Common.AST.Node.Services"/>.
		/// </summary>

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Concrete instance of <see cref="Zenletia.Common.AST.Factory"/> capable of
		/// creation of OraPlBulkCollectionItem nodes.
		/// </summary>

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlBulkCollectionItem, OraPlBulkCollectionItem.Builder>
		{
			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateErrorNode"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectionItem CreateErrorNode( ref LocationInfo location )
			{
				return new OraPlBulkCollectionItem(ref location);
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateErrorNode"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectionItem CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new OraPlBulkCollectionItem(text);
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Factory.CreateBuilder"/>.
			/// </summary>

			[ExcludeFromCodeCoverage]
			public override OraPlBulkCollectionItem.Builder CreateBuilder(OraPlBulkCollectionItem node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// A serializer for <see cref="OraPlBulkCollectionItem"/>, automatically gets
		/// recognized and invoked by an instance of
		/// <see cref="Zenletia.Common.Serialization.SerializerContext"/> via MEF.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraPlBulkCollectionItem>
		{
			/// <summary>
			/// Gets the serialization key for the <see cref="OraPlBulkCollectionItem"/>
			/// class.
			/// </summary>
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Override of <see cref="Zenletia.Common.Serialization.SerializationDelegate(ISerializerDelegate)"/> that serializes
			/// the children of an instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
			/// </summary>
			/// <param name="node">
			/// The instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> that should
			/// be serialized. Guaranteed non-null.
			/// </param>
			/// <param name="ctx">
			/// Holds the state of the serialization process, including user-defined
			/// things such as symbol tables, scoping info, etc.
			/// </param>
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren( OraPlBulkCollectionItem node, SerializerContext ctx )
			{
				// A single child is written here; it must mirror the single Choice read in
				// CreateObject.
				node.Item.Serialize(ctx);
			}

			/// <summary>
			/// Override of
			/// <see cref="Zenletia.Common.Serialization.CreateObjectDelegate(SerializerContext)"/>
			/// that creates instances of
			/// <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
			/// </summary>
			/// <param name="ctx">
			/// Holds the state of the serialization process, including user-defined
			/// things such as symbol tables, scoping info, etc.
			/// </param>
			/// <returns>
			/// An instance of <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem"/> class.
			/// </returns>
			[ExcludeFromCodeCoverage]
			protected override OraPlBulkCollectionItem CreateObject( SerializerContext ctx )
			{
				return new OraPlBulkCollectionItem(Choice<SqlHostParameterName,SqlName,SqlExpr>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// A mutable builder for <see cref="OraPlBulkCollectionItem"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlBulkCollectionItem>
		{
			/// <summary>
			/// A field for keeping the value.
			/// <see cref="Item"/>
			/// </summary>
			private Choice<SqlHostParameterName, SqlName, SqlExpr> item;

			/// <summary>
			/// A field for keeping track of whether a choice builder was ever created
			/// for the <see cref="Item"/> property.
			/// </summary>
			private ChoiceBuilder<SqlHostParameterName, SqlName, SqlExpr> itemBuilder;

			/// <summary>
			/// Builder class for OraPlBulkCollectionItem node.
			/// </summary>
			public Builder(OraPlBulkCollectionItem origin = null) : base(origin)
			{
				if ( origin != null )
				{
					this.item = origin.Item;
				}
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.Builder.TypeId"/> and returns type id for
			/// <see cref="Miberia.Ora.Sql.Ast.OraPlBulkCollectionItem.AstType"/>.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return OraConstants.PlBulkCollectionItem;
				}
			}

			/// <summary>
			/// Returns a choice builder for the <see cref="Item"/> property.<br/>
			/// This property is used to incrementally build the <see cref="Item"/> property.
			/// </summary>
			public ChoiceBuilder<SqlHostParameterName, SqlName, SqlExpr> ItemBuilder
			{
				get
				{
					// The choice builder is created lazily from the current item, and once it
					// exists it takes priority when building.
					return this.itemBuilder ?? (this.itemBuilder = base.CreateChoiceBuilder(this.item));
				}
			}

			/// <summary>
			/// Gets/sets the value of the <see cref="Item"/> property that
			/// represents the item of this compound node.
			/// </summary>
			/// <value>The value must not be <c>null</c>.</value>
			public Choice<SqlHostParameterName,SqlName,SqlExpr> Item
			{
				get
				{
					return this.item;
				}
				set
				{
					// A null value is rejected only when building from scratch; with an origin it
					// is allowed here and is checked later, when Copy goes through OraEmit.
					if ( this.Origin == null && value.Value == null )
					{
						throw new ArgumentNullException("value", "Item value can't be null.");
					}
					this.item = value;
					this.SetModified();
					// Discards any choice builder already handed out, so the value just assigned
					// is what gets used.
					this.itemBuilder = null;
				}
			}

			/// <summary>
			/// Overrides <see cref="Zenletia.Common.AST.CompoundBuilder{T}.BuildImpl()"/>.
			/// </summary>
			protected override OraPlBulkCollectionItem BuildImpl()
			{
				if ( this.Origin != null )
				{
					// Stores the built choice back into item, so the builder's item field also
					// reflects the result after a build.
					return this.Origin.Copy(
						this.itemBuilder != null ? (item = this.itemBuilder.Build()) : this.item,
						this.CopyTrackerToken);
				}
				else
				{
					// We're not derived from an existing node so we go create a new one.
					try
					{
						// Missing-member errors from OraEmit are caught below and mapped to a
						// builder-specific exception.
						return OraEmit.Instance.PlBulkCollectionItem(
							this.itemBuilder != null ? (item = this.itemBuilder.Build()) : this.item
						);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
