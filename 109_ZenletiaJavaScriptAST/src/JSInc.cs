/*
 * Defines JSInc, an immutable tree node whose operand and operator live in the readonly fields of
 * JSOperatorUnaryExpr. The public constructors run MemberValidation, which throws on a null child
 * before any base constructor runs, while the filler-int constructor skips that check and is the
 * one deserialization uses. Children are exposed operand first, then operator, and GetSlot, the
 * Serializer and Replace all keep that order. Copies and rewrites create new nodes through JSEmit
 * instead of changing this one, and Copy hands each result to TrackCopy.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Zenletia.JavaScript.AST
{
    public partial class JSInc
    {
        ///<summary> 
        /// Last JSOperator 
        ///</summary>
        [LastAttribute]
        public JSOperator Inc { get { return this.Operator; } }
    }

    /// <summary>
    /// Represents Inc javascript operator unary expr.
    /// </summary>
    public partial class JSInc : JSOperatorUnaryExpr
    {
        public const string NodeName = "Inc";

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes expr
        /// through; calling it in the chained argument list makes the check run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSInc(JSExpr expr, JSOperator @operator)
            : this(MemberValidation(expr, @operator) ? expr : null, @operator, 0)
        {
        }

        /// <summary>
        /// Validates that no member is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSExpr expr, JSOperator @operator)
        {
            // The operand is checked before the operator, so when both are null the exception
            // names JSExpr.NodeName, not "Operator".
            string missingMemberName = expr == null ? JSExpr.NodeName : @operator == null ? "Operator" : null;
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "JSInc must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature; it assigns the children
        /// without any null check, which CreateObject relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSInc(JSExpr expr, JSOperator @operator, int __filler)
          : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Same validation as the first constructor, for nodes that also carry source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSInc(JSExpr expr, JSOperator @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, @operator) ? expr : null, @operator)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInc(ref LocationInfo locationInfo, JSExpr expr, JSOperator @operator)
  : base(ref locationInfo, @operator, expr)
        {
        }

        /// <summary>
        /// This and the following constructors build nodes without children, leaving Operator and
        /// Expr unset; they serve error nodes and nodes made from raw text or a PlainAtom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSInc(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSInc(Sequence<PlainAtom> text)
  : base(text)
        {
        }

        /// <summary>
        /// isError is fixed to true here; NodeFactory uses this overload to make an error node from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSInc(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSInc(PlainAtom node)
  : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Inc;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the operand and 1 the operator; any other index, negative ones included,
            // throws. SlotCount must stay 2 to match.
            if (index == 0) return slot.Fill(Expr);
            if (index == 1) return slot.Fill(this.Operator);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<JSInc, Builder> factory;       
        /// <summary>
        /// Provides the factory for JSInc nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSInc, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// NodeFactory for JSInc nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSInc, Builder>
        {
            protected override JSInc CreateErrorNode(ref LocationInfo location) { return new JSInc(ref location); }

            protected override JSInc CreateErrorNode(Sequence<PlainAtom> text) { return new JSInc(text); }

            /// <summary>
            /// The node becomes the builder's origin, so the builder starts from its operand and
            /// builds through Copy.
            /// </summary>
            public override Builder CreateBuilder(JSInc node) { return new Builder(node); }
        }

        /// <summary>
        /// Returned as the serializer Key for JSInc; changing it changes how this node type is
        /// identified by its serializer.
        /// </summary>
        private const long uniqueKey = 635931956090727744L;
        /// <summary>
        /// Provides the serializer delegate for JSInc.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSInc>
        {
            /// <summary>
            /// JSInc unique identifier.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Serialization children writing.
            /// </summary>
            protected override void WriteChildren(JSInc node, SerializerContext ctx)
            {
                // Operand first, then operator; CreateObject reads them back in exactly this
                // order, so both methods must change together.
                ctx.Write(node.Expr);
                ctx.Write(node.Operator);
            }
            /// <summary>
            /// JSInc creation.
            /// </summary>
            protected override JSInc CreateObject(SerializerContext ctx)
            {
                JSInc node;
                // Uses the filler constructor, so no null check runs on deserialized children.
                node = new JSInc((JSExpr)ctx.Read(),
                                                       (JSOperator)ctx.Read(),
                                                       0);
                return node;
            }
        }

        /// <summary>
        /// Routes the base class's untyped Copy to the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr,ICopyTrackerTokenSource trackerTokenSource) => Copy(expr, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public JSInc Copy(
         JSExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null expr keeps the current operand and the operator is always reused: Copy()
            // gives a new node with the same Expr and Operator, while Copy(e) swaps only the
            // operand.
            JSInc copiedNode = JSEmit.Instance.CreateInc(
            expr ?? Expr,
                this.Operator
            );
            // The copy is handed to TrackCopy with the caller's token source, which is null when
            // none is given.
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <summary>
        /// Applies the context to each child and rebuilds through JSEmit, keeping the
        /// operand-then-operator argument order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateInc(
            ctx.Apply(Expr),
            ctx.Apply(this.Operator)
            );
    }
}
