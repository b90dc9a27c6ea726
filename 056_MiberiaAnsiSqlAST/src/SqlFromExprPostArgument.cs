/*
 * Defines the AST node for a post-argument made of a FROM keyword followed by an expression; it
 * can stand wherever an ISqlPostArgument is expected. It comes with a factory, a serializer and a
 * builder, and both members are required and null-checked at construction. Copy and the builder
 * change only the expression, while Copy keeps the keyword. Walkers see the keyword in slot 0 and
 * the expression in slot 1.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlFromExprPostArgument: SqlCompound, ISqlPostArgument, IAst, Zenletia.Common.Visitor.IVisitable<IAst> , Zenletia.Common.AST.ILocatable
	{
		public readonly SqlKeyword From;
		public readonly SqlExpr Expr;
		new public const string NodeName = "FromExprPostArgument";
		
		#region Constructor
		/// <summary>
		/// The validation runs inside the initializer's conditional, so a null member throws before
		/// any field is set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlFromExprPostArgument(SqlKeyword from, SqlExpr expr) : this(MemberValidation(from,expr)
		               ?  from
		               :  null,expr,
		               0)
		{    
		}
		
		/// <summary>
		/// From is checked before Expr, so with both null the exception names From.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static Boolean MemberValidation(SqlKeyword from, SqlExpr expr)
		{
		    var memberName = from == null ? "From" : expr == null ? "Expr" : null;
		    if(memberName != null)
		    {
		        throw new System.ArgumentNullException(memberName,typeof(SqlFromExprPostArgument).Name + " must not contain null members.");
		    }
		    return true;
		}
		
		/// <summary>
		/// Unvalidated overload, chosen by the extra int; the serializer uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlFromExprPostArgument(SqlKeyword from, SqlExpr expr, int __filler): base(0)
		{
			this.From = from;
			this.Expr = expr;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlFromExprPostArgument(SqlKeyword from, SqlExpr expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(from,expr)
		               ?  from
		               :  null,expr)
		{
			
		}
		
		/// <summary>
		/// Location-carrying variant, marked as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlFromExprPostArgument(ref LocationInfo locationInfo, SqlKeyword from, SqlExpr expr): base(ref locationInfo, false)
		{
			this.From = from;
			this.Expr = expr;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlFromExprPostArgument(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlFromExprPostArgument(Sequence<PlainAtom> text): base(text)
		{
			
		}
		
		/// <summary>
		/// Error node from a location only; members stay unassigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlFromExprPostArgument(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlFromExprPostArgument(PlainAtom node): base(node)
		{
		}
		
		#endregion
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.FromExprPostArgument;
		
		/// <summary>
		/// Both members are single nodes, so each goes into the slot directly. Index 0 is From, 1
		/// is Expr, and anything else throws; the mapping must agree with SlotCount.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(From);
				case 1: return slot.Fill(Expr);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 2;
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Created on first access and then reused from the static field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlFromExprPostArgument, Builder> Factory =>
		           factory ?? (factory = new NodeFactory());
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlFromExprPostArgument, Builder>
		{
		    protected override SqlFromExprPostArgument CreateErrorNode(ref LocationInfo location)
		    {
		        return new SqlFromExprPostArgument(ref location);
		    }
		    protected override SqlFromExprPostArgument CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new SqlFromExprPostArgument(text);
		    }
		    /// \cond DONT_GENERATE_DOCS
		    public override Builder CreateBuilder(SqlFromExprPostArgument node)
		    {
		        return new Builder(node);
		    }
		    /// \endcond
		}
		
		/// <summary>
		/// Only the expression can be replaced, and From is always carried over. A null expr keeps
		/// the current one, and the result is registered with TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlFromExprPostArgument Copy(
				SqlExpr expr = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var result = SqlEmit.Instance.CreateFromExprPostArgument(
				this.From,
				expr ??
				this.Expr);
		    TrackCopy(result, trackerTokenSource);
		    return result;
		}
				
		/// <summary>
		/// Writes From then Expr and reads them back in the same order with casts, so objects of
		/// another type at those positions fail the cast. CreateObject uses the filler constructor,
		/// so the null checks are skipped.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#region Serializer
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlFromExprPostArgument>
		{
			public override long Key => uniqueKey; 
		   
			protected override void WriteChildren(SqlFromExprPostArgument node, SerializerContext ctx)
			{
				ctx.Write(node.From);
				ctx.Write(node.Expr);
			}
			
			protected override SqlFromExprPostArgument CreateObject(SerializerContext ctx)
			{
				return new SqlFromExprPostArgument(
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(), 0);
			}
		}
		#endregion

		/// <summary>
		/// Unlike Copy, replacement also runs the keyword through ctx, so a replacer can swap From.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateFromExprPostArgument(
				ctx.Apply(this.From),
				ctx.Apply(this.Expr));
		}

		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723485862873L;
		/// <summary>
		/// Holds only the expression; the keyword has no member here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		#region Builder
		public class Builder: CompoundBuilder<SqlFromExprPostArgument>
		{
		    public override int TypeId { get { return SqlConstants.FromExprPostArgument; } }
		    public Builder(SqlFromExprPostArgument origin = null):base(origin)
		    {
		        // Only Expr is taken from the origin.
		        if(origin != null)
		        {
		            this.expr.Value = origin.Expr;
		        }
		    }
		    
		    BaseBuilder.Member<SqlExpr> expr;
		    public SqlExpr Expr
		    {
		        get { return this.expr.Value; }
		        // Rejects null at once, because the node requires an expression.
		        set
		        {
		            this.expr.SetValue((value ??  throw new ArgumentNullException("value", "Expr value can't be null.")), this);
		        }
		    }
		    
		    public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
		    {
		        return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
		    }
		    
		    public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
		    {
		        expr.SetBuilder<TNode>(builder, this);
		    }
		    
		    public MemberProxy<SqlExpr> GetExprSlot()
		    {
		        return CreateMemberProxy(this, it => ref it.expr);
		    }
		    
		    /// <summary>
		    /// With an origin, Copy keeps the origin's keyword and records the copy. Without one,
		    /// only the expression and the builder's Comments are passed to
		    /// SqlEmit.Instance.FromExprPostArgument, with no keyword. Any ArgumentNullException
		    /// becomes the builder's missing-member error.
		    /// </summary>
		    protected override SqlFromExprPostArgument BuildImpl()
		    {
		        if(this.Origin != null)
		        {
		            return this.Origin.Copy(expr.GetValue(), this.CopyTrackerToken);
		        }else{
		            try
		            {
		                return SqlEmit.Instance.FromExprPostArgument(this.expr.GetValue(), this.Comments);
		            }catch(ArgumentNullException ex)
		            {
		                throw GetMissingMemberException(ex);
		            }
		        }
		    }
		}
		#endregion
	}
}
