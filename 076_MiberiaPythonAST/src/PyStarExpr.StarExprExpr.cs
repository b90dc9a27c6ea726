/*
 * Defines the syntax node that wraps a single expression child for this star_expr alternative,
 * together with its factory, serializer and builder. The internal constructors null-check the
 * child through MemberValidation and then chain to protected constructors that only assign it. The
 * serializer calls the unchecked path directly. The builder either copies an origin node or asks
 * PyEmit for a new one, and Replace rebuilds the node from the child that a ReplacerContext
 * returns.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <summary>
///  Grammar Rule: star_expr '|' expr
/// </summary>
public class PyStarExprExpr:PyStarExpr

{
    public readonly PyExpr Expr;
		
	
	public const string NodeName="StarExprExpr";
	
	/// <summary>
	/// MemberValidation runs inside the chained-constructor argument, so a null child throws
	/// ArgumentNullException naming "Expr" before the base constructor runs. When it returns, it
	/// returns true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal	PyStarExprExpr(PyExpr  expr ) : this (MemberValidation(expr)?expr:null, 0)
	{}
	
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PyExpr expr)
	{
	    var param = expr == null ? "Expr" : null;
	    if(param != null ) throw new ArgumentNullException(param, "PyStarExprExpr must not contain null members.");
	    return true;
	}
	
	/// <summary>
	/// The int parameter only separates this unchecked overload from the validating one. The
	/// serializer calls it directly, so a deserialized child is not null-checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyStarExprExpr(PyExpr expr, int __filler) : base (0) {

		this.Expr = expr;
	}
	
	
	[ExcludeFromCodeCoverage]
	internal	PyStarExprExpr(PyExpr  expr,ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(expr)?expr:null)
	{ }
	
	/// <summary>
	/// Assigns without checking and passes false as the base error flag; it is reached from the
	/// located constructor after validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected	PyStarExprExpr(ref LocationInfo locationInfo , PyExpr  expr) : base (ref locationInfo,false) {
		this.Expr = expr;
	}
	[ExcludeFromCodeCoverage]
	protected PyStarExprExpr(ref LocationInfo locationInfo,bool isError) : base (ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
    protected internal PyStarExprExpr(Sequence<PlainAtom> text) : base (text) {}
    /// <summary>
    /// Passes true as the error flag to build an error node from a location alone; the factory's
    /// CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyStarExprExpr(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyStarExprExpr(PlainAtom node)
        : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int                AstType { get{ return PyConstants.StarExprExpr; }}
    /// <summary>
    /// Index 0 is the only valid slot and returns what Slot.Fill gives for Expr; any other index
    /// throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int                GetSlot(int index, ref Slot slot) {
			if(index == 0) return slot.Fill(Expr);			throw new System.ArgumentException("Index out of bounds");
		}
	[ExcludeFromCodeCoverage]
	protected override int                SlotCount { get{ return 1; }}

	private static NodeFactory factory;
	
	/// <summary>
	/// The factory is created on first access, and that instance is returned on later calls.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PyStarExprExpr, Builder> Factory
	{
		get
		{
			if(factory == null)
				factory = new NodeFactory();

			return factory;
		}
	}

	/// <summary>
	/// Passing null for expr keeps the current child, so Copy() with no arguments yields a node
	/// with the same Expr. The result is registered through TrackCopy with the optional token
	/// source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public	PyStarExprExpr Copy(PyExpr expr = null,ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    var result = PyEmit.Instance.CreateStarExprExpr(expr??Expr);
	    TrackCopy(result,trackerTokenSource);
	    return result;
	}
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyStarExprExpr, Builder>
	{
		protected override	PyStarExprExpr CreateErrorNode(ref LocationInfo location)
		{
			return new PyStarExprExpr(ref location);
		}

        protected override PyStarExprExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyStarExprExpr(text);
        }

        public override Builder CreateBuilder(PyStarExprExpr node)
		{
			return new Builder(node);
		}
	}

	const long uniqueKey = 637781002288185263L;
	
	[ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyStarExprExpr>
    {
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		protected override void WriteChildren(PyStarExprExpr node, SerializerContext ctx)
		{
			ctx.Write(node.Expr);
		}

		protected override PyStarExprExpr CreateObject(SerializerContext ctx)
		{	
			var result = new PyStarExprExpr((PyExpr)ctx.Read(), 0);
			return result;
		}
    }	
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PyStarExprExpr>
	{
		Member<PyExpr> expr;
		
		public Builder(PyStarExprExpr origin = null): base(origin)
		{
			if(origin != null)
			{
				expr.Value = origin.Expr;
			}
		}
		
        public override int TypeId
        {
            get { return PyConstants.StarExprExpr; }
        }
		
		public PyExpr Expr
		{
			get
			{
				return expr.Value;
			}
			// Null is rejected at assignment, so this setter never stores null into the member.
			set
			{
				expr.SetValue(value
								 ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
		}

		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : Zenletia.Common.AST.BaseBuilder ,Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref expr);
		}
		
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
		{
			expr.SetBuilder(builder, this);
		}
		
		public MemberProxy<PyExpr> GetExprSlot()
		{
			return CreateMemberProxy<Builder,PyExpr>(this ,(builder) => ref builder.expr);
		}

		/// <summary>
		/// With an origin, expr.GetValue() is handed to Copy, and a null there falls back to the
		/// origin's Expr through Copy's ??. Without an origin, an ArgumentNullException from PyEmit
		/// is rethrown as the builder's missing-member exception.
		/// </summary>
		protected override PyStarExprExpr BuildImpl()
		{
			if(Origin != null)
				return Origin.Copy(expr.GetValue(), CopyTrackerToken);
			try
			{	
				var result = PyEmit.Instance.StarExprExpr(expr.GetValue());
				return result;
			}
			catch(System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarExprExpr(
	       ctx.Apply(Expr));}
