using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Per-frame identifier for one in-flight <see cref="SqlInsertRowsStatement"/>.
///
/// The body's <see cref="SqlInsertRowsStatement.Target"/> is itself a SELECT body
/// that may nest other INSERT ... SELECT statements (e.g. inside conditional
/// branches). A flat "innermost target name" stack tracks the wrong frame in
/// that shape: when the recursion unwinds, popping assumes the last push was
/// the current statement, so a nested insert can leak its target name into a
/// later DML statement.
///
/// Each in-flight insert gets its own <see cref="InsertTargetFrame"/> identified
/// by reference; push captures the prior ambient, pop restores whatever the
/// matching push saved.
/// </summary>
public sealed record InsertTargetFrame(
    ISqlName TargetName,
    IReadOnlyList<string> ColumnNames,
    SqlSelectBody SourceBody);
