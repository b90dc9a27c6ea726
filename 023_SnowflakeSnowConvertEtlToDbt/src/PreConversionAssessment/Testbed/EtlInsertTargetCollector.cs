using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Microsoft.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.Etl.AST.Mining;
using Miberia.AnsiSql.SymbolTable;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Collects the column origins of each insert target as mined data: for every consumed column
/// with a target column, the declaring table and column of the source that the feed copies
/// from, recorded with the column's position among the target's columns.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlInsertTargetCollector
    : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    private readonly ITestbedMiningStore? store;
    private readonly IEtlArtifactTableResolver tables;

    [ImportingConstructor]
    public EtlInsertTargetCollector(
        [Import(AllowDefault = true)] ITestbedMiningStore? store,
        IEtlArtifactTableResolver tables)
    {
        this.store = store;
        this.tables = tables;
    }

    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        // Every prerequisite must hold, or the component records nothing: a store is imported, the
        // context mines, and it has an object key, a lineage graph and a resolved insert target.
        if (store is null
            || ctx is not IEtlMiningContext mining
            || mining.MiningObjectKey is not { } objectKey
            || mining.LineageGraph is not { } graph
            || mining.ResolveInsertTarget(node) is not { } target)
        {
            return;
        }

        // The target table is resolved once against the component's own connection database, which
        // may be null when no connection resolves.
        EtlArtifactTable targetTable = tables.TableOf(target.Table, mining.ResolveConnection(node)?.Database);
        // The ordinal counts only the consumed columns that carry both a target column and a name.
        var ordinal = -1;
        foreach (EtlMiningConsumedColumn consumed in target.Columns)
        {
            if (string.IsNullOrWhiteSpace(consumed.TargetColumn) || string.IsNullOrWhiteSpace(consumed.Name))
            {
                continue;
            }

            // The ordinal advances before the origin lookup, so a column whose origin fails to
            // resolve still takes its position and the next recorded column keeps its true place.
            // For example, with columns A, B, C where B has no origin, A is 0 and C is 2.
            ordinal++;
            EtlMiningLink? copiedFrom = CopiedFrom(graph, consumed.FeedKey, mining);
            if (copiedFrom is null
                || mining.ResolveSourceColumn(copiedFrom) is not { } source
                || source.Table is not IEtlMiningSchemaSource itable
                || SourceColumnOf(itable, source.Port, mining) is not (var declaringTable, var declaringColumn))
            {
                continue;
            }

            // Both names are spelled through the table and key factory, so the recorded column
            // matches how the table itself writes it; the target column is first stripped by
            // CleanIdentifier.
            store.GetOrAdd(objectKey).InsertTargetColumns.Add(new InsertColumnOriginRecord(
                targetTable.Name,
                targetTable.Spell(
                    OleDbCommandSqlAnalyzer.CleanIdentifier(consumed.TargetColumn), mining.EmbeddedSqlKeyFactory),
                declaringTable.Name,
                declaringTable.Spell(declaringColumn, mining.EmbeddedSqlKeyFactory),
                ordinal));
        }
    }

    /// <summary>
    /// The first copy edge upstream of the feed. The walk gives up (null) when an upstream key
    /// has no link, or when it reaches a component that resolves to a SQL source with a query.
    /// </summary>
    private static EtlMiningLink? CopiedFrom(EtlDataFlowGraph graph, string feedKey, IEtlMiningContext mining)
    {
        foreach (string key in EtlLineageWalker.UpstreamKeys(graph, feedKey))
        {
            // The walk stops at the first key with no link instead of skipping it, so a gap in the
            // graph yields no origin.
            if (!graph.TryGetLink(key, out EtlMiningLink? edge))
            {
                return null;
            }

            // Any bit of CopyEdges in the source kind is enough to count the edge as a copy.
            if ((edge.SourceKind & EtlLinkSourceKinds.CopyEdges) != 0)
            {
                return edge;
            }

            // A component that resolves to a SQL source with a non-blank query ends the walk with
            // null before any edge further upstream is tried.
            if (edge.Owner is { } owner
                && EtlMiningDefinitions.Resolve(owner, mining) is IEtlMiningSqlSource sql
                && !string.IsNullOrWhiteSpace(sql.GetMiningSourceQuery()))
            {
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// Where a source port's value comes from: the bound table's own column, the base table and
    /// column of the matching projection item of the bound SQL command, or the column of the
    /// relation a <c>SELECT *</c> command reads; nothing when none of these applies.
    /// </summary>
    private (EtlArtifactTable Table, string Column)? SourceColumnOf(IEtlMiningSchemaSource source, IEtlMiningPort port, IEtlMiningContext mining)
    {
        if (mining.ResolvePortBinding(source, port) is not { } binding)
        {
            return null;
        }

        string? database = mining.ResolveConnection(source)?.Database;
        // A non-empty bound table wins outright; the SQL command is read only when the binding
        // names no table.
        if (binding.Table is { Length: > 0 } readTable)
        {
            // The read table is mapped through the mined table name before resolution, and the
            // database comes from the source's connection, not the insert target's.
            return (tables.TableOf(mining.ResolveMinedTableName(source, readTable), database), binding.Column);
        }

        // A projection item carries the base table and defining column of its output,
        // which is how a binding through the SQL command is origin-visible.
        if (EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(
                binding.Query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory)
            .FirstOrDefault(candidate => !candidate.IsExpression
                && EtlArtifactTable.SameName(
                    candidate.OutputName,
                    binding.Column,
                    mining.EmbeddedSqlKeyFactory)) is
            {
                BaseTable: { } baseTable,
                BaseColumn: { } baseColumn
            })
        {
            return (tables.TableOf(baseTable, database), baseColumn);
        }

        return SelectAllColumnOf(binding, database, mining);
    }

    /// <summary>
    /// A projection item carries a base table and defining column only when the item is a plain
    /// column reference, so `SELECT *` items have no origin. When the command selects all columns
    /// of a named relation, the port's own column is that relation's column, provided the
    /// relation has no symbol or declares the column.
    /// </summary>
    private (EtlArtifactTable Table, string Column)? SelectAllColumnOf(EtlMiningPortBinding binding, string? database, IEtlMiningContext mining)
    {
        if (EtlEmbeddedSqlReader.SelectAllTableFromSqlCommand(
                binding.Query, mining.EmbeddedSql, mining.EmbeddedSqlKeyFactory) is not { } selectedTable)
        {
            return null;
        }

        EtlArtifactTable table = tables.TableOf(selectedTable, database);
        // A table with no symbol cannot be checked, so its column is accepted as is; a table with
        // a symbol must declare the column.
        return table.Symbol is null || table.Declares(binding.Column, mining.EmbeddedSqlKeyFactory)
            ? (table, binding.Column)
            : null;
    }
}
