using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#if SNOWFLAKE_FILTERED_NAMESPACES // defined in Snowflake/Common/AssemblyInfo.cs
using SnowFlake.Common;
#else
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
#endif

namespace Miberia.Ora.Sql.Ast
{
	
	/// <summary>
	/// 
	///    BoundaryExprFollowing: 
	///      SqlWindowFrameFollowing ExprPreceding 
	///
	/// </summary>
	
	public class OraBoundaryExprFollowing : OraPrecedingBoundaryEnd
	{
		/// <summary>
		///  Constructor.
		///  
		///  Represents a subtree: 
		///      SqlWindowFrameFollowing ExprPreceding 
		///
		///  If any of the arguments is null, a 
		///  System.ArgumentNullException will be thrown.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraBoundaryExprFollowing( Miberia.AnsiSql.AST.SqlWindowFrameFollowing exprPreceding) 
			: this(MemberValidation( exprPreceding) ? exprPreceding : null, 0) 
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Miberia.AnsiSql.AST.SqlWindowFrameFollowing exprPreceding) 
		{
			string paramName = null;
			if( exprPreceding == null) paramName = "ExprPreceding";
			if( paramName != null) throw new System.ArgumentNullException( paramName, "OraBoundaryExprFollowing must not contain null members.");
			
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprFollowing( Miberia.AnsiSql.AST.SqlWindowFrameFollowing exprPreceding, int __filler)
			: base( 0)
		{
			
			this.ExprPreceding = exprPreceding;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraBoundaryExprFollowing( Miberia.AnsiSql.AST.SqlWindowFrameFollowing exprPreceding, ref LocationInfo locationInfo)
			: this( ref locationInfo, MemberValidation( exprPreceding) ? exprPreceding : null)
		{  }
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprFollowing( ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlWindowFrameFollowing exprPreceding)
			: base( ref locationInfo, false)
		{
			
			this.ExprPreceding = exprPreceding;
			
		}
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprFollowing( ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryExprFollowing( Sequence<PlainAtom> text) : base( text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryExprFollowing( ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprFollowing( PlainAtom node) : base( node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { 
			get
			{
				return OraConstants.BoundaryExprFollowing;
			}
		}
		
		/// <summary>
		/// <para> AST Node name, it corresponds to the name field contained at 
		/// the grammar node: </para>
		///   BoundaryExprFollowing
		/// </summary>
		public const string NodeName = "BoundaryExprFollowing";
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot)
		{
			if( index == 0) return slot.Fill( ExprPreceding);
			throw new System.ArgumentException( "Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		
		/// <summary>
		/// Gets the value of  SqlWindowFrameFollowing ExprPreceding 
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlWindowFrameFollowing ExprPreceding;
		
		public static Factory<OraBoundaryExprFollowing, OraBoundaryExprFollowing.Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get
			{
				if( factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		
		/// <summary>
		/// <para>
		/// Creates a copy of the 
		/// Node which has a reference to a TrackerItem object.
		/// </para>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraBoundaryExprFollowing Copy(
				Miberia.AnsiSql.AST.SqlExpr unsignedValue = null,
			
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = OraEmit.Instance.CreateBoundaryExprFollowing( 
				ExprPreceding.Copy(unsignedValue, trackerTokenSource)
			);
			TrackCopy( result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateBoundaryExprFollowing( ctx.Apply<Miberia.AnsiSql.AST.SqlWindowFrameFollowing>( ExprPreceding));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraBoundaryExprFollowing, OraBoundaryExprFollowing.Builder>
		{
			protected override OraBoundaryExprFollowing CreateErrorNode( ref LocationInfo location)
			{
				return new OraBoundaryExprFollowing( ref location);
			}
			protected override OraBoundaryExprFollowing CreateErrorNode( Sequence<PlainAtom> text)
			{
				return new OraBoundaryExprFollowing( text);
			}
			public override OraBoundaryExprFollowing.Builder CreateBuilder( OraBoundaryExprFollowing node)
			{
				return new OraBoundaryExprFollowing.Builder( node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraBoundaryExprFollowing>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraBoundaryExprFollowing node, SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlWindowFrameFollowing>(node.ExprPreceding);
			}
			protected override OraBoundaryExprFollowing CreateObject(SerializerContext ctx)
			{
				return new OraBoundaryExprFollowing(
					(Miberia.AnsiSql.AST.SqlWindowFrameFollowing)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraBoundaryExprFollowing>
		{
			public Builder( OraBoundaryExprFollowing origin = null) : base( origin)
			{
				if( origin != null)
				{
					this.exprPreceding.Value = origin.ExprPreceding;
					
				}
				
			}
			
			public override int TypeId { get { return OraConstants.BoundaryExprFollowing; } }
			public Miberia.AnsiSql.AST.SqlWindowFrameFollowing ExprPreceding
			{
				get
				{
					return this.exprPreceding.Value;
				}
				set
				{
					this.exprPreceding.SetValue( value
							?? throw new System.ArgumentNullException( "value", "ExprPreceding value can't be null."), this);
				}
			}
			
			
			public TBuilder GetExprPrecedingBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory) 
				where TNode: Miberia.AnsiSql.AST.SqlWindowFrameFollowing
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder( factory, ref this.exprPreceding);
			}
			public void SetExprPrecedingBuilder<TNode>( IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlWindowFrameFollowing
			{
				this.exprPreceding.SetBuilder( builder, this);
			}
			
			public MemberProxy< Miberia.AnsiSql.AST.SqlWindowFrameFollowing> GetExprPrecedingSlot()
			{
				return CreateMemberProxy( this, new MemberAccessor< Miberia.AnsiSql.AST.SqlWindowFrameFollowing, Builder>( b => ref b.exprPreceding));
			}
			
			
			Member<Miberia.AnsiSql.AST.SqlWindowFrameFollowing> exprPreceding;
			
			protected override OraBoundaryExprFollowing BuildImpl()
			{
				try
				{
					return OraEmit.Instance.BoundaryExprFollowing( this.exprPreceding.GetValue());
				}
				catch( System.ArgumentNullException e)
				{
					throw GetMissingMemberException( e);
				}
			}
		}
		
		new const long uniqueKey = 639276723780022126L;
		static NodeFactory factory;
	}
}
