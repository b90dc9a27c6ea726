/*
 * Keyed store: Register files a SqlTableType under a key, and TryGetDefinition returns that key's
 * TSqlTableTypeDefinition, which is non-null when it returns true.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Keyed store of table-type definitions.
/// </summary>
public interface ITSqlTableTypeDefinitionRegistry
{
    void Register(string typeKey, SqlTableType definition);

    bool TryGetDefinition(
        string typeKey,
        [NotNullWhen(true)] out TSqlTableTypeDefinition definition);
}
