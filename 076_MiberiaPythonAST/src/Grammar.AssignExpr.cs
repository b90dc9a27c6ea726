/*
 * Models an assignment-expression node made of an operator atom and an expression, with a factory,
 * slot access for traversal, Copy and Replace through PyEmit.Instance, a serializer and a mutable
 * builder. The internal constructors reject null members; the serializer and the protected
 * constructors store whatever they receive. A builder started from an existing node rebuilds
 * through Copy, and a fresh one goes through PyEmit.Instance.AssignExpr.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
	public class PyAssignExpr : PyCompound
	{
		[SuppressMessage("Microsoft.Performance", "CA1811")]
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyAssignExpr, PyAssignExpr.Builder>
		{
			#region IFactory Members

			protected override PyAssignExpr CreateErrorNode(ref LocationInfo location)
			{
				return new PyAssignExpr(ref location);
			}

			protected override PyAssignExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyAssignExpr(text);
			}

			public override PyAssignExpr.Builder CreateBuilder(PyAssignExpr node)
			{
				return new PyAssignExpr.Builder(node);
			}

			#endregion

		}

		public readonly PyOperator Assign;
		public readonly PyExpr Expr;
		public const string NodeName = "AssignExpr";
		private const long uniqueKey = 636625024530259109L;

		[ExcludeFromCodeCoverage]
		internal PyAssignExpr(
			PyOperator assign,
			PyExpr expr
			) : this(MemberValidation(assign, expr) ? assign : null, expr, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			PyOperator assign,
			PyExpr expr
		)
		{
			// Names the first null member found, checking Assign before Expr; when both are null
			// the exception names Assign.
			string nullArg = (assign == null) ? "Assign" : (expr == null) ? "Expr" : null;
			if (nullArg != null)
				throw new ArgumentNullException(nullArg, "PyAssignExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores members without validation or location; the unused int only separates this
		/// overload from the validating one, and the serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssignExpr(
			PyOperator assign,
			PyExpr expr,
			int __filler
			)
			: base(0)
		{
			this.Assign = assign;
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal PyAssignExpr(
			PyOperator assign,
			PyExpr expr,
			ref LocationInfo locationInfo
			) : this(ref locationInfo, MemberValidation(assign, expr) ? assign : null, expr) { }

		[ExcludeFromCodeCoverage]
		protected PyAssignExpr(
			ref LocationInfo locationInfo,
			PyOperator assign,
			PyExpr expr
		)
			: base(ref locationInfo)
		{
			this.Assign = assign;
			this.Expr = expr;
		}


		[ExcludeFromCodeCoverage]
		protected PyAssignExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyAssignExpr(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyAssignExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected PyAssignExpr(PlainAtom node) : base(node) { }

		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.AssignExpr; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill((Atom)this.Assign);
			else if (index == 1)
				return slot.Fill((ICompound)this.Expr);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion

		private static NodeFactory factory;

		/*=[generated non-abstract]=============================================*/
		[ExcludeFromCodeCoverage]
		public static Factory<PyAssignExpr, PyAssignExpr.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public PyAssignExpr Copy(
			PyExpr expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateAssignExpr(this.Assign, expr ?? this.Expr);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/*=[generated non-abstract]=============================================*/
		#region ICompound Members

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateAssignExpr(ctx.Apply<PyOperator>(this.Assign), ctx.Apply<PyExpr>(this.Expr));
		}
		#endregion


		[SuppressMessage("Microsoft.Performance", "CA1812")]
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyAssignExpr>
		{
			public override long Key
			{
				get { return PyAssignExpr.uniqueKey; }
			}

			/// <summary>
			/// Writes Assign, then Expr; CreateObject reads them back in that same order, so the
			/// two methods must change together.
			/// </summary>
			protected override void WriteChildren(PyAssignExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Assign);
				ctx.Write(node.Expr);
			}

			protected override PyAssignExpr CreateObject(SerializerContext ctx)
			{
				// Goes through the non-validating constructor, so values read from the stream are
				// stored without a null check.
				PyAssignExpr node = new PyAssignExpr(
					(PyOperator)ctx.Read(),
					(PyExpr)ctx.Read(),
					0);
				return node;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyAssignExpr>
		{
			/// <summary>
			/// Only Expr is copied from the origin; the builder holds no Assign, which comes from
			/// the origin when BuildImpl calls Copy.
			/// </summary>
			public Builder(PyAssignExpr origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.expr.Value = origin.Expr;
				}
			}

			public override int TypeId
			{
				get { return PyConstants.AssignExpr; }
			}


			private BaseBuilder.Member<PyExpr> expr;
			// PyExpr Expr
			public PyExpr Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				this.expr.SetBuilder(builder, this);
			}
			public MemberProxy<PyExpr> GetExprSlot()
			{
				// Hands CreateMemberProxy a lambda that returns the expr member by reference, so
				// the proxy addresses this builder's own member.
				return BaseBuilder.CreateMemberProxy<Builder, PyExpr>(this, b => ref b.expr);
			}

			protected override PyAssignExpr BuildImpl()
			{
				// With an origin the node is copied and keeps its Assign. Otherwise PyEmit builds
				// it from Expr and the builder's comments, and an ArgumentNullException becomes
				// the builder's missing-member exception.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.expr.GetValue(),
						this.CopyTrackerToken);
				try
				{
					return PyEmit.Instance.AssignExpr(
						this.expr.GetValue(),
						this.Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
