/*
 * Wraps a single PyDoubleStarExpr child as a PyKwargOrDoubleStar node and provides creation,
 * copying, rewriting, serialization and building for it. The internal constructors check that the
 * child is not null, while the filler and error constructors skip the check. Copy and Replace both
 * go through PyEmit.Instance.CreateKwargOrDoubleStarDoubleStar. The nested Builder always
 * assembles a new node through PyEmit.Instance.KwargOrDoubleStarDoubleStar.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Python.AST;

public class PyKwargOrDoubleStarDoubleStar : PyKwargOrDoubleStar
{
	public new const string NodeName = "KwargOrDoubleStarDoubleStar";

	public readonly PyDoubleStarExpr DoubleStarExpr;

	/// <summary>
	/// Validation runs in the argument list, so a null child throws an ArgumentNullException named
	/// DoubleStarExpr before the base constructor runs. Otherwise the child is passed through.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr)
		: this((MemberValidation(doubleStarExpr) ? doubleStarExpr : null), 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyDoubleStarExpr doubleStarExpr)
	{
		string text = null;
		if (doubleStarExpr == null)
		{
			text = "DoubleStarExpr";
		}
		if (text != null)
		{
			throw new ArgumentNullException(text, "PyKwargOrDoubleStarDoubleStar must not contain null members.");
		}
		return true;
	}
	/// <summary>
	/// Skips validation. The unused int only sets this overload's signature apart from the
	/// validating one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr, int __filler)
		: base(0)
	{
		DoubleStarExpr = doubleStarExpr;
	}

	[ExcludeFromCodeCoverage]
	internal PyKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(doubleStarExpr) ? doubleStarExpr : null))
	{
	}

	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo, PyDoubleStarExpr doubleStarExpr)
		: base(ref locationInfo, isError: false)
	{
		DoubleStarExpr = doubleStarExpr;
	}
	/// <summary>
	/// This constructor and the error or raw-text constructors that follow leave DoubleStarExpr
	/// null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwargOrDoubleStarDoubleStar(Sequence<PlainAtom> text)
		: base(text)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal PyKwargOrDoubleStarDoubleStar(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStarDoubleStar(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => PyConstants.KwargOrDoubleStarDoubleStar;

	/// <summary>
	/// Only index 0 is valid, matching SlotCount of 1.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(DoubleStarExpr);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	private static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PyKwargOrDoubleStarDoubleStar, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// The child is copied too: expr is forwarded to DoubleStarExpr.Copy, and both that call and
	/// TrackCopy here receive the same token source. A null expr is forwarded as is, so its effect
	/// depends on DoubleStarExpr.Copy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyKwargOrDoubleStarDoubleStar Copy(PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		PyKwargOrDoubleStarDoubleStar pyKwargOrDoubleStarDoubleStar = PyEmit.Instance.CreateKwargOrDoubleStarDoubleStar(DoubleStarExpr.Copy(expr, trackerTokenSource));
		TrackCopy(pyKwargOrDoubleStarDoubleStar, trackerTokenSource);
		return pyKwargOrDoubleStarDoubleStar;
	}

	/// <summary>
	/// The child passes through ctx.Apply before the wrapper is rebuilt.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		return PyEmit.Instance.CreateKwargOrDoubleStarDoubleStar(ctx.Apply(DoubleStarExpr));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<PyKwargOrDoubleStarDoubleStar, Builder>
	{
		protected override PyKwargOrDoubleStarDoubleStar CreateErrorNode(ref LocationInfo location)
		{
			return new PyKwargOrDoubleStarDoubleStar(ref location);
		}

		protected override PyKwargOrDoubleStarDoubleStar CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PyKwargOrDoubleStarDoubleStar(text);
		}

		public override Builder CreateBuilder(PyKwargOrDoubleStarDoubleStar node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyKwargOrDoubleStarDoubleStar>
	{
		private const long uniqueKey = 637817326656287524L;

		public override long Key => 637817326656287524L;

		protected override void WriteChildren(PyKwargOrDoubleStarDoubleStar node, SerializerContext ctx)
		{
			ctx.Write(node.DoubleStarExpr);
		}

		/// <summary>
		/// Reads the single child back through the unvalidated constructor, so a null read stays
		/// null. It must read exactly the one child that WriteChildren wrote.
		/// </summary>
		protected override PyKwargOrDoubleStarDoubleStar CreateObject(SerializerContext ctx)
		{
			PyKwargOrDoubleStarDoubleStar pyKwargOrDoubleStarDoubleStar = new PyKwargOrDoubleStarDoubleStar((PyDoubleStarExpr)ctx.Read(), 0);
			return pyKwargOrDoubleStarDoubleStar;
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyKwargOrDoubleStarDoubleStar>
	{
		private BaseBuilder.Member<PyDoubleStarExpr> doubleStarExpr;

		/// <summary>
		/// With an origin, the builder starts from the origin's child.
		/// </summary>
		public Builder(PyKwargOrDoubleStarDoubleStar origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				doubleStarExpr.Value = origin.DoubleStarExpr;
			}
		}

		public override int TypeId => PyConstants.KwargOrDoubleStarDoubleStar;

		public PyDoubleStarExpr DoubleStarExpr
		{
			get
			{
				return doubleStarExpr.Value;
			}
			// Null is rejected whether or not the builder has an origin.
			set
			{
				doubleStarExpr.SetValue(value ?? throw new ArgumentNullException("value", "DoubleStarExpr value can't be null."), this);
			}
		}

		public TBuilder GetDoubleStarExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDoubleStarExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref doubleStarExpr);
		}

		public void SetDoubleStarExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDoubleStarExpr
		{
			doubleStarExpr.SetBuilder(builder, this);
		}

		public MemberProxy<PyDoubleStarExpr> GetDoubleStarExprSlot()
		{
			return CreateMemberProxy(this, static (Builder builder) => ref builder.doubleStarExpr);
		}

		/// <summary>
		/// Unlike PyKwarg.Builder, this builder does not copy the origin; it always creates a new
		/// node from the current child. An ArgumentNullException from that call becomes the
		/// exception that GetMissingMemberException builds.
		/// </summary>
		protected override PyKwargOrDoubleStarDoubleStar BuildImpl()
		{
			try
			{
				return PyEmit.Instance.KwargOrDoubleStarDoubleStar(doubleStarExpr.GetValue());
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
