/*
 * Supplies the shared node machinery for a DB2 partition element: child slot access, copying,
 * replacement, error-node creation, binary serialization and a mutable builder. The node holds
 * three optional children (Partition, PartitionName, PartitionProperties) around one required
 * BoundarySpec. The slot, serializer and constructor code all use that same child order. New nodes
 * are made through Db2Emit, or through the unvalidated __filler constructor when reading
 * serialized data. A Builder starts empty or is seeded from an existing node, and its BuildImpl
 * either copies that origin with the builder's values or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// A PartitionElement in Partition By Clause
	/// </summary>
#pragma warning disable CS0649
	public partial class Db2PartitionElement : Db2Compound
	{
		public readonly Option<Db2PartitionKeyword> Partition;
		public readonly Option<SqlExpr> PartitionName;
		public readonly
					Db2BoundarySpec BoundarySpec;
		public readonly Option<Db2PartitionProperty> PartitionProperties;

		public const string NodeName = "PartitionElement";


#pragma warning restore CS0649
		/// <summary>
		/// Created on first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Constant handed to the serialization layer through Serializer.Key to identify this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723740173759L;
#pragma warning disable IDE1006
		protected override int AstType
#pragma warning restore IDE1006
		{
			[ExcludeFromCodeCoverage/*To be completed when desired*/]
			get
			{
				return Db2Constants.PartitionElement;
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Indexes 0 to 3 follow the field order, which also matches SlotCount and the
			// serializer's write order; Option children fill the slot through their own Fill,
			// while the required BoundarySpec goes through slot.Fill.
			switch ( index )
			{
			case 0:
				return Partition.Fill( ref slot );
			case 1:
				return PartitionName.Fill( ref slot );
			case 2:
				return slot.Fill( BoundarySpec );
			case 3:
				return PartitionProperties.Fill( ref slot );
			default:
				// SlotCount reports 4, so any index outside 0..3 is rejected.
				throw new System.ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public static Factory<Db2PartitionElement, Db2PartitionElement.Builder> Factory
		{
			get
			{
				// The first call stores a new NodeFactory in the static field, and later calls
				// return that same instance.
				return factory ?? ( factory = new NodeFactory() );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public Db2PartitionElement Copy( Option<Db2PartitionKeyword>? partition = default(Option<Db2PartitionKeyword>?), Option<SqlExpr>? partitionName = default(Option<SqlExpr>?), Db2BoundarySpec boundarySpec = null, Option<Db2PartitionProperty>? partitionProperties = default(Option<Db2PartitionProperty>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Each nullable Option parameter separates "not passed" (null, so this node's value is
			// kept) from an explicit Option, which replaces the child even when that Option is
			// empty; boundarySpec keeps the current value when null. For example,
			// Copy(partitionName: x) swaps only the name and keeps Partition, BoundarySpec and
			// PartitionProperties.
			Db2PartitionElement copy = Db2Emit.Instance.CreatePartitionElement( 
				partition.HasValue ? partition.Value : Partition, 
				partitionName.HasValue ? partitionName.Value : PartitionName, 
				boundarySpec ?? BoundarySpec, 
				partitionProperties.HasValue ? partitionProperties.Value : PartitionProperties );
			// Records the new node as a copy of this one, using the optional token source.
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			// Runs the replacer context over every child in slot order and emits a new element
			// from the results.
			return Db2Emit.Instance.CreatePartitionElement( ctx.Apply( Partition ), ctx.Apply( PartitionName ), ctx.Apply( BoundarySpec ), ctx.Apply( PartitionProperties ) );
		}

		[ExcludeFromCodeCoverage/*Fallback when error */]
		private class NodeFactory : Factory<Db2PartitionElement, Db2PartitionElement.Builder>
		{
			/// <summary>
			/// Error nodes are built from a source location or from raw text through the error
			/// constructors, so none of the four children is assigned.
			/// </summary>
			protected override Db2PartitionElement CreateErrorNode( ref LocationInfo location )
			{
				return new Db2PartitionElement( ref location );
			}

			protected override Db2PartitionElement CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new Db2PartitionElement( text );
			}

			public override Db2PartitionElement.Builder CreateBuilder( Db2PartitionElement node )
			{
				return new Db2PartitionElement.Builder( node );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2PartitionElement>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren( Db2PartitionElement node, SerializerContext ctx )
			{
				// Children are written in slot order, and CreateObject below must read them back
				// in exactly this order, because each Read takes the next value from ctx.
				node.Partition.Serialize( ctx );
				node.PartitionName.Serialize( ctx );
				ctx.Write( node.BoundarySpec );
				node.PartitionProperties.Serialize( ctx );
			}

			protected override Db2PartitionElement CreateObject( SerializerContext ctx )
			{
				// Goes through the __filler constructor, so deserialized nodes skip
				// MemberValidation and keep the stored children as read.
				return new Db2PartitionElement(
					Option<Db2PartitionKeyword>.Read( ctx ),
					Option<SqlExpr>.Read( ctx ),
					(Db2BoundarySpec) ctx.Read(),
					Option<Db2PartitionProperty>.Read( ctx ),
					__filler: 0/*To change the signature*/
				);
			}
		}



		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2PartitionElement>
		{
			/// <summary>
			/// With an origin, its children are copied into the builder's fields; each optional
			/// child is copied only when present, so an absent one leaves the builder field at its
			/// default.
			/// </summary>
			public Builder(Db2PartitionElement origin = null) : base(origin)
			{
				if ( origin != null )
				{
					if ( origin.Partition.HasValue )
					{
						partition = origin.Partition.Value;
					}
					if ( origin.PartitionName.HasValue )
					{
						partitionName.Value = origin.PartitionName.Value;
					}
					boundarySpec.Value = origin.BoundarySpec;
					if ( origin.PartitionProperties.HasValue )
					{
						partitionProperties.Value = origin.PartitionProperties.Value;
					}
				}
			}

			public override int TypeId { get { return Db2Constants.PartitionElement; } }

			/// <summary>
			/// Partition is kept as a plain field rather than a Member, so it has no child-builder
			/// support, and its setter calls SetModified itself.
			/// </summary>
			private Db2PartitionKeyword partition;

			public Db2PartitionKeyword Partition
			{
				get { return this.partition; }
				set { this.partition = value; SetModified(); }
			}

			private
					
					BaseBuilder.Member<SqlExpr> partitionName;

			public SqlExpr PartitionName
			{
				get { return this.partitionName.Value; }
				set
				{
					// Null is accepted here because this child is optional.
					this.partitionName.SetValue( value, this );
				}
			}

			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					
					where TNode : SqlExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The child builder obtained from the factory is kept in the member, and BuildImpl
				// uses its Build result ahead of the plain Value.
				return GetBuilder<SqlExpr, TNode, TBuilder>( factory, ref partitionName );
			}

			public void SetPartitionNameBuilder<TNode>( IAstBuilder<TNode> builder )
					
					where TNode : SqlExpr
			{
				this.partitionName.SetBuilder<TNode>( builder, this );
			}

			public MemberProxy<SqlExpr> GetPartitionNameSlot()
			{
				// The lambda returns a reference to the field, so the proxy reads and writes the
				// builder's own member rather than a copy of it.
				return CreateMemberProxy<Builder, SqlExpr>( this, (b) => ref b.partitionName );
			}


			private BaseBuilder.Member<Db2BoundarySpec> boundarySpec;
			public Db2BoundarySpec BoundarySpec
			{
				get { return this.boundarySpec.Value; }
				set
				{
					// Unlike the optional members, null is rejected at once, matching the node's
					// MemberValidation.
					this.boundarySpec.SetValue( value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(BoundarySpec) } value can't be null."), this );
				}
			}

			public TBuilder GetBoundarySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : Db2BoundarySpec
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Db2BoundarySpec, TNode, TBuilder>( factory, ref boundarySpec );
			}

			public Db2BoundarySpec.Builder GetBoundarySpecBuilder()
			{
				// Shortcut that uses the default Db2BoundarySpec factory and builder types.
				return GetBoundarySpecBuilder<Db2BoundarySpec, Db2BoundarySpec.Builder>( Db2BoundarySpec.Factory );
			}

			public void SetBoundarySpecBuilder<TNode>( IAstBuilder<TNode> builder )
					where TNode : Db2BoundarySpec
			{
				this.boundarySpec.SetBuilder<TNode>( builder, this );
			}

			public MemberProxy<Db2BoundarySpec> GetBoundarySpecSlot()
			{
				return CreateMemberProxy<Builder, Db2BoundarySpec>( this, (b) => ref b.boundarySpec );
			}


			private BaseBuilder.Member<Db2PartitionProperty> partitionProperties;
			public Db2PartitionProperty PartitionProperties
			{
				get { return this.partitionProperties.Value; }
				set
				{
					// Null is allowed because PartitionProperties is optional.
					this.partitionProperties.SetValue( value, this );
				}
			}

			public TBuilder GetPartitionPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : Db2PartitionProperty
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Db2PartitionProperty, TNode, TBuilder>( factory, ref partitionProperties );
			}

			public void SetPartitionPropertiesBuilder<TNode>( IAstBuilder<TNode> builder )
					where TNode : Db2PartitionProperty
			{
				this.partitionProperties.SetBuilder<TNode>( builder, this );
			}

			public MemberProxy<Db2PartitionProperty> GetPartitionPropertiesSlot()
			{
				return CreateMemberProxy<Builder, Db2PartitionProperty>( this, (b) => ref b.partitionProperties );
			}


			protected override Db2PartitionElement BuildImpl()
			{
				// With an origin, the node is built by copying it: Partition is passed as is, each
				// optional child is rewrapped with Option.New from a child builder's result or
				// else the stored value, and the copy is tracked through CopyTrackerToken.
				if ( Origin != null )
				{
					return Origin.Copy(
						partition,
						Option.New( partitionName.Builder?.Build() ?? partitionName.Value ),
						boundarySpec.GetValue(),
						Option.New( partitionProperties.Builder?.Build() ?? partitionProperties.Value ),
						trackerTokenSource: CopyTrackerToken
					);
				}

				// Without an origin, a fresh node is emitted; Db2Emit.PartitionElement takes
				// boundarySpec first, which differs from the field order.
				try
				{
					return Db2Emit.Instance.PartitionElement(
						boundarySpec.GetValue(),
						partition,
						partitionName.Builder?.Build() ?? partitionName.Value,
						partitionProperties.Builder?.Build() ?? partitionProperties.Value
					);
				}
				catch ( ArgumentNullException nullException )
				{
					// An ArgumentNullException raised during creation is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException( nullException );
				}
			}
		}
	}
#pragma warning restore CS0649
}
