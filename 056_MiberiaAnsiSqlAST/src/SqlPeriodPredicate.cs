/*
 * Abstract base for period predicate nodes. It adds no members of its own and passes every
 * constructor form straight to SqlPredicate, so concrete predicate nodes share the same creation
 * paths.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public abstract class SqlPeriodPredicate : SqlPredicate
    {
        #region Constructors

        /// <summary>
        /// The int parameter is ignored; base(0) always passes zero on.
        /// </summary>
        protected SqlPeriodPredicate(int __filler) : base(0) { }

        protected SqlPeriodPredicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected SqlPeriodPredicate(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Single-argument location form always creates an error node, forwarding isError = true.
        /// </summary>
        protected SqlPeriodPredicate(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SqlPeriodPredicate(PlainAtom node) : base(node) { }

        #endregion

        #region Static Members

        public const string NodeName = "PeriodPredicate";

        #endregion
    }

}
