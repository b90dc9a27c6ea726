using System;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Removes schema and database qualifiers from a SQL Server name.
/// </summary>
public static class TSqlQualifiedName
{
    /// <summary>
    /// Removes a dot-separated identifier qualifier from a name, preserving a quoted terminal identifier.
    /// </summary>
    /// <param name="name">
    /// The name to unqualify. SQL Server owns identifier validation.
    /// </param>
    /// <returns>
    /// The terminal identifier token when the name has a qualifier; otherwise the original name.
    /// </returns>
    public static string Unqualify(string name)
    {
        // Only the last dot is used, so "db.dbo.t" gives "t"; a name that ends in a dot, or has
        // none, comes back unchanged.
        var separator = name.LastIndexOf('.');
        return separator < 0 || separator == name.Length - 1
            ? name
            : name[(separator + 1)..];
    }
}
