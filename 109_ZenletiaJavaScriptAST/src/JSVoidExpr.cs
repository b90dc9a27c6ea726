/*
 * Represents a JavaScript `void` expression as an immutable syntax node that holds a keyword token
 * and an operand expression. The creator constructors validate that no member is null and then
 * chain to protected constructors, which assign without checks. The other protected and internal
 * constructors build error nodes, deserialized nodes or nodes converted from other trees. The two
 * children are reached through numbered slots. Copy and Replace rebuild the node through JSEmit,
 * and Copy also records the copy with TrackCopy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
	/// Node VoidExpr
	/// </summary>
    public partial class JSVoidExpr : JSExpr
    {
        public readonly JSKeyword Void;
        public readonly JSExpr Expr;
        new public const string NodeName = "VoidExpr";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 635931956091977755L;

        /// <summary>
        /// Reports unary precedence, the level at which `void x` binds its operand.
        /// </summary>
        public override Precedence Precedence
        {
            get { return Precedence.Unary; }
        }

        /// <summary>
        /// Creator
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal JSVoidExpr(JSKeyword @void, JSExpr expr)
            : this(MemberValidation(@void, expr) ? @void : null, expr, 0)
        {
        }

		/// <summary>
		/// Members validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSKeyword @void, JSExpr expr)
        {
            // Picks the name of the first null member, checking the keyword before the operand;
            // when both are set the name stays null and validation passes. Callers evaluate this
            // inside the `this(...)` argument list, so the exception is thrown before any field is
            // assigned. Because the method only returns true, the `? @void : null` branch in the
            // callers never yields null.
            string name = @void == null ? "Void" : expr == null ? JSExpr.NodeName :  null;
            if (name != null)
                throw new ArgumentNullException(name, "JSVoidExpr must not contain null members.");
            return true;
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSVoidExpr(JSKeyword @void, JSExpr expr, int __filler)
            : base(0)
        {
            // This overload assigns without checks; the validating creator reaches it only after
            // MemberValidation, while the serializer calls it directly with values read from the
            // stream.
            Void = @void;
            Expr = expr;
        }

		/// <summary>
		/// Creator
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSVoidExpr(JSKeyword @void, JSExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@void, expr)  ? @void : null, expr)
        {
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected JSVoidExpr(ref LocationInfo locationInfo, JSKeyword @void, JSExpr expr)
            : base(ref locationInfo, false)
        {
            // Same assignment as the filler overload, but the base also receives the source
            // location and an isError flag of false.
            Void = @void;
            Expr = expr;
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSVoidExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

		/// <summary>
		/// Creates an error node
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal JSVoidExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		/// <summary>
		/// Deserialization purposes only
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal JSVoidExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		/// <summary>
		/// Initializes node from ast tree
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected JSVoidExpr(PlainAtom node)
            : base(node)
        {
        }

		/// <summary>
		/// Ast type for subtree recognition
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
        {
            // Same constant as Builder.TypeId, so a node and its builder report one type.
            get { return JSConstants.VoidExpr; }
        }

		/// <summary>
		/// Indexer to Slot Information
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the operand, matching SlotCount of 2 and the order
            // the serializer writes; any other index throws.
            if (index == 0) return slot.Fill(Void); else if(index == 1) return slot.Fill(Expr); else throw new ArgumentException("Index out of bounds");
        }

		/// <summary>
		/// Valid slots count
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 2; }
        }

		/// <summary>
		/// Factory to create the node from another node
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<JSVoidExpr, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

		/// <summary>
		/// Copies node
		/// </summary>
		[ExcludeFromCodeCoverage]
        public JSVoidExpr Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current operand, so Copy cannot clear it; the keyword is
            // always reused from this node.
            var result = JSEmit.Instance.CreateVoidExpr(Void, expr ?? Expr);
            // Links this node to the copy, using the token source when one is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

		/// <summary>
		/// Replaces sub nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateVoidExpr(ctx.Apply(Void), ctx.Apply(Expr));
    }
}
