/*
 * Models a Common Import Format specification made of a single literal expression as an immutable
 * syntax node. Internal constructors reject a null expression before chaining to protected
 * constructors that only assign the field, and the int-tagged overload, which the Serializer
 * calls, assigns without a check. That one member is the node's only slot and only serialized
 * child, and the only thing Copy and Replace rebuild. The nested Builder keeps the expression in a
 * Member slot that can also take a child builder, and it always emits a new node from that slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Text;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Common Import Format specification consisting of a literal expression.
    /// </summary>
    public class TdsCommonImportFormatExpr : TdsCommonImportFormatValues
    {
        /// <summary>
        /// Expression.
        /// </summary>
        public readonly TdsLiteralExpr Expr;

        /// <summary>
        /// Textual name of this node kind.
        /// </summary>
        public const string NodeName = "CommonImportFormatExpr";

        /// <summary>
        /// Value reported as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723738837369L;

        /// <summary>
        /// The null check runs inside the argument list, so a null expression throws before the
        /// field is set. The trailing 0 picks the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatExpr(TdsLiteralExpr expr)
            : this(
                  MemberValidation(expr) ? expr : default,
                  0)
        { }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdsLiteralExpr expr)
        {
            // The ArgumentNullException names "Expr" as the parameter.
            var p = expr == null ? "Expr" : null;
            if (p != null)
                throw new System.ArgumentNullException(p, "TdsCommonImportFormatExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload from the internal
        /// one-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatExpr(TdsLiteralExpr expr, int __filler)
            : base(0)
        {
            this.Expr = expr;
        }

        /// <summary>
        /// Location-carrying variant: it validates, then chains to the overload that passes false
        /// as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonImportFormatExpr(TdsLiteralExpr expr, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(expr) ? expr : default)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatExpr(ref LocationInfo locationInfo, TdsLiteralExpr expr)
            : base(ref locationInfo, false)
        {
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node for a location: isError is true and Expr is left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonImportFormatExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsCommonImportFormatExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        override protected int AstType => TdsConstants.CommonImportFormatExpr;

        /// <summary>
        /// Index 0 is the only slot; any other index throws, which matches SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        override protected int SlotCount => 1;

        static private NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read and cached in the static field; `new` hides the
        /// base Factory with a typed one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsCommonImportFormatExpr, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonImportFormatExpr, Builder>
        {
            protected override TdsCommonImportFormatExpr CreateErrorNode(ref LocationInfo location)
                => new TdsCommonImportFormatExpr(ref location);

            protected override TdsCommonImportFormatExpr CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsCommonImportFormatExpr(text);

            public override Builder CreateBuilder(TdsCommonImportFormatExpr node) => new Builder(node);
        }

        /// <summary>
        /// Returns a copy of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonImportFormatExpr Copy(TdsLiteral literal = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The new node wraps the result of Expr.Copy, which receives both the literal
            // argument, default when omitted, and the token source. The outer node is then tracked
            // separately on the next line.
            var __result = TdsEmit.Instance.CreateCommonImportFormatExpr(Expr.Copy(literal, trackerTokenSource));
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Used internally by the replacer functionality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx)
        {
            // The expression goes through ctx.Apply and TdsEmit builds the replacement node from
            // it.
            return TdsEmit.Instance.CreateCommonImportFormatExpr(ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonImportFormatExpr>
        {
            override public long Key => uniqueKey;

            override protected void WriteChildren(TdsCommonImportFormatExpr node, SerializerContext ctx)
            {
                // The single child is written here and read back first in CreateObject.
                ctx.Write(node.Expr);
            }

            override protected TdsCommonImportFormatExpr CreateObject(SerializerContext ctx)
            {
                // The read result is cast to TdsLiteralExpr, and the 0 argument skips validation.
                return new TdsCommonImportFormatExpr((TdsLiteralExpr) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonImportFormatExpr>
        {
            /// <summary>
            /// The origin's expression is written straight into the member's Value, not through the
            /// Expr property, so that setter's null check does not apply here.
            /// </summary>
            public Builder(TdsCommonImportFormatExpr origin = default) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            override public int TypeId { get { return TdsConstants.CommonImportFormatExpr; } }

            /// <summary>
            /// Holds either the expression or a builder attached through SetExprBuilder; BuildImpl
            /// reads it through GetValue.
            /// </summary>
            Member<TdsLiteralExpr> expr;
            public TdsLiteralExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // A null value is rejected, so the expression cannot be cleared through this
                    // property.
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "Expr value can't be null.");
                    this.expr.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a builder for the expression made through the given factory and bound to the
            /// expr member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the builder's own field, so the proxy reads and
            /// writes expr in place without capturing state.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetExprSlot()
                => CreateMemberProxy(this, static (b) => ref b.expr);

            /// <summary>
            /// There is no origin branch: even a builder made from an existing node emits a new
            /// node from expr.GetValue(), and no comments are passed. An ArgumentNullException from
            /// building becomes the builder's missing-member exception.
            /// </summary>
            override protected TdsCommonImportFormatExpr BuildImpl()
            {
                try { return TdsEmit.Instance.CommonImportFormatExpr(expr.GetValue()); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    } // TdsCommonImportFormatExpr
} // end namespace Miberia.T12Data.Script.Ast
