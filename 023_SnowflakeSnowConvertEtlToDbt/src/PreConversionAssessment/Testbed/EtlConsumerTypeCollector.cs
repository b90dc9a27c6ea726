#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Miberia.AnsiSql.SymbolTable;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Records how each consumer reads the columns it is connected to: the type category the use asks
/// of it, from the consumer's own reads and those <c>EtlCarriedColumnReader</c> separates out.
/// </summary>
/// <remarks>
/// Each read names a table and a column, which is the record's key. Where the read is bound to an
/// embedded query rather than a table, the column is resolved through the query's select list: by
/// the base column an item reads, by the column it carries, by the one of the query's tables that
/// declares it, or, for a <c>SELECT *</c> over a single table, by that table.
/// </remarks>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlConsumerTypeCollector : EtlPreConversionAssessmentDelegate<IEtlCompound, EtlPreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore? store;
    private readonly IEtlArtifactTableResolver tables;

    [ImportingConstructor]
    public EtlConsumerTypeCollector(
        [Import(AllowDefault = true)] ITestbedMiningStore? store,
        IEtlArtifactTableResolver tables)
    {
        this.store = store;
        this.tables = tables;
    }

    /// <inheritdoc />
    protected override void Visit(IEtlCompound node, EtlPreConversionAssessmentContext ctx)
    {
        if (store is null || ctx is not IEtlMiningContext mining)
            return;

        var reads = mining.ResolveConsumerReads(node);
        var carried = EtlCarriedColumnReader.ReadsOf(node, mining);
        List<EtlMiningConsumerRead> consumerReads = [.. reads, .. carried];
        // Nothing is recorded, and no record is added, when there are no reads or no mining object
        // key.
        if (consumerReads.Count == 0 || mining.MiningObjectKey is not { } key)
        {
            return;
        }

        // Keyed by the exact query text, so two spellings of one query are parsed separately.
        var selectLists = new Dictionary<string, IReadOnlyList<EtlEmbeddedSelectItem>>(StringComparer.Ordinal);
        var record = store.GetOrAdd(key);
        foreach (var read in consumerReads)
        {
            // A read whose column cannot be placed in one table is skipped without stopping the
            // rest.
            var column = ColumnOf(read, mining, selectLists);
            if (column is null)
                continue;

            var (table, spelling) = column.Value;
            // A read may carry a consumer type, a non-null use, both or neither; each is recorded
            // on its own.
            if (read.ConsumerType is { } consumerType)
            {
                record.ColumnConsumerTypes.Add(new ColumnConsumerTypeRef(table.Name, spelling, consumerType));
            }

            if (read.NonNullConsumer is { } nullability)
            {
                record.ColumnNonNullConsumers.Add(new ColumnNonNullConsumerRef(table.Name, spelling, nullability));
            }
        }
    }

    /// <summary>
    /// The column a read names and the table it lives in: the declared table, or the table a query's
    /// select item reads it from, where the item is asked for by its position or its name.
    /// </summary>
    private Nullable<(EtlArtifactTable Table, string Spelling)> ColumnOf(
        EtlMiningConsumerRead read,
        IEtlMiningContext mining,
        Dictionary<string, IReadOnlyList<EtlEmbeddedSelectItem>> selectLists)
    {
        var keyFactory = mining.EmbeddedSqlKeyFactory;
        var binding = read.Binding;
        // A bound table wins; an empty table name falls through to the query.
        if (binding.Table is { Length: > 0 } tableName)
        {
            var declared = tables.TableOf(tableName, read.Database);
            return (declared, declared.Spell(binding.Column, keyFactory));
        }

        if (string.IsNullOrWhiteSpace(binding.Query))
            return null;

        var items = SelectListOf(binding.Query, mining, selectLists);
        var item = ItemOf(read, items, keyFactory);
        // With no matching item, only the SELECT * case over one table is tried.
        if (item is null)
            return StarColumnOf(read, items, mining);

        // A base column read directly is preferred over a carried column, which is preferred over
        // a search of the query's tables.
        if (item is { BaseTable: { } baseTable, BaseColumn: { } baseColumn })
        {
            var table = tables.TableOf(baseTable, read.Database);
            return (table, table.Spell(baseColumn, keyFactory));
        }

        if (item.CarriedColumn is { } carried)
        {
            var table = tables.TableOf(carried.Table, read.Database);
            return (table, table.Spell(carried.Column, keyFactory));
        }

        // An expression item or an unnamed item has no column to look up in the query's tables.
        if (item.IsExpression || string.IsNullOrEmpty(item.OutputName))
            return null;

        var sources = EtlEmbeddedSqlReader.TablesFromSqlCommand(binding.Query, mining.EmbeddedSql);
        var declaring = tables.DeclaringTable(sources, item.OutputName, read.Database, keyFactory);
        return declaring is null ? null : (declaring, declaring.Spell(item.OutputName, keyFactory));
    }

    /// <summary>
    /// The query's items, parsed once: the one query is read once per column its cursor is asked for.
    /// </summary>
    private static IReadOnlyList<EtlEmbeddedSelectItem> SelectListOf(
        string query,
        IEtlMiningContext mining,
        Dictionary<string, IReadOnlyList<EtlEmbeddedSelectItem>> selectLists)
    {
        if (!selectLists.TryGetValue(query, out var items))
        {
            items = EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory);
            selectLists[query] = items;
        }

        return items;
    }

    /// <summary>
    /// The item an ordinal or a name asks for, where the name matches exactly one item.
    /// Everything it does not say is not known, and is not guessed.
    /// </summary>
    private static EtlEmbeddedSelectItem? ItemOf(
        EtlMiningConsumerRead read,
        IReadOnlyList<EtlEmbeddedSelectItem> items,
        SqlSymbolKeyFactory? keyFactory)
    {
        // A position past the end of the select list, as for SELECT * which has no items, matches
        // nothing.
        if (read.Position is { } position)
            return position < items.Count ? items[position] : null;

        string? name = EtlEmbeddedSqlReader.IdentifierKey(read.Binding.Column, keyFactory);
        if (name is null)
            return null;

        // Taking two is enough to tell one match from an ambiguous name; an ambiguous name matches
        // nothing.
        var named = items
            .Where(item => string.Equals(
                EtlEmbeddedSqlReader.IdentifierKey(item.OutputName, keyFactory),
                name,
                StringComparison.Ordinal))
            .Take(2)
            .ToList();
        return named.Count == 1 ? named[0] : null;
    }

    /// <summary>
    /// The column a read names where the query has no select items to match, as with a
    /// <c>SELECT *</c>, and reads a single table. Anything less is left alone.
    /// </summary>
    private Nullable<(EtlArtifactTable Table, string Spelling)> StarColumnOf(
        EtlMiningConsumerRead read,
        IReadOnlyList<EtlEmbeddedSelectItem> items,
        IEtlMiningContext mining)
    {
        // A positional read, or a query that has items but none matched, is not a star read.
        if (read.Position is not null || items.Count != 0)
            return null;

        var sources = EtlEmbeddedSqlReader.TablesFromSqlCommand(read.Binding.Query, mining.EmbeddedSql);
        // With several tables, which one declares the column is not known, so nothing is returned.
        if (sources is null || sources.Count != 1)
            return null;

        var table = tables.TableOf(sources[0], read.Database);
        return (table, table.Spell(read.Binding.Column, mining.EmbeddedSqlKeyFactory));
    }
}
