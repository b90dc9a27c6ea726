/*
 * An abstract base for binary period comparisons, placed under SqlCalculationOperation with
 * relational precedence. Its public Copy sends the call to the abstract CopyPeriodExpression, so a
 * caller holding this base type gets a copy of the concrete subclass. The constructors only
 * forward to the base class.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlPeriodExpression : SqlCalculationOperation
    {
        public const string NodeName = "PeriodExpression";

        /// <summary>
        /// Gives every period comparison the same precedence as relational and type-testing
        /// operators.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.RelationalAndTypeTesting;

        [ExcludeFromCodeCoverage]

        protected abstract SqlPeriodExpression CopyPeriodExpression(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]

        public SqlPeriodExpression Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyPeriodExpression(left, right, trackerTokenSource);

        /// <summary>
        /// The int parameter is ignored, and 0 is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0) { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always creates an error node, because isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlPeriodExpression(PlainAtom node) : base(node) { }
    }
}
