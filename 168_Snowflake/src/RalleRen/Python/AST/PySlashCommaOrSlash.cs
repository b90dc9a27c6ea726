namespace Snowflake.SnowConvert.Python.AST {
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// SlashCommaOrSlash compound node.
    /// </summary>
    public abstract class PySlashCommaOrSlash : PyCompound {
        
        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "SlashCommaOrSlash";
        #region Constructors
        
        /// <summary>
        /// Creates a new <see cref="PySlashCommaOrSlash"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashCommaOrSlash(int __filler)
            : base( 0) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashCommaOrSlash"/>.
        /// </summary>
        /// <param name="locationInfo">Location information of node.</param>
        /// <param name="isError">Value indicating if this is an error node.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashCommaOrSlash(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashCommaOrSlash"/>.
        /// </summary>
        /// <param name="text">Text of node.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashCommaOrSlash(Sequence<PlainAtom> text)
            : base(text) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashCommaOrSlash"/>.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashCommaOrSlash(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }
        
        /// <summary>
        /// Re-creates a <see cref="PySlashCommaOrSlash"/> after serialization.
        /// </summary>
        /// <param name="node">Parent node for atomic node copy.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashCommaOrSlash(PlainAtom node)
            : base(node) {
        }
        #endregion
    }
}
