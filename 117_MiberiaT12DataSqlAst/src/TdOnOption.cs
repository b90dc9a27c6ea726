/*
 * Declares an abstract compound node type that adds no fields or behaviour of its own. Every
 * constructor is protected and only passes its arguments to the matching TdCompound constructor,
 * so only derived node types can be built on it.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
#region Node definition
/// <summary>
/// Represents a On-Option.
/// </summary>
    public abstract class TdOnOption
        : TdCompound
        {
    #region Class members
        /// <summary>
        /// "OnOption"
        /// </summary>
        public const string NodeName = "OnOption";
        #endregion
        #region Constructors
        /// <summary>
        /// The int argument only tells this overload apart from the others, and 0 is always handed
        /// to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnOption(int __filler)
            : base(0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        #region Text construction
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node: whatever the caller wants, isError is always passed to the base as
        /// true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnOption(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
    #endregion
}
