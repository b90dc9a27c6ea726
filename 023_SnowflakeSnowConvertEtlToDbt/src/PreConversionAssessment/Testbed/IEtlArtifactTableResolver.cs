using Miberia.AnsiSql.SymbolTable;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Resolves the table a target refers to.
/// </summary>
public interface IEtlArtifactTableResolver
{
    /// <summary>
    /// Resolves a table name in the given database.
    /// </summary>
    EtlArtifactTable TableOf(string table, string database);

    /// <summary>
    /// The table among <paramref name="tables"/> that declares <paramref name="column"/>.
    /// </summary>
    EtlArtifactTable? DeclaringTable(
        IEnumerable<string> tables, string column, string database, SqlSymbolKeyFactory keyFactory);
}
