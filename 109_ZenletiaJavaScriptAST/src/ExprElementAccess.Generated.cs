/*
 * Defines the syntax-tree node for a JavaScript element access, along with its serializer and a
 * mutable builder. The node holds an owner expression, an index expression and the two bracket
 * operator tokens. The validating constructors require all four members to be non-null, while the
 * deserialization and error paths skip that check. The slot accessor, the replacer and the
 * serializer all walk the members in one fixed order: owner, left bracket, index, right bracket.
 * Builders edit only the two expressions, and building from an existing node goes through Copy,
 * which keeps that node's bracket tokens.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Zenletia.JavaScript.AST {
	/// <summary>
	/// <c>ExprElementAccess</c> nodes represent element access expressions, in the form <c>E1[E2]</c>.<br />
	/// <b><c>JSParser.ExprElementAccess</c></b> builds nodes of this class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class JSExprElementAccess : JSExpr {
		/// <summary>
		/// Returns the node's <c>OwnerExpr</c> member.
		/// </summary>
		public readonly JSExpr OwnerExpr;
		/// <summary>
		/// Left bracket token; non-null for nodes made through the validating constructors, and
		/// carried over unchanged by Copy.
		/// </summary>
		public readonly JSOperator Lindex;
		/// <summary>
		/// Returns the node's <c>IndexExpr</c> member.
		/// </summary>
		public readonly JSExpr IndexExpr;
		/// <summary>
		/// Right bracket token, handled the same way as Lindex.
		/// </summary>
		public readonly JSOperator Rindex;

		/// <summary>
		/// Name of node type.
		/// </summary>
		public const string NodeName = "ExprElementAccess";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 635931956085415253L;

		// protected constructors
		[ExcludeFromCodeCoverage] internal JSExprElementAccess(JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex) : this(MemberValidation(ownerExpr, lindex, indexExpr, rindex) ? ownerExpr : null, lindex, indexExpr, rindex, 0) {}
		/// <summary>
		/// Throws ArgumentNullException naming the first null member, checked in the order
		/// OwnerExpr, Lindex, IndexExpr, Rindex, and otherwise returns true. The constructors call
		/// it inside a conditional so the check runs before they chain to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex) {
			string nullMember = ownerExpr is null ? nameof(OwnerExpr) : lindex is null ? nameof(Lindex) : indexExpr is null ? nameof(IndexExpr) : rindex is null ? nameof(Rindex) : null;
			if (nullMember != null) throw new ArgumentNullException(nullMember, string.Format("{0} must not contain null members.", "JSExprElementAccess"));
			return true;
		}
		/// <summary>
		/// Stores the members without checking them; the deserializer calls this one directly, so
		/// nulls read from the stream are not rejected here.
		/// </summary>
		[ExcludeFromCodeCoverage] protected JSExprElementAccess(JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex, int __filler) : base(0) {
			OwnerExpr = ownerExpr;
			Lindex = lindex;
			IndexExpr = indexExpr;
			Rindex = rindex;
		}
		[ExcludeFromCodeCoverage] internal JSExprElementAccess(JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ownerExpr, lindex, indexExpr, rindex) ? ownerExpr : null, lindex, indexExpr, rindex) {}
		[ExcludeFromCodeCoverage] protected JSExprElementAccess(ref LocationInfo locationInfo, JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex) : base(ref locationInfo, false) {
			OwnerExpr = ownerExpr;
			Lindex = lindex;
			IndexExpr = indexExpr;
			Rindex = rindex;
		}
		/// <summary>
		/// Sets only the location and error flag; all four members are left unset.
		/// </summary>
		[ExcludeFromCodeCoverage] protected JSExprElementAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		// protected constructors for deserialization
		[ExcludeFromCodeCoverage] protected internal JSExprElementAccess(Sequence<PlainAtom> text) : base(text) {}
		/// <summary>
		/// Builds an error node at the given location with no members set.
		/// </summary>
		[ExcludeFromCodeCoverage] protected internal JSExprElementAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage] protected JSExprElementAccess(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage] protected override int AstType => JSConstants.ExprElementAccess;

		/// <summary>
		/// Indexes 0 to 3 map to owner, left bracket, index and right bracket, and any other index
		/// throws, so SlotCount must stay 4 to match.
		/// </summary>
		[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
			return index switch {
				0 => slot.Fill(OwnerExpr),
				1 => slot.Fill(Lindex),
				2 => slot.Fill(IndexExpr),
				3 => slot.Fill(Rindex),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage] protected override int SlotCount => 4;

		/// <summary>
		/// Created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSExprElementAccess, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's current expression, so Copy can replace either
		/// expression but cannot clear it, and both bracket tokens are reused as they are. For
		/// example, Copy(indexExpr: x) gives a node with the same owner and brackets around x.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSExprElementAccess Copy(JSExpr ownerExpr = null, JSExpr indexExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			JSExprElementAccess copy = JSEmit.Instance.CreateExprElementAccess(ownerExpr ?? OwnerExpr, Lindex, indexExpr ?? IndexExpr, Rindex);
			// Links the copy to this node through TrackCopy, passing on the optional token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from all four members, each passed through the replacer context in
		/// slot order.
		/// </summary>
		[ExcludeFromCodeCoverage] 
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => JSEmit.Instance.CreateExprElementAccess(ctx.Apply(OwnerExpr), ctx.Apply(Lindex), ctx.Apply(IndexExpr), ctx.Apply(Rindex));

		/// <summary>
		/// Supplies error nodes and builders to Factory; its error nodes come from the
		/// deserialization constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSExprElementAccess, Builder> {
			protected override JSExprElementAccess CreateErrorNode(ref LocationInfo location) => new JSExprElementAccess(ref location);
			protected override JSExprElementAccess CreateErrorNode(Sequence<PlainAtom> text) => new JSExprElementAccess(text);

			public override Builder CreateBuilder(JSExprElementAccess node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JSExprElementAccess> {

			public override long Key => JSExprElementAccess.uniqueKey;

			/// <summary>
			/// Writes the children in slot order, and CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(JSExprElementAccess node, SerializerContext ctx) {
				ctx.Write(node.OwnerExpr);
				ctx.Write(node.Lindex);
				ctx.Write(node.IndexExpr);
				ctx.Write(node.Rindex);
			}

			protected override JSExprElementAccess CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, so members read from the stream bypass
				// MemberValidation.
				var node = new JSExprElementAccess((JSExpr) ctx.Read(), (JSOperator) ctx.Read(), (JSExpr) ctx.Read(), (JSOperator) ctx.Read(), 0);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public partial class Builder : CompoundBuilder<JSExprElementAccess> {
			/// <summary>
			/// Only the two expressions are seeded from origin; the bracket tokens come from origin
			/// later, when BuildImpl calls Copy.
			/// </summary>
			public Builder(JSExprElementAccess origin = null) : base(origin) {
				if (origin != null) {
					// Assigns Value directly rather than through the public setter and its null
					// check.
					this.ownerExpr.Value = origin.OwnerExpr;
					this.indexExpr.Value = origin.IndexExpr;
				}
			}

			public override int TypeId => JSConstants.ExprElementAccess;
			private BaseBuilder.Member<JSExpr> ownerExpr;
			public JSExpr OwnerExpr {
				get { return ownerExpr.Value; }
				// Rejects null, so a builder can replace an expression but not clear it.
				set { ownerExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OwnerExpr value can't be null."), this); }
			}
			public TBuilder GetOwnerExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.ownerExpr);
			public void SetOwnerExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => this.ownerExpr.SetBuilder(builder, this);
			/// <summary>
			/// Returns a proxy over the ownerExpr member, selected by a static ref-returning
			/// lambda.
			/// </summary>
			public MemberProxy<JSExpr> GetOwnerExprSlot() => CreateMemberProxy(this, static b => ref b.ownerExpr);

			private BaseBuilder.Member<JSExpr> indexExpr;
			public JSExpr IndexExpr {
				get { return indexExpr.Value; }
				set { indexExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexExpr value can't be null."), this); }
			}
			public TBuilder GetIndexExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.indexExpr);
			public void SetIndexExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => this.indexExpr.SetBuilder(builder, this);
			public MemberProxy<JSExpr> GetIndexExprSlot() => CreateMemberProxy(this, static b => ref b.indexExpr);

			protected override JSExprElementAccess BuildImpl() {
				// With an origin, builds through Copy so that both brackets, and any expression
				// left unchanged, come from the origin node.
				if (Origin != null) return Origin.Copy(ownerExpr.GetValue(), indexExpr.GetValue(), CopyTrackerToken);
				try {
					// Without an origin, only the two expressions and the comments are handed to
					// JSEmit.
					return JSEmit.Instance.ExprElementAccess(ownerExpr.GetValue(), indexExpr.GetValue(), Comments);
				} catch (ArgumentNullException ex) {
					// A missing member shows up as ArgumentNullException and is rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
