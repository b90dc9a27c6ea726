using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Exported <see cref="IPackageMemberRepository"/> that picks a concrete backend from
/// <see cref="IAssessmentDatabase.Kind"/> (see <see cref="AssessmentModeRepository"/>).
/// Disposing forwards to the concrete backend when it is disposable.
/// </summary>
[Export(typeof(IPackageMemberRepository))]
public sealed class PackageMemberRepository : IPackageMemberRepository, IDisposable
{
    private readonly IPackageMemberRepository store;

    [ImportingConstructor]
    public PackageMemberRepository(IAssessmentDb db, IAssessmentDatabase database)
    {
        // This uses the same backend rule as the other repositories: Postgres needs a connection
        // string, and anything else uses SQLite over the shared db.
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            store = new PostgresPackageMemberRepository(database.ConnectionString);
        }
        else
        {
            store = new SqlitePackageMemberRepository(db);
        }
    }

    public void Add(PackageMemberItem item) => store.Add(item);

    public IEnumerable<PackageMemberItem> EnumerateDistinct() => store.EnumerateDistinct();

    public void Clear() => store.Clear();

    public void Dispose()
    {
        (store as IDisposable)?.Dispose();
    }
}
