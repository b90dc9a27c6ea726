using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable.Interfaces
{
    /// <summary>
    /// Interface that defines a symbol resolver for PL/Pg artifacts.
    /// </summary>
    public interface IPgSymbolResolver : IAnsiSymbolResolver, ISymbolResolver
    {
        /// <summary>
        /// Determines whether a specified name corresponds to a table-valued
        /// function within the context. Table-valued functions are
        /// functions that return a table, which can be used in SELECT,
        /// INSERT, UPDATE, or DELETE statements.
        /// </summary>
        /// <param name="name">
        /// A fully qualified name representing the identifier to check. The
        /// name is valid only for Table Valued Functions (TVFs).
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified name resolves to a table-valued
        /// function within the current context; otherwise, <c>false</c>.
        /// </returns>
        bool IsTableValuedFunction(string name);

        /// <summary>
        /// Determines whether the specified name corresponds to a
        /// multi-statement table-valued function within the symbol table. This
        /// method is typically used to validate the presence and type of a
        /// table-valued function before performing related operations.
        /// </summary>
        /// <param name="name">
        /// The fully qualified name of the table-valued function to check. This
        /// name must be valid and follow the expected naming conventions for
        /// multi-statement table-valued functions within the current context.
        /// </param>
        /// <returns>
        /// A boolean value indicating whether the specified name corresponds
        /// to a valid multi-statement table-valued function. Returns `true` if
        /// the name is verified as such; otherwise, `false`.
        /// </returns>
        bool IsMultiStatTableValuedFunction(string name);

        /// <summary>
        /// Determines whether the specified name corresponds to a scalar
        /// function within the symbol table. This method is used to evaluate
        /// whether a function name adheres to the naming conventions and
        /// properties of a scalar function as per the rules defined in the
        /// symbol table context.
        /// </summary>
        /// <param name="name">
        /// The name of the function to evaluate. This is expected to follow
        /// the namespace.object format, where both namespace and object are
        /// strings.
        /// </param>
        /// <returns>
        /// True if the specified name is a valid scalar function; otherwise,
        /// false.
        /// </returns>
        bool IsScalarFunction(string name);
    }
}
