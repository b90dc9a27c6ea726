/*
 * Provides the abstract base for access-qualifier nodes, holding the bracket punctuators that
 * delimit the qualifier. Concrete subclasses supply the copying logic through CopyAccessQualifier,
 * which the public Copy forwards to.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract class SclAccessQualifier : SclCompound
    {
        
        /// <summary>
        /// First marks the opening bracket and Last marks the closing one, as the node's first and
        /// last elements.
        /// </summary>
        [First]
        public readonly SclPunctuator Lbracket;
        
        [Last]
        public readonly SclPunctuator Rbracket;
        public const string NodeName = "AccessQualifier";
        /// <summary>
        /// Each subclass implements this so that Copy returns a node of the subclass's own type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SclAccessQualifier CopyAccessQualifier(ICopyTrackerTokenSource trackerTokenSource);
        
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(SclPunctuator lbracket, SclPunctuator rbracket, int __filler) : base(0)
        {
            this.Lbracket = lbracket;
            this.Rbracket = rbracket;
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(ref LocationInfo locationInfo, SclPunctuator lbracket, SclPunctuator rbracket) : base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.Rbracket = rbracket;
        }
        
        /// <summary>
        /// The error constructors leave both brackets null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclAccessQualifier(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// A null trackerTokenSource is passed through unchanged to the subclass implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclAccessQualifier Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = this.CopyAccessQualifier(trackerTokenSource);
            return result;
        }
    }
}
