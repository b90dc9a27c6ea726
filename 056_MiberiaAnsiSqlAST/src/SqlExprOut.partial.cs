using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlExprOut : SqlExpr
	{
		public readonly SqlExpr Expr;
		public readonly SqlKeyword Out;

		protected internal override Precedence Precedence => Precedence.Unary;

		[ExcludeFromCodeCoverage]
		internal SqlExprOut (SqlExpr expr, SqlKeyword @out) : this(MemberValidation(expr, @out) ? expr : null, @out, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr expr, SqlKeyword @out)
		{
			// A null Expr is reported under SqlExpr.NodeName rather than "Expr"; Out is checked
			// only when Expr is present.
			var nameOfNullException =  (expr == null)   ? SqlExpr.NodeName  :  (@out == null)   ? "Out" : null ;
		
			if( nameOfNullException != null )
			{
				throw new System.ArgumentNullException( nameOfNullException, "SqlExprOut must not contain null members." );
			}


		return true;
		}
	
		[ExcludeFromCodeCoverage]
		protected SqlExprOut (SqlExpr expr, SqlKeyword @out, int __filler) : base(0)
		{
			this.Expr = expr; this.Out = @out;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlExprOut (SqlExpr expr, SqlKeyword @out, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr, @out) ? expr : null, @out) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprOut (ref LocationInfo locationInfo, SqlExpr expr, SqlKeyword @out) : base(ref locationInfo, false)
		{
			this.Expr = expr; this.Out = @out;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlExprOut (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprOut (Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprOut (ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprOut (PlainAtom node) : base (node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ExprOut;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch( index )
			{
				case 0: return slot.Fill(this.Expr);
				// Slot order is Expr then Out, matching the serialization order.
				case 1: return slot.Fill(this.Out);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<SqlExprOut, Builder>  Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		public new SqlExprOut Copy(SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// Using the emit type allows validations and grammar normalization
			SqlExprOut node = SqlEmit.Instance.CreateExprOut((expr == null ? Expr : expr), Out);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer, so Out can change here even though Copy
			// cannot change it.
			return SqlEmit.Instance.CreateExprOut(ctx.Apply(Expr), ctx.Apply(Out));
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExprOut, Builder>
		{
			protected override SqlExprOut CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExprOut (ref location);
			}

			protected override SqlExprOut CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExprOut(text);
			}
			
			public override Builder CreateBuilder (SqlExprOut node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlExprOut>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren (SqlExprOut node, SerializerContext ctx)
			{
				ctx.Write(node.Expr);
				// Write order must match the read order in CreateObject.
				ctx.Write(node.Out);
			}
		
			protected override SqlExprOut CreateObject (SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so Expr is read before Out, matching
				// WriteChildren.
				return new SqlExprOut ((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlExprOut>
		{
			/// <summary>
			/// The builder tracks only Expr; Out is not settable here and comes from the origin or
			/// the emitter.
			/// </summary>
			Member<SqlExpr> expr;
	
			public Builder(SqlExprOut origin = null) : base(origin)
			{
				if( origin != null )
				{
						
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => SqlConstants.ExprOut;

			public SqlExpr Expr
			{
				get
				{
					return expr.Value;
				}
				set
				{
					// Null throws at once, so the slot cannot be cleared through this setter.
					expr.SetValue((value == null  ? throw new System.ArgumentNullException( "value", "Expr value can't be null." )  : value), this);
				}
			}
			/// <summary>
			///	<para>Returns a builder for the node referenced by the Expr
			///  slot.</para>
			///	<para>The builder returned by this method will be associated
			///  to the slot, this means that when this builder builds an
			///  instance of this node, the resulting node will have the
			///  builder's result set as its Expr slot.</para>
			///</summary>
			public TBuilder GetExprBuilder <TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}
		
			/// <summary>
			///	<para>Sets the builder for the node of the Expr slot.</para>
			///	<para>Any call to Build on this builder will result in a new
			///  instance of the node being created. The resulting node will have been
			///  associated with the builder passed as argument.</para>
			///	<para>This method is useful since it provides a simple way of building complex
			///  tree structures.</para>
			///</summary>
			public void SetExprBuilder <TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}
		
			/// <summary>
			///	<para>Gets a MemberProxy which can be used to programatically set/get
			///  the value of the Expr slot.</para>
			///</summary>
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.expr);
			}

			protected override SqlExprOut BuildImpl()
			{
				if( Origin != null )
				{
					// GetValue may come from a child builder set through SetExprBuilder.
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				}
				
				try
				{
					// With no origin, the emitter supplies the Out keyword; a missing Expr ends up
					// as a missing-member error.
					return SqlEmit.Instance.ExprOut(expr.GetValue(), Comments);
				}
				catch( System.ArgumentNullException ex )
				{
					throw GetMissingMemberException(ex);
				}
        	}
		}

		public const string NodeName = "ExprOut";
		const long uniqueKey = 639276723485770536L;
	}
}
