using System;
using Microsoft.Data.Sqlite;

namespace Miberia.Assessment.AssessmentMode.Storage;

/// <summary>
/// Owns the per-run SQLite connection(s) used to persist assessment entries out of memory.
/// Disk-backed databases open one cheap read connection per consumer (SQLite allows unlimited
/// concurrent readers); in-memory databases reuse the single open connection because each
/// connection would otherwise create its own private database.
/// </summary>
public interface IAssessmentDb : IDisposable
{
	/// <summary>
	/// Opens a read connection. Caller owns disposal of the returned connection.
	/// </summary>
	SqliteConnection OpenRead();

	/// <summary>
	/// Flushes any buffered writes through the supplied action, then opens a read connection.
	/// Caller owns disposal of the returned connection.
	/// </summary>
	SqliteConnection FlushAndOpenRead(Action flush);

	/// <summary>
	/// Runs the supplied action inside a SQLite transaction on the write connection, committing on success.
	/// </summary>
	void ExecuteWrite(Action<SqliteTransaction> work);

	/// <summary>
	/// Creates a new (uncommitted) command bound to the shared write connection.
	/// Caller owns disposal of the returned command. The command must only be used
	/// inside an explicit <see cref="ExecuteWrite"/> transaction, since the in-memory
	/// database shares one connection.
	/// </summary>
	SqliteCommand CreateWriteCommand();

	/// <summary>
	/// When false, reads reuse the single shared connection.
	/// </summary>
	bool IsDiskBacked { get; }

	string DatabaseFilePath { get; }

	/// <summary>
	/// Runs the given DDL against the database.
	/// </summary>
	void EnsureSchema(string ddl);
}
