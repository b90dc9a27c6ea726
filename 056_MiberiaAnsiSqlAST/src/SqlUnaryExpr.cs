/*
 * Abstract base for unary expressions, holding an operator token and a single operand in readonly
 * fields set by the protected constructors. Copy forwards to the subclass's CopyUnaryExpr, so
 * callers holding the base type get a copy of the concrete type. Accept passes the operator text
 * and the operand to a value-expression visitor. The error and text constructors leave both fields
 * null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlUnaryExpr : SqlExpr
    {
        public readonly SqlOperator Operator;
        public readonly SqlExpr Expr;
        public const string NodeName = "UnaryExpr";

        [ExcludeFromCodeCoverage]
        protected abstract SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The null-conditional access passes null text for error nodes that have no operator,
        /// instead of throwing.
        /// </summary>
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
            => visitor.Unary(Operator?.Text, Expr);
        protected internal override Precedence Precedence => Precedence.Unary;

        [ExcludeFromCodeCoverage]
        public SqlUnaryExpr Copy( SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = default)
            => CopyUnaryExpr(expr, trackerTokenSource);

        /// <summary>
        /// The int only tells this overload apart from the located constructor. Both parts are
        /// stored without any null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(SqlOperator @operator, SqlExpr expr, int __filler) 
            : base(0)
        {
            this.Operator = @operator;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            this.Operator = @operator;
            Expr = expr;
        }

        /// <summary>
        /// Lets subclasses choose the error flag, with Operator and Expr left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(Sequence<PlainAtom> text) 
            : base(text) {}
        /// <summary>
        /// Always marks the node as an error, with only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlUnaryExpr(PlainAtom node) 
            : base(node) { }
    }
}
