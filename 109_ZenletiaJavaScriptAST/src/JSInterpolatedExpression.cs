/*
 * Represents an interpolated expression node made of an opening punctuator, an expression and a
 * closing punctuator, exposed to generic tree walkers through GetSlot and SlotCount in that order.
 * The internal constructors check for null children before chaining to protected constructors that
 * only store them, and the serializer uses a protected path that skips that check. The nested
 * Builder edits only the expression: with an origin node it returns a copy made through Copy,
 * otherwise it asks JSEmit for a new node. Copy and Replace also create their results through
 * JSEmit.CreateInterpolatedExpression, so derived nodes are never built with these constructors
 * directly.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using CA = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSInterpolatedExpression : JSInterpolatedContent
    {
        #region Children nodes

        /// <summary>
        /// Children are readonly and set only in constructors, so a changed node is always produced
        /// as a new instance, never by mutating this one.
        /// </summary>
        public readonly JSPunctuator IpValueStart;
        public readonly JSExpr Expr;
        public readonly JSPunctuator Rbrace;

        #endregion Children nodes

        #region Node values

        public const string NodeName = "InterpolatedExpression";

        #endregion Node values

        /// <summary>
        /// MemberValidation runs inside the constructor initializer so the null check happens
        /// before the base constructor runs; it either throws or returns true, so the conditional
        /// always passes ipValueStart through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSInterpolatedExpression(JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace) : this(MemberValidation(ipValueStart, expr, rbrace) ? ipValueStart : null, expr, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace)
        {
            // Children are checked in order and only the first null is reported: with both expr
            // and rbrace null, the exception names "Expr".
            var errParamName = ipValueStart == null? "IpValueStart" : expr == null? "Expr" : rbrace == null? "Rbrace" : null;
            if (errParamName != null) throw new System.ArgumentNullException(errParamName, "JSInterpolatedExpression must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the internal
        /// three-argument one; the serializer calls it, so deserialized children are stored without
        /// the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSInterpolatedExpression(JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace, int __filler) : base(0)
        {
            IpValueStart = ipValueStart;
            Expr = expr;
            Rbrace = rbrace;
        }

        /// <summary>
        /// Same null check as the other internal constructor, but the node keeps the supplied
        /// source location and is created with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSInterpolatedExpression(JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ipValueStart, expr, rbrace) ? ipValueStart : null, expr, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedExpression(ref LocationInfo locationInfo, JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace) : base(ref locationInfo, false)
        {
            IpValueStart = ipValueStart;
            Expr = expr;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Built from a sequence of plain atoms; the three child fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSInterpolatedExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node that carries only a location, with all children null;
        /// NodeFactory.CreateErrorNode returns this for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSInterpolatedExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInterpolatedExpression(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => JSConstants.InterpolatedExpression;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the opening punctuator, 1 the expression and 2 the closing punctuator; any
            // other index throws, so walkers must stay within 0 to SlotCount - 1.
            switch (index)
            {
                case 0: return slot.Fill(IpValueStart);
                case 1: return slot.Fill(Expr);
                case 2: return slot.Fill(Rbrace);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;

        #region Factory

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSInterpolatedExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSInterpolatedExpression, Builder>
        {
            protected override JSInterpolatedExpression CreateErrorNode(ref LocationInfo location)
            {
                return new JSInterpolatedExpression(ref location);
            }

            protected override JSInterpolatedExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSInterpolatedExpression(text);
            }

            public override Builder CreateBuilder(JSInterpolatedExpression node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serializers

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this class as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [CA::Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSInterpolatedExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSInterpolatedExpression node, SerializerContext ctx)
            {
                // Write order must match the Read order in CreateObject; swapping two writes would
                // make a read cast the wrong child and fail.
                ctx.Write(node.IpValueStart);
                ctx.Write(node.Expr);
                ctx.Write(node.Rbrace);
            }

            protected override JSInterpolatedExpression CreateObject(SerializerContext ctx)
            {
                var instance = new JSInterpolatedExpression((JSPunctuator)ctx.Read(), (JSExpr)ctx.Read(), (JSPunctuator)ctx.Read(), 0);
                return instance;
            }
        }

        private const long uniqueKey = 637602146692102300L;

        #endregion Serializers

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSInterpolatedExpression>
        {
            /// <summary>
            /// Only the expression is tracked by the builder; the punctuators are never set here
            /// and come from the origin node when copying.
            /// </summary>
            BaseBuilder.Member<JSExpr> expr;

            public Builder(JSInterpolatedExpression origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            [ExcludeFromCodeCoverage]
            public sealed override int TypeId => JSConstants.InterpolatedExpression;

            public JSExpr Expr
            {
                [ExcludeFromCodeCoverage]
                get => expr.Value;
                // Null is rejected when the value is assigned, not later at build time.
                [ExcludeFromCodeCoverage]
                set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            [ExcludeFromCodeCoverage]
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                expr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<JSExpr> GetExprSlot() => CreateMemberProxy(this, exprAccessor ?? (exprAccessor = new MemberAccessor<JSExpr, Builder>(GetExprMember)));

            private static MemberAccessor<JSExpr, Builder> exprAccessor;

            [ExcludeFromCodeCoverage]
            private static ref BaseBuilder.Member<JSExpr> GetExprMember(Builder builder) => ref builder.expr;

            [ExcludeFromCodeCoverage]
            protected override JSInterpolatedExpression BuildImpl()
            {
                // With an origin, only the expression is replaced; the punctuators are reused and
                // the copy is tracked with the builder's CopyTrackerToken.
                if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.InterpolatedExpression(expr.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null argument from the emitter is turned into the builder's missing-member
                    // exception so the caller sees which member was not supplied.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        #region Copy methods

        /// <summary>
        /// A null expr keeps the current Expr, so this method cannot produce a copy with a null
        /// expression; both punctuators are always reused, and TrackCopy links the copy to this
        /// node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSInterpolatedExpression Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = JSEmit.Instance.CreateInterpolatedExpression(IpValueStart, expr ?? Expr, Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child passes through ctx.Apply in slot order and the results are rebuilt into a new
        /// node by the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateInterpolatedExpression(ctx.Apply(IpValueStart), ctx.Apply(Expr), ctx.Apply(Rbrace));

        #endregion Copy methods
    }
}
