using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Composition-based type mapping repository that delegates <see cref="TypeMappingReportItem"/>
/// persistence to the selected <see cref="ITypeMappingRepository"/> backend.
/// </summary>
[Export(typeof(ITypeMappingRepository))]
public sealed class TypeMappingRepository : ITypeMappingRepository, IDisposable
{
    private readonly ITypeMappingRepository store;

    /// <summary>
    /// Creates an instance of <see cref="TypeMappingRepository"/>.
    /// </summary>
    /// <param name="db">Assessment database connection provider. Used when the backend is SQLite.</param>
    /// <param name="database">
    /// Database target selected for the run. Selects PostgreSQL when
    /// <see cref="IAssessmentDatabase.Kind"/> is <see cref="AssessmentDatabaseKind.Postgres"/>.
    /// </param>
    [ImportingConstructor]
    public TypeMappingRepository(IAssessmentDb db, IAssessmentDatabase database)
    {
        // Any kind other than Postgres falls back to SQLite.
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            // A Postgres run needs a non-blank connection string; otherwise construction throws.
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            store = new PostgresTypeMappingRepository(database.ConnectionString!);
        }
        else
        {
            store = new SqliteTypeMappingRepository(db);
        }
    }

    /// <inheritdoc/>
    public void Add(TypeMappingReportItem item) => store.Add(item);

    /// <inheritdoc/>
    public IEnumerable<TypeMappingReportItem> Enumerate() => store.Enumerate();

    /// <inheritdoc/>
    public void Clear() => store.Clear();

    /// <inheritdoc/>
    public void Dispose()
    {
        // The SQLite backend is disposable, so this releases its insert command and buffers.
        if (store is IDisposable d)
            d.Dispose();
    }
}
