/*
 * Defines JSDec, an immutable tree node whose operand and operator live in the readonly fields of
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
    public partial class JSDec
    {
        ///<summary> 
        /// Last JSOperator 
        ///</summary>
        [LastAttribute]
        public JSOperator Dec { get { return this.Operator; } }
    }

    /// <summary>
    /// Represents Dec javascript operator unary expr.
    /// </summary>
    public partial class JSDec : JSOperatorUnaryExpr
    {
        public const string NodeName = "Dec";

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes expr
        /// through; calling it in the chained argument list makes the check run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSDec(JSExpr expr, JSOperator @operator)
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
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "JSDec must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature; it assigns the children
        /// without any null check, which CreateObject relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSDec(JSExpr expr, JSOperator @operator, int __filler)
          : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Same validation as the first constructor, for nodes that also carry source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSDec(JSExpr expr, JSOperator @operator, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, @operator) ? expr : null, @operator)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSDec(ref LocationInfo locationInfo, JSExpr expr, JSOperator @operator)
  : base(ref locationInfo, @operator, expr)
        {
        }

        /// <summary>
        /// This and the following constructors build nodes without children, leaving Operator and
        /// Expr unset; they serve error nodes and nodes made from raw text or a PlainAtom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSDec(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSDec(Sequence<PlainAtom> text)
  : base(text)
        {
        }

        /// <summary>
        /// isError is fixed to true here; NodeFactory uses this overload to make an error node from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSDec(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSDec(PlainAtom node)
  : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Dec;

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
        private static Factory<JSDec, Builder> factory;       
        /// <summary>
        /// Provides the factory for JSDec nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSDec, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// NodeFactory for JSDec nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSDec, Builder>
        {
            protected override JSDec CreateErrorNode(ref LocationInfo location) { return new JSDec(ref location); }

            protected override JSDec CreateErrorNode(Sequence<PlainAtom> text) { return new JSDec(text); }

            /// <summary>
            /// The node becomes the builder's origin, so the builder starts from its operand and
            /// builds through Copy.
            /// </summary>
            public override Builder CreateBuilder(JSDec node) { return new Builder(node); }
        }

        /// <summary>
        /// Returned as the serializer Key for JSDec; changing it changes how this node type is
        /// identified by its serializer.
        /// </summary>
        private const long uniqueKey = 635931956090883992L;
        /// <summary>
        /// Provides the serializer delegate for JSDec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSDec>
        {
            /// <summary>
            /// JSDec unique identifier.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Serialization children writing.
            /// </summary>
            protected override void WriteChildren(JSDec node, SerializerContext ctx)
            {
                // Operand first, then operator; CreateObject reads them back in exactly this
                // order, so both methods must change together.
                ctx.Write(node.Expr);
                ctx.Write(node.Operator);
            }
            /// <summary>
            /// JSDec creation.
            /// </summary>
            protected override JSDec CreateObject(SerializerContext ctx)
            {
                JSDec node;
                // Uses the filler constructor, so no null check runs on deserialized children.
                node = new JSDec((JSExpr)ctx.Read(),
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
        public JSDec Copy(
         JSExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null expr keeps the current operand and the operator is always reused: Copy()
            // gives a new node with the same Expr and Operator, while Copy(e) swaps only the
            // operand.
            JSDec copiedNode = JSEmit.Instance.CreateDec(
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
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateDec(
            ctx.Apply(Expr),
            ctx.Apply(this.Operator)
            );
    }
}
