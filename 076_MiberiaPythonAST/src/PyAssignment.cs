/*
 * Abstract base shared by the assignment statement nodes, such as PyAssignAugAssign and
 * PyAssignName. It adds no children, and each constructor forwards to the matching PySmallStat
 * constructor.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public abstract class PyAssignment: PySmallStat
    {
        #region Node Members

        #endregion

        #region Internal Constructors


        #pragma warning disable IDE1006 // Bypass filler parameter
        [ExcludeFromCodeCoverage]
        protected PyAssignment(int __filler) : base(0)
        {
        }

        #pragma warning restore IDE1006

        #endregion
        #region Protected Constructors


        [ExcludeFromCodeCoverage]
        protected PyAssignment(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignment(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// This location-only form always passes isError true, so it produces error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignment(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignment(PlainAtom node)
            :base(node)
        {
        }

        #endregion

        #region Overriden Members

        #endregion

        #region Factory

        /// <summary>
        /// The name constant for this abstract category; each derived node declares its own
        /// NodeName, which hides this one.
        /// </summary>
        public const string NodeName = "Assignment";

        #endregion

        #region Copy

        #endregion

        #region Builder

        #region Builder

        #endregion

        #endregion
    }
}
