// PyUnaryOperation.cs
// <Generated>
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Collections = System.Collections;
using Immutable = System.Collections.Immutable;
using Zenletia.Common.AST;
namespace Miberia.Python.AST
{
    /// <summary>Interface-abstract node for PyUnaryOperation.</summary>
    public abstract class PyUnaryOperation : PyExpr
    {
        /// <summary>
        /// The operator and operand are shared by all unary-operation subclasses; each subclass
        /// defines the slots and serialization.
        /// </summary>
        public readonly PyOperator Operator;
        public readonly PyExpr Expr;
        public const string NodeName = "UnaryOperation";
        /// <summary>Abstract copy method</summary>
        [ExcludeFromCodeCoverage]
        protected abstract PyUnaryOperation CopyUnaryOperation(
            PyExpr expr,
            ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>Child List tool constructor.  Assumes the tool has already calculated the correct filler</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(PyOperator @operator,
                PyExpr expr,
                int __filler
            ) : base(0)
        {
            // Fields are set without checks; subclasses validate before calling this constructor.
            this.Operator = @operator;
            this.Expr = expr;
        }

        /// <summary>Token constructor.  Provides null values for all owned children.  Checks to see that the input list has at most one child to preserve the lexer/parser optimization that produces lists only when more than one child is present.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(
            ref LocationInfo locationInfo
            , PyOperator @operator
            , PyExpr expr
            ) : base(ref locationInfo, false)
        {
            this.Operator = @operator;
            this.Expr = expr;
        }

        /// <summary>Error constructor: Provide a minimal dignostics diagnostics  inside the error node, even null. This should not be used to supress diagnostics.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(ref LocationInfo locationInfo, bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Text-sequence constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Serializer constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>Shifting constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyUnaryOperation(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Only the operand can be replaced through this method; the operator is left to the
        /// subclass's copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyUnaryOperation Copy(
            PyExpr expr = null
            , ICopyTrackerTokenSource trackerTokenSource = null) => CopyUnaryOperation(expr, trackerTokenSource);

    }
}
// </Generated>
