/*
 * Abstract base for Spark binary operation nodes whose copies are built by the concrete subclass.
 * Each constructor only forwards its arguments to SparkBinaryOperationBase. The public Copy routes
 * to the abstract CopyCalculationOperationBase, so a caller holding this base type still gets a
 * copy made by the concrete node.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST 
{
    public abstract class SparkCalculationOperationBase : SparkBinaryOperationBase
    {
        [ExcludeFromCodeCoverage]
        protected abstract SparkCalculationOperationBase CopyCalculationOperationBase(
            SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource
        );

        /// <summary>
        /// The trailing int is not read; the base always receives 0, so this overload differs from
        /// the others only by its signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(SqlExpr left, SparkOperator @operator, SqlExpr right, int __filler) :
            base(
                 left
                , @operator
                , right
                , 0
            ) { }
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(ref LocationInfo locationInfo, SqlExpr left, SparkOperator @operator, SqlExpr right) :
            base(
                 ref locationInfo
                , left
                , @operator
                , right
            ) { }
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as the error flag, so this behaves like the (ref LocationInfo, bool)
        /// overload called with true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SparkCalculationOperationBase(PlainAtom node) : base(node) { }
        /// <summary>
        /// Nulls are passed to the override unchanged; in SparkIntegerDivision a null child means
        /// the current one is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkCalculationOperationBase Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) =>
            CopyCalculationOperationBase(left, right, trackerTokenSource);
        /// <summary>
        /// Hides the base NodeName; which value is seen depends on the type name it is read
        /// through.
        /// </summary>
        public new const string NodeName = "CalculationOperationBase";
    }
}
