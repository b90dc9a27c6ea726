/*
 * Supplies the node machinery for a DB2 HASH SPACE clause: slot access, copying, replacement,
 * error-node creation, serialization and a builder. The node has two keyword children, Hash and
 * Space, and one literal, Integer, and all three are required. Only Integer can be changed through
 * Copy or the Builder. Copy carries the keywords over from the existing node, while a fresh build
 * passes only the literal and the builder's Comments to Db2Emit. The slots, the serializer and the
 * constructors all use the order Hash, Space, Integer.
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
	/// Node defining the HASH SPACE clause in a partition
	/// </summary>
#pragma warning disable CS0649
	public partial class Db2PartitionHashSpace : Db2Compound
	{
		// Hash 'HASH'
		public readonly SqlKeyword Hash;
		// Space 'SPACE'
		public readonly SqlKeyword Space;
		/// <summary>
		/// The literal that follows the two keywords; it is required, like both keywords.
		/// </summary>
		public readonly
					SqlLiteralExpr Integer;

		public const string NodeName = "PartitionHashSpace";


#pragma warning restore CS0649
		/// <summary>
		/// Created on first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Constant handed to the serialization layer through Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740175680L;
#pragma warning disable IDE1006
		protected override int AstType
#pragma warning restore IDE1006
		{
			[ExcludeFromCodeCoverage/*To be completed when desired*/]
			get
			{
				return Db2Constants.PartitionHashSpace;
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Three slots in field order, matching SlotCount and the serializer's order; any other
			// index throws.
			switch ( index )
			{
			case 0:
				return slot.Fill( Hash );
			case 1:
				return slot.Fill( Space );
			case 2:
				return slot.Fill( Integer );
			default:
				throw new System.ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public static Factory<Db2PartitionHashSpace, Db2PartitionHashSpace.Builder> Factory
		{
			get
			{
				return factory ?? ( factory = new NodeFactory() );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public Db2PartitionHashSpace Copy( SqlLiteralExpr integer = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Hash and Space always come from this node, so only the literal can change; a null
			// integer keeps the current one, so Copy() yields a node with the same three children.
			Db2PartitionHashSpace copy = Db2Emit.Instance.CreatePartitionHashSpace( Hash, Space, integer ?? Integer );
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			// Applies the replacer to all three children, including the keywords that Copy cannot
			// change.
			return Db2Emit.Instance.CreatePartitionHashSpace( ctx.Apply( Hash ), ctx.Apply( Space ), ctx.Apply( Integer ) );
		}

		[ExcludeFromCodeCoverage/*Fallback when error */]
		private class NodeFactory : Factory<Db2PartitionHashSpace, Db2PartitionHashSpace.Builder>
		{
			protected override Db2PartitionHashSpace CreateErrorNode( ref LocationInfo location )
			{
				return new Db2PartitionHashSpace( ref location );
			}

			protected override Db2PartitionHashSpace CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new Db2PartitionHashSpace( text );
			}

			public override Db2PartitionHashSpace.Builder CreateBuilder( Db2PartitionHashSpace node )
			{
				return new Db2PartitionHashSpace.Builder( node );
			}
		}

		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2PartitionHashSpace>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren( Db2PartitionHashSpace node, SerializerContext ctx )
			{
				// The write order must match the three Reads in CreateObject.
				ctx.Write( node.Hash );
				ctx.Write( node.Space );
				ctx.Write( node.Integer );
			}

			protected override Db2PartitionHashSpace CreateObject( SerializerContext ctx )
			{
				// The casts expect two keywords and then a literal in the stream; the __filler
				// constructor stores them without the null check.
				return new Db2PartitionHashSpace(
					(SqlKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					(SqlLiteralExpr) ctx.Read(),
					__filler: 0/*To change the signature*/
				);
			}
		}



		[ExcludeFromCodeCoverage/*To be completed when desired*/]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2PartitionHashSpace>
		{
			/// <summary>
			/// Only the literal is copied from the origin, because the builder has no fields for
			/// the keywords.
			/// </summary>
			public Builder(Db2PartitionHashSpace origin = null) : base(origin)
			{
				if ( origin != null )
				{
					integer.Value = origin.Integer;
				}
			}

			public override int TypeId { get { return Db2Constants.PartitionHashSpace; } }

			private
					
					BaseBuilder.Member<SqlLiteralExpr> integer;

			public SqlLiteralExpr Integer
			{
				get { return this.integer.Value; }
				set
				{
					// Null is rejected here, as it is in MemberValidation.
					this.integer.SetValue( value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(Integer) } value can't be null."), this );
				}
			}

			public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					
					where TNode : SqlLiteralExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The child builder from the factory is kept in the integer member for later
				// building.
				return GetBuilder<SqlLiteralExpr, TNode, TBuilder>( factory, ref integer );
			}

			public void SetIntegerBuilder<TNode>( IAstBuilder<TNode> builder )
					
					where TNode : SqlLiteralExpr
			{
				this.integer.SetBuilder<TNode>( builder, this );
			}

			public MemberProxy<SqlLiteralExpr> GetIntegerSlot()
			{
				// The ref-returning lambda lets the proxy work on the builder's own field.
				return CreateMemberProxy<Builder, SqlLiteralExpr>( this, (b) => ref b.integer );
			}


			protected override Db2PartitionHashSpace BuildImpl()
			{
				// With an origin, the copy keeps the origin's keywords and takes the builder's
				// literal.
				if ( Origin != null )
				{
					return Origin.Copy(
						integer.GetValue(),
						trackerTokenSource: CopyTrackerToken
					);
				}

				try
				{
					// Without an origin, only the literal and Comments are passed; no keyword
					// nodes are supplied by the builder.
					return Db2Emit.Instance.PartitionHashSpace(
						integer.GetValue(), // Non Optional
						Comments
					);
				}
				catch ( ArgumentNullException nullException )
				{
					// A null reported during creation is rethrown as the builder's missing-member
					// exception.
					throw GetMissingMemberException( nullException );
				}
			}
		}
	}
#pragma warning restore CS0649
}
