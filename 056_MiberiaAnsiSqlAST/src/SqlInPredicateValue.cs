/*
 * Abstract base for the values an IN predicate can take. It declares no children, slots or
 * serializer, and only forwards each constructor form to SqlCompound, leaving node content to
 * derived types.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

    public abstract class SqlInPredicateValue : SqlCompound
    {
        public const string NodeName = "InPredicateValue";

        #region Constructors

        [ExcludeFromCodeCoverage]
        protected SqlInPredicateValue(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInPredicateValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInPredicateValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This location-only form always passes isError true, so it is the form used to build
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInPredicateValue(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInPredicateValue(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
}
