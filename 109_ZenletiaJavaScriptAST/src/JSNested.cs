/*
 * Represents a parenthesized JavaScript expression as an immutable syntax node holding an opening
 * punctuator, the inner expression and a closing punctuator. Internal constructors check all three
 * members for null before storing them, while protected ones store members unchecked or build
 * error nodes with no members. Generic traversal sees the children through three numbered slots,
 * and the serializer writes and reads them in that same order. Modified nodes come from Copy, from
 * Replace, or from the nested Builder, whose only editable member is the inner expression.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSNested : JSExpr
    {
        #region Node Definition

        /// <summary>
        /// GetSlot, the serializer, Copy and Replace all rely on this member order, so a change
        /// here has to be made in each of them.
        /// </summary>
        public readonly JSPunctuator Lpar;
        public readonly JSExpr Expr;
        public readonly JSPunctuator Rpar;

        #endregion

        public const string NodeName = "Nested";

        /// <summary>
        /// Atomic because the parentheses already delimit Expr, so the precedence of the inner
        /// expression does not leak out of this node.
        /// </summary>
        public override Precedence Precedence
        {
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// MemberValidation runs inside the chaining call, so a null member throws before anything
        /// is stored. When it returns, it returns true, so lpar passes through unchanged. The
        /// trailing 0 selects the storing constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNested(JSPunctuator lpar, JSExpr expr, JSPunctuator rpar) : this(MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator lpar, JSExpr expr, JSPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, if lpar is present and both expr and rpar are null, the exception names
            // Expr.
            string emptyMember = lpar == null ? nameof(Lpar) : null;
            emptyMember = emptyMember ?? (expr == null ? nameof(Expr) : null);
            emptyMember = emptyMember ?? (rpar == null ? nameof(Rpar) : null);

            if (emptyMember != null) throw new ArgumentNullException(emptyMember, "JSNested must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores members without a null check. The int parameter only tells this overload apart
        /// and its value is ignored. The serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNested(JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same null check as the first constructor, but it also passes the location info to the
        /// base, with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNested(JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar) { }

        [ExcludeFromCodeCoverage]
        protected JSNested(ref LocationInfo locationInfo, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// This and the following constructors set no members, so Lpar, Expr and Rpar stay null on
        /// nodes built through them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNested(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSNested(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSNested(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSNested(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Nested; } }

        /// <summary>
        /// Indices 0 to 2 map to Lpar, Expr and Rpar. Any other index throws, which keeps this
        /// method in line with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return slot.Fill(this.Expr);
                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Node Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JSNested, Builder> Factory
        {
            // Created on first access and then reused on later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSNested, Builder>
        {
            protected override JSNested CreateErrorNode(ref LocationInfo location)
            {
                return new JSNested(ref location);
            }

            protected override JSNested CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSNested(text);
            }

            public override Builder CreateBuilder(JSNested node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serialization

        private const long uniqueKey = 635931956089321511;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSNested>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Each ctx.Read in CreateObject takes the next written value, so this write order must
            /// match the read order there.
            /// </summary>
            protected override void WriteChildren(JSNested node, SerializerContext ctx)
            {
                ctx.Write<JSPunctuator>(node.Lpar);
                ctx.Write<JSExpr>(node.Expr);
                ctx.Write<JSPunctuator>(node.Rpar);
            }

            protected override JSNested CreateObject(SerializerContext ctx)
            {
                var node = new JSNested(
                    (JSPunctuator)ctx.Read()
                    , (JSExpr)ctx.Read()
                    , (JSPunctuator)ctx.Read()
                    , 0);
                return node;
            }
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSNested>
        {
            private BaseBuilder.Member<JSExpr> expr;
			
            /// <summary>
            /// Only Expr is taken from the origin. The punctuators are not builder members; Copy in
            /// BuildImpl keeps the origin's punctuators.
            /// </summary>
            public Builder(JSNested origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return JSConstants.Nested; } }

            #region Member: Expr

            public JSExpr Expr
            {
                get { return this.expr.Value; }
                set
                {
                    // Null is rejected, so the expression cannot be cleared through this property.
                    if (value == null) throw new ArgumentNullException("value", "Expr value can't be null.");
                    expr.SetValue(value, this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<JSExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, m => ref m.expr);
            }
            #endregion
			
            /// <summary>
            /// With an origin, Copy keeps the origin's punctuators and takes the current
            /// expression; if GetValue yields null, Copy falls back to the origin's Expr. Without
            /// an origin, only the expression and Comments are passed to JSEmit. An
            /// ArgumentNullException from that call is turned into the exception built by
            /// GetMissingMemberException.
            /// </summary>
            protected override JSNested BuildImpl()
            {
                if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.Nested(expr.GetValue()
                        , Comments);
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }

        #endregion
        #region Copy Methods

        /// <summary>
        /// A null argument keeps the current value, so Copy can replace Expr but never clear it.
        /// Lpar and Rpar always come from this node, and the new node is registered through
        /// TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSNested Copy(
            JSExpr expr = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JSEmit.Instance.CreateNested(
                this.Lpar
                , expr ?? this.Expr
                , this.Rpar);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Unlike Copy, this passes every child through the replacer context, including both
        /// punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => JSEmit.Instance.CreateNested(
            ctx.Apply(this.Lpar)
            , ctx.Apply(this.Expr)
            , ctx.Apply(this.Rpar));
        #endregion
    }

}
