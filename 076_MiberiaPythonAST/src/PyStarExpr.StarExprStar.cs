/*
 * Defines the syntax node for the starred alternative of star_expr, holding one PyStarBitwiseOr
 * child, with the same constructor, factory, serializer and builder layout as the expression
 * alternative. Validating constructors reject a null child, and the serializer uses the unchecked
 * filler constructor. Copy replaces the inner bitwise_or operand by copying the child through
 * StarBitwiseOr.Copy, rather than swapping the child itself. Its builder always builds through
 * PyEmit, with or without an origin.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <summary>
///  Grammar Rule: star_expr '|' '*' bitwise_or
/// </summary>
public class PyStarExprStar:PyStarExpr

{
    public readonly PyStarBitwiseOr StarBitwiseOr;
		
	
	public const string NodeName="StarExprStar";
	
	/// <summary>
	/// Validation runs in the constructor-chain argument, so a null child throws
	/// ArgumentNullException naming "StarBitwiseOr" before the base constructor runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal	PyStarExprStar(PyStarBitwiseOr  starBitwiseOr ) : this (MemberValidation(starBitwiseOr)?starBitwiseOr:null, 0)
	{}
	
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PyStarBitwiseOr starBitwiseOr)
	{
	    var param = starBitwiseOr == null ? "StarBitwiseOr" : null;
	    if(param != null ) throw new ArgumentNullException(param, "PyStarExprStar must not contain null members.");
	    return true;
	}
	
	/// <summary>
	/// Unchecked overload; the int parameter only distinguishes it from the validating constructor
	/// and is ignored.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyStarExprStar(PyStarBitwiseOr starBitwiseOr, int __filler) : base (0) {

		this.StarBitwiseOr = starBitwiseOr;
	}
	
	
	[ExcludeFromCodeCoverage]
	internal	PyStarExprStar(PyStarBitwiseOr  starBitwiseOr,ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(starBitwiseOr)?starBitwiseOr:null)
	{ }
	
	/// <summary>
	/// Reached after validation from the located constructor, and passes false as the base error
	/// flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected	PyStarExprStar(ref LocationInfo locationInfo , PyStarBitwiseOr  starBitwiseOr) : base (ref locationInfo,false) {
		this.StarBitwiseOr = starBitwiseOr;
	}
	[ExcludeFromCodeCoverage]
	protected PyStarExprStar(ref LocationInfo locationInfo,bool isError) : base (ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
    protected internal PyStarExprStar(Sequence<PlainAtom> text) : base (text) {}
    [ExcludeFromCodeCoverage]
    protected internal PyStarExprStar(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyStarExprStar(PlainAtom node)
        : base(node)
    { }

    [ExcludeFromCodeCoverage]
    protected override int                AstType { get{ return PyConstants.StarExprStar; }}
    /// <summary>
    /// Only index 0 is valid and yields the single child; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int                GetSlot(int index, ref Slot slot) {
			if(index == 0) return slot.Fill(StarBitwiseOr);			throw new System.ArgumentException("Index out of bounds");
		}
	[ExcludeFromCodeCoverage]
	protected override int                SlotCount { get{ return 1; }}

	private static NodeFactory factory;
	
	[ExcludeFromCodeCoverage]
	public static Factory<PyStarExprStar, Builder> Factory
	{
		get
		{
			if(factory == null)
				factory = new NodeFactory();

			return factory;
		}
	}

	/// <summary>
	/// The argument is a PyBitwiseOr, not a PyStarBitwiseOr. It goes with the token source to
	/// StarBitwiseOr.Copy, and the copied child becomes the new node's only member. The new node is
	/// then tracked as well.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public	PyStarExprStar Copy(PyBitwiseOr bitwiseOr = null,ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    var result = PyEmit.Instance.CreateStarExprStar(
           StarBitwiseOr.Copy(bitwiseOr,trackerTokenSource));
	    TrackCopy(result,trackerTokenSource);
	    return result;
	}
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyStarExprStar, Builder>
	{
		protected override	PyStarExprStar CreateErrorNode(ref LocationInfo location)
		{
			return new PyStarExprStar(ref location);
		}

        protected override PyStarExprStar CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyStarExprStar(text);
        }

        public override Builder CreateBuilder(PyStarExprStar node)
		{
			return new Builder(node);
		}
	}

	const long uniqueKey = 637781002288195258L;
	
	[ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<PyStarExprStar>
    {
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		protected override void WriteChildren(PyStarExprStar node, SerializerContext ctx)
		{
			ctx.Write(node.StarBitwiseOr);
		}

		/// <summary>
		/// Reads the one child that WriteChildren wrote and builds through the unchecked
		/// constructor, so read and write order must stay in step.
		/// </summary>
		protected override PyStarExprStar CreateObject(SerializerContext ctx)
		{	
			var result = new PyStarExprStar((PyStarBitwiseOr)ctx.Read(), 0);
			return result;
		}
    }	
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PyStarExprStar>
	{
		Member<PyStarBitwiseOr> starBitwiseOr;
		
		public Builder(PyStarExprStar origin = null): base(origin)
		{
			if(origin != null)
			{
				starBitwiseOr.Value = origin.StarBitwiseOr;
			}
		}
		
        public override int TypeId
        {
            get { return PyConstants.StarExprStar; }
        }
		
		public PyStarBitwiseOr StarBitwiseOr
		{
			get
			{
				return starBitwiseOr.Value;
			}
			// Null is rejected immediately, and the exception message names the member that was
			// missing.
			set
			{
				starBitwiseOr.SetValue(value
								 ?? throw new ArgumentNullException(nameof(value), "StarBitwiseOr value can't be null."), this);
			}
		}

		public TBuilder GetStarBitwiseOrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarBitwiseOr where TBuilder : Zenletia.Common.AST.BaseBuilder ,Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref starBitwiseOr);
		}
		
		public void SetStarBitwiseOrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarBitwiseOr
		{
			starBitwiseOr.SetBuilder(builder, this);
		}
		
		public MemberProxy<PyStarBitwiseOr> GetStarBitwiseOrSlot()
		{
			return CreateMemberProxy<Builder,PyStarBitwiseOr>(this ,(builder) => ref builder.starBitwiseOr);
		}

		/// <summary>
		/// There is no origin branch: a builder made from an existing node still builds through
		/// PyEmit.Instance.StarExprStar with the current member value, not through Origin.Copy. An
		/// ArgumentNullException from PyEmit is rethrown as the builder's missing-member exception.
		/// </summary>
		protected override PyStarExprStar BuildImpl()
		{
			try
			{	
				var result = PyEmit.Instance.StarExprStar(starBitwiseOr.GetValue());
				return result;
			}
			catch(System.ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
	
	/// <summary>
	/// Passes the child through ctx.Apply and wraps the result in a new node via PyEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarExprStar(
	       ctx.Apply(StarBitwiseOr));}
