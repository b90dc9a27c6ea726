using System;
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// How the assessment commits to one table the flow names in free text: the resolved schema-scope
/// table that owns it, or the place dbt persists it. <paramref name="Name"/> is what the testbed
/// spells; <paramref name="Symbol"/> is <c>null</c> when no DDL schema backs it.
/// </summary>
public sealed record EtlArtifactTable(string Name, ITableSymbol? Symbol)
{
    /// <summary>
    /// What the flow writes for <paramref name="column"/>: identifiers are case-insensitive, so the
    /// column is taken from the DDL, and <paramref name="column"/> when none declares it.
    /// </summary>
    public string Spell(string column, SqlSymbolKeyFactory keyFactory) => DeclaredColumn(column, keyFactory) ?? column;

    /// <summary>
    /// Whether this table declares the column at all — the evidence a downstream that redeclares a
    /// name as its own expression rests on.
    /// </summary>
    public bool Declares(string column, SqlSymbolKeyFactory keyFactory) => DeclaredColumn(column, keyFactory) is not null;

    /// <summary>Whether two written names denote the same identifier.</summary>
    internal static bool SameName(string? left, string? right, SqlSymbolKeyFactory keyFactory)
        => left is not null && string.Equals(keyFactory.CreateKey(left)?.Key, keyFactory.CreateKey(right)?.Key, StringComparison.Ordinal);

    private string? DeclaredColumn(string column, SqlSymbolKeyFactory keyFactory)
    {
        if (Symbol is null)
        {
            return null;
        }

        // Delimiters are stripped on both sides before comparing, so [Id] matches a declared "ID"
        // under the key factory's rules.
        var bare = OleDbCommandSqlAnalyzer.CleanIdentifier(column);
        // The first declared column that matches wins, and its DDL spelling is what Spell returns.
        return Symbol.Symbols.OfType<IColumnSymbol>()
            .Select(declared => declared.Name)
            .FirstOrDefault(declared => SameName(OleDbCommandSqlAnalyzer.CleanIdentifier(declared), bare, keyFactory));
    }
}

/// <inheritdoc cref="IEtlArtifactTableResolver"/>
[global::System.ComponentModel.Composition.Export(typeof(IEtlArtifactTableResolver))]
[method: global::System.ComponentModel.Composition.ImportingConstructor]
public sealed class EtlArtifactTableResolver(EtlSchemaFallbackResolver ddl, ILogger logger) : IEtlArtifactTableResolver
{
    private readonly EtlSchemaFallbackResolver ddl = ddl;

    // One warning per table: every reachable site resolves tables, and a log per site buries the
    // finding it is there to report.
    private readonly ConcurrentDictionary<string, bool> checkedTables = new(StringComparer.OrdinalIgnoreCase);

    private readonly ILogger logger = logger;

    public EtlArtifactTable TableOf(string table, string? database)
    {
        // A DDL match takes precedence, and the table is then named by the symbol's qualified name
        // rather than the flow's spelling.
        ITableSymbol? symbol = ddl.ResolveDdlTable(table, database);
        if (symbol is not null)
        {
            return new EtlArtifactTable(symbol.GetQualifiedName(), symbol);
        }

        // The ambiguity check runs only when no database is named, and at most once per table
        // name, ignoring case.
        if (string.IsNullOrWhiteSpace(database) && checkedTables.TryAdd(table, true))
        {
            ReportIfAmbiguous(table);
        }

        // Without a DDL table the artifact keeps the flow's spelling, qualified with the database
        // when one is given, and binds no symbol.
        return new EtlArtifactTable(EtlTableIdentity.QualifyWithDatabase(table, database), null);
    }

    public EtlArtifactTable? DeclaringTable(
        System.Collections.Generic.IEnumerable<string> tables,
        string column,
        string? database,
        SqlSymbolKeyFactory keyFactory)
    {
        EtlArtifactTable? declaring = null;
        foreach (var table in tables)
        {
            // Every candidate goes through TableOf, so unresolved tables can still log their
            // ambiguity warning here.
            var candidate = TableOf(table, database);
            if (!candidate.Declares(column, keyFactory))
            {
                continue;
            }

            // A second table that declares the column makes the owner ambiguous, so no table is
            // returned rather than the first one.
            if (declaring is not null)
            {
                return null;
            }

            declaring = candidate;
        }

        // Null also comes back when no table declares the column or the list is empty.
        return declaring;
    }

    private void ReportIfAmbiguous(string table)
    {
        // A table defined in more than one database cannot be bound without a database name, so
        // this is the case worth warning about.
        if (ddl.DefiningDatabaseCount(table) > 1)
        {
            logger.LogWarning(
                "[Testbed] '{Table}' is defined in several databases and its connection names none; facts about it stay on the flow's spelling and bind no DDL table.",
                table);
        }
    }
}
