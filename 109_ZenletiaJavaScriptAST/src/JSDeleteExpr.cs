/*
 * Represents a JavaScript delete expression as a syntax-tree node holding the delete keyword and
 * the operand expression, both required. The internal constructors check the keyword first and
 * then the operand, throwing for whichever is null first. The tree framework reads the two
 * children as slots 0 and 1, and the Serializer writes and reads them in the same order.
 * Precedence reports the unary level for this node. The nested Builder holds the operand either as
 * a node or as a nested builder, and builds through Copy or JSEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// delete-expr
	/// 	: DELETE expr
	/// 	;
	/// </summary>
	public class JSDeleteExpr : JSExpr
	{
		/// <summary>
		/// Token created by 'DELETE' lexer tokens
		/// Matches [DELETE]
		/// </summary>
		public readonly JSKeyword Delete;

		/// <summary>
		/// The operand of delete; it must not be null for validated construction.
		/// </summary>
		public readonly JSExpr Expr;

		/// <summary>
		/// Validation runs in the constructor-chain argument before the base constructor, and it
		/// throws rather than returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSDeleteExpr(JSKeyword delete, JSExpr expr) : this(JSDeleteExpr.MemberValidation(delete, expr) ? delete : null, expr, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword delete, JSExpr expr)
		{
			// Checks the members in order, so when both are null the exception names "Delete". A
			// null operand is reported under JSExpr.NodeName.
			var message =
				delete == null ? "Delete" :
				expr == null ? JSExpr.NodeName :
			null;
			if (message != null)
				throw new ArgumentNullException(message, "JSDeleteExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only separates this signature from the internal two-argument constructor; the
		/// Serializer uses it without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSDeleteExpr(JSKeyword delete, JSExpr expr, int __filler) : base(0)
		{
			Delete = delete;
			Expr = expr;
			
		}
		
		/// <summary>
		/// Performs the same two null checks, then records the source location and marks the node
		/// as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSDeleteExpr(JSKeyword delete, JSExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, JSDeleteExpr.MemberValidation(delete, expr) ? delete : null, expr) {}

		[ExcludeFromCodeCoverage]
		protected JSDeleteExpr(ref LocationInfo locationInfo, JSKeyword delete, JSExpr expr) : base(ref locationInfo, false)
		{
			Delete = delete;
			Expr = expr;
			
		}

		[ExcludeFromCodeCoverage]
		protected JSDeleteExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal JSDeleteExpr(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Creates an error node at a location with no children assigned, for NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSDeleteExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected JSDeleteExpr(PlainAtom node) : base(node) { }

		public const string NodeName = "DeleteExpr";

		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.DeleteExpr;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword and 1 the operand; any other index, including SlotCount
			// itself, throws.
			if (index == 0) return slot.Fill(Delete);
			else if (index == 1) return slot.Fill(Expr);
			else throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Reports the unary level for this expression.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return Precedence.Unary;
			}
		}

		/// <summary>
		/// Created on first use and cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSDeleteExpr, Builder> Factory => JSDeleteExpr.factory ?? (JSDeleteExpr.factory = new JSDeleteExpr.NodeFactory());

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<JSDeleteExpr, Builder>
		{
			protected override JSDeleteExpr CreateErrorNode(ref LocationInfo location) => new JSDeleteExpr(ref location);
			protected override JSDeleteExpr CreateErrorNode(Sequence<PlainAtom> text) => new JSDeleteExpr(text);

			public override Builder CreateBuilder(JSDeleteExpr node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSDeleteExpr>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The keyword is written first and the operand second; CreateObject casts the reads
			/// back in that order.
			/// </summary>
			protected override void WriteChildren(JSDeleteExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Delete);
				ctx.Write(node.Expr);
			}

			protected override JSDeleteExpr CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked filler constructor, so null children read from the data are
				// not rejected here.
				var __res = new JSDeleteExpr((JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), 0);
				return __res;
			}
		}

		/// <summary>
		/// Factory method to create copies of this object with any number of replaced children.
		/// </summary>
		/// <param name="expr">Optional: Replaces the member in the copy with the same name.</param>
		[ExcludeFromCodeCoverage]
		public JSDeleteExpr Copy(JSExpr expr = null, Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current operand, so Copy cannot clear it; the keyword is
			// always reused.
			var _res_ = JSEmit.Instance.CreateDeleteExpr(Delete, expr ?? Expr);
			TrackCopy(_res_, trackerTokenSource);
			return _res_;
		}

		
		/// <summary>
		/// Passes both children through the replacer context and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Common.Tools.ReplacerContext ctx) =>
			JSEmit.Instance.CreateDeleteExpr(ctx.Apply(Delete), ctx.Apply(Expr))
		;

		[ExcludeFromCodeCoverage]
		public class Builder : Common.AST.CompoundBuilder<JSDeleteExpr>
		{
			/// <summary>
			/// Can be set either as a finished node through SetValue or as a nested builder through
			/// SetBuilder.
			/// </summary>
			Common.AST.BaseBuilder.Member<JSExpr> expr;

			public Builder(JSDeleteExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Always takes the origin's operand, because it is a required member.
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => JSConstants.DeleteExpr;

			/// <summary>
			/// The setter rejects null at once, so a missing operand only shows up at build time
			/// when nothing was ever set.
			/// </summary>
			public JSExpr Expr { get => expr.Value; set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
			public TBuilder GetExprBuilder<TNode, TBuilder>(Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : Common.AST.BaseBuilder, Common.AST.IAstBuilder<TNode> { return GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr); }
			public void SetExprBuilder<TNode>(Common.AST.IAstBuilder<TNode> builder) where TNode : JSExpr { expr.SetBuilder(builder, this); }
			/// <summary>
			/// Gives callers a proxy over the expr field itself, so writes through it change this
			/// builder's member.
			/// </summary>
			public Common.AST.MemberProxy<JSExpr> GetExprSlot() { return CreateMemberProxy<Builder, JSExpr>(this, (Builder builder) => ref builder.expr); }

			/// <summary>
			/// With an origin, the operand goes through Copy, where null keeps the original.
			/// Without one, JSEmit creates the node, and an ArgumentNullException for a missing
			/// operand is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override JSDeleteExpr BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(expr.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						return JSEmit.Instance.DeleteExpr(expr.GetValue() , Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		const long uniqueKey = 635931956084634010;
		static JSDeleteExpr.NodeFactory factory;

	}
}
