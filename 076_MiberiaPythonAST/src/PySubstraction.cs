/*
 * Defines an immutable subtraction node whose left operand, operator and right operand are stored
 * by the PyBinaryOperation base, with Minus as another name for Operator. The internal
 * constructors check all three children for null before chaining to the protected constructors
 * that store them. The error and text constructors create nodes without children. GetSlot exposes
 * the children by index, and Copy and CopyBinaryOperation rebuild the node through PyEmit with the
 * same operator. The nested Serializer writes and reads the children in one fixed order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public partial class PySubstraction : PyBinaryOperation
    {

        #region Children

        /// <summary>
        /// Read-only alias with no storage of its own; it returns the base Operator.
        /// </summary>
        public PyOperator Minus
        {
           get { return Operator; }
        }

        #endregion // Children

        #region Constructors

        /// <summary>
        /// Validation runs inside the chaining call and either throws or returns true, so left is
        /// always passed through unchanged once all three children are non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySubstraction(PyExpr left, PyOperator @operator, PyExpr right) 
            : this((MemberValidation(left, @operator, right)) ? left : null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
        {
            // Names only the first null child, checking Left, then Operator, then Right.
            var badArgument = 
                (left == null ? "Left" :
                (@operator == null ? "Operator" :
                (right == null ? "Right" :
                 null
                )));
            if (badArgument != null) throw new ArgumentNullException(badArgument, "PySubstraction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the int argument only separates this overload from the checked one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySubstraction(PyExpr left, PyOperator @operator, PyExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal PySubstraction(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySubstraction(
          ref LocationInfo locationInfo, 
          PyExpr left, 
          PyOperator @operator, 
          PyExpr right
        ) : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySubstraction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySubstraction(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySubstraction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySubstraction(PlainAtom node)
            : base(node)
        {
        }

        #endregion // Constructors

        #region FormattedText

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Substraction; }
        }

        /// <summary>
        /// Slots 0 to 2 are Left, Operator and Right, matching the SlotCount of 3; other indexes
        /// throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return slot.Fill(Right);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion // FormattedText
        public const string NodeName = "Substraction";

        /// <summary>
        /// Cached factory, created on first Factory access.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Identifies this node type to the serializer through Key.
        /// </summary>
        private const long uniqueKey = 637145037444474174L;

        [ExcludeFromCodeCoverage]
        public static Factory<PySubstraction, PySubstraction.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets code working on the base binary-operation type copy this node and still get a
        /// PySubstraction back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public PySubstraction Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null operands keep the current ones. For example, Copy(right: x) keeps Left and
            // Operator and replaces only Right.
            var newNode = PyEmit.Instance.CreateSubstraction(left ?? Left, Operator, right ?? Right);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the context to each child, the operator included, so a replacement may also
        /// change the operator, unlike Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSubstraction(
           ctx.Apply(Left)
           ,
           ctx.Apply(Operator)
           ,
           ctx.Apply(Right)
        );

        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<PySubstraction,PySubstraction.Builder>
        {
            protected override PySubstraction CreateErrorNode(ref LocationInfo location) { return new PySubstraction(ref location); }
            protected override PySubstraction CreateErrorNode(Sequence<PlainAtom> text) { return new PySubstraction(text); }
            public override Builder CreateBuilder(PySubstraction node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySubstraction> {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PySubstraction node, SerializerContext ctx) 
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override PySubstraction CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them; this constructor does
                // no null check on them.
                var result = new PySubstraction(
                    (PyExpr)ctx.Read(),
                    (PyOperator)ctx.Read(),
                    (PyExpr)ctx.Read(), 
                    0
                );
                return result;
            }
        }
    }
}
