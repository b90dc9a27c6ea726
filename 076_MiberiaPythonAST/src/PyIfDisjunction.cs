/*
 * Models a syntax node made of an if keyword, a disjunction, an else keyword and an expression,
 * held as four immutable children. The internal constructors reject any null child. The protected
 * ones assign without checks and serve deserialization and error nodes. GetSlot, SlotCount and the
 * Serializer walk the children in one fixed order: If, Disjunction, Else, Expr. The nested Builder
 * edits only the disjunction and expression, and builds either by copying an origin node or by
 * asking PyEmit for a fresh one.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyIfDisjunction : PyCompound
	{
		public readonly PyKeyword If;
		public readonly PyDisjunction Disjunction;
		public readonly PyKeyword Else;
		public readonly PyExpr Expr;
		public const string NodeName = "IfDisjunction";
		private static NodeFactory factory;
		private const long uniqueKey = 637805104624715477L;

		[ExcludeFromCodeCoverage]
		internal PyIfDisjunction(PyKeyword @if, PyDisjunction disjunction, PyKeyword @else, PyExpr expr)
			: this(MemberValidation(@if, disjunction, @else, expr) ? @if : null, disjunction, @else, expr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @if, PyDisjunction disjunction, PyKeyword @else, PyExpr expr)
		{
			// The first null member in declaration order names the exception. With If set and
			// Disjunction null, the exception names "Disjunction" even if Else and Expr are null
			// too.
			var paramName =
                @if == null
					? "If"
					: disjunction == null
						? "Disjunction"
						: @else == null
							? "Else"
							: expr == null
								? "Expr"
								: null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "PyIfDisjunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without any null check. The unused int only tells this overload
		/// apart from the validating one, and the Serializer builds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyIfDisjunction(PyKeyword @if, PyDisjunction disjunction, PyKeyword @else, PyExpr expr, int __filler)
			: base(0)
		{
			this.If = @if;
			this.Disjunction = disjunction;
			this.Else = @else;
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal PyIfDisjunction(PyKeyword @if, PyDisjunction disjunction, PyKeyword @else, PyExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@if, disjunction, @else, expr) ? @if : null, disjunction, @else, expr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyIfDisjunction(ref LocationInfo locationInfo, PyKeyword @if, PyDisjunction disjunction, PyKeyword @else, PyExpr expr)
			: base(ref locationInfo, false)
		{
			this.If = @if;
			this.Disjunction = disjunction;
			this.Else = @else;
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected PyIfDisjunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyIfDisjunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node that carries only a location and leaves every child null. NodeFactory uses
		/// it, and the text-based constructor, for error recovery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyIfDisjunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyIfDisjunction(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.IfDisjunction;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The indices map to 0 If, 1 Disjunction, 2 Else and 3 Expr. This must stay in step
			// with SlotCount and with the Serializer's write and read order.
			switch (index)
			{
				case 0:
					return slot.Fill(this.If);
				case 1:
					return slot.Fill(this.Disjunction);
				case 2:
					return slot.Fill(this.Else);
				case 3:
					return slot.Fill(this.Expr);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<PyIfDisjunction, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument means keep the current child, so Copy cannot clear a member. The If and
		/// Else keywords always come from this node, and TrackCopy links the new node to this one
		/// through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyIfDisjunction Copy(PyDisjunction disjunction = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateIfDisjunction(this.If, disjunction ?? this.Disjunction, this.Else, expr ?? this.Expr);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Passes every child, keywords included, through the replacer context and builds a new
		/// node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> PyEmit.Instance.CreateIfDisjunction(ctx.Apply(this.If), ctx.Apply(this.Disjunction), ctx.Apply(this.Else), ctx.Apply(this.Expr));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyIfDisjunction, Builder>
		{
			protected override PyIfDisjunction CreateErrorNode(ref LocationInfo location) => new PyIfDisjunction(ref location);

			protected override PyIfDisjunction CreateErrorNode(Sequence<PlainAtom> text) => new PyIfDisjunction(text);

			public override Builder CreateBuilder(PyIfDisjunction node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyIfDisjunction>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// This write order is the read order CreateObject expects, so changing one without the
			/// other would put children in the wrong fields.
			/// </summary>
			protected override void WriteChildren(PyIfDisjunction node, SerializerContext ctx)
			{
				ctx.Write(node.If);
				ctx.Write(node.Disjunction);
				ctx.Write(node.Else);
				ctx.Write(node.Expr);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so a child read back as null is stored as it is.
			/// </summary>
			protected override PyIfDisjunction CreateObject(SerializerContext ctx)
			{
				var node = new PyIfDisjunction(
					@if: (PyKeyword)ctx.Read(),
					disjunction: (PyDisjunction)ctx.Read(),
					@else: (PyKeyword)ctx.Read(),
					expr: (PyExpr)ctx.Read(),
					__filler: 0
				);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyIfDisjunction>
		{
			/// <summary>
			/// Only these two members are editable. On copy the keywords come from the origin, and
			/// a fresh build passes PyEmit.IfDisjunction no keywords.
			/// </summary>
			private Member<PyDisjunction> disjunction;
			private Member<PyExpr> expr;

			public Builder(PyIfDisjunction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.disjunction.Value = origin.Disjunction;
					this.expr.Value = origin.Expr;
				}
			}

			public override int TypeId => PyConstants.IfDisjunction;

			public PyDisjunction Disjunction
			{
				get => this.disjunction.Value;
				set => this.disjunction.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Disjunction value can't be null."), this);
			}

			public TBuilder GetDisjunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDisjunction where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.disjunction);

			public PyDisjunction.Builder GetDisjunctionBuilder()
				=> GetDisjunctionBuilder(PyDisjunction.Factory);

			public void SetDisjunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDisjunction
				=> this.disjunction.SetBuilder(builder, this);

			/// <summary>
			/// The accessor returns a ref to this builder's own field, so the proxy reads and
			/// writes the member in place.
			/// </summary>
			public MemberProxy<PyDisjunction> GetDisjunctionSlot()
				=> CreateMemberProxy(this, new MemberAccessor<PyDisjunction, Builder>(mem => ref mem.disjunction));

			public PyExpr Expr
			{
				get => this.expr.Value;
				set => this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.expr);

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
				=> this.expr.SetBuilder(builder, this);

			public MemberProxy<PyExpr> GetExprSlot()
				=> CreateMemberProxy(this, new MemberAccessor<PyExpr, Builder>(mem => ref mem.expr));

			/// <summary>
			/// With an origin, the result is a copy that keeps the origin's keywords, and the
			/// disjunction prefers a nested builder's output over the stored node. Without an
			/// origin, a fresh node is made that carries the builder's comments; note that PyEmit
			/// takes the expression before the disjunction.
			/// </summary>
			protected override PyIfDisjunction BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.disjunction.Builder?.Build() ?? this.disjunction.Value, this.expr.GetValue(), this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.IfDisjunction(this.expr.GetValue(), this.disjunction.Builder?.Build() ?? this.disjunction.Value, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A missing member surfaces as ArgumentNullException and is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
