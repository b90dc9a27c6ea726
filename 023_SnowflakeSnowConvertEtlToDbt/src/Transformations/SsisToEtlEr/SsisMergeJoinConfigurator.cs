/*
 * Builds an SsisJoinerTransformation from an SSIS merge join component that has exactly two
 * incoming entities and one output. CreateAndConfigure reads the join type, key-count and
 * null-equality properties, works out which upstream component feeds the left input and which
 * feeds the right, and then fills input columns, output columns and join keys in that order.
 * Columns are split into left and right by the suffix of the input name inside their ref ids.
 * ProcessOutputColumns reads the left and right transformation references, so those must be set
 * before it runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class
    SsisMergeJoinConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Used to differentiate which data source is the primary or secondary.
    /// </summary>
    private const string LeftInputIdentifier = "[Merge Join Left Input]";

    /// <summary>
    /// Suffix that FindLeftRightInputs matches, case-insensitively, against an input name to pick
    /// the right-hand upstream component; columns are classified only by the left suffix, so any
    /// column not ending in it counts as right.
    /// </summary>
    private const string RightInputIdentifier = "[Merge Join Right Input]";

    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <inheritdoc />
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        // A merge join with any other number of incoming entities or outputs is rejected here.
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.MergeJoin" &&
               context.GetIncomingEntities(pipelineElement).Length == 2 &&
               pipelineElement.Outputs.Count == 1;
    }

    /// <inheritdoc />
    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        // Each Try method returns false when its property is missing or unparsable, yet the
        // transformation is still built with the fallback values; only HasValidConfiguration
        // records the failure.
        var hasJoinType = TryGetJoinType(source, out var joinType);
        var hasNumberOfKeyColumns = TryGetNumberOfKeyColumns(source, out var numberOfKeyColumns);
        var treatNullAsEqualFound = TryGetTreatNullsAsEqual(source, out var treatNullAsEqual);
        var transformation = new SsisJoinerTransformation
        {
            HasValidConfiguration = hasJoinType && hasNumberOfKeyColumns && treatNullAsEqualFound,
            JoinType = joinType,
            NumberOfKeyColumns = numberOfKeyColumns,
            TreatNullAsEqual = treatNullAsEqual
        };
        SetupDefaultProperties(source, transformation);
        // Upstream components are resolved from the data-flow paths that end at this component,
        // not from the order of its inputs.
        var (leftInput, rightInput) = FindLeftRightInputs(source, context);

        // These references must be set before ProcessOutputColumns, which copies them into
        // OutputColumnsByTransformationId for each mapped output column.
        transformation.LeftTransformationReference = leftInput.RefId.Value.AsString();
        transformation.RightTransformationReference = rightInput.RefId.Value.AsString();

        // Inputs go first, so Columns lists all input columns of both sides before the output
        // columns.
        ProcessInputColumns(source, transformation, context, fillColumns: true, fillInputColumns: true);
        ProcessOutputColumns(source, transformation, context, fillColumns: true, fillOutputColumns: true);

        SetJoinKeys(source, transformation);
        return transformation;
    }

    /// <summary>
    /// The ordering of the keys supplied by the input columns will define which are the keys to use.
    /// </summary>
    /// <param name="source">Dtsx merge join component</param>
    /// <param name="transformation">Ssis joiner transformation generate from the SSIS Merge Join component</param>
    private static void SetJoinKeys(DtsxComponent source, SsisJoinerTransformation transformation)
    {
        // Only columns carrying a cached sort key position are join keys; the position is passed
        // with the name so the keys can be ordered by it rather than by document order.
        var keyColumns = source.Inputs
            .SelectMany(input => input.InputColumns.Columns)
            .Where(c => c.CachedSortKeyPosition.HasValue);
        foreach (var column in keyColumns)
        {
            // A position that is not a valid integer makes Convert.ToInt32 throw a
            // FormatException.
            var position = Convert.ToInt32(column.CachedSortKeyPosition.Value.Value.AsString());
            if (IsLeftInputColumn(column))
                transformation.LeftInputKeys.Enqueue(column.CachedName.Value.Value.AsString(), position);
            else
                transformation.RightInputKeys.Enqueue(column.CachedName.Value.Value.AsString(), position);
        }
    }

    /// <inheritdoc />
    protected override void ProcessInputColumns(DtsxComponent component, Transformation transformation,
        SsisProjectionContext context, bool fillColumns, bool fillInputColumns)
    {
        var typedTransformation = (SsisJoinerTransformation)transformation;
        // Each column is paired with its owning input so that metadata is looked up in that
        // input's own external metadata columns.
        foreach (var (input, column) in component.Inputs.SelectMany(input => input.InputColumns.Columns.Select(column => (input, column))))
        {
            // The actual metadata columns are stored in the inputs and not the outputs of the transformation;
            // metadata is taken from the input that owns the column.
            var referencedOutputColumnName = GetMatchingOutputMetadataColumnName(input.ExternalMetadataColumns,
                column.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);
            // A missing value defaults to "0", and an unparsable one also leaves 0. Precision and
            // scale are passed by ref so the mapper can adjust them; only precision is stored on
            // the column.
            int.TryParse(column.CachedPrecision.Value?.Value.AsString() ?? "0", out var precision);
            int.TryParse(column.CachedScale.Value?.Value.AsString() ?? "0", out var scale);
            var columnModel = new Column
            {
                Name = EtlNameUtilities.SanitizeIdentifier(column.CachedName.Value.Value.AsString()),
                DataType =
                    TypeMapper.MapToSnowflakeType(column.CachedDataType.Value.Value.AsString(), ref precision, ref scale),
                Precision = precision,
                TableColumnReference = EtlNameUtilities.SanitizeIdentifier(referencedOutputColumnName)
            };

            if (fillInputColumns)
            {
                transformation.InputColumns.Add(columnModel);
            }

            if (fillColumns)
            {
                transformation.Columns.Add(columnModel);
            }
            
            // Every input column goes to exactly one side, decided by its ref id (see
            // IsLeftInputColumn).
            if (IsLeftInputColumn(column))
            {
                typedTransformation.LeftTableColumns.Add(columnModel);
            }
            else
            {
                typedTransformation.RightTableColumns.Add(columnModel);
            }
        }
    }

    /// <inheritdoc />
    protected override void ProcessOutputColumns(DtsxComponent component, Transformation transformation,
        SsisProjectionContext context, bool fillColumns, bool fillOutputColumns)
    {
        foreach (var output in component.Outputs)
        {
            foreach (var outputColumn in output.OutputColumns.Value.Columns)
            {
                // Unlike input columns, an output column with no metadata match gets a null
                // TableColumnReference instead of a sanitized empty name.
                var referencedOutputColumnName = GetMatchingOutputMetadataColumnName(output.ExternalMetadataColumns.Value,
                    outputColumn.ExternalMetadataColumnId.Value?.Value.AsString() ?? string.Empty);
                int.TryParse(outputColumn.Precision.Value?.Value.AsString() ?? "0", out var precision);
                int.TryParse(outputColumn.Scale.Value?.Value.AsString() ?? "0", out var scale);
                var columnModel = new Column
                {
                    Name = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value.Value.AsString()),
                    DataType = TypeMapper.MapToSnowflakeType(outputColumn.DataType.Value.Value.AsString(), ref precision,
                        ref scale),
                    Precision = precision,
                    TableColumnReference = string.IsNullOrEmpty(referencedOutputColumnName)
                        ? null
                        : EtlNameUtilities.SanitizeIdentifier(referencedOutputColumnName)
                };
                if (fillOutputColumns)
                {
                    transformation.OutputColumns.Add(columnModel);
                }
                if (fillColumns)
                {
                    transformation.Columns.Add(columnModel);
                }

                var outputColumnName = columnModel.Name;
                // The InputColumnID property links an output column back to the input column it
                // copies, by that column's ref id.
                var inputColumnId = outputColumn.Properties.Value?.Properties
                    .FirstOrDefault(prop =>
                        prop.Name.Value.AsString()?.Equals("InputColumnID", StringComparison.OrdinalIgnoreCase) ==
                        true)
                    ?.TextContents.Value.AsString();

                // Output columns without the link are still added to the column lists above; they
                // just get no source mapping.
                if (inputColumnId == null) continue;
                // Strips the reference wrapper, e.g. "#{X}" becomes "X", so the value can be
                // compared with input column ref ids.
                var cleanedId = inputColumnId.TrimStart('#', '{').TrimEnd('}');
                var sourceInputColumn = component.Inputs
                    .SelectMany(input => input.InputColumns.Columns)
                    .FirstOrDefault(col => col.RefId.Value.AsString() == cleanedId);

                // Ignore columns that aren't present in either input of the joiner
                if (sourceInputColumn == null) continue;

                var joinerTransformation = (SsisJoinerTransformation)transformation;
                // The side is inferred from the input column, so the output column is attributed
                // to the upstream component feeding that side.
                var originalTransformationRef = IsLeftInputColumn(sourceInputColumn)
                    ? joinerTransformation.LeftTransformationReference
                    : joinerTransformation.RightTransformationReference;
                var sanitizedColName = EtlNameUtilities.SanitizeIdentifier(sourceInputColumn.CachedName.Value.Value.AsString());

                // Both maps are keyed by the sanitized output name; if two output columns share a
                // name, the last one processed wins.
                joinerTransformation.OutputColumnsByTransformationId[outputColumnName] = originalTransformationRef;
                joinerTransformation.OutputToInputColumnMapping[outputColumnName] = sanitizedColName;
            }
        }
    }

    private static (DtsxComponent leftInput, DtsxComponent rightInput) FindLeftRightInputs(DtsxComponent source,
        SsisProjectionContext context)
    {
        // joinerRows holds the two upstream components (checked in IsApplicable); joinPaths are
        // the paths targeting this component.
        var joinerRows = context.GetIncomingEntities(source);
        var joinPaths = context.GetTargetPaths(source.RefId.Value.AsString());
        DtsxComponent leftInput = null;
        DtsxComponent rightInput = null;
        foreach (var path in joinPaths)
        {
            // The upstream component's ref id is the text before the first dot, e.g.
            // "Package\A.Outputs[Out]" gives "Package\A".
            var fromComponentId = path.StartId.Value.AsString().Split('.').First();
            var toId = path.EndId.Value.AsString();
            // The last dot-separated part names the input, e.g. "Package\J.Inputs[Merge Join Left
            // Input]" gives "Inputs[Merge Join Left Input]", which ends with LeftInputIdentifier.
            var inputName = toId.Split('.').Last();
            var targetInput = joinerRows.FirstOrDefault(e => e.RefId.Value.AsString() == fromComponentId);

            if (targetInput == null) continue;
            // Paths that don't end at one of this component's own inputs are skipped.
            if (!source.Inputs.Any(i => i.RefId.Value.AsString() == toId)) continue;
            if (inputName.EndsWith(LeftInputIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                leftInput = targetInput;
            }
            else if (inputName.EndsWith(RightInputIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                rightInput = targetInput;
            }
        }

        // A side with no matching path stays null.
        return (leftInput, rightInput);
    }

    /// <summary>
    /// The "JoinType" name is matched case-sensitively. "0" maps to full, "1" to left and "2" to
    /// inner; any other value, including a missing property, yields InnerJoin and returns false.
    /// </summary>
    private static bool TryGetJoinType(DtsxComponent source, out JoinType joinType)
    {
        var value = source.Properties.FirstOrDefault(p => p.Name.Value.AsString() == "JoinType")?.TextContents.Value.AsString() ?? string.Empty;
        joinType = value switch
        {
            "0" => JoinType.FullJoin,
            "1" => JoinType.LeftJoin,
            "2" => JoinType.InnerJoin,
            _ => JoinType.InnerJoin
        };

        return value is "0" or "1" or "2";
    }

    /// <summary>
    /// The name is matched case-insensitively. A missing or non-numeric value fails with 0, and a
    /// parsed value of zero or less also fails but is kept in the out parameter.
    /// </summary>
    private static bool TryGetNumberOfKeyColumns(DtsxComponent source, out int numberOfKeyColumns)
    {
        var property = source.Properties.FirstOrDefault(p =>
            string.Equals(p.Name.Value.AsString(), "NumKeyColumns", StringComparison.OrdinalIgnoreCase));
        return int.TryParse(property?.TextContents.Value.AsString(), out numberOfKeyColumns) &&
               numberOfKeyColumns > 0;
    }

    /// <summary>
    /// A missing property counts as success with false, while a present but unparsable value fails;
    /// bool.TryParse accepts "True" or "false" in any case.
    /// </summary>
    private static bool TryGetTreatNullsAsEqual(DtsxComponent source, out bool treatNullsAsEqual)
    {
        var property = source.Properties.FirstOrDefault(p =>
            string.Equals(p.Name.Value.AsString(), "TreatNullsAsEqual", StringComparison.OrdinalIgnoreCase));
        treatNullsAsEqual = false;
        if (property is null) return true;
        return bool.TryParse(property.TextContents.Value.AsString(), out treatNullsAsEqual);
    }

    /// <summary>
    /// Checks the second dot-separated part of the ref id, e.g. "Package\J.Inputs[Merge Join Left
    /// Input].Columns[Id]" gives "Inputs[Merge Join Left Input]", which is left.
    /// </summary>
    private static bool IsLeftInputColumn(DtsxInputColumn column) =>
        column.RefId.Value.AsString().Split('.')[1].EndsWith(LeftInputIdentifier, StringComparison.OrdinalIgnoreCase);
}
