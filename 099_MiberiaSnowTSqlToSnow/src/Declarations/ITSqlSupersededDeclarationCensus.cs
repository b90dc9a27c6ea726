namespace Miberia.Snow.TSqlToSnow.Declarations;

/// <summary>
/// Records declarations and whether any of them supersedes an earlier one.
/// </summary>
public interface ITSqlSupersededDeclarationCensus
{
    bool HasSupersededDeclaration { get; }

    /// <summary>
    /// A change that cannot be proven counts toward HasSupersededDeclaration.
    /// </summary>
    void RecordUnprovenDeclarationChange();

    void RecordDeclaredTable(string tableName);
}
