/*
 * Builds an UnpivotWithSingleTargetColumn model for Unpivot components whose input columns feed at
 * most one destination column. After the base setup, each input column is either kept as a
 * passthrough column or paired with its pivot key value, and every unpivoted column must name the
 * same destination. Problems clear HasValidConfiguration without stopping the loop. The
 * placeholders NO_PIVOT_KEY and NO_TARGET_VALUE are used when the pivot key or destination cannot
 * be found.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisUnpivotOneTargetColumnConfigurator : SsisUnpivotConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public SsisUnpivotOneTargetColumnConfigurator(ILogger logger)
    {
        this.logger = logger;
    }

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var result = new UnpivotWithSingleTargetColumn();
        SetupDefaultProperties(source, result);

        FillColumns(
            source,
            result,
            context,
            fillInputColumns: true,
            fillOutputColumns: true
        );

        // This takes the first unpivoted column's destination. It stays null when no unpivoted
        // column exists, which later marks the model invalid.
        string destinationColumnName = null;
        result.OutputColumns = source.Outputs
            .SelectMany(output => output.OutputColumns.Value?.Columns ?? Enumerable.Empty<DtsxOutputColumn>())
            .Select(CreateColumnRepresentation)
            .ToList();

        var passthroughColumns = new List<Column>();
        var pivotColumns = new List<(Column Column, string PivotKeyValue)>();
        foreach (var inputCol in source.Inputs.SelectMany(input => input.InputColumns.Columns))
        {
            if (!TryGetRelevantProperties(inputCol, out var pivotKeyValue, out var destinationColumnRef, out var isPassthrough)
                || destinationColumnRef == null)
            {
                result.HasValidConfiguration = false;
                continue;
            }

            // Unlike in the multi-target configurator, passthrough columns here must also have a
            // resolvable destination reference, or the model is marked invalid.
            var column = result.InputColumns.FirstOrDefault(column => column.Name == inputCol.CachedName.Value.AsString());
            var currentDestinationColumnName = ResolveDestinationColumnName(source, destinationColumnRef);

            if (column == null || currentDestinationColumnName == null)
            {
                result.HasValidConfiguration = false;
                continue;
            }

            if (isPassthrough)
            {
                passthroughColumns.Add(column);
                continue;
            }

            if (pivotKeyValue == null)
            {
                result.HasValidConfiguration = false;
                continue;
            }

            // If this is not the first element, we need to make sure all the targets are consistent
            if (destinationColumnName == null)
            {
                destinationColumnName = currentDestinationColumnName;
            }
            else if (!string.Equals(destinationColumnName, currentDestinationColumnName, StringComparison.Ordinal))
            {
                // A mismatch marks the model invalid, yet the column is still added below. If the
                // first destination is "Value" and a later one is "Amount", TargetValueColumnName
                // stays "Value".
                result.HasValidConfiguration = false;
            }

            pivotColumns.Add((column, pivotKeyValue));
        }

        result.PivotColumns = pivotColumns;
        result.PassthroughColumns = passthroughColumns;
        // Exactly one output column must carry PivotKey=true. Otherwise the name falls back to
        // NO_PIVOT_KEY and a warning is logged.
        var pivotKey = IdentifyPivotKey(source);

        result.KeyValueColumnName = pivotKey ?? MissingPivotKeyName;
        if (pivotKey == null)
        {
            result.HasValidConfiguration = false;
            logger.LogWarning("Could not resolve Pivot Key for Unpivot component {refId}",
                source.RefId.Value.AsString());
        }

        result.TargetValueColumnName = destinationColumnName ?? "NO_TARGET_VALUE";
        if (destinationColumnName == null)
        {
            result.HasValidConfiguration = false;
            logger.LogWarning("Could not resolve Target Key for Unpivot component {refId}",
                source.RefId.Value.AsString());
        }

        return result;
    }

    /// <summary>
    /// A count of 0, from no inputs or no columns with key values, also selects this configurator.
    /// </summary>
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        if (!IsUnpivotComponent(pipelineElement))
            return false;

        var destinationCount = CountDestinationColumnGroups(pipelineElement);
        return destinationCount <= 1;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;
}
