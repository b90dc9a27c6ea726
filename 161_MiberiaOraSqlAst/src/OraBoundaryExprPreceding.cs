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
	///    BoundaryExprPreceding: 
	///      SqlWindowFramePreceding ExprPreceding 
	///
	/// </summary>
	
	public class OraBoundaryExprPreceding : OraPrecedingBoundaryEnd
	{
		/// <summary>
		///  Constructor.
		///  
		///  Represents a subtree: 
		///      SqlWindowFramePreceding ExprPreceding 
		///
		///  If any of the arguments is null, a 
		///  System.ArgumentNullException will be thrown.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraBoundaryExprPreceding( Miberia.AnsiSql.AST.SqlWindowFramePreceding exprPreceding) 
			: this(MemberValidation( exprPreceding) ? exprPreceding : null, 0) 
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Miberia.AnsiSql.AST.SqlWindowFramePreceding exprPreceding) 
		{
			string paramName = null;
			if( exprPreceding == null) paramName = "ExprPreceding";
			if( paramName != null) throw new System.ArgumentNullException( paramName, "OraBoundaryExprPreceding must not contain null members.");
			
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprPreceding( Miberia.AnsiSql.AST.SqlWindowFramePreceding exprPreceding, int __filler)
			: base( 0)
		{
			
			this.ExprPreceding = exprPreceding;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraBoundaryExprPreceding( Miberia.AnsiSql.AST.SqlWindowFramePreceding exprPreceding, ref LocationInfo locationInfo)
			: this( ref locationInfo, MemberValidation( exprPreceding) ? exprPreceding : null)
		{  }
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprPreceding( ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlWindowFramePreceding exprPreceding)
			: base( ref locationInfo, false)
		{
			
			this.ExprPreceding = exprPreceding;
			
		}
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprPreceding( ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryExprPreceding( Sequence<PlainAtom> text) : base( text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraBoundaryExprPreceding( ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraBoundaryExprPreceding( PlainAtom node) : base( node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { 
			get
			{
				return OraConstants.BoundaryExprPreceding;
			}
		}
		
		/// <summary>
		/// <para> AST Node name, it corresponds to the name field contained at 
		/// the grammar node: </para>
		///   BoundaryExprPreceding
		/// </summary>
		public const string NodeName = "BoundaryExprPreceding";
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot)
		{
			if( index == 0) return slot.Fill( ExprPreceding);
			throw new System.ArgumentException( "Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		
		/// <summary>
		/// Gets the value of  SqlWindowFramePreceding ExprPreceding 
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlWindowFramePreceding ExprPreceding;
		
		public static Factory<OraBoundaryExprPreceding, OraBoundaryExprPreceding.Builder> Factory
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
		public OraBoundaryExprPreceding Copy(
				Miberia.AnsiSql.AST.SqlExpr unsignedValue = null,
			
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = OraEmit.Instance.CreateBoundaryExprPreceding( 
				ExprPreceding.Copy(unsignedValue, trackerTokenSource)
			);
			TrackCopy( result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateBoundaryExprPreceding( ctx.Apply<Miberia.AnsiSql.AST.SqlWindowFramePreceding>( ExprPreceding));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraBoundaryExprPreceding, OraBoundaryExprPreceding.Builder>
		{
			protected override OraBoundaryExprPreceding CreateErrorNode( ref LocationInfo location)
			{
				return new OraBoundaryExprPreceding( ref location);
			}
			protected override OraBoundaryExprPreceding CreateErrorNode( Sequence<PlainAtom> text)
			{
				return new OraBoundaryExprPreceding( text);
			}
			public override OraBoundaryExprPreceding.Builder CreateBuilder( OraBoundaryExprPreceding node)
			{
				return new OraBoundaryExprPreceding.Builder( node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraBoundaryExprPreceding>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraBoundaryExprPreceding node, SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlWindowFramePreceding>(node.ExprPreceding);
			}
			protected override OraBoundaryExprPreceding CreateObject(SerializerContext ctx)
			{
				return new OraBoundaryExprPreceding(
					(Miberia.AnsiSql.AST.SqlWindowFramePreceding)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraBoundaryExprPreceding>
		{
			public Builder( OraBoundaryExprPreceding origin = null) : base( origin)
			{
				if( origin != null)
				{
					this.exprPreceding.Value = origin.ExprPreceding;
					
				}
				
			}
			
			public override int TypeId { get { return OraConstants.BoundaryExprPreceding; } }
			public Miberia.AnsiSql.AST.SqlWindowFramePreceding ExprPreceding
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
				where TNode: Miberia.AnsiSql.AST.SqlWindowFramePreceding
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder( factory, ref this.exprPreceding);
			}
			public void SetExprPrecedingBuilder<TNode>( IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlWindowFramePreceding
			{
				this.exprPreceding.SetBuilder( builder, this);
			}
			
			public MemberProxy< Miberia.AnsiSql.AST.SqlWindowFramePreceding> GetExprPrecedingSlot()
			{
				return CreateMemberProxy( this, new MemberAccessor< Miberia.AnsiSql.AST.SqlWindowFramePreceding, Builder>( b => ref b.exprPreceding));
			}
			
			
			Member<Miberia.AnsiSql.AST.SqlWindowFramePreceding> exprPreceding;
			
			protected override OraBoundaryExprPreceding BuildImpl()
			{
				try
				{
					return OraEmit.Instance.BoundaryExprPreceding( this.exprPreceding.GetValue());
				}
				catch( System.ArgumentNullException e)
				{
					throw GetMissingMemberException( e);
				}
			}
		}
		
		new const long uniqueKey = 639276723780023443L;
		static NodeFactory factory;
	}
}
