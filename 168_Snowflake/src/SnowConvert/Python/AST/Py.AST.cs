/*
 * Defines immutable syntax-tree nodes for Python call arguments written as keywords: a double-star
 * expression made of a DoubleStar operator and an expression, a keyword argument made of an
 * optional backslash, a name, an assignment operator and an expression, and an abstract base that
 * has only constructors. The internal constructors run a null check on required members before any
 * field is set. The filler-int and error constructors skip that check. Each node exposes its
 * children through GetSlot in a fixed order, and its Serializer writes and reads them in that same
 * order. Copy, Replace and each Builder produce a new node through Language.Instance rather than
 * changing the existing one.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Language = Snowflake.SnowConvert.Python.AST.PyEmit;
using Literal = Snowflake.SnowConvert.Python.AST.PyConstants;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Python.AST
{
/// <summary>
/// Node for a ** argument. Error nodes from the error constructors leave both members null, which
/// is why GetName uses a null-conditional.
/// </summary>
public class PyDoubleStarExpr : PyCompound
{
#region Member declarations

	/// <summary>
	/// The operator token. Copy and the Builder always carry it over from this node; only Replace
	/// can substitute it.
	/// </summary>
	public readonly PyOperator DoubleStar;
	public readonly PyExpr Expr;

#endregion


#region Node definition
	
	public const string NodeName = "DoubleStarExpr";
	
	public override string GetName()
	{
		// The node's name is the name of the wrapped expression. For example, **kwargs reports the
		// expression's name; an error node has no expression and gets null.
		return Expr?.GetName();
	}
	

#endregion
		
#region Constructor

	/// <summary>
	/// MemberValidation runs inside the constructor initializer, so a null member throws before any
	/// field is assigned. The ternary always yields doubleStar, because the check either returns
	/// true or throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr)
		:this(MemberValidation(doubleStar, expr) ? doubleStar : null, expr, 0) {
	}

	/// <summary>
	/// Names the first null member in declaration order, so when both members are null the
	/// exception names DoubleStar.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PyOperator doubleStar, PyExpr expr)
	{
		string argName =
			doubleStar == null ? "DoubleStar" :
			expr == null ? "Expr" :
			null;

		if (argName != null)
		{
			throw new ArgumentNullException(argName, "PyDoubleStarExpr must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int only separates this overload from the validating one that takes the same
	/// member types. It stores members without checking them, and deserialization calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr, int __filler)
		: base(0) {
		this.DoubleStar = doubleStar;
		this.Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	internal PyDoubleStarExpr(PyOperator doubleStar, PyExpr expr, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(doubleStar, expr) ? doubleStar : null, expr) {
	}

	/// <summary>
	/// Located variant; passing false marks the node as a valid one rather than an error node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyDoubleStarExpr(ref LocationInfo locationInfo, PyOperator doubleStar, PyExpr expr)
		: base(ref locationInfo, false) {
		this.DoubleStar = doubleStar;
		this.Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	protected PyDoubleStarExpr(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) {
	}

	/// <summary>
	/// Error node built from raw text atoms; both members stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PyDoubleStarExpr(Sequence<PlainAtom> text)
		: base(text) {
	}

	/// <summary>
	/// Error node at a location: passes true as the error flag and assigns no members.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PyDoubleStarExpr(ref LocationInfo locationInfo)
		: base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected PyDoubleStarExpr(PlainAtom node)
		: base(node) {
	}

#endregion

#region Compound implementation

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return Literal.DoubleStarExpr; } }

	/// <summary>
	/// Slot indices follow member order: 0 is DoubleStar and 1 is Expr. Any other index throws, so
	/// SlotCount must stay 2 in step with this switch.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index)
		{
			case 0: return slot.Fill(DoubleStar);
			case 1: return slot.Fill(Expr);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

#endregion


#region Factory

	/// <summary>
	/// Created on first access and reused after that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PyDoubleStarExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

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
		public override Builder CreateBuilder(PyDoubleStarExpr node)
		{
			return new Builder(node);
		}
	}

	private static NodeFactory factory;

	/// <summary>
	/// Exported through MEF as an ISerializerDelegate so a composition container can find it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyDoubleStarExpr>
	{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// The write order must match the read order in CreateObject: DoubleStar first, then Expr.
		/// </summary>
		protected override void WriteChildren(PyDoubleStarExpr node, SerializerContext ctx)
		{
			ctx.Write(node.DoubleStar);
			ctx.Write(node.Expr);
		}
		
		/// <summary>
		/// Goes through the filler constructor, so deserialized members are not null-checked, and
		/// no location info is passed in.
		/// </summary>
		protected override PyDoubleStarExpr CreateObject(SerializerContext ctx)
		{
			return new PyDoubleStarExpr(
				(PyOperator)ctx.Read(),
				(PyExpr)ctx.Read(),
				0);
		}
	}

	private const long uniqueKey = 638309936253108370;

#endregion


#region CopyNode methods

	/// <summary>
	/// Only Expr can be swapped. Passing null keeps the current expression, so a copy cannot clear
	/// it. The new node is handed to TrackCopy with the given token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PyDoubleStarExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		PyDoubleStarExpr result = Language.Instance.CreateDoubleStarExpr(
			this.DoubleStar,
			expr ?? this.Expr);

		TrackCopy(result, trackerTokenSource);

		return result;
	}
	
	/// <summary>
	/// Unlike Copy, applies ctx to both children, including the operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return Language.Instance.CreateDoubleStarExpr(
			ctx.Apply(this.DoubleStar),
			ctx.Apply(this.Expr));
	}

#endregion


#region Builder

	/// <summary>
	/// Exposes only Expr. The operator is reused from Origin when copying, and is not passed at all
	/// when building from scratch.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PyDoubleStarExpr>
	{
		public Builder(PyDoubleStarExpr origin = null) : base(origin)
		{
			// Preloads only the expression; the origin's operator is picked up later, when
			// BuildImpl calls Origin.Copy.
			if (origin != null)
			{
				this.expr.Value = origin.Expr;
			}
		}

		public override int TypeId { get { return Literal.DoubleStarExpr; } }

		private BaseBuilder.Member<PyExpr> expr;
		public PyExpr Expr
		{
			get { return this.expr.Value; }
			set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), owner: this); }
		}

		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
			where TNode : PyExpr where TBuilder : BaseBuilder,IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
		}

		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
		{
			this.expr.SetBuilder((IAstBuilder<PyExpr>)builder, owner: this);
		}
		
		/// <summary>
		/// Returns a proxy over the expr member through a ref-returning lambda, so callers can read
		/// or replace it in place.
		/// </summary>
		public MemberProxy<PyExpr> GetExprSlot()
		{
			return CreateMemberProxy<Builder, PyExpr>(this, (Builder b) => ref b.expr);
		}

		/// <summary>
		/// With an origin, building goes through Copy, which keeps the origin's operator and copy
		/// tracking. Without an origin, it calls DoubleStarExpr with the expression and collected
		/// comments. An ArgumentNullException from that call is rethrown as the builder's
		/// missing-member exception.
		/// </summary>
		protected override PyDoubleStarExpr BuildImpl()
		{
			if (this.Origin != null)
			{
				return this.Origin.Copy(
					this.expr.GetValue(),
					this.CopyTrackerToken);
			}

			try
			{
				return Language.Instance.DoubleStarExpr(
					this.expr.GetValue(),
					this.Comments);
			}
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}

#endregion

	}
	/// <summary>
	/// Node for a name=value argument, optionally preceded by a backslash punctuator.
	/// </summary>
	public class PyKwarg : PyCompound
	{
	#region Member declarations

		/// <summary>
		/// Optional: MemberValidation does not check it, so an empty option is a valid state.
		/// </summary>
		public readonly Option<PyPunctuator> BackSlash;
		public readonly PyName Name;
		public readonly PyOperator Assign;
		public readonly PyExpr Expr;

	#endregion


	#region Node definition
		
		public const string NodeName = "Kwarg";
		
		public override string GetName()
		{
			// A keyword argument is named after its keyword, taken from Name; null on an error node.
			return Name?.GetName();
		}
		
		/// <summary>
		/// Checks Name, Assign and Expr in that order and names the first null one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyName name, PyOperator assign, PyExpr expr)
		{
			string argName =
				name == null ? "Name" :
				assign == null ? "Assign" :
				expr == null ? "Expr" :
				null;

			if (argName != null)
			{
				throw new ArgumentNullException(argName, "PyKwarg must not contain null members.");
			}
			return true;
		}


		/// <summary>
		/// MemberValidation returns true or throws, so backSlash always passes through; default is
		/// never chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyKwarg(Option<PyPunctuator> backSlash, PyName name, PyOperator assign, PyExpr expr) : this(MemberValidation(name, assign, expr) ? backSlash : default, name, assign, expr, 0) { }

		[ExcludeFromCodeCoverage]
		internal PyKwarg(Option<PyPunctuator> backSlash, PyName name, PyOperator assign, PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, assign, expr) ? backSlash : default, name, assign, expr) { }

		/// <summary>
		/// The filler int separates this unchecked overload from the validating one.
		/// Deserialization uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKwarg(Option<PyPunctuator> backSlash, PyName name, PyOperator assign, PyExpr expr, int __filler)
			: base(0) {
			this.BackSlash = backSlash;
			this.Name = name;
			this.Assign = assign;
			this.Expr = expr;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyKwarg(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyName name, PyOperator assign, PyExpr expr)
			: base(ref locationInfo, false) {
			this.BackSlash = backSlash;
			this.Name = name;
			this.Assign = assign;
			this.Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected PyKwarg(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyKwarg(Sequence<PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PyKwarg(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected PyKwarg(PlainAtom node)
			: base(node) {
		}


	#endregion

	#region Compound implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Literal.Kwarg; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				// The option fills the slot itself, which covers the case where no backslash is
				// present.
				case 0: return this.BackSlash.Fill(ref slot);
				case 1: return slot.Fill(this.Name);
				case 2: return slot.Fill(this.Assign);
				case 3: return slot.Fill(this.Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

	#endregion


	#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<PyKwarg, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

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

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyKwarg>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyKwarg node, SerializerContext ctx)
			{
				// The option is written first and read first in CreateObject, matching slot order.
				node.BackSlash.Serialize(ctx);
				ctx.Write(node.Name);
				ctx.Write(node.Assign);
				ctx.Write(node.Expr);
			}
			
			protected override PyKwarg CreateObject(SerializerContext ctx)
			{
				return new PyKwarg(
					Option<PyPunctuator>.Read(ctx),
					(PyName)ctx.Read(),
					(PyOperator)ctx.Read(),
					(PyExpr)ctx.Read(),
					0);
			}
		}

		private const long uniqueKey = 638309936253109690;

	#endregion


	#region CopyNode methods

		/// <summary>
		/// backSlash is tri-state. Null keeps the current option, true sets Punctuator.BackSlash,
		/// and false produces an empty option. A null name or expr keeps the existing value; Assign
		/// is always carried over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyKwarg Copy(Nullable<bool> backSlash = null, PyName name = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyKwarg result = Language.Instance.CreateKwarg(
				(backSlash.HasValue)
					? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty
					: this.BackSlash,
                name == null ? this.Name : name,
				this.Assign,
				expr ?? this.Expr);

			TrackCopy(result, trackerTokenSource);

			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Language.Instance.CreateKwarg(
				ctx.Apply(this.BackSlash),
				ctx.Apply(this.Name),
				ctx.Apply(this.Assign),
				ctx.Apply(this.Expr));
		}

	#endregion


	#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyKwarg>
		{
			public Builder(PyKwarg origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only a present backslash is recorded, as true. An absent one leaves the
					// field null, which Copy reads as "keep the origin's empty option". Name is
					// stored straight to the field, so no SetModified call happens here.
					if (origin.BackSlash.HasValue) { this.backSlash = origin.BackSlash.HasValue; }
					this.name = origin.Name;
					this.expr.Value = origin.Expr;
				}
			}

			public override int TypeId { get { return Literal.Kwarg; } }


			private Nullable<bool> backSlash;
			public Nullable<bool> BackSlash
			{
				get { return this.backSlash; }
				set 
				{
					this.backSlash = value;
					SetModified();
				}
			}

			private PyName name;
			public PyName Name
			{
				get { return this.name; }
				set 
				{ 
					// Null is allowed once an origin exists, because Copy then falls back to the
					// origin's name.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "Name value can't be null.");
					}
					this.name = value;
					SetModified(); 
				}
			}

			private BaseBuilder.Member<PyExpr> expr;
			public PyExpr Expr
			{
				get { return this.expr.Value; }
				set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), owner: this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : PyExpr where TBuilder : BaseBuilder,IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				this.expr.SetBuilder((IAstBuilder<PyExpr>)builder, owner: this);
			}
			
			public MemberProxy<PyExpr> GetExprSlot()
			{
				return CreateMemberProxy<Builder, PyExpr>(this, (Builder b) => ref b.expr);
			}

			/// <summary>
			/// With an origin, passes the possibly-null backSlash and name to Copy, so unset
			/// members keep the origin's values.
			/// </summary>
			protected override PyKwarg BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.backSlash,
						this.name,
						this.expr.GetValue(),
						this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, backSlash may still be null and is passed through as is.
					// Any ArgumentNullException from Kwarg is rethrown as the builder's
					// missing-member exception.
					return Language.Instance.Kwarg(
						this.name,
						this.expr.GetValue(),
						this.backSlash,
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

	#endregion

	}
	/// <summary>
	/// Abstract base with no members or slots of its own; every constructor just forwards to
	/// PyCompound.
	/// </summary>
	public abstract class PyKwargOrDoubleStar : PyCompound
	{
	#region Node definition
		
		public const string NodeName = "KwargOrDoubleStar";


		/// <summary>
		/// The int only picks the non-error base constructor, which is given 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKwargOrDoubleStar(int __filler)
			: base(0) {
		}

		/// <summary>
		/// Lets a subclass choose the error flag for a located node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKwargOrDoubleStar(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected PyKwargOrDoubleStar(Sequence<PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// Always creates an error node, passing true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyKwargOrDoubleStar(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected PyKwargOrDoubleStar(PlainAtom node)
			: base(node) {
		}


	#endregion
	}
}
