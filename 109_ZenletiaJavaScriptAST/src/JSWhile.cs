/*
 * Represents a JavaScript while statement as an immutable node holding the keyword, both
 * parentheses, the condition and the body. It exposes the condition and body through IJSLoop so
 * loop kinds can be handled alike. Validating constructors reject any null member before
 * assignment, while the other constructors build error, deserialized or converted nodes without
 * checks. The five children are reachable by slot index in source order. Copy and Replace rebuild
 * the node through JSEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
	/// Node JSWhile
	/// </summary>
    public partial class JSWhile : JSStat, IJSLoop
    {
        /// <summary>
        /// Children in source order: `while`, `(`, condition, `)`, body; GetSlot and the serializer
        /// use the same order.
        /// </summary>
        public readonly JSKeyword While;
        public readonly JSPunctuator Lpar;
        public readonly JSExpr Expr;
        public readonly JSPunctuator Rpar;
        public readonly JSStat Body;
        new public const string NodeName = "While";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 635931956092133994L;

        JSExpr IJSLoop.Expr
        {
            get { return Expr; }
        }

        JSStat IJSLoop.Body
        {
            get { return Body; }
        }

        /// <summary>
        /// The interface copy passes no tracker token source, so TrackCopy receives null.
        /// </summary>
        IJSLoop IJSLoop.Copy(JSExpr expr, JSStat body)
        {
            return Copy(expr, body, null);
        }

        /// <summary>
        /// Creator
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal JSWhile(JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body)
            : this(MemberValidation(@while, lpar, expr, rpar, body) ? @while : null, lpar, expr, rpar, body, 0)
        {
        }

		/// <summary>
		/// Members validation
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body)
        {
            // Returns the name of the first null member in source order. The constructors call
            // this inside their `this(...)` arguments, so it throws before any field is set.
            // Because it only returns true, the `: null` branch in the callers is never used.
            string name = @while == null ? NodeName : lpar == null ? "Lpar" :  expr == null ? "Expr" : rpar == null ? "Rpar" :  body == null ? "Body" :  null;
            if (name != null)
                throw new ArgumentNullException(name, "JSWhile must not contain null members.");
            return true;
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSWhile(JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body, int __filler)
            : base(0)
        {
            // Unchecked assignment: the creator reaches it after MemberValidation, and the
            // serializer calls it directly.
            While = @while;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            Body = body;
        }

		/// <summary>
		/// Creator
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSWhile(JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@while, lpar, expr, rpar, body)  ? @while : null, lpar, expr, rpar, body)
        {
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected JSWhile(ref LocationInfo locationInfo, JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body)
            : base(ref locationInfo, false)
        {
            // Same assignment, but the base also stores the location with isError false.
            While = @while;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            Body = body;
        }

		/// <summary>
		/// Protected constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSWhile(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

		/// <summary>
		/// Creates an error node
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal JSWhile(Sequence<PlainAtom> text)
            : base(text)
        {
        }

		/// <summary>
		/// Deserialization purposes only
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal JSWhile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		/// <summary>
		/// Initializes node from ast tree
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected JSWhile(PlainAtom node)
            : base(node)
        {
        }

		/// <summary>
		/// Ast type for subtree recognition
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
        {
            // Same constant as Builder.TypeId.
            get { return JSConstants.While; }
        }

		/// <summary>
		/// Indexer to Slot Information
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 4 follow source order and match SlotCount of 5; for example, index 2
            // yields the condition Expr, and index 5 throws.
            switch (index)
            {
                case 0: return slot.Fill(While);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Expr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(Body);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		/// <summary>
		/// Valid slots count
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 5; }
        }

		/// <summary>
		/// Factory to create the node from another node
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<JSWhile, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

		/// <summary>
		/// Copies node
		/// </summary>
		[ExcludeFromCodeCoverage]
        public JSWhile Copy(JSExpr expr = null, JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current condition or body, and the keyword and parentheses
            // always come from this node; for example, Copy(body: newBody) keeps Expr and swaps
            // only the body.
            var result = JSEmit.Instance.CreateWhile(While, Lpar, expr ?? Expr, Rpar, body ?? Body);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

		/// <summary>
		/// Replaces sub nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateWhile(ctx.Apply(While), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar), ctx.Apply(Body));
    }
}
