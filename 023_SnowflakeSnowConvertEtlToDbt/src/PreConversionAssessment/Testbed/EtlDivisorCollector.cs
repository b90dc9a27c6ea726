using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Records the divisor columns of a compound's embedded SQL commands as
/// column non-zero facts, and additionally as non-null facts where a
/// <c>NULL</c> divisor becomes zero.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlDivisorCollector : EtlPreConversionAssessmentDelegate<IEtlCompound, EtlPreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore? store;
    private readonly IEtlArtifactTableResolver tables;

    /// <summary>
    /// MEF constructor. Tolerates a missing store: without it the visit
    /// returns before any collection.
    /// </summary>
    [ImportingConstructor]
    public EtlDivisorCollector([Import(AllowDefault = true)] ITestbedMiningStore? store, IEtlArtifactTableResolver tables)
    {
        this.store = store;
        this.tables = tables;
    }

    /// <summary>
    /// Records the divisors of the compound's source queries.
    /// </summary>
    protected override void Visit(IEtlCompound node, EtlPreConversionAssessmentContext ctx)
    {
        if (store is null || ctx is not IEtlMiningContext mining) return;
        var queries = mining.ResolveSourceQueries(node);
        // Commands without queries, or without a mining key, return before GetOrAdd, so no empty
        // record is created.
        if (queries.Count == 0) return;
        var key = mining.MiningObjectKey;
        if (key is null) return;
        var record = store.GetOrAdd(key);
        foreach (var query in queries)
            foreach (var divisor in EtlEmbeddedSqlReader.DivisorsFromSqlCommand(
                         query.Query,
                         mining.EmbeddedSql,
                         mining.EmbeddedSqlKeyFactory))
            {
                var owner = ColumnOf(divisor, query.Database, mining);
                // Only divisors resolved to a declaring table become facts.
                if (owner is not var (table, outputColumn)) continue;
                // Each resolved divisor adds a fact without deduplication, so the same divisor in
                // two queries is recorded twice.
                record.ColumnNonZeroConsumers.Add(new ColumnNonZeroConsumerRef(
                    table.Name,
                    outputColumn,
                    ConsumerOf(query, divisor)));
                // The non-null fact is added on top of the non-zero fact, never in its place.
                if (divisor.NullBecomesZero)
                    record.ColumnNonNullConsumers.Add(new ColumnNonNullConsumerRef(
                        table.Name,
                        outputColumn,
                        ConsumerOf(query, divisor)));
            }
    }

    // The query's source, suffixed with the divisor's item when it has one.
    private static string ConsumerOf(EtlMiningSourceQuery query, EtlEmbeddedDivisor divisor)
        => string.IsNullOrEmpty(divisor.Item) ? query.Source : query.Source + "." + divisor.Item;

    // A divisor resolves to the table whose column list declares it, with the
    // column spelled there: directly when exactly one table is in scope,
    // otherwise through the declaring-table lookup; null when no table
    // declares it.
    private (EtlArtifactTable Table, string Column)? ColumnOf(
        EtlEmbeddedDivisor divisor,
        string? database,
        IEtlMiningContext mining)
    {
        var keys = mining.EmbeddedSqlKeyFactory;
        // With a single table in scope the divisor is attributed to that table without checking
        // that its column list declares the column; only the multi-table path can yield null.
        if (divisor.Tables is { Count: 1 } one)
        {
            var table = tables.TableOf(one[0], database);
            return (table, table.Spell(divisor.Column, keys));
        }
        var owner = tables.DeclaringTable(divisor.Tables, divisor.Column, database, keys);
        return owner is null ? null : (owner, owner.Spell(divisor.Column, keys));
    }
}
