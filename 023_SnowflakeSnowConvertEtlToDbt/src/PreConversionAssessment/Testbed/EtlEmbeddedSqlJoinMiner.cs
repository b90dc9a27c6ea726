using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.Testbed;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// One embedded sql command's FROM join conditions as testbed edge facts:
/// the equi key pairs, alias-qualified operands resolved through the
/// command's alias table. Reads through the context's embedded-SQL service;
/// a command without joins yields no edges.
/// </summary>
public sealed class EtlEmbeddedSqlJoinMiner
{
    private readonly IEtlEmbeddedSqlParser? embeddedSql;
    private readonly Func<string, string> canonicalTable;

    internal EtlEmbeddedSqlJoinMiner(
        IEtlEmbeddedSqlParser? embeddedSql,
        Func<string, string>? canonicalTable = null)
    {
        this.embeddedSql = embeddedSql;
        // The default canonicalizer is the identity, so table names pass through unchanged.
        this.canonicalTable = canonicalTable ?? (static table => table);
    }

    /// <summary>Mines one command's join facts; empty on any miss.</summary>
    internal IReadOnlyList<JoinEdgeRecord> Mine(string? sql, IReadOnlyDictionary<string, string> associatedSources)
    {
        var joins = EtlEmbeddedSqlReader.JoinsFromSqlCommand(sql, embeddedSql);
        // No joins means no alias parsing at all.
        if (joins.Count == 0) return Array.Empty<JoinEdgeRecord>();
        // The command's own aliases, overridden by the associated sources.
        var aliases = new Dictionary<string, EtlEmbeddedTableAlias>(
            EtlEmbeddedSqlReader.TableAliasesFromSqlCommand(sql, embeddedSql),
            StringComparer.OrdinalIgnoreCase);
        // Associated sources replace any same-named alias from the command, ignoring case.
        foreach (var (alias, table) in associatedSources)
            aliases[alias] = EtlEmbeddedTableAlias.Table(table);
        var edges = new List<JoinEdgeRecord>();
        foreach (var (joinType, condition) in joins)
        {
            // The condition's AND conjuncts, one operand pair per conjunct:
            // `s.OrderID = o.OrderID AND s.ProductID = o.ProductID` yields
            // both keys.
            var pairs = EtlUserDefinedJoinKeys.KeyPairs(condition, string.Empty);
            // One edge per table pair, keys aligned positionally: two keys
            // stay two COLUMNS.
            var association = new List<(string? Left, string? Right, List<string> LeftKeys, List<string> RightKeys)>();
            foreach (var (leftOperand, rightOperand) in pairs)
            {
                var left = ResolveOperand(leftOperand, aliases);
                var right = ResolveOperand(rightOperand, aliases);
                // Tables are compared ignoring case, and null matches null, so two unqualified
                // operands share one edge with null tables.
                var existing = association.FindIndex(candidate =>
                    string.Equals(candidate.Left, left.Table, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(candidate.Right, right.Table, StringComparison.OrdinalIgnoreCase));
                if (existing >= 0)
                {
                    association[existing].LeftKeys.Add(left.Column);
                    association[existing].RightKeys.Add(right.Column);
                    continue;
                }
                // An inverted pair (`o.K = s.K` after `s.K = o.K`) folds into
                // the established edge with the roles exchanged.
                var inverted = left.Table is not null && right.Table is not null
                    && !string.Equals(left.Table, right.Table, StringComparison.OrdinalIgnoreCase)
                    ? association.FindIndex(candidate =>
                        string.Equals(candidate.Left, right.Table, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(candidate.Right, left.Table, StringComparison.OrdinalIgnoreCase))
                    : -1;
                if (inverted >= 0)
                {
                    // Columns are swapped so that LeftKeys[i] and RightKeys[i] still name one
                    // equality.
                    association[inverted].LeftKeys.Add(right.Column);
                    association[inverted].RightKeys.Add(left.Column);
                }
                else
                {
                    association.Add((left.Table, right.Table, new List<string> { left.Column }, new List<string> { right.Column }));
                }
            }
            edges.AddRange(association.Select(edge => new JoinEdgeRecord(
                edge.Left is null ? null : canonicalTable(edge.Left),
                edge.LeftKeys,
                edge.Right is null ? null : canonicalTable(edge.Right),
                edge.RightKeys,
                joinType ?? "inner",
                false,
                null)));
        }
        return edges;
    }

    // `xxx.` prefix stripping with alias resolution. Qualified operands
    // resolve through the alias table (`s.CustomerID` → Customers.CustomerID);
    // an unknown prefix keeps its own spelling as the table part.
    private static (string? Table, string Column) ResolveOperand(string operand, IReadOnlyDictionary<string, EtlEmbeddedTableAlias> sources)
    {
        var at = operand.LastIndexOf('.');
        // A leading dot (index 0) counts as unqualified, so the whole operand, dot included,
        // becomes the column.
        if (at <= 0) return (null, operand);
        var column = operand[(at + 1)..];
        // Splitting at the last dot keeps a schema-qualified prefix such as "dbo.T" whole as the
        // alias lookup key.
        var qualifier = operand[..at];
        if (!sources.TryGetValue(qualifier, out var source)) return (qualifier, column);
        // When the alias cannot resolve the column, the table is dropped, not kept as the
        // qualifier.
        return source.Resolve(column) is var (t, c) ? (t, c) : (null, column);
    }
}
