#nullable enable
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Resolves the columns a component reads to the source tables and types the mined model gives
/// them, for the column miners.
/// </summary>
public static class EtlColumnLineage
{
    /// <summary>
    /// Resolves each column to the source it is traced from; columns that cannot be traced are left
    /// out. Empty when there are no columns or the component has no lineage.
    /// </summary>
    public static IReadOnlyList<ResolvedColumnRef> ResolveColumns(
        IReadOnlyList<string> columns,
        IEtlMiningComponent component,
        IEtlMiningContext context)
    {
        var graph = context.LineageGraph;
        // Any one of these missing yields the shared empty array rather than a new list.
        if (columns.Count == 0 || graph is null || component is not IEtlMiningLineageComponent consumer)
            return Array.Empty<ResolvedColumnRef>();

        var references = new List<ResolvedColumnRef>();
        foreach (var column in columns)
        {
            // A column that cannot be traced, or whose origin resolves to no source column, is
            // left out, so the result may be shorter than the input and lose its positions.
            var origin = EtlLineageWalker.Trace(graph, consumer, column, EtlMiningSourceKind.Table);
            if (origin is null)
                continue;

            if (context.ResolveSourceColumn(origin) is { } source)
                references.Add(BuildReference(column, source, context));
        }

        return references;
    }

    /// <summary>
    /// Resolves names carried as an expression's operands: where each reads from, with the data
    /// type it reads. Each operand is present even when its source cannot be resolved, carrying
    /// the name alone.
    /// </summary>
    public static IReadOnlyList<ResolvedColumnRef> ResolveOperands(
        IReadOnlyList<string> columns,
        IEtlMiningComponent component,
        IEtlMiningContext context)
    {
        var graph = context.LineageGraph;
        // Unlike ResolveColumns, a component without lineage still gets one entry per name, each
        // carrying the name alone.
        var consumer = component as IEtlMiningLineageComponent;
        var operands = new List<ResolvedColumnRef>();
        foreach (var column in columns)
        {
            EtlMiningSourceColumn? source = null;
            if (graph is not null && consumer is not null)
            {
                var origin = EtlLineageWalker.Trace(graph, consumer, column, EtlMiningSourceKind.Table);
                if (origin is not null)
                    source = context.ResolveSourceColumn(origin);
            }

            if (source is null)
            {
                // One entry per operand keeps the result the same length and order as the names
                // given; every type flag is false and table and type are null.
                operands.Add(new ResolvedColumnRef(
                    column,
                    null,
                    null,
                    null,
                    null,
                    false,
                    false,
                    false,
                    false,
                    false,
                    false,
                    false,
                    null,
                    null));
                continue;
            }

            operands.Add(BuildOperand(column, source, context));
        }

        return operands;
    }

    /// <summary>
    /// An operand's use, resolved to the source it reads from and the type that source declares.
    /// </summary>
    private static ResolvedColumnRef BuildOperand(string column, EtlMiningSourceColumn source, IEtlMiningContext context)
    {
        string? rawType = source.Port.GetMiningDataType();
        TestbedTypeCategory category = EtlColumnTypeCategory.Classify(rawType);
        // The operand's table may come from the embedded query, whereas BuildReference always
        // takes the mined table name.
        string? table = OperandTable(column, source, context);
        return ResolvedColumnRef.FromCategory(
            column: column,
            table: table,
            type: context.MapToSnowflakeType(rawType ?? string.Empty),
            source: null,
            viaVariable: null,
            category: category,
            precision: EtlTestbedPaths.ParseInt(source.Port.GetMiningDeclaredSize()),
            scale: EtlTestbedPaths.ParseInt(source.Port.GetMiningScale()));
    }

    /// <summary>
    /// Which table an operand is drawn from. Where the source declares no table, the table is read
    /// from the embedded query that feeds the column, falling back to the mined table name.
    /// </summary>
    private static string? OperandTable(string column, EtlMiningSourceColumn source, IEtlMiningContext context)
    {
        // Only a schema source that declares no table is read through its embedded query; a
        // declared table goes straight to the mined name.
        if (source.Table is IEtlMiningSchemaSource schema && string.IsNullOrWhiteSpace(schema.GetMiningDeclaredTable()))
        {
            string? referred = EtlEmbeddedSqlReader.ColumnSourceTableFromSqlCommand(
                context.ResolveEmbeddedQuery(schema),
                source.Port.GetMiningPortName() ?? column,
                context.EmbeddedSql,
                context.EmbeddedSqlKeyFactory);
            if (!string.IsNullOrWhiteSpace(referred))
                return referred;
        }

        return context.ResolveMinedTableName(source.Table);
    }

    /// <summary>
    /// A column and the table the mined model says it lives in.
    /// </summary>
    private static ResolvedColumnRef BuildReference(string column, EtlMiningSourceColumn source, IEtlMiningContext context)
    {
        string? rawType = source.Port.GetMiningDataType();
        TestbedTypeCategory category = EtlColumnTypeCategory.Classify(rawType);
        return ResolvedColumnRef.FromCategory(
            column: column,
            table: context.ResolveMinedTableName(source.Table),
            type: context.MapToSnowflakeType(rawType ?? string.Empty),
            source: null,
            viaVariable: null,
            category: category,
            precision: EtlTestbedPaths.ParseInt(source.Port.GetMiningDeclaredSize()),
            scale: EtlTestbedPaths.ParseInt(source.Port.GetMiningScale()));
    }
}
