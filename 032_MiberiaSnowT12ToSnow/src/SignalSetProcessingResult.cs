/*
 * Carries the result of processing a signal set: three flags plus the SQL statements produced.
 */
using System.Collections.Generic;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

internal readonly record struct SignalSetProcessingResult(bool HasUnsupportedItems, bool HasDynamicMessage, bool NewDeclarationAdded, IReadOnlyList<SqlStat> Statements)
{
    /// <summary>
    /// A shared default with every flag false and no statements.
    /// </summary>
    public static readonly SignalSetProcessingResult Empty = new(false, false, false, []);
}
