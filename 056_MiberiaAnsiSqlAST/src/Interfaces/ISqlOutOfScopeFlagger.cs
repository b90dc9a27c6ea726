namespace Miberia.AnsiSql.AST.Interfaces
{
    /// <summary>
    /// Indicates if the node is related to an out of scope artifact or not.
    /// Useful if we want to anotate statement from which the references are being used 
    /// but we do not have enough information to fully migrate it.
    /// </summary>
    public interface ISqlOutOfScopeFlagger : ISqlCompound
    {
        /// <summary>
        /// Flags if the node is out of scope or not.
        /// </summary>
        bool IsOutOfScope { get; }
    }
}
