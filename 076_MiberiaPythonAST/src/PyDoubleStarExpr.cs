/*
 * Holds a node made of an operator token followed by an expression, with both children required
 * and fixed once the node is built. The internal constructors reject a null DoubleStar or Expr,
 * while the filler overload used by the Serializer skips that check. GetSlot, WriteChildren and
 * CreateObject all take DoubleStar before Expr. Copy and the nested Builder can only change Expr;
 * the operator comes from the existing node or from PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Python.AST
{
	public class PyDoubleStarExpr : PyCompound
	{
		public const string NodeName = "DoubleStarExpr";
		/// <summary>
		/// The Serializer returns this as its Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 637817320098214517;
		
		public readonly PyOperator DoubleStar;
		public readonly PyExpr Expr;
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.DoubleStarExpr;


		/// <summary>
		/// MemberValidation runs inside the chained constructor call, so a null member throws
		/// before either field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr) :
				this(MemberValidation(doubleStar, expr) ? doubleStar : null,
				expr,
				0)
		{
		}

		/// <summary>
		/// DoubleStar is checked first, so when both members are null only DoubleStar is named in
		/// the exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyOperator doubleStar, PyExpr expr)
		{
			var paramName = null as string;
			if (doubleStar == null) paramName = "DoubleStar";
			else if (expr == null) paramName = "Expr";
			if (paramName != null) throw new ArgumentNullException(paramName, "PyDoubleStarExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only sets this overload apart from the validating one. No checks run here, which
		/// CreateObject depends on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr, int __filler) : base(0)
		{
			DoubleStar = doubleStar;
			Expr = expr;
		}
		

		/// <summary>
		/// Validates like the two-argument constructor, adds a source location and passes isError
		/// false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(doubleStar, expr) ? doubleStar : null, expr)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyDoubleStarExpr(ref LocationInfo locationInfo, PyOperator doubleStar, PyExpr expr) :
				base(ref locationInfo, false)
		{
			DoubleStar = doubleStar;
			Expr = expr;
		}
		

		[ExcludeFromCodeCoverage]
		protected PyDoubleStarExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		

		/// <summary>
		/// Error node from raw text atoms, produced by NodeFactory; DoubleStar and Expr remain
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyDoubleStarExpr(Sequence<PlainAtom> text) : base(text)
		{
		}
		

		/// <summary>
		/// Error node at a location; isError is true and both children remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyDoubleStarExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		

		[ExcludeFromCodeCoverage]
		protected PyDoubleStarExpr(PlainAtom node) : base(node)
		{
		}
		
		
		/// <summary>
		/// Slot 0 is DoubleStar and slot 1 is Expr, in line with SlotCount; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(DoubleStar);
			else if (index == 1) return slot.Fill(Expr);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyDoubleStarExpr, Builder>
		{
			protected override PyDoubleStarExpr CreateErrorNode(ref LocationInfo location)
			{
				return new PyDoubleStarExpr(ref location);
			}

			protected override PyDoubleStarExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyDoubleStarExpr(text);
			}

			public override Builder CreateBuilder(PyDoubleStarExpr node = null)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<PyDoubleStarExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyDoubleStarExpr>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// DoubleStar is written before Expr, and CreateObject reads them in that same order;
			/// swapping either side would make the casts fail.
			/// </summary>
			protected override void WriteChildren(PyDoubleStarExpr node, SerializerContext ctx)
			{
				ctx.Write(node.DoubleStar);
				ctx.Write(node.Expr);
			}
			
			protected override PyDoubleStarExpr CreateObject(SerializerContext ctx)
			{
				var result = new PyDoubleStarExpr(
						(PyOperator)ctx.Read(),
						(PyExpr)ctx.Read(),
						0);
				return result;
			}
		}

		/// <summary>
		/// DoubleStar is always taken from this node, so only Expr can change. Passing null keeps
		/// the current Expr. In either case TrackCopy links the result to the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyDoubleStarExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateDoubleStarExpr(
					DoubleStar,
					expr ?? Expr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Replace, unlike Copy, runs DoubleStar through the context too, so the operator can also
		/// be substituted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDoubleStarExpr(
				ctx.Apply(DoubleStar),
				ctx.Apply(Expr));

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyDoubleStarExpr>
		{
			/// <summary>
			/// Only Expr is held; the builder cannot set the operator.
			/// </summary>
			private Member<PyExpr> expr;

			public Builder(PyDoubleStarExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => PyConstants.DoubleStarExpr;
			public PyExpr Expr
			{
				get
				{
					return expr.Value;
				}
				set
				{
					// Null is rejected with ArgumentNullException before SetValue runs.
					this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where  TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				expr.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy the expr field itself rather than a copy of
			/// it.
			/// </summary>
			public MemberProxy<PyExpr> GetExprSlot () => CreateMemberProxy(this, (x) => ref x.expr);

			/// <summary>
			/// With an origin, Copy keeps the origin's operator. Otherwise PyEmit.DoubleStarExpr
			/// receives only the expression and Comments, and an ArgumentNullException is rethrown
			/// as the builder's missing-member exception.
			/// </summary>
			protected override PyDoubleStarExpr BuildImpl()
			{
				if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.DoubleStarExpr(expr.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
