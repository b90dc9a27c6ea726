/*
 * Forwards every assessment-mode repository call to one backend chosen once, in the constructor,
 * from the exported IAssessmentDatabase. That backend is either a Postgres repository built from
 * its connection string or a SQLite repository over the shared IAssessmentDb. The choice is fixed
 * for the life of the instance, and no member adds logic of its own.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Exported <see cref="IAssessmentModeRepository"/> that picks a concrete backend from
/// <see cref="IAssessmentDatabase.Kind"/> — Postgres when the exported value is a
/// <see cref="AssessmentDatabaseKind.Postgres"/> connection, SQLite otherwise — so no engine site
/// has to carry the provider check itself.
/// </summary>
[Export(typeof(IAssessmentModeRepository))]
public sealed class AssessmentModeRepository : IAssessmentModeRepository
{
    private readonly IAssessmentModeRepository store;

    [ImportingConstructor]
    public AssessmentModeRepository(IAssessmentDb db, IAssessmentDatabase database)
    {
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            // AssessmentDatabase sets ConnectionString only for Postgres. This guard throws
            // ArgumentException if some other IAssessmentDatabase reports Postgres without a
            // usable string.
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            store = new PostgresAssessmentModeRepository(database.ConnectionString);
        }
        else
        {
            // Every kind other than Postgres lands here, and ConnectionString is not read, since
            // it is null for SQLite.
            store = new SqliteAssessmentModeRepository(db);
        }
    }

    public void Clear() => store.Clear();

    /// <summary>
    /// scopeIds is handed to the backend unchanged, while RollbackScope later takes a single scope
    /// id.
    /// </summary>
    public void AddConversionEntry(NodeConversionEntry entry, IReadOnlyList<string> scopeIds) =>
        store.AddConversionEntry(entry, scopeIds);

    public IEnumerable<NodeConversionEntry> EnumerateConversionEntries() => store.EnumerateConversionEntries();

    public void AddDetailedConversionEntry(IDetailedConversionEntry entry, IReadOnlyList<string> scopeIds) =>
        store.AddDetailedConversionEntry(entry, scopeIds);

    public void UpdateAdditionalDetails(int entryId, AdditionalDetails additionalDetails) =>
        store.UpdateAdditionalDetails(entryId, additionalDetails);

    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntries() => store.EnumerateDetailedEntries();

    public IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntriesWithAdditionalDetails() =>
        store.EnumerateDetailedEntriesWithAdditionalDetails();

    public IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails() =>
        store.EnumeratePersistedAdditionalDetails();

    public void RollbackScope(string scopeId) => store.RollbackScope(scopeId);
}
