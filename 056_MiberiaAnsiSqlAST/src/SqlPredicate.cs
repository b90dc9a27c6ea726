/*
 * Abstract base for predicate expression nodes. It declares no members beyond NodeName and
 * forwards each constructor form directly to SqlExpr, so every predicate subclass gets the same
 * creation paths.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public abstract class SqlPredicate : SqlExpr
    {
        #region Constructors

        /// <summary>
        /// The int is ignored; zero is always passed to the base.
        /// </summary>
        protected SqlPredicate(int __filler) : base(0) { }

        protected SqlPredicate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected SqlPredicate(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// The location-only constructor always yields an error node, passing isError = true.
        /// </summary>
        protected SqlPredicate(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected SqlPredicate(PlainAtom node) : base(node) { }

        #endregion

        #region Static Members

        public const string NodeName = "Predicate";

        #endregion
    }

}
