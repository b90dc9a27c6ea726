/*
 * Declares the abstract base for comparison nodes, which adds an optional quantifier alias to the
 * left, operator and right members held by SqlEvaluationOperation. Copying goes through the public
 * Copy, which forwards to the abstract CopyComparisonOperation that each concrete comparison
 * implements. Precedence and predicate decomposition are defined once here for every comparison.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// sqlComparisonOperation:= sqlExpr[sqlOperator[sqlQuantifierAlias]] sqlExpr
    /// </summary>
    public abstract class SqlComparisonOperation : SqlEvaluationOperation
    {
        /// <summary>
        /// Optional quantifier alias, positioned after Operator by its attribute. It is set only by
        /// the two member constructors; the error constructors leave it at its default.
        /// </summary>
        [AfterAttribute(nameof(Operator))]
        public readonly Option<SqlQuantifierAlias> Alias;

        public const string NodeName = "ComparisonOperation";

        #region  Copy

        /// <summary>
        /// Takes the alias as a nullable Option, so a caller can pass null (no value given)
        /// separately from an Option that holds no alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Lets callers holding a base-typed reference get a copy of the concrete comparison type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlComparisonOperation Copy (SqlExpr left = default, Option<SqlQuantifierAlias>? alias = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default) { return CopyComparisonOperation(left, alias, right, trackerTokenSource); }
        #endregion

        #region Construction

        /// <summary>
        /// Constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            Alias = @alias;
        }

        /// <summary>
        /// General constructor for derived classes
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            Alias = @alias;
        }
        /// <summary>
        /// General constructor for Error compounds
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Constructor when the parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Internal error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Invalid node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlComparisonOperation(PlainAtom node)
            : base(node)
        { }
        #endregion
        /// <summary>
        /// Every comparison shares the relational and type-testing precedence level.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }
        /// <summary>
        /// Passes Alias.HasValue, so decomposition can tell a quantified comparison from a plain
        /// one; the alias itself is not passed.
        /// </summary>
        protected internal override Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context) { return context.Comparison(this, Left, Operator, Right, Alias.HasValue); }
    }
}
