/*
 * Defines the AST node for an UPDATE SET element whose only child is one SqlExpr. It also holds
 * the plumbing each such node here carries: validating and non-validating constructors, error-node
 * constructors, slot access, copy and replace through SqlEmit.Instance, a serializer and a mutable
 * Builder. The internal constructors reject a null Expr before delegating to the protected ones
 * that store it. The Serializer calls the storing constructor directly, and the Builder ends in
 * Copy or SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
	public  class SqlUpdateSetExprElement:SqlUpdateSetElement
	{
		/// <summary>
		/// This is the single child. The internal constructors refuse null for it, but the
		/// protected int overload stores whatever it is given.
		/// </summary>
		public readonly SqlExpr Expr;
		public const string NodeName = "UpdateSetExprElement";

	    /// <summary>
	    /// MemberValidation either throws or returns true, so the ternary always passes expr on. It
	    /// exists so the null check runs inside the constructor initializer before delegating.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		internal SqlUpdateSetExprElement(SqlExpr expr):this(MemberValidation(expr) ? expr : null,0)
		{
		}
		
	    /// <summary>
	    /// Throws ArgumentNullException with parameter name "Expr" when expr is null, and otherwise
	    /// returns true so it can sit inside a constructor-initializer expression.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr)
		{
		    var errorNullName = expr == null ? "Expr" : null;
		    if (errorNullName != null) 
		        throw new ArgumentNullException(errorNullName,"SqlUpdateSetExprElement must not contain null members.");
		    return true;
		}
		
	    /// <summary>
	    /// The unused int only separates this overload from the validating one. It stores expr
	    /// without any check, and the Serializer calls it directly.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateSetExprElement(SqlExpr expr,int __filler):base(0)
		{
		    Expr = expr;
		}
		
	    /// <summary>
	    /// Runs the same validation as the first constructor, but the node also records a source
	    /// location and is marked as not an error, since base receives false.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		internal SqlUpdateSetExprElement(SqlExpr expr,ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(expr) ? expr : null)
		{
		}
		
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateSetExprElement(ref LocationInfo locationInfo,SqlExpr expr):base(ref locationInfo,false)
		{
		    Expr = expr;
		}
		
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateSetExprElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
	    /// <summary>
	    /// Error node built from raw text atoms instead of an Expr; NodeFactory returns it from
	    /// CreateErrorNode.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected internal SqlUpdateSetExprElement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

	    /// <summary>
	    /// Error node at a location with Expr left unset; base receives true, and NodeFactory uses
	    /// this for location-based errors.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected internal SqlUpdateSetExprElement(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{
		}

	    [ExcludeFromCodeCoverage]
		protected SqlUpdateSetExprElement(PlainAtom node)
			: base(node)
		{
		}

	#region Node

	    [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.UpdateSetExprElement; }
		}

	    /// <summary>
	    /// Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws
	    /// ArgumentException.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

	    [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

	    /// <summary>
	    /// The factory is created on first access and cached in the static field declared below.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public static Factory<SqlUpdateSetExprElement,Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	    /// <summary>
	    /// A null argument means keep the current Expr, so Copy() with no arguments yields a new
	    /// node with the same Expr. TrackCopy then records the copy using the optional token
	    /// source.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public SqlUpdateSetExprElement Copy(SqlExpr expr=null,ICopyTrackerTokenSource trackerTokenSource=null)
		{
			var newNode=SqlEmit.Instance.CreateUpdateSetExprElement( expr ?? Expr );
			TrackCopy( newNode, trackerTokenSource);
			return newNode;
		}

	    [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from whatever ctx.Apply returns for Expr.
			return SqlEmit.Instance.CreateUpdateSetExprElement( ctx.Apply(Expr) );
		}
		
	    [ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<SqlUpdateSetExprElement, Builder>
		{
			protected override SqlUpdateSetExprElement CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUpdateSetExprElement(ref location);
			}

			protected override SqlUpdateSetExprElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUpdateSetExprElement(text);
			}

			public override Builder CreateBuilder(SqlUpdateSetExprElement node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, and Key tags this node type in the
		/// stream. WriteChildren and CreateObject must handle children in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlUpdateSetExprElement>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SqlUpdateSetExprElement node, SerializerContext ctx)
			{
				ctx.Write(node.Expr);
			}

			protected override SqlUpdateSetExprElement CreateObject(SerializerContext ctx)
			{
				return new SqlUpdateSetExprElement((SqlExpr)ctx.Read(),0);
			}
		}
		static NodeFactory factory;
		const long uniqueKey=639276723486574757L; 
		
	    [ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlUpdateSetExprElement>
		{
			Member<SqlExpr> expr;
		
			/// <summary>
			/// With an origin, the builder starts from that node's Expr; without one, Expr stays
			/// unset until assigned.
			/// </summary>
			public Builder(SqlUpdateSetExprElement origin=null):base(origin)
			{
				if (origin!=null)
				{
		 			expr.Value=origin.Expr;
				}
			}
			public override int TypeId {get { return SqlConstants.UpdateSetExprElement; } }
			/// <summary>
			/// The setter rejects null at once and passes this builder to SetValue, while the
			/// constructor above assigns Value directly.
			/// </summary>
			public SqlExpr Expr {get{ return expr.Value;} set{ expr.SetValue(value ?? throw new ArgumentNullException("value","Expr value can't be null."),this) ;} } 
			public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlExpr where TBuilder:BaseBuilder,IAstBuilder<TNode>
			{
				return GetBuilder(factory,ref expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr
			{
				expr.SetBuilder(builder,this);
			}
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.expr);
			}
			
		    /// <summary>
		    /// With an origin, the builder copies it using the current member value and this
		    /// builder's copy-tracker token. Otherwise it emits a fresh node, and an
		    /// ArgumentNullException from a missing Expr becomes the builder's missing-member
		    /// exception.
		    /// </summary>
		    protected override SqlUpdateSetExprElement BuildImpl()
			{
				if (Origin!=null)
				{
					return Origin.Copy( expr.GetValue(), CopyTrackerToken );
				}
				try
				{
					return  SqlEmit.Instance.UpdateSetExprElement( expr.GetValue() );
				}
				catch (ArgumentNullException exception)
				{
					throw this.GetMissingMemberException(exception);
				}
			}
		}
	#endregion
	}
}
