/*
 * Defines a parenthesised group node that holds a left punctuator, a named expression and a right
 * punctuator. The three children fill slots 0, 1 and 2 in source order, and the serializer writes
 * and reads them in that same order. Copy and the Builder can change only the named expression,
 * while Copy and the Origin path keep the original punctuator objects. Replace is the one path
 * that passes all three children through a ReplacerContext.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST;
#line 1000000 "GeneratedAST/Python/PythonAST/PythonAST.ast"
#nullable disable
/// <summary>
/// Abstract base whose constructors only forward to PyCompound. The location-only overload marks
/// the node as an error.
/// </summary>
public abstract class PyGroup : PyCompound
{
public const string NodeName = "Group";
[ExcludeFromCodeCoverage]
protected PyGroup(int __filler) : base(0) {}
[ExcludeFromCodeCoverage]
protected PyGroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
[ExcludeFromCodeCoverage]
protected PyGroup(Sequence<PlainAtom> text) : base(text) {}
[ExcludeFromCodeCoverage]
protected PyGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
[ExcludeFromCodeCoverage]
protected PyGroup(PlainAtom node) : base(node) {}

}
#region Generated AST classes 
public class PyGroupNamedExpr : PyGroup
{
	public const string NodeName = "GroupNamedExpr";

	public readonly PyPunctuator Lpar;
	public readonly PyNamedExpr NamedExpr;
	public readonly PyPunctuator Rpar;
	static Factory343 factory = null;

    const long uniqueKey = 638309936253209980;

    public override string GetName()
    {
        return NamedExpr.GetName();
    }
	[ExcludeFromCodeCoverage]
	internal PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar) : this(MemberValidation(lpar, namedExpr, rpar) ? lpar : null, namedExpr, rpar, 0) {	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar)
	{
		// Reports the first null member in the order Lpar, NamedExpr, Rpar. For example, if both
		// lpar and rpar are null, the exception names Lpar.
		var nullMember = lpar is null ? nameof(Lpar) : namedExpr is null ? nameof(NamedExpr) :rpar is null ? nameof(Rpar) : null;
		if (nullMember is not null) 
        {
            throw new ArgumentNullException(nullMember, "PyGroupNamedExpr must not contain null members.");
        }
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar, int __filler) : base(0) 
	{
		Lpar = lpar;
		NamedExpr = namedExpr;
		Rpar = rpar;
		
	}

	[ExcludeFromCodeCoverage]
	internal PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, namedExpr, rpar) ? lpar : null, namedExpr, rpar) {}
	[ExcludeFromCodeCoverage]
	protected PyGroupNamedExpr(ref LocationInfo locationInfo, PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar) : base(ref locationInfo, false) 
	{
		Lpar = lpar;
		NamedExpr = namedExpr;
		Rpar = rpar;
		
	}
	[ExcludeFromCodeCoverage]
	protected PyGroupNamedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyGroupNamedExpr(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyGroupNamedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyGroupNamedExpr(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PyConstants.GroupNamedExpr; } }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			case 0: return slot.Fill(Lpar);
			case 1: return slot.Fill(NamedExpr);
			case 2: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }
	[ExcludeFromCodeCoverage]
	public static new Factory<PyGroupNamedExpr, PyGroupNamedExpr.Builder> Factory
	{
		get
		{
			return factory ?? (factory = new Factory343());
		}
	}

	[ExcludeFromCodeCoverage]
	public PyGroupNamedExpr Copy(PyNamedExpr namedExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var node = PyEmit.Instance.CreateGroupNamedExpr(Lpar, namedExpr ?? NamedExpr, Rpar);
		 TrackCopy(node, trackerTokenSource);
		return node;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Unlike Copy, all three children go through the context, so the punctuators can be
		// replaced too.
		return PyEmit.Instance.CreateGroupNamedExpr(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyNamedExpr>(NamedExpr), ctx.Apply<PyPunctuator>(Rpar));
	}

	[ExcludeFromCodeCoverage]
	private class Factory343 : Factory<PyGroupNamedExpr, PyGroupNamedExpr.Builder>
	{
		protected override PyGroupNamedExpr CreateErrorNode(ref LocationInfo location)
		{
			return new PyGroupNamedExpr(ref location);
		}
		protected override PyGroupNamedExpr CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyGroupNamedExpr(text);
		}

		public override PyGroupNamedExpr.Builder CreateBuilder(PyGroupNamedExpr node)
		{
			return new PyGroupNamedExpr.Builder(node);
		}
	}

#region Serialization Support
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<PyGroupNamedExpr>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// Must stay in the same order as the Read calls in CreateObject.
		/// </summary>
		protected override void WriteChildren(PyGroupNamedExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<PyPunctuator>(node.Lpar);
			ctx.Write<PyNamedExpr>(node.NamedExpr);
			ctx.Write<PyPunctuator>(node.Rpar);
		}

		protected override PyGroupNamedExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Reads the children in written order and uses the 0-filler constructor, so there is
			// no null check on read.
			return new PyGroupNamedExpr(ctx.Read<PyPunctuator>(), ctx.Read<PyNamedExpr>(), ctx.Read<PyPunctuator>(), 0);
		}
	}

#endregion
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyGroupNamedExpr>
	{
		/// <summary>
		/// Only the named expression is tracked; the builder has no members for the punctuators.
		/// </summary>
		private BaseBuilder.Member<PyNamedExpr> namedExpr;

		public Builder(PyGroupNamedExpr origin = null) : base(origin)
		{
			if(origin != null)
			{
				this.namedExpr.Value = origin.NamedExpr;
			}

		}
		public override int  TypeId  { get { return PyConstants.GroupNamedExpr; } }
		public PyNamedExpr NamedExpr
		{
			get
			{
				return this.namedExpr.Value;
			}
			set
			{
				this.namedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);;
			}
		}

		public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref this.namedExpr);
		public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr => this.namedExpr.SetBuilder(builder, this);
		public MemberProxy<PyNamedExpr> GetNamedExprSlot() => CreateMemberProxy<Builder, PyNamedExpr>(this, static builder => ref builder.namedExpr);
		/// <summary>
		/// With an Origin, the node is rebuilt through Copy, which keeps the origin's parentheses.
		/// Otherwise only the named expression and the builder's Comments go to
		/// PyEmit.GroupNamedExpr, and an ArgumentNullException becomes a missing-member exception.
		/// </summary>
		protected override PyGroupNamedExpr BuildImpl()
		{
			if(this.Origin != null)
			{
				return this.Origin.Copy(this.namedExpr.GetValue(), this.CopyTrackerToken);
			}
			try
			{
				return PyEmit.Instance.GroupNamedExpr(this.namedExpr.GetValue(), this.Comments);
			} 
			catch(ArgumentNullException ane)
			{
				throw this.GetMissingMemberException(ane);
			}
		}

	}
}
#endregion
#pragma warning restore
#nullable restore
#line default
