/*
 * Abstract base for the KwargOrStar node variants, such as PyKwargOrStarKwarg. It declares no
 * children, and each constructor only passes its arguments on to PyCompound.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyKwargOrStar: PyCompound 
    {
        #region common code
        

        public const string NodeName = "KwargOrStar";
        /// <summary>
        /// Used by subclasses building well-formed nodes; the argument is ignored and 0 is passed
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStar(int __filler) : base(0)
        {

        }

        [ExcludeFromCodeCoverage]
        protected PyKwargOrStar([NotNull] ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStar(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form, which passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStar([NotNull] ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStar(PlainAtom node) : base(node)
        {
        }
        #endregion

    }
}
