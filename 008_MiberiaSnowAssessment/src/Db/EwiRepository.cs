/*
 * Forwards each EWI repository call to a backend chosen once in the constructor from
 * IAssessmentDatabase.Kind. For Postgres that is a repository built from the connection string and
 * the EWI information service; otherwise it is a SQLite repository over the shared IAssessmentDb.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Exported <see cref="IEwiRepository"/> that picks a concrete backend from
/// <see cref="IAssessmentDatabase.Kind"/> (see <see cref="AssessmentModeRepository"/>).
/// Disposing forwards to the concrete backend when it is disposable.
/// </summary>
[Export(typeof(IEwiRepository))]
public sealed class EwiRepository : IEwiRepository, IDisposable
{
    private readonly IEwiRepository store;

    [ImportingConstructor]
    public EwiRepository(IAssessmentDb db, IEwiInformationService ewiInformation, IAssessmentDatabase database)
    {
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            // Throws ArgumentException when a Postgres database reports no usable connection
            // string.
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            store = new PostgresEwiRepository(database.ConnectionString, ewiInformation);
        }
        else
        {
            store = new SqliteEwiRepository(db, ewiInformation);
        }
    }

    public void Add(EwiInfo ewi) => store.Add(ewi);

    public void AddRange(IEnumerable<EwiInfo> ewis) => store.AddRange(ewis);

    public IEnumerable<EwiInfo> Enumerate() => store.Enumerate();

    /// <summary>
    /// Counting is left entirely to the backend; nothing is cached here.
    /// </summary>
    public int CountByCategory(EwiCategory category) => store.CountByCategory(category);

    public int CountByCode(string code) => store.CountByCode(code);

    public void Clear() => store.Clear();

    /// <summary>
    /// Disposes the backend only when it implements IDisposable; otherwise this does nothing.
    /// </summary>
    public void Dispose()
    {
        (store as IDisposable)?.Dispose();
    }
}
