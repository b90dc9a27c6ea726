/*
 * Defines the CHECK form of a DB2 ALTER TABLE alter keyword as an immutable tree node with one
 * SqlKeyword child. The internal constructors reject a null Check. The protected constructors that
 * take a filler int or a location assign Check without any check, and the error constructors leave
 * it unset. Traversal reads the child through GetSlot and SlotCount, Copy and Replace rebuild the
 * node through Db2Emit, and the nested Serializer and Builder persist and construct instances.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;


	#line 2 "..\..\Common\Db2\ast\alter table\alter.xml"
	public class Db2AlterTableAlterCheck : Db2AlterTableAlterKeyword
	{
		#region Members

		/// <summary>
		/// The only child, exposed as slot 0; it stays null on nodes made by the error
		/// constructors.
		/// </summary>
		public readonly SqlKeyword Check;
		public const string NodeName = "AlterTableAlterCheck";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which identifies the serializer for this node type.
		/// </summary>
		private const long uniqueKey = 639276723739978837L;

		/// <summary>
		/// MemberValidation throws ArgumentNullException for a null check and otherwise returns
		/// true, so the ternary passes check on unchanged to the filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterCheck( SqlKeyword check ) : 
				this( MemberValidation(check) ? check : null,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword check)
		{
			string name = (check == null) ? "Check" : null;

			if( name != null )
				throw new ArgumentNullException(name, "Db2AlterTableAlterCheck must not contain null members.");

			return true;
		}
	
		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterCheck( SqlKeyword check, int __filler ) : base(0)
		{
			this.Check = check;
		}

		[ExcludeFromCodeCoverage]
		internal Db2AlterTableAlterCheck( SqlKeyword check, ref LocationInfo locationInfo ) : 
				this(ref locationInfo,
					 MemberValidation(check) ? (check) : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterCheck( ref LocationInfo locationInfo, SqlKeyword check ) : 
				base( ref locationInfo, false )
		{
			this.Check = check;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterCheck( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterCheck( Sequence<PlainAtom> text ) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location with isError true; the factory's CreateErrorNode uses
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAlterCheck( ref LocationInfo locationInfo ) : 
				base( ref locationInfo, true )
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AlterTableAlterCheck( PlainAtom node ) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.AlterTableAlterCheck; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch( index )
			{
				case 0: return slot.Fill( this.Check );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableAlterCheck, Builder> Factory
		{
			// Creates the NodeFactory on first access and returns the cached instance after that.
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableAlterCheck, Builder>
		{
			protected override Db2AlterTableAlterCheck CreateErrorNode( ref LocationInfo location )
			{
				return new Db2AlterTableAlterCheck( ref location );
			}

			protected override Db2AlterTableAlterCheck CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new Db2AlterTableAlterCheck(text);
			}

			public override Builder CreateBuilder( Db2AlterTableAlterCheck node )
			{
				return new Db2AlterTableAlterCheck.Builder(node);
			}
		}
		#endregion

		#region Copy

		[ExcludeFromCodeCoverage]
		public Db2AlterTableAlterCheck Copy( ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var newNode = Db2Emit.Instance.CreateAlterTableAlterCheck( this.Check );
			
			base.TrackCopy(newNode, trackerTokenSource);
			
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAlterCheck(ctx.Apply(this.Check));
		}
		#endregion
		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableAlterCheck>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2AlterTableAlterCheck node, SerializerContext ctx)
			{
				ctx.Write(node.Check);
			}

			/// <summary>
			/// Reads the single child back in the position WriteChildren wrote it, and uses the
			/// unvalidated filler constructor.
			/// </summary>
			protected override Db2AlterTableAlterCheck CreateObject(SerializerContext ctx)
			{
				return new Db2AlterTableAlterCheck(
						(SqlKeyword)ctx.Read(), 0
				);
			}
		}
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableAlterCheck>
		{
			public Builder(Db2AlterTableAlterCheck origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get { return Db2Constants.AlterTableAlterCheck; }
			}

			/// <summary>
			/// With an origin the builder only copies it; otherwise it emits from the collected
			/// comments alone, and an ArgumentNullException from that call is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override Db2AlterTableAlterCheck BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AlterTableAlterCheck(this.Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
    	}
		#endregion
	}
}
