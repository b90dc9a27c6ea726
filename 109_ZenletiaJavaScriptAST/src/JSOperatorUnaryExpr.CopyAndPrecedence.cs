using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Represents operator on unary javascript expression operation.
    /// </summary>
    public abstract partial class JSOperatorUnaryExpr : JSUnaryExpr
    {
        /// <summary>
        /// Hides nothing in derived classes by itself; each concrete node declares its own
        /// NodeName, so lookups through a derived type see that one.
        /// </summary>
        public const string NodeName = "OperatorUnaryExpr";

        /// <summary>
        /// Operator value.
        /// </summary>
        public readonly JSOperator Operator;
        /// <summary>
        /// JSExpr value.
        /// </summary>
        public readonly JSExpr Expr;

        /// <summary>
        /// Copy this operator JS unary expr replacing it's properties if non-null values are passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// JavaScript expression's precedence.
        /// </summary>
        public override Precedence Precedence => Precedence.Unary;
    }
}
