namespace Miberia.Snow.TSqlToSnow.Contexts

{
    /// <summary>
    /// Per-statement flags gathered while converting ALTER TABLE ADD.
    /// </summary>
    public struct TSqlAlterTableAddLocalContext
    {
        /// <summary>
        /// Indicates whether the "if not exists" clause is needed.
        /// </summary>
        public bool IfExistsNeeded { get; set; }

        /// <summary>
        /// Indicates whether it has missing dependencies like sequence.
        /// </summary>
        public bool HasMissingDependencies { get; set; }

        /// <summary>
        /// Indicates whether the table has a identity column.
        /// </summary>
        public bool HasIdentity { get; set; }
    }
}
