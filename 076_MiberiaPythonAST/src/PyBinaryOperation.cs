/*
 * Abstract base for binary expression nodes holding a left operand, an operator and a right
 * operand. Subclasses implement CopyBinaryOperation, and the public Copy forwards to it. Neither
 * copy method takes an operator argument. The member-assigning constructors set all three fields
 * without null checks, while the error forms leave them unset.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public abstract class PyBinaryOperation : PyExpr
    {
        public readonly PyExpr Left;
        public readonly PyOperator Operator;
        public readonly PyExpr Right;
        public const string NodeName = "BinaryOperation";
        [ExcludeFromCodeCoverage]
        protected abstract PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Null left or right arguments go to the subclass unchanged, and the subclass decides what
        /// they mean.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBinaryOperation Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = default) => CopyBinaryOperation(left, right, trackerTokenSource);
        [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(PyExpr left, PyOperator @operator, PyExpr right, int __filler) :
            base(0)
        {
            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }
        [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
            : base(ref locationInfo, false)
        {
            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }
        [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(Sequence<PlainAtom> text) : base(text)
        { }
         /// <summary>
         /// Passes true to the base, marking an error node whose Left, Operator and Right stay
         /// null.
         /// </summary>
         [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyBinaryOperation(PlainAtom node) : base(node) { }

    }
}
