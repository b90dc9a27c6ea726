/*
 * Chooses one backing store when constructed, a PostgreSQL store when the database kind is
 * Postgres and a SQLite store over the assessment db otherwise, then forwards each repository call
 * to that store unchanged. Disposal reaches the store only if it implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Storage;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Db;

namespace Miberia.Snow.Common;

/// <summary>
/// Assessment database implementation of <see cref="IObjectReferenceRepository"/>.
/// Backed by SQLite by default and by PostgreSQL when the assessment database
/// in <see cref="IAssessmentDatabase"/> is a PostgreSQL one.
/// </summary>
[Export(typeof(IObjectReferenceRepository))]
public sealed class ObjectReferenceRepository : IObjectReferenceRepository, IDisposable
{
    private readonly IObjectReferenceRepository store;

    [ImportingConstructor]
    public ObjectReferenceRepository(IAssessmentDb db, IAssessmentDatabase database)
    {
        if (database.Kind == AssessmentDatabaseKind.Postgres)
        {
            // A null, empty or whitespace connection string throws here, so construction fails
            // before any Postgres store exists.
            ArgumentException.ThrowIfNullOrWhiteSpace(database.ConnectionString);
            this.store = new PostgresObjectReferenceRepository(database.ConnectionString!);
        }
        else
        {
            this.store = new SqliteObjectReferenceRepository(db);
        }
    }

    public void Add(Reference reference, bool isMissing) => store.Add(reference, isMissing);

    public bool TryAddIfAbsent(Reference reference) => store.TryAddIfAbsent(reference);

    public IEnumerable<Reference> Query(bool? isMissing, bool sortedByLine) => store.Query(isMissing, sortedByLine);

    public void Clear() => store.Clear();

    public void Dispose()
    {
        // A store that does not implement IDisposable is left as it is.
        switch (store)
        {
            case IDisposable disposable:
                disposable.Dispose();
                break;
        }
    }
}
