using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment.Store;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Composition-based SQL object repository that delegates <see cref="SqlObjectItem"/>
/// persistence to the selected <see cref="ISqlObjectRepository"/> backend.
/// </summary>
[Export(typeof(ISqlObjectRepository))]
public sealed class SqlObjectRepository : ISqlObjectRepository, IDisposable
{
    private readonly ISqlObjectRepository store;

    /// <summary>
    /// Creates an instance of <see cref="SqlObjectRepository"/>.
    /// </summary>
    /// <param name="db">Assessment database connection provider. Used when the backend is SQLite.</param>
    /// <param name="database">
    /// Database target selected for the run. Selects PostgreSQL when
    /// <see cref="IAssessmentDatabase.Kind"/> is <see cref="AssessmentDatabaseKind.Postgres"/>.
    /// </param>
    [ImportingConstructor]
    public SqlObjectRepository(IAssessmentDb db, IAssessmentDatabase database)
    {
        // Any kind other than Postgres falls back to SQLite.
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            // A Postgres run without a connection string fails at construction instead of at first
            // use.
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            store = new PostgresSqlObjectRepository(database.ConnectionString!);
        }
        else
        {
            store = new SqliteSqlObjectRepository(db);
        }
    }

    /// <inheritdoc/>
    public void Add(SqlObjectItem item) => store.Add(item);

    /// <inheritdoc/>
    public IEnumerable<SqlObjectItem> EnumerateDistinct() => store.EnumerateDistinct();

    /// <inheritdoc/>
    public IEnumerable<DuplicateObjectRow> QueryDuplicateSubmissions() => store.QueryDuplicateSubmissions();

    /// <inheritdoc/>
    public IEnumerable<SharedFilePathRow> QuerySharedFilePaths() => store.QuerySharedFilePaths();

    /// <inheritdoc/>
    public void Clear() => store.Clear();

    /// <inheritdoc/>
    public void Dispose()
    {
        // Only backends that are disposable get disposed; the SQLite one is left to its own
        // lifetime.
        if (store is IDisposable d)
            d.Dispose();
    }
}
