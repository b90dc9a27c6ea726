/*
 * Defines JSPreDec, an immutable tree node whose operator and operand live in the readonly fields
 * of JSOperatorUnaryExpr. Unlike JSDec and JSInc, every constructor, slot, serializer and factory
 * call here takes the operator first and the operand second. The public constructors run
 * MemberValidation, which throws on a null child before any base constructor runs, while the
 * filler-int constructor skips that check and is the one deserialization uses. Copies and rewrites
 * create new nodes through JSEmit instead of changing this one, and Copy hands each result to
 * TrackCopy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public partial class JSPreDec 
    {
        ///<summary> 
        /// Last JSOperator 
        ///</summary>
        public JSOperator Dec { get { return this.Operator; } }
    }
    /// <summary>
    /// Represents PreDec javascript operator unary expr.
    /// </summary>
    public partial class JSPreDec : JSOperatorUnaryExpr
    {
        public const string NodeName = "PreDec";

        [ExcludeFromCodeCoverage]
        internal JSPreDec(JSOperator @operator, JSExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {
        }

        /// <summary>
        /// Validates that no member is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSOperator @operator, JSExpr expr)
        {
            // The operator is checked before the operand, so when both are null the exception
            // names "Operator", not JSExpr.NodeName.
            string missingMemberName = @operator == null ? "Operator" : expr == null ? JSExpr.NodeName : null;
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "JSPreDec must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature; it assigns the children
        /// without any null check, which CreateObject relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSPreDec(JSOperator @operator, JSExpr expr, int __filler)
          : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Same validation as the first constructor, for nodes that also carry source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSPreDec(JSOperator @operator, JSExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSPreDec(ref LocationInfo locationInfo, JSOperator @operator, JSExpr expr)
  : base(ref locationInfo, @operator, expr)
        {
        }

        /// <summary>
        /// This and the following constructors build nodes without children, leaving Operator and
        /// Expr unset; they serve error nodes and nodes made from raw text or a PlainAtom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSPreDec(ref LocationInfo locationInfo, bool isError)
  : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSPreDec(Sequence<PlainAtom> text)
  : base(text)
        {
        }

        /// <summary>
        /// isError is fixed to true here; NodeFactory uses this overload to make an error node from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSPreDec(ref LocationInfo locationInfo)
  : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSPreDec(PlainAtom node)
  : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.PreDec;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the operator and 1 the operand, the reverse of JSDec; any other index,
            // negative ones included, throws. SlotCount must stay 2 to match.
            if (index == 0) return slot.Fill(this.Operator);
            if (index == 1) return slot.Fill(Expr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory<JSPreDec, Builder> factory;       
        /// <summary>
        /// Provides the factory for JSPreDec nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSPreDec, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// NodeFactory for JSPreDec nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSPreDec, Builder>
        {
            protected override JSPreDec CreateErrorNode(ref LocationInfo location) { return new JSPreDec(ref location); }

            protected override JSPreDec CreateErrorNode(Sequence<PlainAtom> text) { return new JSPreDec(text); }

            /// <summary>
            /// The node becomes the builder's origin, so the builder starts from its operand and
            /// builds through Copy.
            /// </summary>
            public override Builder CreateBuilder(JSPreDec node) { return new Builder(node); }
        }

        /// <summary>
        /// Returned as the serializer Key for JSPreDec; changing it changes how this node type is
        /// identified by its serializer.
        /// </summary>
        private const long uniqueKey = 635931956091040243L;
        /// <summary>
        /// Provides the serializer delegate for JSPreDec.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSPreDec>
        {
            /// <summary>
            /// JSPreDec unique identifier.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Serialization children writing.
            /// </summary>
            protected override void WriteChildren(JSPreDec node, SerializerContext ctx)
            {
                // Operator first, then operand; CreateObject reads them back in exactly this
                // order, so both methods must change together.
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }
            /// <summary>
            /// JSPreDec creation.
            /// </summary>
            protected override JSPreDec CreateObject(SerializerContext ctx)
            {
                JSPreDec node;
                // Uses the filler constructor, so no null check runs on deserialized children.
                node = new JSPreDec((JSOperator)ctx.Read(),
                                                       (JSExpr)ctx.Read(),
                                                       0);
                return node;
            }
        }

        /// <summary>
        /// Routes the base class's untyped Copy to the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource) => Copy(expr, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public JSPreDec Copy(
            JSExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // The operator is always reused and a null expr keeps the current operand: Copy()
            // gives a new node with the same Operator and Expr, while Copy(e) swaps only the
            // operand.
            JSPreDec copiedNode = JSEmit.Instance.CreatePreDec(
                this.Operator,
            expr ?? Expr
            );
            // The copy is handed to TrackCopy with the caller's token source, which is null when
            // none is given.
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <summary>
        /// Applies the context to each child and rebuilds through JSEmit, keeping the
        /// operator-then-operand argument order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreatePreDec(
            ctx.Apply(this.Operator),
            ctx.Apply(Expr)
            );
    }
}
