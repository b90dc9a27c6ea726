/*
 * Serves as an abstract base for top-level Dsx compound nodes such as DsxTableDefs. It declares no
 * members of its own, and each of its constructors only forwards to DsxCompound, including the
 * normal, location, error and text variants.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
    public abstract class DsxTopLevelElement : DsxCompound
    {
        public const string NodeName = "TopLevelElement";

        #region Constructors

        /// <summary>
        /// The filler constructor is the one DsxTableDefs chains to from its unvalidated
        /// field-assigning constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTopLevelElement(int __filler) : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTopLevelElement(
            ref LocationInfo locationInfo,
            bool isError) : base(
            ref locationInfo,
            isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTopLevelElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This location-only constructor always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTopLevelElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTopLevelElement(PlainAtom node) : base(node)
        {
        }

        #endregion
    }
}
