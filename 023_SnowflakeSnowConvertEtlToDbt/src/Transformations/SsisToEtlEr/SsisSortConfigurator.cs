using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Class that configures a Sort transformation component from SSIS.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisSortConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private const string EliminateDuplicatesPropertyName = "EliminateDuplicates";
    private const string NewSortKeyPositionPropertyName = "NewSortKeyPosition";
    private const string NewComparisonFlagsPropertyName = "NewComparisonFlags";

    /// <summary>
    /// Checks whether is applicable to current Component. SSIS uses Microsoft.Sort for the Sort transformation.
    /// </summary>
    public bool IsApplicable(DtsxComponent component, SsisProjectionContext context)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        return componentClassId == "Microsoft.Sort";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Creates and configures the sort transformation.
    /// </summary>
    public Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
    {
        var transformation = new SortTransformation();
        SetupDefaultProperties(instance, transformation);

        // Input and output columns are both collected first, so the strip and the rename below
        // work on the full merged set.
        FillColumns(instance, transformation, context, fillInputColumns: true, fillOutputColumns: true);

        // SSIS Sort is a blocking transformation — it fully materializes its input (including all
        // merged upstream columns) to sort it.  Unlike the gap-filling strategy used by
        // row-by-row components (FeedColumnsFromUpstreamOutputs), the collect-all strategy copies
        // ALL upstream input columns into InputColumns.  Columns not explicitly selected by the
        // downstream destination are removed here so the generated SQL only references columns
        // that are actually needed.
        StripInheritedEffectiveColumns(instance, transformation);

        // Output columns are built after stripping, so renamed outputs cover only the columns that
        // are kept.
        transformation.OutputColumns = BuildOutputColumns(instance, transformation.InputColumns, context);

        // Parse properties from DTSX
        transformation.EliminateDuplicates = ParseEliminateDuplicates(instance);

        // Parse sort columns from input columns (NewSortKeyPosition != 0)
        transformation.SortColumns = ParseSortColumns(instance);

        // Check if any input column has non-default comparison flags
        transformation.HasNonDefaultComparisonFlags = HasNonDefaultComparisonFlags(instance);

        return transformation;
    }

    /// <summary>
    /// SSIS Sort is a blocking transformation — it fully materializes its merged input (all
    /// upstream columns) to sort it.  Unlike gap-filling strategies the collect-all approach
    /// adds ALL upstream input columns to <see cref="SortTransformation.InputColumns"/>.
    /// This method removes those inherited-but-unselected columns so the generated SQL only
    /// guards / selects columns that are genuinely part of the intended pipeline.
    /// </summary>
    private static void StripInheritedEffectiveColumns(DtsxComponent component, SortTransformation transformation)
    {
        // Names come from every input of the component and match case-insensitively, so a column
        // kept by FillColumns survives only if some input lists it under the same name, ignoring
        // case.
        var dtxInputColumnNames = GetAllInputColumns(component)
            .Select(c => c.CachedName.Value.Value.AsString())
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Order of the surviving columns is kept, which matters because BuildOutputColumns renames
        // them by position.
        transformation.InputColumns = transformation.InputColumns
            .Where(c => dtxInputColumnNames.Contains(c.Name))
            .ToList();
    }

    /// <summary>
    /// Builds output columns by renaming input columns according to the SSIS output-to-input column mapping.
    /// SSIS Sort output columns may have different names than input columns (e.g., "ROW" sorted as "ORDEN").
    /// </summary>
    private static List<Column> BuildOutputColumns(DtsxComponent component, List<Column> inputColumns, SsisProjectionContext context)
    {
        // The first output that is not an error output and has columns is taken as the main one;
        // the error output would otherwise supply wrong names.
        var mainOutput = component.Outputs.FirstOrDefault(o =>
            o.Name.Value?.Value.AsString()?.EndsWith("Error Output") != true &&
            o.OutputColumns.HasValue);
        // With no such output, the input columns are copied unchanged under their own names.
        if (mainOutput is null)
            return inputColumns.Select(c => new Column { Name = c.Name, DataType = c.DataType, Precision = c.Precision }).ToList();

        var inputNames = GetAllInputColumns(component).Select(c => c.CachedName.Value.Value.AsString()).ToList();
        var outputNames = mainOutput.OutputColumns!.Value.Columns
            // An output colliding with an upstream column is read downstream under its resolved name ("Sort.Column").
            .Select(c => context.GetResolvedColumnName(
                EtlNameUtilities.SanitizeIdentifier(c.Name.Value.Value.AsString(), normalizeReservedWordsOrKeywords: true),
                c.LineageId.Value?.AsString() ?? string.Empty))
            .ToList();

        var nameMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Input and output columns are paired by position; if the lists differ in length, the
        // extra entries on the longer side get no mapping. With three inputs and two outputs, only
        // the first two inputs are renamed.
        for (int i = 0; i < Math.Min(inputNames.Count, outputNames.Count); i++)
        {
            // A repeated input name, compared ignoring case, keeps the last paired output name.
            nameMap[inputNames[i]] = outputNames[i];
        }

        return inputColumns
            .Select(inputCol =>
            {
                // Columns without a mapping keep their input name.
                string outputName = nameMap.TryGetValue(inputCol.Name, out var mapped) ? mapped : inputCol.Name;
                return new Column { Name = outputName, DataType = inputCol.DataType, Precision = inputCol.Precision };
            })
            .ToList();
    }

    #region Property Parsing Methods

    /// <summary>
    /// Parses the EliminateDuplicates flag from the component's property.
    /// </summary>
    private bool ParseEliminateDuplicates(DtsxComponent component)
    {
        var property = component.Properties
            .FirstOrDefault(p => string.Equals(p.Name.Value.AsString(), EliminateDuplicatesPropertyName, StringComparison.OrdinalIgnoreCase));

        var propertyValue = property?.TextContents.Value.AsString();
        // Only the text "true", in any case, sets the flag; a missing property or any other text
        // gives false.
        return string.Equals(propertyValue, "true", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets an integer property value from an input column by name.
    /// </summary>
    private static int? GetInputColumnIntProperty(DtsxInputColumn inputColumn, string propertyName)
    {
        // SingleOrDefault throws if a column carries the same property name twice; the name match
        // here is case-sensitive, unlike the EliminateDuplicates lookup.
        var prop = inputColumn.Properties.SingleOrDefault(p => p.Name.Value.AsString() == propertyName);
        var value = prop?.TextContents.Value.AsString();

        // A missing, empty or non-integer value gives null, so callers treat it as unset.
        return string.IsNullOrEmpty(value) || !int.TryParse(value, out var result)
            ? null
            : result;
    }

    /// <summary>
    /// Gets all input columns from all inputs of the component.
    /// </summary>
    private static IEnumerable<DtsxInputColumn> GetAllInputColumns(DtsxComponent component)
    {
        return component.Inputs.SelectMany(input => input.InputColumns.Columns);
    }

    /// <summary>
    /// Checks if any input column has a positive NewComparisonFlags value.
    /// </summary>
    private static bool HasNonDefaultComparisonFlags(DtsxComponent component)
    {
        return GetAllInputColumns(component)
            .Any(col =>
            {
                var comparisonFlags = GetInputColumnIntProperty(col, NewComparisonFlagsPropertyName);
                // Zero, negative or unparsable flags count as default; only a positive value marks
                // the sort as non-default.
                return comparisonFlags.HasValue && comparisonFlags.Value > 0;
            });
    }

    /// <summary>
    /// Parses sort columns from input columns based on their SortKeyPosition.
    /// SortKeyPosition > 0 means ascending, < 0 means descending, 0 means not used for sorting.
    /// </summary>
    private static IReadOnlyList<OrderSpecifier> ParseSortColumns(DtsxComponent component)
    {
        // Keys are ordered by the absolute position, and the sign gives the direction: positions
        // 2, -1 and 3 give column at -1 descending first, then 2 and 3 ascending.
        return GetAllInputColumns(component)
            .Select(col => (sortKeyPosition: GetInputColumnIntProperty(col, NewSortKeyPositionPropertyName), columnName: col.CachedName.Value.Value.AsString()))
            .Where(e => e.sortKeyPosition is not null && e.sortKeyPosition != 0)
            .OrderBy(e => Math.Abs(e.sortKeyPosition!.Value))
            .Select(e => new OrderSpecifier(
                e.columnName!,
                e.sortKeyPosition!.Value > 0 ? OrderDirection.Ascending : OrderDirection.Descending))
            .ToList();
    }

    #endregion
}
