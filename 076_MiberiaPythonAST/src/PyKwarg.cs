/*
 * Represents a node with three children, Name, Assign and Expr, and provides ways to create, copy,
 * rewrite, serialize and build it. The validating constructors reject any null child, while the
 * filler and error constructors skip that check. GetSlot, the serializer and Replace all visit the
 * children in the same order: Name, then Assign, then Expr. The nested Builder edits Name and
 * Expr. It produces the node either by copying an origin node or by calling PyEmit.Instance.Kwarg.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Python.AST;

public class PyKwarg : PyCompound
{
	public new const string NodeName = "Kwarg";

	public readonly PyName Name;

	public readonly PyOperator Assign;

	public readonly PyExpr Expr;

	/// <summary>
	/// MemberValidation runs inside the argument list, so a null child throws before the base
	/// constructor runs. It either returns true or throws, so the conditional always passes name
	/// through.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PyKwarg(PyName name, PyOperator assign, PyExpr expr)
		: this((MemberValidation(name, assign, expr) ? name : null), assign, expr, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyName name, PyOperator assign, PyExpr expr)
	{
		// Only the first null child is reported, checked in the order Name, Assign, Expr.
		string text = null;
		if (name == null)
		{
			text = "Name";
		}
		else if (assign == null)
		{
			text = "Assign";
		}
		else if (expr == null)
		{
			text = "Expr";
		}
		if (text != null)
		{
			throw new ArgumentNullException(text, "PyKwarg must not contain null members.");
		}
		return true;
	}
	/// <summary>
	/// Skips validation. The unused int only gives this overload a signature distinct from the
	/// validating one, and it chains to base(0) instead of a LocationInfo.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwarg(PyName name, PyOperator assign, PyExpr expr, int __filler)
		: base(0)
	{
		Name = name;
		Assign = assign;
		Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	internal PyKwarg(PyName name, PyOperator assign, PyExpr expr, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(name, assign, expr) ? name : null), assign, expr)
	{
	}

	[ExcludeFromCodeCoverage]
	protected PyKwarg(ref LocationInfo locationInfo, PyName name, PyOperator assign, PyExpr expr)
		: base(ref locationInfo, isError: false)
	{
		Name = name;
		Assign = assign;
		Expr = expr;
	}
	/// <summary>
	/// This constructor and the three below set no children, leaving Name, Assign and Expr null.
	/// The form taking only a ref LocationInfo marks the node as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwarg(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwarg(Sequence<PlainAtom> text)
		: base(text)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwarg(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwarg(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => PyConstants.Kwarg;

	/// <summary>
	/// Index 0 yields Name, 1 yields Assign and 2 yields Expr, matching SlotCount of 3. Any other
	/// index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch
		{
			0 => slot.Fill(Name), 
			1 => slot.Fill(Assign), 
			2 => slot.Fill(Expr), 
			_ => throw new ArgumentException("Index out of bounds"), 
		};
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PyKwarg, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// A null argument keeps this node's current child, so Copy cannot clear Name or Expr, and
	/// Assign is always carried over unchanged. For example, Copy(expr: e) gives a node with this
	/// node's Name and Assign and with Expr e.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyKwarg Copy(PyName name = null, PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		PyKwarg pyKwarg = PyEmit.Instance.CreateKwarg(name ?? Name, Assign, expr ?? Expr);
		TrackCopy(pyKwarg, trackerTokenSource);
		return pyKwarg;
	}

	/// <summary>
	/// Each of the three children, Assign included, goes through ctx.Apply before the new node is
	/// created.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return PyEmit.Instance.CreateKwarg(ctx.Apply(Name), ctx.Apply(Assign), ctx.Apply(Expr));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyKwarg, Builder>
	{
		protected override PyKwarg CreateErrorNode(ref LocationInfo location)
		{
			return new PyKwarg(ref location);
		}

		protected override PyKwarg CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyKwarg(text);
		}

		public override Builder CreateBuilder(PyKwarg node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyKwarg>
	{
		private const long uniqueKey = 637817320098244499L;

		public override long Key => 637817320098244499L;

		/// <summary>
		/// This write order must match the read order in CreateObject: Name, Assign, Expr.
		/// </summary>
		protected override void WriteChildren(PyKwarg node, SerializerContext ctx)
		{
			ctx.Write(node.Name);
			ctx.Write(node.Assign);
			ctx.Write(node.Expr);
		}

		/// <summary>
		/// Uses the unvalidated filler constructor, so children read back as null stay null instead
		/// of throwing.
		/// </summary>
		protected override PyKwarg CreateObject(SerializerContext ctx)
		{
			PyKwarg pyKwarg = new PyKwarg((PyName)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
			return pyKwarg;
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyKwarg>
	{
		/// <summary>
		/// name is a plain field, so its setter calls SetModified itself. expr is a Member, which
		/// can also hold a child builder through SetExprBuilder.
		/// </summary>
		private PyName name;

		private BaseBuilder.Member<PyExpr> expr;

		public Builder(PyKwarg origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				name = origin.Name;
				expr.Value = origin.Expr;
			}
		}

		public override int TypeId => PyConstants.Kwarg;

		public PyName Name
		{
			get
			{
				return name;
			}
			// Null is accepted only when the builder has an origin. It then reaches Copy, which
			// falls back to the origin's Name.
			set
			{
				if (base.Origin == null && value == null)
				{
					throw new ArgumentNullException("value", "Name value can't be null.");
				}
				name = value;
				SetModified();
			}
		}

		public PyExpr Expr
		{
			get
			{
				return expr.Value;
			}
			set
			{
				expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
			}
		}

		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref expr);
		}

		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
		{
			expr.SetBuilder(builder, this);
		}

		public MemberProxy<PyExpr> GetExprSlot()
		{
			return CreateMemberProxy(this, static (Builder builder) => ref builder.expr);
		}

		/// <summary>
		/// With an origin, the result is a copy that keeps the origin's Assign and takes name and
		/// expr from the builder. That path sits outside the try, so its exceptions pass through
		/// unchanged.
		/// </summary>
		protected override PyKwarg BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(name, expr.GetValue(), base.CopyTrackerToken);
			}
			// Without an origin, an ArgumentNullException from PyEmit.Instance.Kwarg is replaced
			// by the exception that GetMissingMemberException builds from it.
			try
			{
				return PyEmit.Instance.Kwarg(name, expr.GetValue(), base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
