/*
 * Defines an expression-statement node holding one PyExpr child, along with its factory,
 * serializer and builder. Public constructors check that the child is non-null and then chain to
 * protected constructors that store it. Other constructors build childless nodes from a location,
 * atom text or a plain atom. GetSlot and SlotCount expose the single child to generic tree
 * walking, and the Serializer writes it and reads it back through the unchecked filler
 * constructor. The Builder collects a replacement expression and either copies an origin node or
 * emits a new one through PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.Python.AST
{
	public partial class PyExprStat: PyStat
	{
		/// <summary>
		/// Hides an inherited member of the same name; only the two storing constructors set it, so
		/// it stays null on nodes made by the location, text or atom constructors.
		/// </summary>
		public new readonly PyExpr Expr;
		public new const string NodeName = "ExprStat";
		/// <summary>
		/// Serialization key returned by the nested Serializer to tell this node type apart from
		/// others in a stream.
		/// </summary>
		private const long uniqueKey = 636625024530199115L;
		
		/// <summary>
		/// MemberValidation runs inside the chaining call, so a null expr throws before the storing
		/// constructor runs; the check either returns true or throws, so the conditional always
		/// passes expr through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyExprStat(PyExpr expr): this(MemberValidation(expr) ? expr : null, 0)
		{
		}
		
		/// <summary>
		/// Throws ArgumentNullException with the missing member's name, here "Expr", as parameter
		/// name, and otherwise returns true so it can sit inside a constructor initializer
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyExpr expr)
		{
			var msg = 
				expr == null ? "Expr" : 
				null;
			if (msg != null)
				throw new ArgumentNullException(msg, "PyExprStat must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused int only gives this unchecked storing constructor a signature distinct from
		/// the internal one; the serializer calls it directly, skipping validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyExprStat(PyExpr expr, int __filler): base(0)
		{
			this.Expr = expr;
		}
		
		/// <summary>
		/// Same validation as the plain constructor, but the node also records the given source
		/// location and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyExprStat(PyExpr expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(expr) ? expr : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyExprStat(ref LocationInfo locationInfo, PyExpr expr): base(ref locationInfo, false)
		{
			this.Expr = expr;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyExprStat(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyExprStat(Sequence<PlainAtom> text): base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node from a location alone, passing true as the error flag; NodeFactory
		/// uses it, and Expr stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyExprStat(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyExprStat(PlainAtom node): base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.ExprStat; } }
		
		/// <summary>
		/// Maps a slot index to a child for generic traversal: 0 yields Expr and any other index
		/// throws, which must agree with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill((ICompound)Expr);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		/// <summary>
		/// Filled on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<PyExprStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyExprStat, Builder>
		{
			protected override PyExprStat CreateErrorNode(ref LocationInfo location) { return new PyExprStat(ref location); }
			protected override PyExprStat CreateErrorNode(Sequence<PlainAtom> text) { return new PyExprStat(text); }
			public override Builder CreateBuilder(PyExprStat node) { return new Builder(node); }
		}
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so composition can discover it;
		/// WriteChildren and CreateObject must handle children in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<PyExprStat>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(PyExprStat node, SerializerContext ctx)
			{
				ctx.Write(node.Expr);
			}
			
			protected override PyExprStat CreateObject(SerializerContext ctx)
			{
				var node = new PyExprStat(
					(PyExpr)ctx.Read(), 0);
				return node;
			}
		}
		
		/// <summary>
		/// A null expr keeps the current Expr, so Copy can replace the child but never clear it;
		/// TrackCopy then receives the new node and the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyExprStat Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = PyEmit.Instance.CreateExprStat(expr ?? Expr);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return PyEmit.Instance.CreateExprStat(ctx.Apply(Expr)); }
		
		/// <summary>
		/// Holds a pending expression, seeded from an origin node when one is given, and turns it
		/// into a node in BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PyExprStat>
		{
			private Member<PyExpr> expr;
		
			public Builder(PyExprStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.expr.Value = origin.Expr;
				}
			}
			
			public override int TypeId { get { return PyConstants.ExprStat; } }

			public PyExpr Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);}
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PyExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : PyExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref lambda hands the proxy this builder's own expr field rather than a copy of
			/// it.
			/// </summary>
			public MemberProxy<PyExpr> GetExprSlot() 
			{
				return CreateMemberProxy<Builder, PyExpr>(this, b => ref b.expr);
			}
			
			/// <summary>
			/// With an origin, a null expression falls back through Copy to the origin's Expr.
			/// Without one, PyEmit builds the node, and a missing expression surfaces as
			/// ArgumentNullException, which is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override PyExprStat BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						expr: this.expr.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				try
				{
					return PyEmit.Instance.ExprStat(
						expr: this.expr.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
