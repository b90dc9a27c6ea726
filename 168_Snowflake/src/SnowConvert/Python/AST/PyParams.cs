/*
 * Abstract base for Python parameter-list nodes such as PyParamsNoDefault. It adds only NodeName
 * and forwards each constructor to PyCompound.
 */
namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Language = System.String;
    
    
    public abstract class PyParams : PyCompound {
        
        public const string NodeName = "Params";
        
        /// <summary>
        /// __filler only selects this overload; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyParams(int __filler) : 
                base(0) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParams(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParams(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Always builds an error node, because it passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyParams(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyParams(PlainAtom node) : 
                base(node) {
        }
    }
}
