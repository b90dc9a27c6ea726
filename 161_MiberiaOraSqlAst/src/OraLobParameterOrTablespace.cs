using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This node represents either a tablespace clause or LOB parameters,
	/// followed by an optional storage clause.
	/// </summary>
	public class OraLobParameterOrTablespace : OraCompound
	{
		/// <summary>
		/// child 'Property' of 'OraLobParameterOrTablespace' node.
		/// </summary>
		public readonly Choice<OraTablespaceClause, OraLobParameters> Property;
		/// <summary>
		/// child 'Storage' of 'OraLobParameterOrTablespace' node.
		/// </summary>
		public readonly Option<OraStorageClause> Storage;
		/// <summary>
		/// name of the nodes of this type
		/// <summary>
		public new const string NodeName = "LobParameterOrTablespace";
		[ExcludeFromCodeCoverage]
		static bool MemberValidation (Choice<OraTablespaceClause, OraLobParameters> property)
		{
			// Storage is optional and is not validated; only the value inside the Property choice
			// has to be non-null.
			string errorMember =  (property.Value is null) ? nameof(Property) : null;
			if(!(errorMember is null))
			{
				throw new ArgumentNullException(errorMember,"OraLobParameterOrTablespace must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This constructor skips validation and is the one the serializer calls; the int parameter
		/// only distinguishes the overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> property, Option<OraStorageClause> storage) : this(MemberValidation(property) ? property : default, storage, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> property, Option<OraStorageClause> storage, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(property) ? property : default, storage) { }

		[ExcludeFromCodeCoverage]
		protected OraLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters> property, Option<OraStorageClause> storage, int __filler):base(0)
		{
			this.Property = property;
			this.Storage = storage;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraLobParameterOrTablespace(ref LocationInfo locationInfo, Choice<OraTablespaceClause, OraLobParameters> property, Option<OraStorageClause> storage):base(ref locationInfo, false)
		{

			this.Property = property;
			this.Storage = storage;
		}

		[ExcludeFromCodeCoverage]
		protected OraLobParameterOrTablespace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLobParameterOrTablespace(Sequence<PlainAtom> text):base(text){}
		
		[ExcludeFromCodeCoverage]
		protected internal OraLobParameterOrTablespace(ref LocationInfo locationInfo):base(ref locationInfo, true){}
		
		[ExcludeFromCodeCoverage]
		protected OraLobParameterOrTablespace(PlainAtom node) : base(node) { }
		
		
		/// <summary>
		/// Gets the id of this Ast node type. For construct <see cref="OraLobParameterOrTablespace"/>, the
		/// value is <see cref="OraConstants.LobParameterOrTablespace" />
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.LobParameterOrTablespace; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return Property.Fill(ref slot);
				case 1:
					// Storage still takes slot 1 when it is absent; Option.Fill decides what an
					// empty option puts in the slot.
					return Storage.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Class holding the fuctionality of creating AST instances representing the construct
		/// OraLobParameterOrTablespace by using a number of already created components.
		/// </summary>

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraLobParameterOrTablespace, OraLobParameterOrTablespace.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraLobParameterOrTablespace Copy(Choice<OraTablespaceClause, OraLobParameters> property = default, Option<OraStorageClause>? storage = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Storage is a nullable Option, so null means "keep the current Storage". To drop the
			// storage clause, pass an explicit empty Option, which is not null and therefore
			// replaces it.
			var copy = OraEmit.Instance.CreateLobParameterOrTablespace(property.Kind == default ? Property : property, storage ?? Storage);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLobParameterOrTablespace(ctx.Apply<OraTablespaceClause, OraLobParameters>(Property), ctx.Apply<OraStorageClause>(Storage));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLobParameterOrTablespace, OraLobParameterOrTablespace.Builder>
		{
			protected override OraLobParameterOrTablespace CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobParameterOrTablespace(ref location);
			}

			protected override OraLobParameterOrTablespace CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobParameterOrTablespace(text);
			}

			public override OraLobParameterOrTablespace.Builder CreateBuilder(OraLobParameterOrTablespace node)
			{
				return new OraLobParameterOrTablespace.Builder(node);
			}
		}

		/// <summary>
		/// This key is fixed per node type for serialization and must not be changed or reused.
		/// </summary>
		const long uniqueKey = 639276723778601323L;

		/// <summary>
		/// Class holding the serialization logic for the construct <see cref="OraLobParameterOrTablespace"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobParameterOrTablespace>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobParameterOrTablespace node, SerializerContext ctx)
			{
				node.Property.Serialize(ctx);
				// Property is written before Storage, and CreateObject reads them in the same
				// left-to-right order.
				node.Storage.Serialize(ctx);
			}

			protected override OraLobParameterOrTablespace CreateObject(SerializerContext ctx)
			{
				return new OraLobParameterOrTablespace(Choice<OraTablespaceClause, OraLobParameters>.Read(ctx), Option<OraStorageClause>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Class used to create an immutable instance of # <see cref="OraLobParameterOrTablespace"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLobParameterOrTablespace>
		{
			private Choice<OraTablespaceClause, OraLobParameters> property;
			private ChoiceBuilder<OraTablespaceClause, OraLobParameters> propertyBuilder;
			private Member<OraStorageClause> storage;
			
			public Builder(OraLobParameterOrTablespace origin = null):base(origin)
			{
				if(origin!=null)
				{
					property = origin.Property;
					// The storage member is set only when the origin has a value, so an absent
					// clause leaves the member empty rather than holding a null value.
					if(origin.Storage.HasValue)
					{
						storage.Value = origin.Storage.Value;
					}
				}
			}
			
					
			/// <summary>Gets the type identifier <see cref="OraConstants.LobParameterOrTablespace"/>.</summary>
			/// <value>
			/// Returns <see cref="OraConstants.LobParameterOrTablespace"/>
			/// </value>
			public override int TypeId
			{
				get { return OraConstants.LobParameterOrTablespace; }
			}
			
			/// <summary>Builder for member 'Property'.</summary>
			/// <value>
			/// <para> Value.Kind is one of the following: </para>
			/// <item><description>Value.Kind cannot be Undefined.</description></item>
			/// <item><description><see cref="OraTablespaceClause.Builder"/></description></item>
			/// <item><description><see cref="OraLobParameters.Builder"/></description></item>
			/// </value>
			public ChoiceBuilder<OraTablespaceClause, OraLobParameters> PropertyBuilder
			{
				get { return propertyBuilder ?? (propertyBuilder = this.CreateChoiceBuilder(property)); }
			}
			
			/// <summary>Child member 'Property' of 'OraLobParameterOrTablespace'.</summary>
			/// <value>
			/// <para> Value.Kind is one of the following: </para>
			/// <item><description>Value.Kind cannot be Undefined.</description></item>
			/// <item><description><see cref="OraTablespaceClause"/></description></item>
			/// <item><description><see cref="OraLobParameters"/></description></item>
			/// </value>
			public Choice<OraTablespaceClause, OraLobParameters> Property
			{
				get
				{
					return this.property;
				}
				set
				{
					// A fresh builder requires Property; one made from an origin tolerates null,
					// which Copy treats as "keep".
					if(Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), "Property value can't be null.");
					}
					this.property = value;
					SetModified();
					// Clearing the choice builder stops BuildImpl from overriding the value just
					// assigned.
					propertyBuilder = null;
				}
			}
			
			/// <summary>Child member 'Storage' of 'OraLobParameterOrTablespace'.
			/// <para>
			/// A <see cref="OraStorageClause"/>.
			/// </para>
			/// </summary>
			public OraStorageClause Storage
			{
				get
				{
					return storage.Value;
				}
				set
				{
					// SetValue goes through the member with the builder passed in, presumably so a
					// pending storage builder and the modified state are handled together.
					storage.SetValue(value, this);
				}
			}
			/// <summary>Gets a <see cref="OraStorageClause"/> builder instance,
			/// 		 that represents this member's type <see cref="OraStorageClause"/>.</summary>
			/// <returns>
			/// A <see cref="OraStorageClause"/> builder instance that represents this member's type
			/// <see cref="OraStorageClause"/>.
			/// </returns>
			public OraStorageClause.Builder GetStorageBuilder()
			{
				return GetStorageBuilder<OraStorageClause, OraStorageClause.Builder>(OraStorageClause.Factory);
			}
			
			/// <summary>Gets a <see cref="OraStorageClause"/> builder instance, that represents this member's type <see cref="OraStorageClause"/>.</summary>
			/// <typeparam name="TBuilder">
			/// The expected type for the returned builder instance.
			/// <para>
			/// <see cref="OraStorageClause.Builder"/> is always valid.
			/// </para>
			/// </typeparam>
			/// <returns>
			/// An instance of the type specified in <typeparamref name="TBuilder"/>.
			/// </returns>
			public TBuilder GetStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraStorageClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OraStorageClause, TNode, TBuilder>(factory, ref storage);
			}
			
			/// <summary>Assigns a <see cref="OraStorageClause"/> builder instance to be used when the
			/// current builder instance is built. The builder is used to set the value for the member 'Storage'.
			/// </summary>
			public void SetStorageBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraStorageClause
			{
				this.storage.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraStorageClause> GetStorageSlot()
			{
				// The proxy returns the storage field by ref, so edits made through it change this
				// builder's member directly.
				return CreateMemberProxy(this,(ref Builder builder)=>ref builder.storage);	
			}
			protected override OraLobParameterOrTablespace BuildImpl()
			{
				if (Origin!=null)
				{
					var origin = Origin;
					var property = propertyBuilder!=null?(this.property = propertyBuilder.Build()):this.property;
					// A pending storage builder takes priority over a plain value. If neither is
					// set, Option.New receives null, and the origin's storage is then replaced
					// rather than kept.
					return origin.Copy(property,Option.New<OraStorageClause>(storage.Builder?.Build()??storage.Value),CopyTrackerToken);
				}
				try
				{
					// Storage may be null here because it is optional; only a missing Property
					// throws.
					return OraEmit.Instance.LobParameterOrTablespace(propertyBuilder!=null?(this.property = propertyBuilder.Build()):this.property,storage.Builder?.Build()??storage.Value);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
		}
	}
}
