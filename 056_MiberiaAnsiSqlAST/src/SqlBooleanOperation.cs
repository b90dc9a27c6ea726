/*
 * Declares the abstract base for the boolean connective nodes SqlOr and SqlAnd. It adds no members
 * to SqlEvaluationOperation and only forwards construction and copying.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlBooleanOperation : SqlEvaluationOperation
    {
        /// <summary>
        /// Base node name; SqlOr and SqlAnd hide it with their own NodeName constants.
        /// </summary>
        public const string NodeName = "BooleanOperation";

        #region  Copy
        /// <summary>
        /// Each connective overrides this to return its own type, so a copy keeps the concrete node
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SqlBooleanOperation CopyBooleanOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Public entry point for copying through a base-typed reference. Null arguments are
        /// forwarded unchanged, so their meaning is decided by the override; in SqlOr and SqlAnd,
        /// null keeps the existing operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBooleanOperation Copy (SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default) { return CopyBooleanOperation(left, right, trackerTokenSource); }

        #endregion
        #region Construction

        /// <summary>
        /// Constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        { }

        /// <summary>
        /// General constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }
        /// <summary>
        /// General constructor for Error compounds
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Constructor when the parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Internal error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Invalid node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBooleanOperation(PlainAtom node)
            : base(node)
        { }
        #endregion
    }
}
