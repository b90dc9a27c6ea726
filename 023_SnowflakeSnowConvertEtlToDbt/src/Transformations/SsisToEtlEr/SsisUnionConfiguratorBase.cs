/*
 * Provides the shared steps that turn a DTSX union component's inputs and outputs into
 * UnionTransformation columns. ProcessUnionOutputColumns copies each output column's name, type
 * and precision. ProcessUnionInputColumns builds a UnionInput for each input that has columns,
 * making the first of these the pivot and the rest additional inputs. CreateUnionInput links each
 * input column to the output column it feeds by resolving its OutputColumnLineageID property
 * against the output RefIds, and names the upstream model through the projection context.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public abstract class SsisUnionConfiguratorBase : BaseSsisConfigurator
{
    protected UnionInput CreateUnionInput(
        DtsxInput input,
        string inputName,
        IEnumerable<DtsxOutputColumn> componentOutputColumns,
        string transformationId,
        SsisProjectionContext context)
    {
        // When the context knows no upstream entity, the empty string is sanitized into the
        // lineage id.
        var upstreamName = context.GetSourceEntityForInput(transformationId, inputName) ?? string.Empty;
        var upstreamModelName = SsisSpecificDbtGenerationContext.SanitizeModelNameForDbt(upstreamName);

        var unionInput = new UnionInput
        {
            InputName = inputName,
            LineageId = upstreamModelName
        };

        foreach (var inputColumn in input.InputColumns.Columns)
        {
            // A missing or non-numeric cached precision leaves 0, because TryParse writes 0 on
            // failure; a missing type defaults to VARCHAR.
            _ = int.TryParse(inputColumn.CachedPrecision.Value?.Value.AsString() ?? "0", out var precision);
            var name = EtlNameUtilities.SanitizeIdentifier(inputColumn.CachedName.Value?.Value.AsString(), true);
            var dataType = inputColumn.CachedDataType.Value?.Value.AsString() ?? "VARCHAR";

            // TableColumnReference is the sanitized name of the matched output column, or of an
            // empty string when no output matches.
            var column = new Column
            {
                Name = name,
                DataType = dataType,
                Precision = precision,
                TableColumnReference = EtlNameUtilities.SanitizeIdentifier(GetReferencedOutputColumn(inputColumn, componentOutputColumns), true),
                QualifiedColumnId = inputColumn.RefId.Value.AsString()
            };

            unionInput.Columns.Add(column);
        }

        return unionInput;
    }

    protected void ProcessUnionOutputColumns(IEnumerable<DtsxOutputColumn> componentOutputColumns, UnionTransformation transformation)
    {
        foreach (var outputColumn in componentOutputColumns)
        {
            // As with input columns, a missing or non-numeric precision becomes 0 and a missing
            // type becomes VARCHAR.
            _ = int.TryParse(outputColumn.Precision.Value?.Value.AsString() ?? "0", out var precision);
            var name = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value?.Value.AsString(), true);
            var dataType = outputColumn.DataType.Value?.Value.AsString() ?? "VARCHAR";

            var column = new Column
            {
                Name = name,
                DataType = dataType,
                Precision = precision
            };

            transformation.UnionOutputColumns.Add(column);
        }
    }

    protected void ProcessUnionInputColumns(DtsxComponent source, SsisProjectionContext context, Sequence<DtsxOutputColumn> componentOutputColumns, UnionTransformation transformation)
    {
        UnionInput? pivotInput = null;
        var additionalInputs = new List<UnionInput>();

        foreach (var input in source.Inputs)
        {
            var inputName = input.Name.Value?.Value.AsString() ?? "INPUT_NAME_NOT_FOUND";

            // An input with no columns is skipped entirely, so it becomes neither the pivot nor an
            // additional input.
            if (!input.InputColumns.Columns.Any()) continue;

            var unionInput = CreateUnionInput(input, inputName, componentOutputColumns, transformation.Id, context);

            if (pivotInput == null)
            {
                pivotInput = unionInput;
            }
            else
            {
                additionalInputs.Add(unionInput);
            }
        }

        // Throws when every input was empty or skipped; the pivot is always the first input that
        // has columns.
        transformation.PivotInput = pivotInput ?? throw new InvalidOperationException("Union All component must have at least one input with columns");
        transformation.AdditionalInputs = additionalInputs;
    }

    private const string OutputColumnLineageIdProperty = "OutputColumnLineageID";

    private static string GetReferencedOutputColumn(DtsxInputColumn column, IEnumerable<DtsxOutputColumn> columns)
    {
        // Single requires exactly one OutputColumnLineageID property on the column, and throws if
        // it is missing or repeated.
        var lineageIdProperty = column.Properties.Single(p => p.Name.Value.AsString() == OutputColumnLineageIdProperty);
        // Strips any leading '#' and '{' characters and any trailing '}', so "#{X}" becomes "X" to
        // match an output RefId.
        var lineageId = lineageIdProperty.TextContents.Value.AsString().TrimStart('#', '{').TrimEnd('}');
        // SingleOrDefault throws when two outputs share the RefId, and returns null when none
        // match, which gives an empty name.
        var outputColumn = columns.SingleOrDefault(c => c.RefId.Value.AsString() == lineageId);
        return outputColumn?.Name.Value.Value.AsString() ?? string.Empty;
    }
}
