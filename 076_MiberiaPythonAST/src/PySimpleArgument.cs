using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Call argument node: a required Expr and an optional Expr2 assignment expression.
	/// </summary>
	public class PySimpleArgument : PyArgument
	{
		public readonly PyExpr Expr;

		public readonly Option<PyAssignExpr> Expr2;

		/// <summary>
		/// Language independent name of this node type
		/// </summary>
		public const string NodeName = "SimpleArgument";

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.SimpleArgument; } }

		/// <summary>
		/// Slot order is Expr, then Expr2; serialization, replacement and builders all keep this
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Expr);

			else if (index == 1)
				return Expr2.Fill(ref slot);

			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PySimpleArgument, Builder> Factory
		{
			// Lazy creation without locking: a race can build two factories, and the last stored
			// one is kept.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Serializer key for this node type; changing it stops earlier serialized trees from
		/// reading back.
		/// </summary>
		const long uniqueKey = 636625024530079109L;

		/// <summary>
		/// Wraps a bare expression as an argument with no Expr2.
		/// </summary>
		public static implicit operator PySimpleArgument (PyExpr expr)
		{
			return new PySimpleArgument(expr, Option<PyAssignExpr>.Empty);
		}

		/// <summary>
		/// Explicit constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PySimpleArgument(PyExpr expr, Option<PyAssignExpr> expr2) : this(MemberValidation(expr) ? expr : null, expr2, 0)
		{
		}

		/// <summary>
		/// Check node parameter against nulls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(PyExpr expr)
		{
			// Only Expr is checked; Expr2 is an Option, so being empty is allowed.
			string paramName =
				expr == null ? "Expr" :
				null;

			if (paramName != null)
				throw new ArgumentNullException(paramName, "PySimpleArgument must not contain null members.");

			return true;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="__filler">Do not use</param>
		[ExcludeFromCodeCoverage]
		protected PySimpleArgument(PyExpr expr, Option<PyAssignExpr> expr2, int __filler) : base(0)
		{
			Expr = expr;
			Expr2 = expr2;
		}

		/// <summary>
		/// Builder constructor.  Use PyEmit class to create instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PySimpleArgument(PyExpr expr, Option<PyAssignExpr> expr2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null, expr2)
		{
		}

		/// <summary>
		/// Builder constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PySimpleArgument(ref LocationInfo locationInfo, PyExpr expr, Option<PyAssignExpr> expr2) : base(ref locationInfo, false)
		{
			Expr = expr;
			Expr2 = expr2;
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		/// <param name="isError">Error flag</param>
		[ExcludeFromCodeCoverage]
		protected PySimpleArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructor used by tokenizer and other proprietary tools.  For internal use only.
		/// </summary>
		/// <param name="text">Plain text being wrapped by this node</param>
		[ExcludeFromCodeCoverage]
		protected internal PySimpleArgument(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		[ExcludeFromCodeCoverage]
		protected internal PySimpleArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// AST constructor.  For internal use only.
		/// </summary>
		/// <param name="node"></param>
		[ExcludeFromCodeCoverage]
		protected PySimpleArgument(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PySimpleArgument, Builder>
		{
			protected override PySimpleArgument CreateErrorNode(ref LocationInfo location) {
				return new PySimpleArgument(ref location);
			}

			protected override PySimpleArgument CreateErrorNode(Sequence<PlainAtom> text) {
				return new PySimpleArgument(text);
			}

			public override Builder CreateBuilder(PySimpleArgument node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PySimpleArgument>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PySimpleArgument node, SerializerContext ctx)
			{
				ctx.Write(node.Expr);
				node.Expr2.Serialize(ctx);
			}

			protected override PySimpleArgument CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so read data is not null-checked again.
				var result = new PySimpleArgument((PyExpr)ctx.Read(), Option<PyAssignExpr>.Read(ctx), 0);
				return result;
			}
		}

		/// <summary>
		/// Creates a copy of this node.
		/// </summary>
		/// <param name="expr">Node to replace the "Expr" slot.  If null, the origin's slot node is reused.</param>
		/// <param name="expr2">Node to replace the "Expr2" slot.  If null, the origin's slot node is reused.</param>
		/// <param name="trackerTokenSource">Specifies how the copied nodes and their origins should be associated.</param>
		[ExcludeFromCodeCoverage]
		public PySimpleArgument Copy(
			PyExpr expr = null,
			Option<PyAssignExpr>? expr2 = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null Expr keeps the origin's Expr; a null expr2 keeps the origin's Expr2, but an
			// empty Option passed in clears it.
			var node = PyEmit.Instance.CreateSimpleArgument(expr ?? Expr, expr2 ?? Expr2);
			// Links the copy to this node as set by the tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each slot, then builds a new node through PyEmit.
			return PyEmit.Instance.CreateSimpleArgument(
				ctx.Apply(Expr),
				ctx.Apply(Expr2));
		}

		/// <summary>
		/// Builds a PySimpleArgument
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PySimpleArgument>
		{
			public Builder(PySimpleArgument origin = null) : base(origin)
			{
				// Builder filled from an existing node; Expr2 is set only if the origin has one.
				if (origin != null)
				{
					expr.Value = origin.Expr;
					if (origin.Expr2.HasValue) expr2.Value = origin.Expr2.Value;
				}
			}

			public override int TypeId { get { return PyConstants.SimpleArgument; } }

			BaseBuilder.Member<PyExpr> expr;
			public PyExpr Expr
			{
				get => expr.Value;
				// Expr may not be null, unlike Expr2, which may be cleared.
				set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				expr.SetBuilder((IAstBuilder<PyExpr>)builder, this);
			}

			public MemberProxy<PyExpr> GetExprSlot()
			{
				return CreateMemberProxy<Builder, PyExpr>(this, static builder => ref builder.expr);
			}

			BaseBuilder.Member<PyAssignExpr> expr2;
			public PyAssignExpr Expr2
			{
				get => expr2.Value;
				set => expr2.SetValue(value, this);
			}

			public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAssignExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAssignExpr, TNode, TBuilder>(factory, ref expr2);
			}

			public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignExpr
			{
				expr2.SetBuilder((IAstBuilder<PyAssignExpr>)builder, this);
			}

			public MemberProxy<PyAssignExpr> GetExpr2Slot()
			{
				return CreateMemberProxy<Builder, PyAssignExpr>(this, static builder => ref builder.expr2);
			}

			protected override PySimpleArgument BuildImpl()
			{
				// With an origin, build by copying so the copy stays tracked; a pending Expr2
				// builder wins over a value set directly.
				if (Origin != null)
					return Origin.Copy(
						expr.GetValue(),
						Option.New<PyAssignExpr>(expr2.Builder?.Build() ?? expr2.Value),
						CopyTrackerToken);

				// Without an origin, a missing Expr surfaces as ArgumentNullException and is
				// reported as a missing member.
				try {
					return PyEmit.Instance.SimpleArgument(
						expr.GetValue(),
						expr2.Builder?.Build() ?? expr2.Value);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
