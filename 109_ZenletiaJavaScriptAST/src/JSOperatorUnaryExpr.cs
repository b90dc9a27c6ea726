using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Abstract operator on unary expressions operation.
    /// </summary>
    public abstract partial class JSOperatorUnaryExpr : JSUnaryExpr
    {
        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(
            JSOperator @operator, 
            JSExpr expr,
            int __filler
            )
            : base(0)
        {
            // Fields are assigned without null checks; the derived internal constructors run their
            // own member validation before reaching this one.
            Operator = @operator;
            Expr = expr;
        }

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(ref LocationInfo locationInfo, 
            JSOperator @operator, 
            JSExpr expr
            )
          : base(ref locationInfo, false)
        {
            // Same as the filler constructor but also carries source location; isError is passed
            // as false because both members are supplied.
            Operator = @operator;
            Expr = expr;
        }

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Protected Constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSOperatorUnaryExpr(PlainAtom node)
          : base(node)
        {
        }       

        /// <summary>
        /// Copy this JSOperatorUnaryExpr replacing JSOperatorUnaryExpr properties if non-null values are passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSOperatorUnaryExpr Copy(
            JSExpr expr = null, 
            ICopyTrackerTokenSource trackerTokenSource = null
            ) 
            => CopyOperatorUnaryExpr(
                expr, 
                trackerTokenSource
                );
    }
}
