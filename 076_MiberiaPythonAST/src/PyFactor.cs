/*
 * Abstract base for factor nodes that adds no members and only forwards each constructor form to
 * PyCompound, so subclasses such as PyDoubleStarFactor can offer ordinary, location-aware, error
 * and raw-text constructors.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public abstract class PyFactor: PyCompound {
        public const string NodeName = "Factor";

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected PyFactor(int __filler) : base(0) {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyFactor(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }
        #endregion
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        protected PyFactor(Sequence<PlainAtom> text) : base(text) {
        }
        
        /// <summary>
        /// Always marks the node as an error, unlike the overload that takes isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFactor(ref LocationInfo locationInfo) :  base(ref locationInfo, true) {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected PyFactor(PlainAtom node) :  base(node) {
            
        }
        #endregion
    }
}
