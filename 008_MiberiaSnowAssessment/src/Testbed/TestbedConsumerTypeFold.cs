using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Definition-time fold of the consumer-sited narrowings back onto the columns.
///
/// <para>The fold MERGES the consumer-sited facts onto the column descriptor ON
/// TOP of the declaration (declare + narrow):
///
///   - a numeric CONSUMER-TYPE site narrows an integer column's declared range
///     when it holds FEWER integers; a character site narrows a character
///     column's declared storage below,
///   - a plain string column used as an exact integer reports INTEGER usage.</para>
///
/// <para>Grouping is <c>SqlSymbolKeyFactory</c>-keyed. Immutable and
/// memoization-free.</para>
/// </summary>
public sealed class TestbedConsumerTypeFold
{
    private readonly IReadOnlyDictionary<string, ColumnConsumerProfile> consumersByColumn;
    private readonly IReadOnlyDictionary<string, string> nonNullConsumerByColumn;
    private readonly IReadOnlyDictionary<string, string> nonZeroConsumerByColumn;
    private readonly SqlSymbolKeyFactory keyFactory;

    private TestbedConsumerTypeFold(
        IReadOnlyDictionary<string, ColumnConsumerProfile> consumersByColumn,
        IReadOnlyDictionary<string, string> nonNullConsumerByColumn,
        IReadOnlyDictionary<string, string> nonZeroConsumerByColumn,
        SqlSymbolKeyFactory keyFactory)
    {
        this.consumersByColumn = consumersByColumn;
        this.nonNullConsumerByColumn = nonNullConsumerByColumn;
        this.nonZeroConsumerByColumn = nonZeroConsumerByColumn;
        this.keyFactory = keyFactory;
    }

    /// <summary>
    /// True only when all three maps are empty. Any single kind of evidence makes Apply run the
    /// fold.
    /// </summary>
    public bool IsEmpty =>
        this.consumersByColumn.Count == 0 &&
        this.nonNullConsumerByColumn.Count == 0 &&
        this.nonZeroConsumerByColumn.Count == 0;

    /// <summary>
    /// One column's consumer evidence, separated by kind: the INTEGER consumer
    /// and the CHARACTER consumer are distinct hazards — a column can carry
    /// both, and neither shadows the other.
    /// </summary>
    private sealed record ColumnConsumerProfile(
        TestbedColumnConsumerType? Integer,
        TestbedColumnConsumerType? Width)
    {
        /// <summary>
        /// Picks the tightest integer site (lowest upper bound, then highest lower
        /// bound) and the narrowest character site, each ties broken by consumer
        /// and source type.
        /// </summary>
        internal static ColumnConsumerProfile Of(
            IEnumerable<TestbedColumnConsumerType> sites)
        {
            var all = sites.ToList();
            // Sites with neither integer bound are not integer evidence. A missing upper bound
            // counts as the full long range, so an open-high site sorts after a bounded one.
            var integer = all.Where(site => site.IntegerLow is not null || site.IntegerHigh is not null)
                .OrderBy(site => site.IntegerHigh ?? long.MaxValue)
                .ThenByDescending(site => site.IntegerLow)
                .ThenBy(site => site.Consumer, StringComparer.Ordinal)
                .ThenBy(site => site.SourceType, StringComparer.Ordinal)
                .ToList();
            // Width is picked on its own, so a column can carry both an integer site and a
            // character site and neither hides the other.
            var width = all.Where(site => site.MaxLength is not null)
                .OrderBy(site => site.MaxLength)
                .ThenBy(site => site.Consumer, StringComparer.Ordinal)
                .ThenBy(site => site.SourceType, StringComparer.Ordinal)
                .FirstOrDefault();
            // With no integer site only the width consumer remains; it may also be null.
            if (integer.Count == 0)
            {
                return new ColumnConsumerProfile(null, width);
            }

            // The head site keeps its upper bound and identity, but takes the highest lower bound
            // across all integer sites. For example, sites [0..100] and [10..null] give the
            // [0..100] site with low 10.
            return new ColumnConsumerProfile(
                integer[0] with
                {
                    IntegerLow = integer.Max(site => site.IntegerLow)
                },
                width);
        }
    }

    /// <summary>
    /// Builds the fold from every committed record's consumer-sited evidence.
    /// </summary>
    public static TestbedConsumerTypeFold Build(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords,
        SqlSymbolKeyFactory keyFactory)
    {
        // Grouping goes through the same symbol keys used in the lookups below. Two spellings that
        // the factory maps to one key therefore share a profile.
        var consumersByColumn = allRecords.Values
            .SelectMany(record => record.ColumnConsumerTypes)
            .GroupBy(
                reference => ColumnKey(reference.Table, reference.Column, keyFactory),
                StringComparer.Ordinal)
            .ToDictionary(
                group => group.Key,
                group => ColumnConsumerProfile.Of(group.Select(reference => reference.ConsumerType)),
                StringComparer.Ordinal);
        // Only one consumer name per column is kept, so the result does not depend on the order of
        // the records.
        var nonNullConsumers = FirstConsumerByColumn(
            allRecords.Values
                .SelectMany(record => record.ColumnNonNullConsumers)
                .Select(reference => (reference.Table, reference.Column, reference.Consumer)),
            keyFactory);
        var nonZeroConsumers = FirstConsumerByColumn(
            allRecords.Values
                .SelectMany(record => record.ColumnNonZeroConsumers)
                .Select(reference => (reference.Table, reference.Column, reference.Consumer)),
            keyFactory);
        return new TestbedConsumerTypeFold(
            consumersByColumn, nonNullConsumers, nonZeroConsumers, keyFactory);
    }

    /// <summary>
    /// Applies the consumer contracts to one table's columns. Identity when the
    /// fold is empty.
    /// </summary>
    public TestbedTable Apply(TestbedTable table)
    {
        // When nothing was mined, the input table comes back unchanged.
        if (this.IsEmpty)
        {
            return table;
        }

        // The fold is applied per column on the table's object name. The key is built exactly as
        // in Build, so the lookups match.
        var columns = table.Columns.Select(column => this.Fold(table.Object, column));
        return table with { Columns = columns };
    }

    private static string ColumnKey(string table, string column, SqlSymbolKeyFactory keyFactory)
        => TestbedIdentity.ColumnKey(
            SymbolKeyOf(table, keyFactory),
            SymbolKeyOf(column, keyFactory));

    /// <summary>
    /// When the factory returns no key, the raw name is used. Build and the lookups then still
    /// agree, but only on the exact spelling.
    /// </summary>
    private static string SymbolKeyOf(string name, SqlSymbolKeyFactory keyFactory)
        => keyFactory.CreateKey(name)?.Key ?? name;

    /// <summary>
    /// The FIRST consumer per column in ordinal order — a deterministic
    /// single-site identity, never an aggregate.
    /// </summary>
    private static Dictionary<string, string> FirstConsumerByColumn(
        IEnumerable<(string Table, string Column, string Consumer)> sites,
        SqlSymbolKeyFactory keyFactory)
        => sites
            .GroupBy(
                site => ColumnKey(site.Table, site.Column, keyFactory),
                StringComparer.Ordinal)
            .ToDictionary(
                group => group.Key,
                group => group.Select(site => site.Consumer)
                    .OrderBy(consumer => consumer, StringComparer.Ordinal).First(),
                StringComparer.Ordinal);

    /// <summary>True when either bound of the consumer's range sits STRICTLY
    /// inside the column's declared integer range (an undeclared bound is the
    /// full long range).</summary>
    private static bool HoldsFewerIntegers(TestbedColumnConsumerType consumer, TestbedColumn column)
        => consumer.IntegerLow > (column.IntegerLow ?? long.MinValue) ||
           consumer.IntegerHigh < (column.IntegerHigh ?? long.MaxValue);

    /// <summary>True when the consumer demands FEWER declared characters than the
    /// column carries.</summary>
    private static bool HoldsFewerCharacters(TestbedColumnConsumerType consumer, TestbedColumn column)
        => column.Precision is { } precision && consumer.MaxLength < precision;

    /// <summary>
    /// A plain string descriptor (no enum domain or check predicate).
    /// </summary>
    private static bool IsPlainString(TestbedColumn column)
        => column is not null && column.IsString && !column.IsBinary &&
           column.EnumDomain is null && column.CheckPredicate is null;

    /// <summary>A consumer's contract as INTEGER usage.</summary>
    private static TestbedColumnUsedType UsedAsInteger(TestbedColumnConsumerType consumer)
        => new(
            consumer.Type,
            consumer.SourceType,
            consumer.Consumer,
            IsInteger: true,
            IsNumber: true,
            IntegerLow: consumer.IntegerLow,
            IntegerHigh: consumer.IntegerHigh);

    /// <summary>
    /// The column fold. <b>Integer</b> columns fold the INTEGER fact (declaration +
    /// integer narrowing); <b>string</b> columns fold the CHARACTER fact
    /// (declaration + character narrowing / INTEGER usage), and the
    /// <c>UsedType</c> promotion is gated on a PLAIN string descriptor so
    /// semantic values keep their own precedence. The NOT NULL and divisor
    /// contracts are folded on top.
    /// </summary>
    private TestbedColumn Fold(string table, TestbedColumn column) =>
        this.FoldNonZeroConsumer(table, this.FoldNonNullConsumer(
            table, this.FoldConsumerType(table, column)));

    /// <summary>The divisor contract, from the <c>ColumnNonZeroConsumers</c>
    /// wire data: a divisor site marks the column as never written zero.
    /// Numeric columns only; an existing non-zero consumer stays.</summary>
    private TestbedColumn FoldNonZeroConsumer(string table, TestbedColumn column)
    {
        // Only numeric or integer columns take a divisor contract. A non-zero consumer that is
        // already set is never replaced.
        if (!(column.IsNumber || column.IsInteger) || column.NonZeroConsumer is not null ||
            !this.nonZeroConsumerByColumn.TryGetValue(
                ColumnKey(table, column.Name, this.keyFactory), out var consumer))
        {
            return column;
        }

        return column with
        {
            NonZeroConsumer = consumer
        };
    }

    /// <summary>The NOT NULL contract, from the <c>ColumnNonNullConsumers</c>
    /// wire data: a strict consumer site marks a nullable column as never
    /// storing NULL. Independent of the value domain; an existing non-null
    /// consumer stays.</summary>
    private TestbedColumn FoldNonNullConsumer(string table, TestbedColumn column)
    {
        // A column that is already non-nullable needs no consumer. One that already has a non-null
        // consumer keeps it.
        if (!column.Nullable || column.NonNullConsumer is not null ||
            !this.nonNullConsumerByColumn.TryGetValue(
                ColumnKey(table, column.Name, this.keyFactory), out var consumer))
        {
            return column;
        }

        return column with
        {
            NonNullConsumer = consumer
        };
    }

    private TestbedColumn FoldConsumerType(string table, TestbedColumn column)
    {
        // A column that already has a consumer type keeps it. Mined sites never replace it.
        if (column.ConsumerType is not null ||
            !this.consumersByColumn.TryGetValue(
                ColumnKey(table, column.Name, this.keyFactory), out var profile))
        {
            return column;
        }

        // An integer column whose site does not narrow its range still returns at the next check
        // and never reaches the character steps.
        if (column.IsInteger)
        {
            // Integer fragment: the integer consumer, only when it holds fewer
            // integers than the carrier.
            if (profile.Integer is { } integerConsumer &&
                HoldsFewerIntegers(integerConsumer, column))
            {
                return column with { ConsumerType = integerConsumer };
            }
        }

        // Only non-binary string columns go on. Integer, binary and other types return here
        // unchanged.
        if (column.IsInteger || !column.IsString || column.IsBinary)
        {
            return column;
        }

        // Character fragment: the character consumer, only when it demands
        // fewer characters than the carrier.
        if (profile.Width is { } widthConsumer &&
            HoldsFewerCharacters(widthConsumer, column))
        {
            // A width site with no MaxLength, or a column with no Precision, fails the comparison
            // and leaves the column as it is.
            column = column with { ConsumerType = widthConsumer };
        }

        // Integer-use promotion: an integer consumer makes a plain string an
        // integer (enum-domain and check facts keep their own precedence).
        if (column.UsedType is null && IsPlainString(column) &&
            profile.Integer is { } integerUse)
        {
            column = column with { UsedType = UsedAsInteger(integerUse) };
        }

        return column;
    }
}
