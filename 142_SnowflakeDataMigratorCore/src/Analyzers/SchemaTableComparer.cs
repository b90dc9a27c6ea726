/*
 * Compares schema/name pairs either exactly or ignoring case, with the mode fixed once in the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.DataMigrator.Core.Analyzers;

public class SchemaTableComparer : IEqualityComparer<(string Schema, string Name)>
{
    private readonly StringComparer _stringComparer;

    public SchemaTableComparer(bool caseSensitive)
    {
        _stringComparer = caseSensitive
            ? StringComparer.Ordinal
            : StringComparer.OrdinalIgnoreCase;
    }

    public bool Equals((string Schema, string Name) table,(string Schema, string Name) tableToCompare) =>
        _stringComparer.Equals(table.Schema, tableToCompare.Schema) &&
        _stringComparer.Equals(table.Name, tableToCompare.Name);


    public int GetHashCode((string Schema, string Name) table)
    {
        int schemaHash = _stringComparer.GetHashCode(table.Schema);
        int identifierHash = _stringComparer.GetHashCode(table.Name);
        // Both parts are hashed with the same comparer that Equals uses, so pairs it treats as
        // equal get equal hashes. XOR also gives swapped pairs like ("x","y") and ("y","x") the
        // same hash.
        return schemaHash ^ identifierHash;
    }
}
