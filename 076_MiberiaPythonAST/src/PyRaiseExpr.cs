/*
 * Defines an immutable compound node with a required child Expr and an optional child FromExpr
 * held in an Option. Constructors validate only Expr. The slot, serializer and Replace paths
 * handle FromExpr through Option helpers rather than direct casts. The nested Builder stores each
 * child in a Member that can hold either a finished node or a nested builder. BuildImpl builds any
 * pending FromExpr builder before passing the values to Copy or to PyEmit.RaiseExpr.
 */
#pragma warning disable 1591

namespace Miberia.Python.AST {
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

public partial class PyRaiseExpr : PyCompound {
	public readonly PyExpr Expr;
	public readonly Option<PyFromExpr> FromExpr;
	new public const string NodeName = "RaiseExpr";
	static NodeFactory factory = null;
	const long uniqueKey = 637823563876769897L;
	[ExcludeFromCodeCoverage]
	internal PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr) : this(MemberValidation(expr) ? expr : null, fromExpr, 0) {}
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PyExpr expr) {
		var param = expr == null ? "Expr" : null;
		if (param != null) throw new ArgumentNullException(param, $"{nameof(PyRaiseExpr)} must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr, int __filler) : base(0)	{
		Expr = expr;
		FromExpr = fromExpr;
	}
	[ExcludeFromCodeCoverage]
	internal PyRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null, fromExpr) {}
	[ExcludeFromCodeCoverage]
	protected PyRaiseExpr(ref LocationInfo locationInfo, PyExpr expr, Option<PyFromExpr> fromExpr) : base(ref locationInfo, false) {
		Expr = expr;
		FromExpr = fromExpr;
	}
	[ExcludeFromCodeCoverage]
	protected PyRaiseExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyRaiseExpr(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyRaiseExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyRaiseExpr(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get => PyConstants.RaiseExpr; }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0) return slot.Fill((ICompound)Expr);
		// Index 1 is handed to Option.Fill, which decides how an empty FromExpr is reported;
		// SlotCount stays 2 either way.
		if (index == 1) return FromExpr.Fill(ref slot);
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get => 2; }
	[ExcludeFromCodeCoverage]
	new public static Factory<PyRaiseExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
	[ExcludeFromCodeCoverage]
	public PyRaiseExpr Copy(PyExpr expr = null, Option<PyFromExpr>? fromExpr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = PyEmit.Instance.CreateRaiseExpr(expr ?? Expr, fromExpr ?? FromExpr);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateRaiseExpr(ctx.Apply(Expr), ctx.Apply(FromExpr));

	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<PyRaiseExpr, Builder> {
		protected override PyRaiseExpr CreateErrorNode(ref LocationInfo location) => new PyRaiseExpr(ref location);
		protected override PyRaiseExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyRaiseExpr(text);
		public override Builder CreateBuilder(PyRaiseExpr node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyRaiseExpr> {
		public override long Key => uniqueKey;
		protected override void WriteChildren(PyRaiseExpr node, SerializerContext ctx) {
			ctx.Write<PyExpr>(node.Expr);
			// The optional child serializes itself after Expr, and CreateObject reads it back in
			// that position with Option<PyFromExpr>.Read.
			node.FromExpr.Serialize(ctx);
		}
		protected override PyRaiseExpr CreateObject(SerializerContext ctx) {
			// The filler constructor is used, so a deserialized Expr skips the null check.
			var result =  new PyRaiseExpr(
				(PyExpr)ctx.Read(),
				Option<PyFromExpr>.Read(ctx),
				0);
			return result;
		}
	}

	[ExcludeFromCodeCoverage]
	new public class Builder : Zenletia.Common.AST.CompoundBuilder<PyRaiseExpr> {
		// Members
		Member<PyExpr> expr;
		Member<PyFromExpr> fromExpr;

		public Builder(PyRaiseExpr origin = null) : base(origin) {
			if (origin != null) {
				expr.Value = origin.Expr;
				// FromExpr is copied only when the origin has a value, leaving the member unset
				// for an empty Option.
				if (origin.FromExpr.HasValue) fromExpr.Value = origin.FromExpr.Value;
			}
		}
		public override Int32 TypeId { get => PyConstants.RaiseExpr; }

		public PyExpr Expr {
			get => expr.Value;
			// Expr refuses null whether or not an origin is set, while the FromExpr setter below
			// accepts null.
			set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
		}
		/// <summary>
		/// These three members let a caller work on Expr through a nested builder or a slot proxy
		/// instead of assigning a finished node.
		/// </summary>
		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>	GetBuilder(factory, ref expr);
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr => expr.SetBuilder(builder, this);
		public MemberProxy<PyExpr> GetExprSlot() => CreateMemberProxy(this, x => ref x.expr);

		public PyFromExpr FromExpr {
			get => fromExpr.Value;
			set => fromExpr.SetValue(value, this);
		}
		/// <summary>
		/// These mirror the Expr accessors for the optional child, and the constraint requires
		/// TNode to be a PyFromExpr.
		/// </summary>
		public TBuilder GetFromExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFromExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>	GetBuilder(factory, ref fromExpr);
		public void SetFromExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFromExpr => fromExpr.SetBuilder(builder, this);
		public MemberProxy<PyFromExpr> GetFromExprSlot() => CreateMemberProxy(this, x => ref x.fromExpr);

		protected override PyRaiseExpr BuildImpl() {
			// A pending FromExpr builder takes precedence over a stored value. The result is
			// always wrapped by Option.New, so Copy never falls back to the origin's FromExpr; the
			// value seeded in the builder's constructor carries it over instead.
			if (Origin != null) return Origin.Copy(expr.GetValue(), Option.New(((IBuilder<PyFromExpr>)fromExpr.Builder)?.Build() ?? fromExpr.Value), CopyTrackerToken);
			try {
				// This is the same choice between a built child and a stored value, but here the
				// node is created from scratch with no origin.
				var result = PyEmit.Instance.RaiseExpr(expr.GetValue(), ((IBuilder<PyFromExpr>)fromExpr.Builder)?.Build() ?? fromExpr.Value);
				return result;
			}
			catch (ArgumentNullException ex) {
				// Any ArgumentNullException from PyEmit.RaiseExpr is rethrown as the builder's
				// missing-member exception.
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}

#pragma warning restore 1591
