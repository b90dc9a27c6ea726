using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    /// <summary>
    /// Configurator for SSIS Pivot transformation components.
    /// Parses the component's property expressions and output columns to derive
    /// the pivot structure: key column, set-key columns, and output columns.
    /// </summary>
    [Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
    public class SsisPivotConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
    {
        private const string PivotUsagePropertyName = "PivotUsage";
        private const string PivotKeyValuePropertyName = "PivotKeyValue";
        private const string SourceColumnPropertyName = "SourceColumn";
        private const string PassThroughUnmatchedPropertyName = "PassThroughUnmatchedPivotKeys";

        // Regex to extract column names from expressions like [Columns[ExpectDate].Value]
        private static readonly Regex ColumnsRefRegex = new(@"Columns\[([^\]]+)\]", RegexOptions.Compiled);

        public bool IsApplicable(DtsxComponent component, SsisProjectionContext context)
        {
            var classId = component.ComponentClassID.Value.AsString();
            return classId == "Microsoft.Pivot";
        }

        public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

        public Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
        {
            var transformation = new SsisPivotTransformation();
            SetupDefaultProperties(instance, transformation);

            // Set up input/output columns first so we can use the lineage-to-name map
            FillColumns(instance, transformation, context, true, true, true);

            // Build lineage-to-name map from all input columns
            var lineageToName = BuildLineageToNameMap(instance);

            // Parse pivot structure from properties
            transformation.PivotKeyColumnName = FindPivotKeyColumnName(instance);
            // Input columns are kept only when PivotUsage parses as an integer and both name and
            // cached data type are present; columns lacking any of these drop out silently.
            transformation.PivotInputColumns = ParseInputColumns(instance);
            // Empty unless exactly one upstream component feeds the pivot and its sort positions
            // form 1..N with no gaps or repeats.
            transformation.DeclaredInputOrder = ParseDeclaredInputOrder(instance, context);

            // Parse output columns with role detection using the lookup map
            var (columns, pivotColumns) = ParseOutputColumns(instance, lineageToName, context);
            transformation.OutputColumns = columns;
            transformation.PivotColumns = pivotColumns;
            // Defaults to false when the property is absent; only a case-insensitive "true" turns
            // it on.
            transformation.PassThroughUnmatchedPivotKeys = ParsePassThroughUnmatched(instance);

            // Fix: when TableColumnReference is empty (column not connected to input),
            // DataFrame.SelectColumns fails at runtime because "" doesn't exist in the DataFrame.
            // Use the column's own name as fallback reference.
            FixEmptyTableColumnReferences(transformation);

            return transformation;
        }

        /// <summary>
        /// Builds a mapping from lineage ID to column name by scanning all input columns.
        /// The SSIS pivot stores expressions like ((DT_DBDATE)Columns[#{lineageId}].Value).
        /// </summary>
        private static Dictionary<string, string> BuildLineageToNameMap(DtsxComponent component)
        {
            var result = new Dictionary<string, string>();

            foreach (var input in component.Inputs)
            {
                foreach (var inputColumn in input.InputColumns.Columns)
                {
                    string lineageId = inputColumn.LineageId.Value?.AsString();
                    string name = inputColumn.CachedName.Value?.Value.AsString();

                    if (!string.IsNullOrEmpty(lineageId) && !string.IsNullOrEmpty(name))
                    {
                        // Indexer assignment lets a later input column with the same lineage ID
                        // overwrite an earlier one instead of throwing.
                        result[lineageId] = name;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the pivot key column name from input columns that have PivotUsage=2.
        /// </summary>
        private static string FindPivotKeyColumnName(DtsxComponent component)
        {
            foreach (var inputColumn in GetAllInputColumns(component))
            {
                var pivotUsage = GetInputColumnIntProperty(inputColumn, PivotUsagePropertyName);
                // Only the first input column with PivotUsage=2 and a non-empty name is used;
                // later ones are ignored.
                if (pivotUsage == 2) // PivotUsage=2 means pivot key
                {
                    string name = inputColumn.CachedName.Value?.Value.AsString();
                    if (!string.IsNullOrEmpty(name))
                    {
                        return EtlNameUtilities.SanitizeIdentifier(name);
                    }
                }
            }

            // Empty string, not null, signals that no pivot key column was found.
            return string.Empty;
        }

        /// <summary>
        /// Parses output columns with PivotKeyValue expressions and SourceColumn mappings.
        /// Uses the lineageToName map to resolve SourceColumn lineage IDs to actual column names.
        /// </summary>
        private static (List<Column> columns, IReadOnlyList<PivotOutputColumn> pivotColumns) ParseOutputColumns(
            DtsxComponent component, Dictionary<string, string> lineageToName, SsisProjectionContext context)
        {
            var columns = new List<Column>();
            var pivotColumns = new List<PivotOutputColumn>();

            foreach (var outputColumn in GetAllOutputColumns(component))
            {
                // An output colliding with an upstream column is read downstream under its resolved
                // name ("Pivot.Column"), as FillColumns registered it.
                string name = context.GetResolvedColumnName(
                    EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value?.Value.AsString()),
                    outputColumn.LineageId.Value?.AsString() ?? string.Empty);
                // Missing data type falls back to "wstr"; missing or unparsable precision and
                // scale become 0 because TryParse leaves 0 on failure.
                string dataType = outputColumn.DataType.Value?.Value.AsString() ?? "wstr";
                int.TryParse(outputColumn.Precision.Value?.Value.AsString() ?? "0", out var precision);
                int.TryParse(outputColumn.Scale.Value?.Value.AsString() ?? "0", out var scale);

                // Get SourceColumn property and resolve lineage ID to column name
                string sourceColumnName = ResolveSourceColumnName(outputColumn, lineageToName);

                // Get PivotKeyValue expression
                string pivotKeyValue = GetPivotKeyValue(outputColumn);

                // Determine role
                PivotColumnRole role;
                // A PivotKeyValue that is only quotes or whitespace is null after
                // GetPivotKeyValue, so such a column is classed as non-pivoted.
                if (!string.IsNullOrEmpty(pivotKeyValue))
                {
                    // Output column with a PivotKeyValue is a pivoted output column
                    role = PivotColumnRole.Pivoted;
                }
                else
                {
                    // Output column without PivotKeyValue is a non-pivoted "set key" column
                    // Determine if it came from an Ignored or Set key input column
                    role = DetermineNonPivotedRole(component, sourceColumnName);
                }

                // OutputColumns and PivotColumns are filled in the same loop, so index i in one
                // always describes the same column as index i in the other.
                columns.Add(new Column
                {
                    Name = name,
                    DataType = dataType
                });

                pivotColumns.Add(new PivotOutputColumn
                {
                    Name = name,
                    Role = role,
                    SourceColumnName = sourceColumnName,
                    PivotKeyValue = pivotKeyValue,
                    DataType = dataType,
                    Precision = precision,
                    Scale = scale
                });
            }

            return (columns, pivotColumns);
        }

        /// <summary>
        /// Parses input columns marked with PivotUsage (0=Ignored, 1=SetKey, 2=PivotKey).
        /// </summary>
        private static IReadOnlyList<SsisPivotInputColumn> ParseInputColumns(DtsxComponent component)
        {
            var inputColumns = new List<SsisPivotInputColumn>();

            foreach (var inputColumn in GetAllInputColumns(component))
            {
                var pivotUsage = GetInputColumnIntProperty(inputColumn, PivotUsagePropertyName);
                string name = inputColumn.CachedName.Value?.Value.AsString();
                string dataType = inputColumn.CachedDataType.Value?.Value.AsString();

                if (pivotUsage != null && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(dataType))
                {
                    int.TryParse(inputColumn.CachedPrecision.Value?.Value.AsString() ?? "0", out var precision);
                    int.TryParse(inputColumn.CachedScale.Value?.Value.AsString() ?? "0", out var scale);

                    inputColumns.Add(new SsisPivotInputColumn(
                        EtlNameUtilities.SanitizeIdentifier(name),
                        pivotUsage.Value,
                        dataType,
                        precision,
                        scale));
                }
            }

            return inputColumns;
        }

        /// <summary>
        /// Parses the declared input order from the single upstream component by looking at:
        /// 1. The output with IsSorted="true" (actual Order output, not the error output port)
        /// 2. Output columns with SortKeyPosition (N = ascending, -N = descending)
        /// Returns OrderSpecifier sorted by SortKeyPosition, or empty if no sorting
        /// or the positions are not a contiguous sequence starting at 1.
        /// </summary>
        private static IReadOnlyList<OrderSpecifier> ParseDeclaredInputOrder(DtsxComponent component, SsisProjectionContext context)
        {
            var upstreamComponents = context.GetIncomingEntities(component);
            // With zero or several upstream components there is no single order to inherit, so no
            // order is declared.
            if (upstreamComponents.Length != 1)
            {
                return Array.Empty<OrderSpecifier>();
            }

            // Find the actual sorted OUTPUT (IsSorted="true"), not the error output port.
            // The error output port also has SortKeyPosition set to 0 on all columns.
            var sortedOutput = upstreamComponents[0]
                .Outputs
                .FirstOrDefault(output => !(bool)output.IsErrorOut && output.IsSorted.HasValue
                    && bool.TryParse(output.IsSorted.Value.Value.AsString(), out var isSorted) && isSorted);

            // Covers both no sorted output found and a sorted output with no column list.
            if (sortedOutput?.OutputColumns is not { HasValue: true })
            {
                return Array.Empty<OrderSpecifier>();
            }

            var specifiersWithPosition = new List<(int position, OrderSpecifier specifier)>();
            foreach (var column in sortedOutput.OutputColumns.Value.Columns)
            {
                if (column.SortKeyPosition is not { HasValue: true } sortKeyPosition)
                    continue;

                // Position 0 means the column is not a sort key; unparsable positions are skipped
                // the same way.
                if (!int.TryParse(sortKeyPosition.Value.Value.AsString(), out var position) || position == 0)
                    continue;

                var name = column.Name.Value?.Value.AsString();
                if (string.IsNullOrEmpty(name))
                    continue;

                // The sign carries the direction and the magnitude the rank, e.g. -2 becomes
                // descending at rank 2.
                var direction = position > 0
                    ? OrderDirection.Ascending
                    : OrderDirection.Descending;

                specifiersWithPosition.Add(
                    (Math.Abs(position),
                     new OrderSpecifier(
                         EtlNameUtilities.SanitizeIdentifier(name),
                         direction)));
            }

            var sorted = specifiersWithPosition.OrderBy(item => item.position).ToList();

            // Two columns claiming the same rank (e.g. 2 and -2) make the order ambiguous, so none
            // is declared.
            if (sorted.Select(item => item.position).Distinct().Count() != sorted.Count)
            {
                return Array.Empty<OrderSpecifier>();
            }

            // Ranks must be exactly 1..N after sorting; e.g. {1,3} fails because index 1 expects
            // 2.
            if (sorted.Where((item, index) => item.position != index + 1).Any())
            {
                return Array.Empty<OrderSpecifier>();
            }

            // Specifiers come out in rank order, so the first element is the primary sort key.
            return sorted.Select(item => item.specifier).ToList();
        }

        /// <summary>
        /// Resolves the SourceColumn property (format: #{lineageId} or Columns[name].Value)
        /// to the actual column name.
        /// </summary>
        private static string ResolveSourceColumnName(DtsxOutputColumn outputColumn, Dictionary<string, string> lineageToName)
        {
            var sourceColumn = GetOutputColumnStringProperty(outputColumn, SourceColumnPropertyName);
            if (string.IsNullOrEmpty(sourceColumn))
            {
                return string.Empty;
            }

            // Format: #{lineageId} → extract the lineage ID
            var trimmed = sourceColumn.Trim().TrimStart('#', '{').TrimEnd('}');

            // Try direct lineage ID lookup
            if (lineageToName.TryGetValue(trimmed, out var resolved))
            {
                return EtlNameUtilities.SanitizeIdentifier(resolved);
            }

            // Fallback: some workbooks may use simple column names without lineage IDs
            // In that case the format would be: Columns[columnName].Value
            var match = ColumnsRefRegex.Matches(trimmed).Cast<Match>().LastOrDefault();
            if (match != null && match.Success)
            {
                return EtlNameUtilities.SanitizeIdentifier(match.Groups[1].Value);
            }

            // Empty string when the reference resolves neither way; DetermineNonPivotedRole then
            // finds no input and yields SetKey.
            return string.Empty;
        }

        /// <summary>
        /// Extracts the raw PivotKeyValue expression from an output column property.
        /// </summary>
        private static string GetPivotKeyValue(DtsxOutputColumn outputColumn)
        {
            var value = GetOutputColumnStringProperty(outputColumn, PivotKeyValuePropertyName);
            if (value == null)
            {
                return null;
            }

            // Normalize: the value may be wrapped in quotes like "\"2019-01-31\""
            value = value.Trim().Trim('"');

            return string.IsNullOrWhiteSpace(value) ? null : value;
        }

        /// <summary>
        /// Determines the role for an output column that has no PivotKeyValue:
        /// Ignored when the matching input column has PivotUsage=0, otherwise SetKey.
        /// </summary>
        private static PivotColumnRole DetermineNonPivotedRole(DtsxComponent component, string sourceColumnName)
        {
            foreach (var inputColumn in GetAllInputColumns(component))
            {
                string name = inputColumn.CachedName.Value.Value.AsString();
                // Matching is on sanitized names, case-insensitively, so it lines up with the
                // sanitized SourceColumnName.
                if (string.Equals(EtlNameUtilities.SanitizeIdentifier(name), sourceColumnName, StringComparison.OrdinalIgnoreCase))
                {
                    var pivotUsage = GetInputColumnIntProperty(inputColumn, PivotUsagePropertyName);
                    // Missing or unparsable PivotUsage is not 0, so it counts as SetKey.
                    return pivotUsage == 0 ? PivotColumnRole.Passthrough : PivotColumnRole.SetKey;
                }
            }

            // Any output column whose source matches no input column defaults to SetKey.
            return PivotColumnRole.SetKey;
        }

        /// <summary>
        /// Parses the PassThroughUnmatchedPivotKeys property from the component.
        /// </summary>
        private static bool ParsePassThroughUnmatched(DtsxComponent component)
        {
            var value = component.Properties
                .FirstOrDefault(p => string.Equals(p.Name.Value.AsString(), PassThroughUnmatchedPropertyName, StringComparison.OrdinalIgnoreCase))
                ?.TextContents.Value.AsString();

            if (value == null)
            {
                return false;
            }

            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fixes empty TableColumnReference values by falling back to the column's own Name.
        /// When the SSIS pivot output column has no SourceColumn connection (e.g., OwnedColumn),
        /// the TableColumnReference would be empty, causing DataFrame.SelectColumns to pass
        /// an empty string which doesn't exist in the DataFrame at runtime.
        /// </summary>
        private static void FixEmptyTableColumnReferencesInCollection(IEnumerable<Column> columns)
        {
            foreach (var col in columns)
            {
                if (string.IsNullOrEmpty(col.TableColumnReference))
                {
                    // Falls back to the column's own name so a later column selection never
                    // receives an empty reference.
                    col.TableColumnReference = col.Name;
                }
            }
        }

        private static void FixEmptyTableColumnReferences(SsisPivotTransformation transformation)
        {
            FixEmptyTableColumnReferencesInCollection(transformation.InputColumns);
            FixEmptyTableColumnReferencesInCollection(transformation.Columns);
            FixEmptyTableColumnReferencesInCollection(transformation.OutputColumns);
        }

        #region Property Extraction Helpers

        /// <summary>
        /// Gets an integer property value from an input column's properties.
        /// </summary>
        private static int? GetInputColumnIntProperty(DtsxInputColumn inputColumn, string propertyName)
        {
            var property = inputColumn.Properties
                .FirstOrDefault(prop => prop.Name.Value.AsString() == propertyName);

            var value = property?.TextContents.Value.AsString();
            // Null means the property is absent, empty or not an integer; callers treat null
            // differently from 0.
            if (string.IsNullOrEmpty(value) || !int.TryParse(value, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gets a string property value from an output column's properties.
        /// </summary>
        private static string GetOutputColumnStringProperty(DtsxOutputColumn outputColumn, string propertyName)
        {
            if (outputColumn.Properties is not { HasValue: true })
            {
                return null;
            }

            var property = outputColumn.Properties.Value.Properties
                .FirstOrDefault(prop => prop.Name.Value.AsString() == propertyName);

            return property?.TextContents.Value.AsString();
        }

        /// <summary>
        /// Gets all input columns from all inputs of the component.
        /// </summary>
        private static IEnumerable<DtsxInputColumn> GetAllInputColumns(DtsxComponent component)
        {
            return component.Inputs.SelectMany(input => input.InputColumns.Columns);
        }

        /// <summary>
        /// Gets all output columns from all non-error outputs of the component.
        /// </summary>
        private static IEnumerable<DtsxOutputColumn> GetAllOutputColumns(DtsxComponent component)
        {
            return component.Outputs
                .Where(o => !(bool)o.IsErrorOut && o.OutputColumns is { HasValue: true })
                .SelectMany(o => o.OutputColumns.Value.Columns);
        }

        #endregion
    }
}
