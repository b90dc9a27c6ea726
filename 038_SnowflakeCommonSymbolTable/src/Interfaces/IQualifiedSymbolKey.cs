namespace Snowflake.Common.SymbolTable.Interfaces
{
    /// <summary>
    /// A key made of two keys, so a qualified name can be split into its left and right parts.
    /// </summary>
    public interface IQualifiedSymbolKey : ISymbolKey
    {
        /// <summary>
        /// The left key to be qualified
        /// </summary>
        public ISymbolKey ParentKey { get; }
        /// <summary>
        /// The right key to be qualified
        /// </summary>
        public ISymbolKey ChildKey { get; }

        /// <summary>
        /// Returns the qualified key of the parent key without the child
        /// </summary>
        public ISymbolKey PruneParent();

        /// <summary>
        /// Returns the qualified key of the child key without the parent
        /// </summary>
        public ISymbolKey PruneChild();

    }
}
