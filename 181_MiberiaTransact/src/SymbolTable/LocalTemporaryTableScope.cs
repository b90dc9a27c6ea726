/*
 * Recognises local temporary table names and derives a schema name for each source file from a
 * hash of the file name.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Miberia.Transact.SymbolTable;

public static class LocalTemporaryTableScope
{
    private const string SchemaPrefix = "tempdb_file_";
    private const int HashCharacters = 16;

    public static bool IsLocalTemporaryTableName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        var unquotedName = name;
        if (name.StartsWith('['))
        {
            unquotedName = name[1..];
        }

        // '#T' and '[#T' count as local, while '##T' is global and is excluded.
        return unquotedName.StartsWith('#') && !unquotedName.StartsWith("##", StringComparison.Ordinal);
    }

    public static bool IsFileSchemaName(string? schemaName)
    {
        // Only the prefix and the total length are checked, not whether the rest is hex.
        return schemaName is not null &&
               schemaName.Length == SchemaPrefix.Length + HashCharacters &&
               schemaName.StartsWith(SchemaPrefix, StringComparison.OrdinalIgnoreCase);
    }

    public static string GetSchemaName(string fileName)
    {
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(fileName ?? string.Empty));
        // Keeps the first 16 hex digits of the SHA-256 digest in lowercase. A null file name is
        // hashed as the empty string.
        return SchemaPrefix + Convert.ToHexString(hash)[..HashCharacters].ToLowerInvariant();
    }
}
