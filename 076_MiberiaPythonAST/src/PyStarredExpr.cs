/*
 * An AST node type holding two required children, a PyOperator star and a PyExpr, as slots 0 and
 * 1, with Star handled before Expr in validation, slots, replacement and serialization. The
 * validating internal constructors reject either child being null, while the int-filler
 * constructor used by Serializer stores them unchecked. The Builder tracks only Expr. When it was
 * created from an existing node, BuildImpl copies that node so its Star carries over; otherwise
 * BuildImpl passes just the expression and Comments to PyEmit.Instance.StarredExpr.
 */
namespace Miberia.Python.AST
{
	public class PyStarredExpr : PyCompound
	{
		public readonly PyOperator Star;
		public readonly PyExpr Expr;
		public const string NodeName = "StarredExpr";
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Validation runs in the initializer argument, before the chained constructor. Since it
		/// either returns true or throws, star is always passed through unchanged.
		/// </summary>
		internal PyStarredExpr(PyOperator star, PyExpr expr)
			: this(MemberValidation(star, expr) ? star : null, expr, 0)
		{
		}
		
		private static bool MemberValidation(PyOperator star, PyExpr expr)
		{
			// Star is checked first, so with both children null the exception names "Star", and
			// with only Expr null it names "Expr".
			string emptyMember = star == null ? "Star" : expr == null ? "Expr" : null;
			if (emptyMember != null) throw new System.ArgumentNullException(emptyMember, "PyStarredExpr must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns both children without checks; the int argument only separates this overload from
		/// the validating one.
		/// </summary>
		protected PyStarredExpr(PyOperator star, PyExpr expr, int __filler)
			: base(0)
		{
			Star = star;
			Expr = expr;
		}
		
		internal PyStarredExpr(PyOperator star, PyExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(star, expr) ? star : null, expr)
		{
		}
		
		/// <summary>
		/// Passes false as the error flag, so this builds a well-formed node that carries a
		/// location.
		/// </summary>
		protected PyStarredExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator star, PyExpr expr)
			: base(ref locationInfo, false)
		{
			Star = star;
			Expr = expr;
		}
		
		/// <summary>
		/// This constructor and those after it set neither child, so Star and Expr stay null. The
		/// location-only overload passes true as the error flag.
		/// </summary>
		protected PyStarredExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal PyStarredExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) { }
		
		protected internal PyStarredExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		protected PyStarredExpr(Zenletia.Common.AST.PlainAtom node)
			: base(node) { }
			
		protected override int AstType
		{
			get
			{
				return PyConstants.StarredExpr;
			}
		}
		
		/// <summary>
		/// Index 0 returns Star and index 1 returns Expr, matching SlotCount of 2; any other index
		/// throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Star);
			else if (index == 1) return slot.Fill(Expr);
			else throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		public static Zenletia.Common.AST.Factory<PyStarredExpr, PyStarredExpr.Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		
		/// <summary>
		/// A null expr keeps the current Expr, and Star is always passed on unchanged. For example,
		/// Copy() hands the current Star and Expr to CreateStarredExpr, while Copy(e) swaps in e as
		/// the expression.
		/// </summary>
		public PyStarredExpr Copy(PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = Miberia.Python.AST.PyEmit.Instance.CreateStarredExpr(Star, expr ?? Expr);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Applies ctx to Star and then to Expr, and builds a new node from the two results.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> Miberia.Python.AST.PyEmit.Instance.CreateStarredExpr(
				ctx.Apply(Star),
				ctx.Apply(Expr)
			);
		
		private class NodeFactory : Zenletia.Common.AST.Factory<PyStarredExpr, PyStarredExpr.Builder>
		{
			protected override PyStarredExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyStarredExpr(ref location);
			}
			
			protected override PyStarredExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyStarredExpr(text);
			}

			public override PyStarredExpr.Builder CreateBuilder(PyStarredExpr node)
			{
				return new PyStarredExpr.Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarredExpr>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			/// <summary>
			/// Writes Star before Expr; CreateObject depends on this order.
			/// </summary>
			protected override void WriteChildren(PyStarredExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Star);
				ctx.Write(node.Expr);
			}
			
			protected override PyStarredExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so Star is read before Expr, matching the
				// write order in WriteChildren.
				var obj = new PyStarredExpr((PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
				return obj;
			}
		}
		
		private const long uniqueKey = 637817320098254491L;
		
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarredExpr>
		{
			/// <summary>
			/// Only Expr is taken from origin; Star is not held by the builder and reaches the
			/// result only through Origin.Copy in BuildImpl.
			/// </summary>
			public Builder(PyStarredExpr origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return PyConstants.StarredExpr;
				}
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr;
			public PyExpr Expr
			{
				get
				{
					return expr.Value;
				}
				set
				{
					// Rejects null before storing, and passes the builder itself to SetValue.
					expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Resolves a nested builder for Expr through IBaseBuilder.GetBuilder, working on the
			/// member field by reference.
			/// </summary>
			public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				expr.SetBuilder(builder, this);
			} 
			
			public Zenletia.Common.AST.MemberProxy<PyExpr> GetExprSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own expr
				// field.
				return CreateMemberProxy(this, (PyStarredExpr.Builder builder) => ref builder.expr);
			}

			protected override PyStarredExpr BuildImpl()
			{
				// With an origin, Copy keeps the origin's Star and takes the builder's Expr and
				// CopyTrackerToken. Comments is passed only on the path without an origin, where
				// an ArgumentNullException is rethrown through GetMissingMemberException.
				if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				try
				{
					return Miberia.Python.AST.PyEmit.Instance.StarredExpr(expr.GetValue(), Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
