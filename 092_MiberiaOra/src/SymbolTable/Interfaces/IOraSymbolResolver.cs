/*
 * Extends the ANSI resolver contract with per-package bookkeeping: three record-and-query pairs
 * for execution rights, text variables and owner-lookup in/out parameters, plus a built-in name
 * check.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable.Interfaces
{
    /// <summary>
    /// Defines the interface for SymbolTable resolvers.
    /// </summary>
    public interface IOraSymbolResolver : IAnsiSymbolResolver
    {
        /// <summary>
        /// Stores the value that TryGetPackageExecutionRights later reads back for the same package
        /// name.
        /// </summary>
        void RecordPackageExecutionRights(string packageName, bool hasDefinerRights);
        bool TryGetPackageExecutionRights(string packageName, out bool hasDefinerRights);
        void RecordPackageTextVariable(string packageName, string variableName);
        bool IsPackageTextVariable(string packageName, string variableName);
        /// <summary>
        /// Links the procedure to a package and parameter name, which
        /// TryGetPackageOwnerLookupInOutParameter reads back.
        /// </summary>
        void RecordPackageOwnerLookupInOutParameter(IProcedureSymbol procedureSymbol, string packageName, string parameterName);
        bool TryGetPackageOwnerLookupInOutParameter(IProcedureSymbol procedureSymbol, out string packageName, out string parameterName);

        bool IsBuiltInNameFree(IDdlSymbol builtIn);
    }
}
