/*
 * Wraps a single PyKwarg child as a PyKwargOrDoubleStar node, with creation, copying, rewriting,
 * serialization and a Builder. The internal constructors check that the child is not null; the
 * filler and error constructors skip the check. Copy passes its member overrides on to the inner
 * PyKwarg. The Builder always assembles a new node through PyEmit.Instance.KwargOrDoubleStarKwarg.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Python.AST;

public class PyKwargOrDoubleStarKwarg : PyKwargOrDoubleStar
{
	public new const string NodeName = "KwargOrDoubleStarKwarg";

	public readonly PyKwarg Kwarg;

	/// <summary>
	/// A null kwarg throws an ArgumentNullException named Kwarg before the base constructor runs;
	/// otherwise it is passed through.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PyKwargOrDoubleStarKwarg(PyKwarg kwarg)
		: this((MemberValidation(kwarg) ? kwarg : null), 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyKwarg kwarg)
	{
		string text = null;
		if (kwarg == null)
		{
			text = "Kwarg";
		}
		if (text != null)
		{
			throw new ArgumentNullException(text, "PyKwargOrDoubleStarKwarg must not contain null members.");
		}
		return true;
	}
	/// <summary>
	/// Skips validation. The unused int only separates this overload from the validating one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarKwarg(PyKwarg kwarg, int __filler)
		: base(0)
	{
		Kwarg = kwarg;
	}

	[ExcludeFromCodeCoverage]
	internal PyKwargOrDoubleStarKwarg(PyKwarg kwarg, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(kwarg) ? kwarg : null))
	{
	}

	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo, PyKwarg kwarg)
		: base(ref locationInfo, isError: false)
	{
		Kwarg = kwarg;
	}
	/// <summary>
	/// The error and raw-text constructors from here on leave Kwarg null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwargOrDoubleStarKwarg(Sequence<PlainAtom> text)
		: base(text)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarKwarg(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => PyConstants.KwargOrDoubleStarKwarg;

	/// <summary>
	/// Index 0 is the only slot, in line with SlotCount of 1.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(Kwarg);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PyKwargOrDoubleStarKwarg, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// name and expr go to PyKwarg.Copy, where a null argument keeps the inner node's current
	/// child. So Copy(expr: e) yields a wrapper around a copy with the same Name and Assign and
	/// with Expr e. The same token source is used for the inner copy and for TrackCopy on the
	/// wrapper.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyKwargOrDoubleStarKwarg Copy(PyName name = null, PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		PyKwargOrDoubleStarKwarg pyKwargOrDoubleStarKwarg = PyEmit.Instance.CreateKwargOrDoubleStarKwarg(Kwarg.Copy(name, expr, trackerTokenSource));
		TrackCopy(pyKwargOrDoubleStarKwarg, trackerTokenSource);
		return pyKwargOrDoubleStarKwarg;
	}

	/// <summary>
	/// The inner PyKwarg passes through ctx.Apply before the wrapper is rebuilt.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return PyEmit.Instance.CreateKwargOrDoubleStarKwarg(ctx.Apply(Kwarg));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyKwargOrDoubleStarKwarg, Builder>
	{
		protected override PyKwargOrDoubleStarKwarg CreateErrorNode(ref LocationInfo location)
		{
			return new PyKwargOrDoubleStarKwarg(ref location);
		}

		protected override PyKwargOrDoubleStarKwarg CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyKwargOrDoubleStarKwarg(text);
		}

		public override Builder CreateBuilder(PyKwargOrDoubleStarKwarg node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyKwargOrDoubleStarKwarg>
	{
		private const long uniqueKey = 637817326656297516L;

		public override long Key => 637817326656297516L;

		protected override void WriteChildren(PyKwargOrDoubleStarKwarg node, SerializerContext ctx)
		{
			ctx.Write(node.Kwarg);
		}

		/// <summary>
		/// Uses the unvalidated constructor, so a null child read back stays null. It reads the one
		/// child that WriteChildren wrote.
		/// </summary>
		protected override PyKwargOrDoubleStarKwarg CreateObject(SerializerContext ctx)
		{
			PyKwargOrDoubleStarKwarg pyKwargOrDoubleStarKwarg = new PyKwargOrDoubleStarKwarg((PyKwarg)ctx.Read(), 0);
			return pyKwargOrDoubleStarKwarg;
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyKwargOrDoubleStarKwarg>
	{
		private BaseBuilder.Member<PyKwarg> kwarg;

		/// <summary>
		/// An origin seeds the kwarg member from the origin's child.
		/// </summary>
		public Builder(PyKwargOrDoubleStarKwarg origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				kwarg.Value = origin.Kwarg;
			}
		}

		public override int TypeId => PyConstants.KwargOrDoubleStarKwarg;

		public PyKwarg Kwarg
		{
			get
			{
				return kwarg.Value;
			}
			// Null is rejected regardless of whether the builder has an origin.
			set
			{
				kwarg.SetValue(value ?? throw new ArgumentNullException("value", "Kwarg value can't be null."), this);
			}
		}

		public TBuilder GetKwargBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwarg where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref kwarg);
		}

		public void SetKwargBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwarg
		{
			kwarg.SetBuilder(builder, this);
		}

		public MemberProxy<PyKwarg> GetKwargSlot()
		{
			return CreateMemberProxy(this, static (Builder builder) => ref builder.kwarg);
		}

		/// <summary>
		/// The origin is not copied here; a new node is always created from the current kwarg. An
		/// ArgumentNullException from that call is turned into the exception that
		/// GetMissingMemberException builds.
		/// </summary>
		protected override PyKwargOrDoubleStarKwarg BuildImpl()
		{
			try
			{
				return PyEmit.Instance.KwargOrDoubleStarKwarg(kwarg.GetValue());
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
