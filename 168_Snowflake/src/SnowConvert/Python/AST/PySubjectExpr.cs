/*
 * Abstract base for compound nodes that stand for a match-subject expression. It adds nothing
 * beyond its own NodeName constant and forwards each constructor form to PyCompound.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PySubjectExpr: PyCompound
    {
        public new const string NodeName = "SubjectExpr";
        #region Construction
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectExpr(int __filler): base(0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectExpr(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// The location-only form passes true as the error flag, so a node built through it is
        /// marked as an error node; the two-argument form lets a subclass choose the flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectExpr(PlainAtom node) : base(node)
        {
        }
        #endregion

    }
}
