/*
 * Defines the AST nodes for a Python named expression. An abstract base has two concrete variants:
 * one wraps a plain expression and the other wraps an assignment expression. Each variant keeps
 * its single child in a readonly field and exposes it to generic traversal through one slot. The
 * node can be rebuilt through Copy, Replace, its nested Builder, or a serializer that writes and
 * reads the child. Constructors that take a child check it for null before chaining to a protected
 * constructor that only assigns the field. Error-node constructors that take a location or text
 * leave the child unset.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST;
#line 1000000 "GeneratedAST/Python/PythonAST/PythonAST.ast"
#nullable disable
/// <summary>
/// Abstract base whose constructors only forward to PySubjectExpr. The location-only overload
/// forwards isError as true, so it always yields an error node.
/// </summary>
public abstract class PyNamedExpr : PySubjectExpr
{
public const string NodeName = "NamedExpr";
[ExcludeFromCodeCoverage]
protected PyNamedExpr(int __filler) : base(0) {}
[ExcludeFromCodeCoverage]
protected PyNamedExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
[ExcludeFromCodeCoverage]
protected PyNamedExpr(Sequence<PlainAtom> text) : base(text) {}
[ExcludeFromCodeCoverage]
protected PyNamedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
[ExcludeFromCodeCoverage]
protected PyNamedExpr(PlainAtom node) : base(node) {}

}
#region Generated AST classes 
public class PyNamedExprExpr : PyNamedExpr
{
	public const string NodeName = "NamedExprExpr";

	/// <summary>
	/// The only child. It stays null on error nodes built from a location alone or from text,
	/// because those constructors never assign it.
	/// </summary>
	public readonly PyExpr Expr;
	/// <summary>
	/// Cached instance behind the Factory property, created on first access.
	/// </summary>
	static Factory341 factory = null;

    /// <summary>
    /// Returned as the serializer Key for this node type. Each node type in these files uses a
    /// distinct value.
    /// </summary>
    const long uniqueKey = 638309936253207760;

    /// <summary>
    /// Reads Expr with no null guard, so it expects a node whose child is set.
    /// </summary>
    public override string GetName()
    {
        return Expr.GetName();
    }
	[ExcludeFromCodeCoverage]
	internal PyNamedExprExpr(PyExpr expr) : this(MemberValidation(expr) ? expr : null, 0) {	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyExpr expr)
	{
		// Holds the name of the null member, or null when nothing is missing. That name becomes
		// the exception's parameter name.
		var nullMember = expr is null ? nameof(Expr) : null;
		if (nullMember is not null) 
        {
            throw new ArgumentNullException(nullMember, "PyNamedExprExpr must not contain null members.");
        }
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprExpr(PyExpr expr, int __filler) : base(0) 
	{
		Expr = expr;
		
	}

	[ExcludeFromCodeCoverage]
	internal PyNamedExprExpr(PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null) {}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprExpr(ref LocationInfo locationInfo, PyExpr expr) : base(ref locationInfo, false) 
	{
		Expr = expr;
		
	}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyNamedExprExpr(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyNamedExprExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprExpr(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PyConstants.NamedExprExpr; } }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			case 0: return slot.Fill(Expr);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }
	[ExcludeFromCodeCoverage]
	public static new Factory<PyNamedExprExpr, PyNamedExprExpr.Builder> Factory
	{
		get
		{
			return factory ?? (factory = new Factory341());
		}
	}

	[ExcludeFromCodeCoverage]
	public PyNamedExprExpr Copy(PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var node = PyEmit.Instance.CreateNamedExprExpr(expr ?? Expr);
		 TrackCopy(node, trackerTokenSource);
		return node;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Builds a new node whose child is the context's replacement for Expr.
		return PyEmit.Instance.CreateNamedExprExpr(ctx.Apply<PyExpr>(Expr));
	}

	[ExcludeFromCodeCoverage]
	private class Factory341 : Factory<PyNamedExprExpr, PyNamedExprExpr.Builder>
	{
		protected override PyNamedExprExpr CreateErrorNode(ref LocationInfo location)
		{
			return new PyNamedExprExpr(ref location);
		}
		protected override PyNamedExprExpr CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyNamedExprExpr(text);
		}

		public override PyNamedExprExpr.Builder CreateBuilder(PyNamedExprExpr node)
		{
			return new PyNamedExprExpr.Builder(node);
		}
	}

#region Serialization Support
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<PyNamedExprExpr>
	{
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(PyNamedExprExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<PyExpr>(node.Expr);
		}

		protected override PyNamedExprExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new PyNamedExprExpr(ctx.Read<PyExpr>(), 0);
		}
	}

#endregion
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyNamedExprExpr>
	{
		/// <summary>
		/// Holds either the child value or a nested builder for it.
		/// </summary>
		private BaseBuilder.Member<PyExpr> expr;

		/// <summary>
		/// With an origin, the member is seeded from the origin's child, so building without
		/// changes reproduces it.
		/// </summary>
		public Builder(PyNamedExprExpr origin = null) : base(origin)
		{
			if(origin != null)
			{
				this.expr.Value = origin.Expr;
			}

		}
		public override int  TypeId  { get { return PyConstants.NamedExprExpr; } }
		public PyExpr Expr
		{
			get
			{
				return this.expr.Value;
			}
			set
			{
				// Null is rejected here, so the member can only be emptied by never setting it.
				this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);;
			}
		}

		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr => this.expr.SetBuilder(builder, this);
		public MemberProxy<PyExpr> GetExprSlot() => CreateMemberProxy<Builder, PyExpr>(this, static builder => ref builder.expr);
		/// <summary>
		/// With an Origin, the node is rebuilt through Copy with the current member and
		/// CopyTrackerToken, which keeps copy tracking. Otherwise PyEmit creates a new node, and an
		/// ArgumentNullException from a missing member is rethrown as GetMissingMemberException.
		/// </summary>
		protected override PyNamedExprExpr BuildImpl()
		{
			if(this.Origin != null)
			{
				return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
			}
			try
			{
				return PyEmit.Instance.NamedExprExpr(this.expr.GetValue());
			} 
			catch(ArgumentNullException ane)
			{
				throw this.GetMissingMemberException(ane);
			}
		}

	}
}
public class PyNamedExprName : PyNamedExpr
{
	public const string NodeName = "NamedExprName";

	/// <summary>
	/// The wrapped assignment expression. It stays null on error nodes built from a location alone
	/// or from text.
	/// </summary>
	public readonly PyAssignmentExpr AssignmentExpr;
	static Factory342 factory = null;

    const long uniqueKey = 638309936253208670;

    /// <summary>
    /// Null-safe: returns an empty string when AssignmentExpr is null or has no name.
    /// </summary>
    public override string GetName()
    {
        return AssignmentExpr?.GetName() ?? string.Empty;
    }
	[ExcludeFromCodeCoverage]
	internal PyNamedExprName(PyAssignmentExpr assignmentExpr) : this(MemberValidation(assignmentExpr) ? assignmentExpr : null, 0) {	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyAssignmentExpr assignmentExpr)
	{
		var nullMember = assignmentExpr is null ? nameof(AssignmentExpr) : null;
		if (nullMember is not null) 
        {
            throw new ArgumentNullException(nullMember, "PyNamedExprName must not contain null members.");
        }
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprName(PyAssignmentExpr assignmentExpr, int __filler) : base(0) 
	{
		AssignmentExpr = assignmentExpr;
		
	}

	[ExcludeFromCodeCoverage]
	internal PyNamedExprName(PyAssignmentExpr assignmentExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assignmentExpr) ? assignmentExpr : null) {}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprName(ref LocationInfo locationInfo, PyAssignmentExpr assignmentExpr) : base(ref locationInfo, false) 
	{
		AssignmentExpr = assignmentExpr;
		
	}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyNamedExprName(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyNamedExprName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyNamedExprName(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PyConstants.NamedExprName; } }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch(index)
		{
			// Index 0 is the only slot; any other index throws.
			case 0: return slot.Fill(AssignmentExpr);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }
	[ExcludeFromCodeCoverage]
	public static new Factory<PyNamedExprName, PyNamedExprName.Builder> Factory
	{
		get
		{
			return factory ?? (factory = new Factory342());
		}
	}

	[ExcludeFromCodeCoverage]
	public PyNamedExprName Copy(PyName name = null, PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var node = PyEmit.Instance.CreateNamedExprName(AssignmentExpr.Copy(name, expr, trackerTokenSource));
		 TrackCopy(node, trackerTokenSource);
		return node;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Rebuilds the node around the context's replacement for AssignmentExpr.
		return PyEmit.Instance.CreateNamedExprName(ctx.Apply<PyAssignmentExpr>(AssignmentExpr));
	}

	[ExcludeFromCodeCoverage]
	private class Factory342 : Factory<PyNamedExprName, PyNamedExprName.Builder>
	{
		protected override PyNamedExprName CreateErrorNode(ref LocationInfo location)
		{
			return new PyNamedExprName(ref location);
		}
		protected override PyNamedExprName CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyNamedExprName(text);
		}

		public override PyNamedExprName.Builder CreateBuilder(PyNamedExprName node)
		{
			return new PyNamedExprName.Builder(node);
		}
	}

#region Serialization Support
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<PyNamedExprName>
	{
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(PyNamedExprName node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<PyAssignmentExpr>(node.AssignmentExpr);
		}

		protected override PyNamedExprName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Reads the single child and uses the 0-filler constructor, which skips null
			// validation.
			return new PyNamedExprName(ctx.Read<PyAssignmentExpr>(), 0);
		}
	}

#endregion
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyNamedExprName>
	{
		private BaseBuilder.Member<PyAssignmentExpr> assignmentExpr;

		/// <summary>
		/// With an origin, the member is seeded from the origin's AssignmentExpr.
		/// </summary>
		public Builder(PyNamedExprName origin = null) : base(origin)
		{
			if(origin != null)
			{
				this.assignmentExpr.Value = origin.AssignmentExpr;
			}

		}
		public override int  TypeId  { get { return PyConstants.NamedExprName; } }
		public PyAssignmentExpr AssignmentExpr
		{
			get
			{
				return this.assignmentExpr.Value;
			}
			set
			{
				this.assignmentExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "AssignmentExpr value can't be null."), this);;
			}
		}

		public TBuilder GetAssignmentExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAssignmentExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAssignmentExpr, TNode, TBuilder>(factory, ref this.assignmentExpr);
		public void SetAssignmentExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignmentExpr => this.assignmentExpr.SetBuilder(builder, this);
		public MemberProxy<PyAssignmentExpr> GetAssignmentExprSlot() => CreateMemberProxy<Builder, PyAssignmentExpr>(this, static builder => ref builder.assignmentExpr);
		/// <summary>
		/// There is no Origin branch here. Even a builder made from an existing node goes through
		/// PyEmit.NamedExprName, so the result is not registered through TrackCopy.
		/// </summary>
		protected override PyNamedExprName BuildImpl()
		{
			try
			{
				return PyEmit.Instance.NamedExprName(this.assignmentExpr.GetValue());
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
