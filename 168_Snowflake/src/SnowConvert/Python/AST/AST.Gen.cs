/*
 * Defines Python syntax-tree nodes for yield expressions: an abstract base and two concrete forms.
 * One form holds yield and from keywords plus one expression; the other holds a yield keyword plus
 * an optional star-expression list. Each concrete node checks its required members in its internal
 * constructors and exposes its children through numbered slots. Copies and replacements are
 * rebuilt through PyEmit. Each node registers a keyed serializer that writes and reads its
 * children in one fixed order. A nested Builder either edits an existing node, going through Copy,
 * or assembles a new one through PyEmit, turning null-argument failures into missing-member
 * errors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

#pragma warning disable 108

#region Yield Expr
namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Shared abstract parent of both yield forms; it adds no members and only forwards each
	/// constructor shape to PyCompound.
	/// </summary>
	public abstract class PyYieldExpr : PyCompound
	{
		/// <summary>
		/// The new modifier hides the base class's NodeName constant, and each derived class hides
		/// it again with its own value.
		/// </summary>
		public new const string NodeName = "YieldExpr";

		[ExcludeFromCodeCoverage]
		protected PyYieldExpr(int __filler)  : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExpr(PlainAtom node)
			: base(node)
		{
		}

	}
}
#endregion

#region Yield Expr From
namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Provides access to an element of the set &lt;&lt;PyYieldExprFrom&gt;&gt;
	/// </summary>
	public class PyYieldExprFrom : PyYieldExpr
	{
		public new const string NodeName = "YieldExprFrom";

        /// <summary>
        /// The name is taken from the wrapped expression, not from either keyword; an error node
        /// built without members gives null here.
        /// </summary>
        public override string GetName() { return Expr?.GetName(); }

        #region Members

        public readonly PyKeyword Yield;
        public readonly PyKeyword From;
        public readonly PyExpr Expr;

        #endregion
	
		#region Constructor

		[ExcludeFromCodeCoverage]
		internal PyYieldExprFrom(PyKeyword @yield, PyKeyword from, PyExpr expr)
			: this(MemberValidation(@yield,from,expr) ? @yield : null , from , expr , 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @yield, PyKeyword from, PyExpr expr)
		{
			// Members are checked in the order Yield, From, Expr, and only the first null one is
			// reported; with From and Expr both null, the exception names From.
			string faultedMember = @yield is null ? "Yield" : from is null ? "From" : expr is null ? "Expr" : null;
			if (faultedMember != null)
			{
				throw new ArgumentNullException(faultedMember, nameof (PyYieldExprFrom) + " must not contain null members.");
			}
			return true;
		}
    
		[ExcludeFromCodeCoverage]
		protected PyYieldExprFrom(PyKeyword @yield, PyKeyword from, PyExpr expr, int __filler) : base(0)
		{
			Yield = @yield;
			From = from;
			Expr = expr;
		}
  
        [ExcludeFromCodeCoverage]
		internal PyYieldExprFrom(PyKeyword @yield, PyKeyword from, PyExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@yield,from,expr) ? @yield : null , from , expr)
		{
		}
        
        [ExcludeFromCodeCoverage]
		protected PyYieldExprFrom(ref LocationInfo locationInfo, PyKeyword @yield, PyKeyword from, PyExpr expr) : base(ref locationInfo, false)
		{
			Yield = @yield;
			From = from;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExprFrom(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyYieldExprFrom(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyYieldExprFrom(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
		protected PyYieldExprFrom(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		#region Overridden methods

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.YieldExprFrom; } }


		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Yield);
				case 1: return slot.Fill(From);
				case 2: return slot.Fill(Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		#endregion

        #region Construction

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory372 factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyYieldExprFrom, PyYieldExprFrom.Builder> Factory
		{
			get { return factory ?? (factory = new Factory372()); }
		}
        
		[ExcludeFromCodeCoverage]
		public PyYieldExprFrom Copy(
		    PyExpr expr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateYieldExprFrom(
			    Yield,
			    From,
			    expr ?? Expr
		    );
			// Records the relation between this node and the new copy, using the token source when
			// one is given.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateYieldExprFrom(
			    ctx.Apply(Yield),
			    ctx.Apply(From),
			    ctx.Apply(Expr)
		    );
		}

		[ExcludeFromCodeCoverage]
		private class Factory372 : Factory<PyYieldExprFrom, Builder>
		{
			protected override PyYieldExprFrom CreateErrorNode(ref LocationInfo location)
			{
				return new PyYieldExprFrom(ref location);
			}

			protected override PyYieldExprFrom CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyYieldExprFrom(text);
			}

			public override Builder CreateBuilder(PyYieldExprFrom node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Returned as the serializer Key; it differs from the key used by PyYieldExprStar's
		/// serializer.
		/// </summary>
		private const long uniqueKey = 638309936253240040L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyYieldExprFrom>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyYieldExprFrom node, SerializerContext ctx)
			{
                ctx.Write(node.Yield);
                ctx.Write(node.From);
				ctx.Write(node.Expr);
			}

			protected override PyYieldExprFrom CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls consume values in
				// the order WriteChildren wrote them: Yield, From, Expr.
				return new PyYieldExprFrom(   (PyKeyword)ctx.Read() ,   (PyKeyword)ctx.Read() ,   (PyExpr)ctx.Read() , 0);
			}
		}
		#endregion
    
		#region PyYieldExprFrom+Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyYieldExprFrom>
		{
			/// <summary>
			/// Only Expr is tracked. When building from an origin, Copy keeps the origin's Yield
			/// and From.
			/// </summary>
			private BaseBuilder.Member<PyExpr> expr;

			[ExcludeFromCodeCoverage]
			public Builder(PyYieldExprFrom origin = null) : base(origin)
			{
				// With no origin, expr stays unset until the Expr property or SetExprBuilder
				// supplies it.
				if (origin is not null) {
				    expr.Value = origin.Expr;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get
				{
					return PyConstants.YieldExprFrom;
				}
			}
                        
			[ExcludeFromCodeCoverage]
			public PyExpr Expr
			{
			    get { return expr.Value; }
				// Rejects null straight away, unlike the StarExprs setter on the other builder,
				// because Expr is a required member.
				set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			[ExcludeFromCodeCoverage]
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyExpr
			{
				this.expr.SetBuilder(builder, this);
			}
			   
			[ExcludeFromCodeCoverage]
			public MemberProxy<PyExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, GetExprMemberAccessor());
			}

			private static BaseBuilder.MemberAccessor<PyExpr, Builder>
			_accessors__PyExpr__187;

			[ExcludeFromCodeCoverage]
			private static BaseBuilder.MemberAccessor<PyExpr, Builder> GetExprMemberAccessor()
			{
				// The accessor is cached in a static field. Its lambda returns a reference to a
				// builder's expr field, so a member proxy can read and write that member in place.
				return (_accessors__PyExpr__187 ?? (_accessors__PyExpr__187 =  new BaseBuilder.MemberAccessor<PyExpr, Builder>(_ => ref _.expr)));
			} 
			
			#region Builder build

			[ExcludeFromCodeCoverage]
			protected override PyYieldExprFrom BuildImpl()
			{
				// An edited existing node is produced through Copy, so its keywords carry over and
				// the copy is tracked with CopyTrackerToken.
				if (Origin is not null)
					return Origin.Copy(
						expr.GetValue(),
						CopyTrackerToken
					);
				try
				{
					return PyEmit.Instance.YieldExprFrom(
						expr.GetValue()
					   , Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null member rejected during emission is rethrown as the builder's
					// missing-member exception, built from the original exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
}

#endregion


#region Yield Expr Star
namespace Snowflake.SnowConvert.Python.AST
{

	/// <summary>
	/// Provides access to an element of the set &lt;&lt;PyYieldExprStar&gt;&gt;
	/// </summary>
	public class PyYieldExprStar : PyYieldExpr
	{
		/// <summary>
		/// Hides the base NodeName with this form's own value.
		/// </summary>
		public new const string NodeName = "YieldExprStar";

        /// <summary>
        /// The name comes from the optional star-expression list rather than from the yield
        /// keyword.
        /// </summary>
        public override string GetName() { return StarExprs.Value?.GetName(); }

        #region Members

        public readonly PyKeyword Yield;
        public readonly Option<PyStarExprs> StarExprs;

        #endregion
	
		#region Constructor

		/// <summary>
		/// Only Yield is validated; StarExprs is an Option and may legitimately be empty, as in a
		/// bare yield.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyYieldExprStar(PyKeyword @yield, Option<PyStarExprs> starExprs)
			: this(MemberValidation(@yield) ? @yield : null , starExprs , 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @yield)
		{
			string faultedMember = @yield is null ? "Yield" : null;
			if (faultedMember != null)
			{
				throw new ArgumentNullException(faultedMember, nameof (PyYieldExprStar) + " must not contain null members.");
			}
			return true;
		}
    
		[ExcludeFromCodeCoverage]
		protected PyYieldExprStar(PyKeyword @yield, Option<PyStarExprs> starExprs, int __filler) : base(0)
		{
			Yield = @yield;
			StarExprs = starExprs;
		}
  
        [ExcludeFromCodeCoverage]
		internal PyYieldExprStar(PyKeyword @yield, Option<PyStarExprs> starExprs, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@yield) ? @yield : null , starExprs)
		{
		}
        
        [ExcludeFromCodeCoverage]
		protected PyYieldExprStar(ref LocationInfo locationInfo, PyKeyword @yield, Option<PyStarExprs> starExprs) : base(ref locationInfo, false)
		{
			Yield = @yield;
			StarExprs = starExprs;
		}

		[ExcludeFromCodeCoverage]
		protected PyYieldExprStar(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyYieldExprStar(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyYieldExprStar(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
		protected PyYieldExprStar(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		#region Overridden methods

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.YieldExprStar; } }


		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Yield);
				// The Option fills slot 1 itself, so an empty list is handled there, and SlotCount
				// stays 2 either way.
				case 1: return StarExprs.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		#endregion

        #region Construction

		private static Factory373 factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyYieldExprStar, PyYieldExprStar.Builder> Factory
		{
			get { return factory ?? (factory = new Factory373()); }
		}
        
		[ExcludeFromCodeCoverage]
		public PyYieldExprStar Copy(
		    Option<PyStarExprs>? starExprs = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = PyEmit.Instance.CreateYieldExprStar(
			    Yield,
			    starExprs ?? ( StarExprs)
		    );
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context, including the Option-wrapped list.
			return PyEmit.Instance.CreateYieldExprStar(
			    ctx.Apply(Yield),
			    ctx.Apply( StarExprs)
		    );
		}

		[ExcludeFromCodeCoverage]
		private class Factory373 : Factory<PyYieldExprStar, Builder>
		{
			protected override PyYieldExprStar CreateErrorNode(ref LocationInfo location)
			{
				return new PyYieldExprStar(ref location);
			}

			protected override PyYieldExprStar CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyYieldExprStar(text);
			}

			public override Builder CreateBuilder(PyYieldExprStar node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serialization

		private const long uniqueKey = 638309936253240970L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyYieldExprStar>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyYieldExprStar node, SerializerContext ctx)
			{
                ctx.Write(node.Yield);
                // The Option writes its own presence and value; Option.Read in CreateObject
                // consumes the same layout right after the keyword.
                node.StarExprs.Serialize(ctx);
			}

			protected override PyYieldExprStar CreateObject(SerializerContext ctx)
			{
				return new PyYieldExprStar(   (PyKeyword)ctx.Read() ,   Option<PyStarExprs>.Read(ctx) , 0);
			}
		}
		#endregion
    
		#region PyYieldExprStar+Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyYieldExprStar>
		{
			/// <summary>
			/// Holds only the star-expression list; Yield is not editable through this builder.
			/// </summary>
			private BaseBuilder.Member<PyStarExprs> starExprs;

			[ExcludeFromCodeCoverage]
			public Builder(PyYieldExprStar origin = null) : base(origin)
			{
				if (origin is not null) {
				    // The member is filled only when the origin has a list, so an origin without
				    // one starts with an unset member.
				    if(origin.StarExprs.HasValue)
				        starExprs.Value = origin.StarExprs.Value;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get
				{
					return PyConstants.YieldExprStar;
				}
			}
                        
			[ExcludeFromCodeCoverage]
			public PyStarExprs StarExprs
			{
			    get { return starExprs.Value; }
				// Accepts null, unlike the Expr setter, because this member is optional.
				set { starExprs.SetValue(value, this); }
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyStarExprs
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref starExprs);
			}

		[ExcludeFromCodeCoverage]
		public PyStarExprs.Builder GetStarExprsBuilder()
		{
		   return this.GetStarExprsBuilder(PyStarExprs.Factory);
		}

			[ExcludeFromCodeCoverage]
			public void SetStarExprsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyStarExprs
			{
				this.starExprs.SetBuilder(builder, this);
			}
			   
			[ExcludeFromCodeCoverage]
			public MemberProxy<PyStarExprs> GetStarExprsSlot()
			{
				return CreateMemberProxy(this, GetStarExprsMemberAccessor());
			}

			private static BaseBuilder.MemberAccessor<PyStarExprs, Builder>
			_accessors__PyStarExprs__188;

			[ExcludeFromCodeCoverage]
			private static BaseBuilder.MemberAccessor<PyStarExprs, Builder> GetStarExprsMemberAccessor()
			{
				// Cached like the Expr accessor; the lambda returns a reference to the builder's
				// starExprs field for in-place access through a proxy.
				return (_accessors__PyStarExprs__188 ?? (_accessors__PyStarExprs__188 =  new BaseBuilder.MemberAccessor<PyStarExprs, Builder>(_ => ref _.starExprs)));
			} 
			
			#region Builder build

			[ExcludeFromCodeCoverage]
			protected override PyYieldExprStar BuildImpl()
			{
				// A nested builder, when one is set, is built and takes precedence over the stored
				// value. The result is converted to an Option and handed to Copy, which keeps the
				// origin's Yield.
				if (Origin is not null)
					return Origin.Copy(
						(Option<PyStarExprs>)( ((IBuilder<PyStarExprs>)starExprs.Builder)?.Build() ??
						starExprs.Value),
						CopyTrackerToken
					);
				try
				{
					// Without an origin, the same builder-or-value choice is passed to PyEmit
					// along with the builder's comments.
					return PyEmit.Instance.YieldExprStar(
						( ((IBuilder<PyStarExprs>)starExprs.Builder)?.Build() ??
						starExprs.Value)
					   , Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null member rejected during emission is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
}

#endregion
