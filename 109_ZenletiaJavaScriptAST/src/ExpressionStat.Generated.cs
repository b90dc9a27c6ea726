/*
 * Defines the syntax-tree node for a JavaScript expression statement, along with its serializer
 * and builder. The node holds one required expression and an optional trailing semicolon. Only the
 * expression is checked for null on construction, and an empty semicolon option is a normal state.
 * Copy and the builder expose the semicolon as a nullable bool: null keeps the current choice,
 * true adds a semicolon and false removes it. Slots and serialized data both list the expression
 * first and the semicolon second.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;

namespace Zenletia.JavaScript.AST {
	/// <summary>
	/// <c>ExpressionStat</c> nodes represent expression statements.<br />
	/// This kind of statement allows a valid expression to be a statement.<br />
	/// <b><c>JSParser.ExpressionStat</c></b> builds nodes of this class.
	/// </summary>
	/// <example>Here is an example of an expression as a statement:
	/// <code>
	/// foo.select(4);
	/// </code>
	/// </example>
	[ExcludeFromCodeCoverage]
	public partial class JSExpressionStat : JSStat {
		/// <summary>
		/// Returns the node's <c>Expr</c> member.
		/// </summary>
		public readonly JSExpr Expr;
		/// <summary>
		/// Optional semicolon token, empty when the statement ends without one.
		/// </summary>
		public readonly Option<JSPunctuator> Semicolon;

		/// <summary>
		/// Name of node type.
		/// </summary>
		public const string NodeName = "ExpressionStat";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 635931956085102757L;

		// protected constructors
		[ExcludeFromCodeCoverage] internal JSExpressionStat(JSExpr expr, Option<JSPunctuator> semicolon) : this(MemberValidation(expr) ? expr : null, semicolon, 0) {}
		/// <summary>
		/// Throws ArgumentNullException naming Expr when it is null, and otherwise returns true;
		/// the semicolon is not checked because an empty option is valid.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSExpr expr) {
			string nullMember = expr is null ? nameof(Expr) : null;
			if (nullMember != null) throw new ArgumentNullException(nullMember, string.Format("{0} must not contain null members.", "JSExpressionStat"));
			return true;
		}
		/// <summary>
		/// Stores the members without validation; the deserializer calls this one directly.
		/// </summary>
		[ExcludeFromCodeCoverage] protected JSExpressionStat(JSExpr expr, Option<JSPunctuator> semicolon, int __filler) : base(0) {
			Expr = expr;
			Semicolon = semicolon;
		}
		[ExcludeFromCodeCoverage] internal JSExpressionStat(JSExpr expr, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null, semicolon) {}
		[ExcludeFromCodeCoverage] protected JSExpressionStat(ref LocationInfo locationInfo, JSExpr expr, Option<JSPunctuator> semicolon) : base(ref locationInfo, false) {
			Expr = expr;
			Semicolon = semicolon;
		}
		[ExcludeFromCodeCoverage] protected JSExpressionStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		// protected constructors for deserialization
		[ExcludeFromCodeCoverage] protected internal JSExpressionStat(Sequence<PlainAtom> text) : base(text) {}
		/// <summary>
		/// Builds an error node carrying only a location; the members are left unset.
		/// </summary>
		[ExcludeFromCodeCoverage] protected internal JSExpressionStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage] protected JSExpressionStat(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage] protected override int AstType => JSConstants.ExpressionStat;

		/// <summary>
		/// Slot 0 is the expression, and slot 1 is delegated to the option, which fills the slot
		/// from its own state. Any other index throws, in line with SlotCount 2.
		/// </summary>
		[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(Expr);
			else if (index == 1) return Semicolon.Fill(ref slot);
			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage] protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<JSExpressionStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public JSExpressionStat Copy(JSExpr expr = null, bool? semicolon = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			// Null keeps the current option, true uses Punctuator.Semicolon and false gives
			// Option.Empty. For example, for a statement without a semicolon, Copy(semicolon:
			// true) adds one, while Copy() leaves it bare.
			JSExpressionStat copy = JSEmit.Instance.CreateExpressionStat(expr ?? Expr, semicolon.HasValue ? semicolon.Value ? (Option<JSPunctuator>) Punctuator.Semicolon : Option.Empty : Semicolon);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => JSEmit.Instance.CreateExpressionStat(ctx.Apply(Expr), ctx.Apply(Semicolon));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<JSExpressionStat, Builder> {
			protected override JSExpressionStat CreateErrorNode(ref LocationInfo location) => new JSExpressionStat(ref location);
			protected override JSExpressionStat CreateErrorNode(Sequence<PlainAtom> text) => new JSExpressionStat(text);

			public override Builder CreateBuilder(JSExpressionStat node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<JSExpressionStat> {

			public override long Key => JSExpressionStat.uniqueKey;

			/// <summary>
			/// Writes the expression first, then the option, which serializes itself; CreateObject
			/// reads them back in the same order.
			/// </summary>
			protected override void WriteChildren(JSExpressionStat node, SerializerContext ctx) {
				ctx.Write(node.Expr);
				node.Semicolon.Serialize(ctx);
			}

			protected override JSExpressionStat CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, so values read from the stream are not validated.
				var node = new JSExpressionStat((JSExpr) ctx.Read(), Option<JSPunctuator>.Read(ctx), 0);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public partial class Builder : CompoundBuilder<JSExpressionStat> {
			public Builder(JSExpressionStat origin = null) : base(origin) {
				if (origin != null) {
					this.expr.Value = origin.Expr;
					// Sets the flag only when origin has a semicolon, and then always to true.
					// Otherwise it stays null, which the Copy call in BuildImpl treats as keeping
					// the current option, so an origin without a semicolon stays without one
					// unless Semicolon is set.
					if(origin.Semicolon.HasValue) this.semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => JSConstants.ExpressionStat;
			private BaseBuilder.Member<JSExpr> expr;
			public JSExpr Expr {
				get { return expr.Value; }
				set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.expr);
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr => this.expr.SetBuilder(builder, this);
			public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy(this, static b => ref b.expr);

			private bool? semicolon;
			public bool? Semicolon {
				get { return semicolon; }
				// Marks the builder as modified directly, because this plain nullable bool has no
				// Member wrapper to do it.
				set { semicolon = value; SetModified(); }
			}

			protected override JSExpressionStat BuildImpl() {
				// With an origin, Copy applies the three-way semicolon rule described on Copy.
				if (Origin != null) return Origin.Copy(expr.GetValue(), semicolon, CopyTrackerToken);
				try {
					// Without an origin, the nullable flag is passed to JSEmit unchanged, together
					// with the expression and comments.
					return JSEmit.Instance.ExpressionStat(expr.GetValue(), semicolon, Comments);
				} catch (ArgumentNullException ex) {
					// A missing expression shows up as ArgumentNullException and is rethrown
					// through GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
