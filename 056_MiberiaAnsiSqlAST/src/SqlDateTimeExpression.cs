/*
 * Represents a date-time expression as a calculation operation whose operator keyword is exposed
 * as At. The internal constructors check that left, at and right are all non-null before handing
 * them on to the other constructors.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlDateTimeExpression : SqlCalculationOperation
    {
        #region Class AST Members Definition

        public const string NodeName = "DateTimeExpression";

        /// <summary>
        /// At stores nothing of its own: it returns the base Operator, so the serializer's At and
        /// the base operator are always the same keyword.
        /// </summary>
        public SqlKeyword At => Operator;

        // Other Classes Common Definition

        #endregion Class AST Members Definition

        #region Constructor

        [ExcludeFromCodeCoverage]
        internal SqlDateTimeExpression(SqlExpr left, SqlKeyword at, SqlExpr right)
            : this(MemberValidation(left, @at, right) ? left : null, at, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlKeyword at, SqlExpr right)
        {
            // The checks run in the order Left, At, Right, so only the first null is named: with
            // at and right both null, the exception names "At".
            string nullArgument =
                left == null
                    ? "Left"
                    : at == null
                    ? "At"
                    : right == null
                    ? "Right"
                    : null;

            if (nullArgument != null)
            {
                throw new System.ArgumentNullException(nullArgument, "SqlDateTimeExpression must not contain null members.");
            }
            // Returning true lets the check sit inside the constructor initializer, where the
            // ternary then passes left through unchanged.
            return true;
        }

        /// <summary>
        /// Runs the same null check as the location-free constructor, then keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeExpression(SqlExpr left, SqlKeyword at, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, at, right) ? left : null, at, right)
        {
        }

        #endregion Constructor
    }
}
