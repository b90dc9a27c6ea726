namespace Miberia.Snow.Assessment.Db;

/// <summary>
/// Kind of database an <see cref="IAssessmentDatabase"/> wraps.
/// </summary>
public enum AssessmentDatabaseKind
{
    /// <summary>SQLite database.</summary>
    Sqlite,

    /// <summary>PostgreSQL database.</summary>
    Postgres,
}

/// <summary>
/// Thin abstraction over the database backing an assessment. Code that touches
/// backend-specific storage inspects <see cref="Kind"/>.
/// </summary>
public interface IAssessmentDatabase
{
    /// <summary>
    /// Backend-specific code branches on this value.
    /// </summary>
    AssessmentDatabaseKind Kind { get; }

    /// <summary>
    /// Connection string the database context was built against.
    /// </summary>
    string ConnectionString { get; }
}
