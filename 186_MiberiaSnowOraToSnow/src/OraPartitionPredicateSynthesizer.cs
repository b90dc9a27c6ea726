using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Reconstructs the <c>WHERE</c> predicate that an Oracle <c>PARTITION</c> row source selects, from the table's
/// stored partition enumeration and a single named partition.
/// <para>
/// Snowflake has no <c>PARTITION</c> row source, so the conversion drops the clause. For a named RANGE/LIST
/// partition this synthesizer emits the predicate that identifies exactly the rows of that partition.
/// The key column is qualified with the row source's alias when one is given.
/// </para>
/// </summary>
internal static class OraPartitionPredicateSynthesizer
{
    private static readonly SqlEmit _sql = SqlEmit.Instance;

    /// <summary>
    /// Synthesizes the partition predicate for the partition named <paramref name="targetPartitionName"/>.
    /// Returns null (the caller's no-predicate fallback) when the input is incomplete, an identifier is invalid,
    /// the partitioning is not RANGE/LIST, or the named partition is not in the enumeration.
    /// </summary>
    /// <param name="partitions">The partition enumeration of the table.</param>
    /// <param name="keyColumn">The partitioning column name.</param>
    /// <param name="targetPartitionName">The single partition the <c>PARTITION (name)</c> clause selects.</param>
    /// <param name="alias">The row source's effective alias, for qualifying the key column reference (null/empty = unqualified).</param>
    public static SqlExpr? TrySynthesize(
        IReadOnlyList<PartitionDefinition>? partitions,
        string? keyColumn,
        string? targetPartitionName,
        string? alias)
    {
        // Any missing piece of input means no predicate can be built, so the caller keeps its
        // no-predicate fallback.
        if (partitions is null || partitions.Count == 0
            || string.IsNullOrEmpty(keyColumn) || string.IsNullOrEmpty(targetPartitionName))
        {
            return null;
        }

        // Both names go into the emitted column reference, so each must be a valid identifier. The
        // alias is only checked when one is given.
        if (!SqlIdent.IsValidIdentifier(keyColumn) || (!string.IsNullOrEmpty(alias) && !SqlIdent.IsValidIdentifier(alias)))
        {
            return null;
        }

        // Partition names match ordinally and ignore case. With duplicate names, the first one in
        // the enumeration wins.
        int index = IndexOfPartition(partitions, targetPartitionName);
        if (index < 0)
        {
            return null;
        }

        // One parser serves every bound rendering parsed during this call.
        var parser = new SqlParser();
        // The strategy string is compared exactly, so any value other than "range" or "list"
        // yields null.
        return partitions[index].Strategy switch
        {
            "range" => SynthesizeRange(parser, partitions, index, keyColumn, alias),
            "list" => SynthesizeList(parser, partitions, index, keyColumn, alias),
            _ => null // other strategies are not synthesized
        };
    }

    private static int IndexOfPartition(IReadOnlyList<PartitionDefinition> partitions, string name)
    {
        for (int i = 0; i < partitions.Count; i++)
        {
            if (string.Equals(partitions[i].Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }
        return -1;
    }

    // RANGE: the lower bound of partition i is the exclusive upper bound of its predecessor; its own value is the exclusive upper bound.
    //   no expressible lower bound, target DEFAULT -> not synthesizable
    //   no expressible lower bound, target finite  -> key < target
    //   lower bound, target DEFAULT (overflow)     -> key >= lower OR key IS NULL
    //   lower bound, target finite                 -> key >= lower AND key < target
    private static SqlExpr? SynthesizeRange(
        SqlParser parser,
        IReadOnlyList<PartitionDefinition> partitions,
        int index,
        string keyColumn,
        string? alias)
    {
        PartitionDefinition target = partitions[index];

        // The lower bound is the predecessor's first value, so this relies on the enumeration
        // being ordered by ascending bound. The first partition never has a lower bound, and a
        // predecessor value that is not "expr" leaves it inexpressible.
        PartitionValue? lower = index > 0 ? partitions[index - 1].Values.FirstOrDefault() : null;
        bool lowerExpressible = lower is not null && lower.Kind == "expr";
        SqlExpr? lowerExpr = null;
        if (lowerExpressible)
        {
            lowerExpr = RenderValue(parser, lower!);
            if (lowerExpr is null)
            {
                return null; // bound constant failed to parse - no defensible predicate
            }
        }

        // For p1 LESS THAN (10), p2 LESS THAN (20) and a DEFAULT p3, p3 becomes key >= 20 OR key
        // IS NULL.
        if (target.IsDefault)
        {
            // Overflow partition: everything at or above the predecessor's bound plus the NULL-keyed rows.
            // Without an expressible lower bound there is nothing useful to emit.
            if (!lowerExpressible)
            {
                return null;
            }
            return _sql.Or(
                _sql.GtEq(Column(keyColumn, alias), lowerExpr!),
                IsNull(keyColumn, alias));
        }

        // Only the first value of the partition serves as its exclusive upper bound.
        PartitionValue? target0 = target.Values.FirstOrDefault();
        if (target0 is null || target0.Kind != "expr")
        {
            return null;
        }

        SqlExpr? upper = RenderValue(parser, target0);
        if (upper is null)
        {
            return null;
        }

        // For p2 above this builds key < 20, and the interior branch later gives key >= 10 AND key
        // < 20.
        SqlLt upperBound = _sql.Lt(Column(keyColumn, alias), upper);

        if (!lowerExpressible)
        {
            return upperBound; // no lower bound: exclusive upper bound only
        }

        // Interior partition: bounded below and above (lower <= key < upper).
        return _sql.And(
            _sql.GtEq(Column(keyColumn, alias), lowerExpr!),
            upperBound);
    }

    // LIST: a named partition is key IN (its literals), OR key IS NULL when it lists NULL.
    // The DEFAULT partition is key NOT IN (all named literals); NULL keys route to it only when
    // no named partition lists NULL.
    private static SqlExpr? SynthesizeList(
        SqlParser parser,
        IReadOnlyList<PartitionDefinition> partitions,
        int index,
        string keyColumn,
        string? alias)
    {
        PartitionDefinition target = partitions[index];

        // This is computed over named partitions only. Only the DEFAULT branch reads it.
        bool listsNull = partitions.Any(p => !p.IsDefault && ListsNull(p));

        if (!target.IsDefault)
        {
            List<SqlExpr>? literals = RenderLiterals(parser, target.Values);
            if (literals is null)
            {
                return null;
            }

            // An empty list means the partition names only NULL, or nothing at all. If it lists no
            // NULL either, the result is null.
            SqlInPredicate? inPart = literals.Count > 0
                ? _sql.InPredicate(Column(keyColumn, alias), _sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(literals, null, false)))
                : null;

            if (ListsNull(target))
            {
                // VALUES (NULL) alone is just the IS NULL predicate
                return inPart is not null ? _sql.Or(inPart, IsNull(keyColumn, alias)) : IsNull(keyColumn, alias);
            }

            return inPart;
        }

        // DEFAULT is the fallback for any key value matched by no named partition.
        List<SqlExpr>? namedLiterals = RenderLiterals(parser,
            partitions.Where(p => !p.IsDefault).SelectMany(p => p.Values));
        // When there are no named literals, DEFAULT cannot be expressed as NOT IN. A single value
        // that fails to render also drops the whole predicate.
        if (namedLiterals is null || namedLiterals.Count == 0)
        {
            return null;
        }

        SqlInPredicate namedNotIn = _sql.InPredicate(
            Column(keyColumn, alias),
            _sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(namedLiterals, null, false)),
            _sql.NotKeyword());

        // NOT IN is never true for a NULL key, so NULL rows need an explicit OR. Named 'A' and 'B'
        // give key NOT IN ('A','B') OR key IS NULL.
        if (!listsNull)
        {
            // No named partition owns NULL, so NULL keys fall through to DEFAULT
            return _sql.Or(namedNotIn, IsNull(keyColumn, alias));
        }

        // NULL keys belong to the named partition that lists NULL, so they are excluded here.
        return _sql.And(namedNotIn, IsNotNull(keyColumn, alias));
    }

    /// <summary>True when the partition's value list contains an explicit <c>NULL</c> entry (a NULL-matching partition).</summary>
    private static bool ListsNull(PartitionDefinition partition)
        => partition.Values.Any(v => v.Kind == "null");

    /// <summary>
    /// Renders each non-NULL value of a <c>VALUES (..)</c> list to its expression. When any such value does not render
    /// the list cannot be reconstructed and null is returned so the caller falls back to no predicate,
    /// rather than emitting a list missing a value the partition actually allows.
    /// </summary>
    private static List<SqlExpr>? RenderLiterals(SqlParser parser, IEnumerable<PartitionValue> values)
    {
        var literals = new List<SqlExpr>();
        // NULL entries, and any kind other than "expr", are skipped. ListsNull handles NULL
        // instead.
        foreach (PartitionValue value in values.Where(v => v.Kind == "expr"))
        {
            SqlExpr? literal = RenderValue(parser, value);
            if (literal is null)
            {
                return null;
            }

            literals.Add(literal);
        }

        return literals;
    }

    /// <summary>
    /// Parses a partition bound's captured rendering into a fresh expression.
    /// </summary>
    private static SqlExpr? RenderValue(SqlParser parser, PartitionValue value)
    {
        // A blank rendering counts as unrenderable, which makes the enclosing list or bound yield
        // null.
        if (string.IsNullOrWhiteSpace(value.Rendered))
        {
            return null;
        }

        // Every exception from parsing is swallowed and turned into null.
        try
        {
            return parser.ParseExpr(value.Rendered!);
        }
        catch
        {
            return null; // a rendering the expression parser rejects is simply not reconstructed
        }
    }

    /// <summary><c>alias.key</c> when the row source is aliased, else the bare <c>key</c> column reference.</summary>
    private static SqlExpr Column(string keyColumn, string? alias)
        => string.IsNullOrEmpty(alias)
            ? _sql.SingleNameExpr(keyColumn)
            : _sql.MemberAccessExpr(_sql.SingleNameExpr(alias!), _sql.SimpleName(keyColumn));

    /// <summary>
    /// This builds the same null predicate as IsNotNull but without the NOT keyword.
    /// </summary>
    private static SqlExpr IsNull(string keyColumn, string? alias)
        => _sql.NullPredicate(Column(keyColumn, alias), _sql.NullPredicateIsNotNull());

    /// <summary>
    /// The <c>key IS NOT NULL</c> predicate, used by the LIST DEFAULT partition when a named partition owns the NULL keys.
    /// </summary>
    private static SqlExpr IsNotNull(string keyColumn, string? alias)
        => _sql.NullPredicate(Column(keyColumn, alias),
            _sql.NullPredicateIsNotNull(_sql.NotKeyword()));
}
