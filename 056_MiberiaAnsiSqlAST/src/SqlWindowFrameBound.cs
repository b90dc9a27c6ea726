/*
 * Serves as the abstract base for window frame bound nodes, such as the two bounds held by
 * SqlWindowFrameBetween; it only forwards constructors to SqlCompound and leaves children, slots
 * and type id to subclasses.
 */
#pragma warning disable 169
#pragma warning disable 162

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlWindowFrameBound : SqlCompound
    {
        public const string NodeName = "WindowFrameBound";

        /// <summary>
        /// The __filler parameter is unused, and the base receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBound(int __filler) : 
            base(0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBound(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBound(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        /// <summary>
        /// This error constructor always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBound(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameBound(PlainAtom node) : 
            base(node)
        {
        }
    }
}
