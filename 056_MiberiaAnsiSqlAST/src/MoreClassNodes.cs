/*
 * Declares two abstract bases for binary expressions: one holds the left operand, the operator
 * token and the right operand, and a second layer derives from it and only forwards its
 * constructors. Copying is a template method: the public Copy hands optional replacement operands
 * to an abstract hook that each subclass implements. Visiting becomes a single visitor.Binary call
 * that carries the operator text and both operands.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST 
{
    public abstract class SqlEvaluationOperation: SqlBinaryOperation
    {
        public const string NodeName = "EvaluationOperation";

        [ExcludeFromCodeCoverage]
        protected abstract SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SqlEvaluationOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Forwards unchanged; how a null operand is treated is decided by the subclass
            // override.
            return CopyEvaluationOperation(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {}
        
        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// A location-only constructor always makes an error node, because it passes isError as
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlEvaluationOperation(PlainAtom node)
            : base(node)
        {}
    }

    public abstract class SqlBinaryOperation: SqlExpr
    {
        /// <summary>
        /// These three fields are readonly and are assigned only by the two constructors that take
        /// members; the error, text and node constructors leave them null.
        /// </summary>
        public readonly SqlExpr Left;
        public readonly SqlOperator Operator;
        public readonly SqlExpr Right;

        public const string NodeName = "BinaryOperation";

        [ExcludeFromCodeCoverage]
        protected abstract SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Operator?.Text gives null when there is no operator token. Each operand cast throws
        /// InvalidCastException if the operand does not implement IValueExpressionShape, while a
        /// null operand passes through as null.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor) => visitor.Binary(Operator?.Text, (IValueExpressionShape)Left, (IValueExpressionShape)Right);

        [ExcludeFromCodeCoverage]
        public SqlBinaryOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyBinaryOperation(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(0)
        {
            Left = left;
            Operator = @operator;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, false)
        {
            Left = left;
            Operator = @operator;
            Right = right;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(Sequence<PlainAtom> text)
            : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlBinaryOperation(PlainAtom node)
            : base(node)
        {}
    }
}
