using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// Resolves names against the DDL symbols of the known databases.
/// </summary>
public interface IEtlSchemaFallbackResolver
{
    /// <summary>
    /// Whether a symbol with the given name is found.
    /// </summary>
    bool DdlSymbolExists(string candidate, string sourceDatabase = null);

    /// <summary>
    /// The found symbol's qualified name.
    /// </summary>
    string ResolveDdlName(string candidate, string sourceDatabase = null);

    /// <summary>
    /// How many DDL databases define the name.
    /// </summary>
    int DefiningDatabaseCount(string candidate);

    /// <summary>
    /// The table symbol found for the name.
    /// </summary>
    ITableSymbol ResolveDdlTable(string candidate, string sourceDatabase = null);

    /// <summary>
    /// The table symbol for a name defined by exactly one database.
    /// </summary>
    ITableSymbol ResolveUniquelyNamedDdlTable(string tableName);

    /// <summary>
    /// The view found for the name together with the table it reads from.
    /// </summary>
    EtlViewOverTable ResolveViewOverTable(string candidate, string sourceDatabase, SqlSymbolKeyFactory keyFactory);
}
