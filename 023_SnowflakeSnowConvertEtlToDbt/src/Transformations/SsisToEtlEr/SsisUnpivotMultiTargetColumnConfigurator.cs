/*
 * Builds an UnpivotWithMultipleTargetColumns model for Unpivot components whose input columns feed
 * more than one distinct destination column. CreateAndConfigure runs the base setup, then maps
 * every raw output column to a typed Column. It then sorts each input column into passthrough
 * columns or into unpivoted columns grouped by pivot key value, and collects the destination
 * names. Any column that cannot be classified, or a missing or ambiguous pivot key, clears
 * HasValidConfiguration, but a partly filled model is still returned. IsApplicable and the
 * single-target configurator's check split components on the same destination count.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisUnpivotMultiTargetColumnConfigurator : SsisUnpivotConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public SsisUnpivotMultiTargetColumnConfigurator(ILogger logger)
    {
        this.logger = logger;
    }

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var result = new UnpivotWithMultipleTargetColumns();
        SetupDefaultProperties(source, result);

        FillColumns(
            source,
            result,
            context,
            fillInputColumns: true,
            fillOutputColumns: true
        );

        // Outputs without an OutputColumns value contribute nothing, and each remaining column is
        // typed through CreateColumnRepresentation.
        result.OutputColumns = source.Outputs
            .SelectMany(output => output.OutputColumns.Value?.Columns ?? Enumerable.Empty<DtsxOutputColumn>())
            .Select(CreateColumnRepresentation)
            .ToList();

        var (passthroughColumns, pivotKeyToColumns, destinationColumnNames, isValidConfiguration) =
            ClassifyInputColumns(source, result);

        result.PassthroughColumns = passthroughColumns;
        // The cast exposes each collected list as IReadOnlyList without copying it.
        result.PivotKeyToColumns = pivotKeyToColumns.ToDictionary(
            kvp => kvp.Key,
            kvp => (IReadOnlyList<(string DestinationName, Column Column)>)kvp.Value
        );
        result.DestinationColumnNames = destinationColumnNames.ToList();

        var pivotKey = ResolvePivotKeyOrWarn(source);
        result.KeyValueColumnName = pivotKey ?? MissingPivotKeyName;
        // The model is valid only when every input column was classified and exactly one pivot key
        // column exists. Otherwise the key name falls back to NO_PIVOT_KEY.
        result.HasValidConfiguration = isValidConfiguration && pivotKey is not null;

        return result;
    }

    /// <summary>
    /// A failing column sets isValid to false, but the loop keeps going so the other columns are
    /// still collected. For example, key "Q1" on columns A→Sales and B→Cost yields
    /// PivotKeyToColumns["Q1"] = [("Sales", A), ("Cost", B)].
    /// </summary>
    private static (List<Column> Passthrough, Dictionary<string, List<(string DestinationName, Column Column)>> PivotKeyToColumns,
        HashSet<string> DestinationColumnNames, bool IsValidConfiguration) ClassifyInputColumns(
        DtsxComponent source, UnpivotWithMultipleTargetColumns result)
    {
        var passthrough = new List<Column>();
        var pivotKeyToColumns = new Dictionary<string, List<(string DestinationName, Column Column)>>();
        var destinationColumnNames = new HashSet<string>();
        var isValid = true;

        foreach (var inputCol in source.Inputs.SelectMany(input => input.InputColumns.Columns))
        {
            // Columns lacking usable PivotKeyValue or DestinationColumn properties invalidate the
            // model and are skipped.
            if (!TryGetRelevantProperties(inputCol, out var pivotKeyValue, out var destinationColumnRef,
                    out var isPassthrough) || destinationColumnRef == null)
            {
                isValid = false;
                continue;
            }

            if (isPassthrough)
            {
                if (!AddPassthroughColumn(result, inputCol, passthrough))
                    isValid = false;
                continue;
            }

            if (pivotKeyValue == null || !AddUnpivotedColumn(source, result, inputCol, pivotKeyValue,
                    destinationColumnRef, pivotKeyToColumns, destinationColumnNames))
            {
                isValid = false;
            }
        }

        return (passthrough, pivotKeyToColumns, destinationColumnNames, isValid);
    }

    /// <summary>
    /// The input column is matched by CachedName against the model's InputColumns. If nothing
    /// matches, the column is dropped and false is returned.
    /// </summary>
    private static bool AddPassthroughColumn(UnpivotWithMultipleTargetColumns result, DtsxInputColumn inputCol,
        List<Column> passthrough)
    {
        var column = result.InputColumns.FirstOrDefault(column => column.Name == inputCol.CachedName.Value.AsString());
        if (column != null)
        {
            passthrough.Add(column);
            return true;
        }

        return false;
    }

    private static bool AddUnpivotedColumn(DtsxComponent source, UnpivotWithMultipleTargetColumns result,
        DtsxInputColumn inputCol, string pivotKeyValue, string destinationColumnRef,
        Dictionary<string, List<(string DestinationName, Column Column)>> pivotKeyToColumns,
        HashSet<string> destinationColumnNames)
    {
        // The destination name is recorded before the input column lookup, so it stays in the set
        // even if that lookup fails. The HashSet keeps each name once.
        var destinationColumnName = ResolveDestinationColumnName(source, destinationColumnRef);
        if (destinationColumnName == null)
            return false;

        destinationColumnNames.Add(destinationColumnName);
        var column = result.InputColumns.FirstOrDefault(column => column.Name == inputCol.CachedName.Value.AsString());
        if (column == null)
            return false;

        // Each key gets its list on first use, and entries keep input column order.
        if (!pivotKeyToColumns.TryGetValue(pivotKeyValue, out var tuples))
        {
            tuples = new List<(string DestinationName, Column Column)>();
            pivotKeyToColumns[pivotKeyValue] = tuples;
        }

        tuples.Add((destinationColumnName, column));

        return true;
    }

    /// <summary>
    /// When no single key column exists, a warning naming the component's RefId is logged and null
    /// is returned.
    /// </summary>
    private string ResolvePivotKeyOrWarn(DtsxComponent source)
    {
        var pivotKey = IdentifyPivotKey(source);
        if (pivotKey == null)
        {
            logger.LogWarning("Could not resolve Pivot Key for Unpivot component {refId}",
                source.RefId.Value.AsString());
        }

        return pivotKey;
    }

    /// <summary>
    /// Only Unpivot components with more than one distinct destination are claimed here. Counts of
    /// 0 or 1 go to the single-target configurator.
    /// </summary>
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        if (!IsUnpivotComponent(pipelineElement))
            return false;

        var destinationCount = CountDestinationColumnGroups(pipelineElement);
        return destinationCount > 1;
    }

    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;
}
