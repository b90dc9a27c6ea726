/*
 * Abstract base for the trim option nodes, such as the none and leading/trailing/both variants,
 * whose constructors forward each construction path to TdsCompound.
 */
namespace Miberia.T12Data.Script.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.Runtime.CompilerServices;

    public abstract class TdsCommonTrimOption : TdsCompound {
        
        /// <summary>Name of the node (<c>CommonTrimOption</c>).</summary>
        public new const string NodeName = "CommonTrimOption";
        
        /// <summary>
        /// Path for fully built nodes; the int parameter only separates this overload from the
        /// others.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimOption(int __filler) : base(0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimOption(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Error-node path: it always passes isError true to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// Default constructor for cloning.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimOption(PlainAtom node) : 
                base(node) {
        }
    }
}
