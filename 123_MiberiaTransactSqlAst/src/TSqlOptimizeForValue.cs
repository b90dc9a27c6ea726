using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Base definition for <see cref="TSqlOptimizeForValue"/>.
    /// </summary>
    public abstract class TSqlOptimizeForValue : TSqlCompound
    {
        /// <summary>
        /// Reserved node type name for objects of type <see cref="TSqlOptimizeForValue"/>.
        /// </summary>
        public const string NodeName = "OptimizeForValue";

        #region Constructors

        /// <summary>
        ///	Specialized protected constructor for concrete 
        ///	direct descendants of <see cref="TSqlOptimizeForValue"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForValue(int __filler)
            : base(0)
        {
            
        }

        

        /// <summary>
        /// Passes the error flag through so derived error nodes share base handling.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForValue(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Text-based constructor used by derived types to build error nodes from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForValue(Sequence<PlainAtom> text)
            : base(text)
        { }

        
            /// <summary>
            /// Always passes true, so every node built this way is an error node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlOptimizeForValue(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
            { }
        
        /// <summary>
        /// Wraps a single atom for derived types, with no children of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOptimizeForValue(PlainAtom node)
            : base(node)
        { }

        #endregion
    }
}
