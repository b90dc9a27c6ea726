using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Provides the configuration for a DataStage DataSet stage in READ mode: a source reading a
/// dataset file. Matched on the DataSet stage type together with a single output
/// (read) pin and no input pins (pipeline element <i>and</i> condition); write-mode dataset
/// stages are left to the target configurator.
/// <para>
/// When a writer of the same dataset is known, the declared columns it does not produce are the
/// missing columns; the stage is declined
/// (<see cref="ITransformationConfigurator{TSource,TContext}.IsApplicable"/> returns false)
/// when the missing-column mode cannot tolerate them. The relation name resolves through a
/// <see cref="DsxDataSetName"/>.
/// </para>
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxDataSetSourceConfigurator : BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // Evaluated for every pipeline element (Kind is PipelineElementAndCondition): the
        // cheap stage-type gate first, then the structural conditions and the decline.
        if (!DsxDataSetPinProperties.IsDataSetStage(pipelineElement.Definition))
        {
            return false;
        }

        // Exactly one output (read) pin and no input pins.
        if (pipelineElement.OutputPins.Count != 1 || pipelineElement.InputPins.Any())
        {
            return false;
        }

        // The only output pin, guaranteed by the count check above.
        var pin = pipelineElement.OutputPins.First();
        var rawPath = DsxDataSetPinProperties.ReadDataSetPath(pin);
        // Without a path there is no dataset to read and no identity to link, so the stage is left
        // to other configurators.
        if (string.IsNullOrWhiteSpace(rawPath))
        {
            return false;
        }

        // Decline when the missing-column mode cannot tolerate the columns the known writer omits.
        var recordIndex = context.JobRecordIndex;
        var declared = DsxDataSetPinProperties.ReadColumns(pin, recordIndex);
        // Empty when no writer is registered for this path, so an unknown writer never causes a
        // decline.
        var missing = FindMissingColumns(rawPath, declared, context);

        return !Declines(DsxDataSetPinProperties.ReadMissingColumnMode(pin), missing);
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxDataSetSourceTransformation();

        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        var pin = source.OutputPins.First();
        var recordIndex = context.JobRecordIndex;
        var rawPath = DsxDataSetPinProperties.ReadDataSetPath(pin);
        // Built once here and reused both for the stored identity and the writer lookup below; an
        // empty identity means the path could not be resolved.
        var identity = DsxDataSetPath.BuildIdentity(rawPath, context.Job, context.ParameterSets);
        var declared = DsxDataSetPinProperties.ReadColumns(pin, recordIndex);
        var relation = DsxDataSetPath.DeriveName(
            rawPath, source.Definition.Property("Name") ?? "NO_NAME", context.Job, context.ParameterSets);

        transformation.DatasetPath = rawPath;
        transformation.PathIdentity = identity;
        transformation.MissingColumnMode = DsxDataSetPinProperties.ReadMissingColumnMode(pin);
        transformation.PropagatesColumnsAtRuntime = DsxDataSetPinProperties.HasRuntimeColumnPropagation(pin);
        transformation.DeclaredColumns = declared;
        // Recomputed with the same inputs IsApplicable used, so it holds the columns that were
        // judged tolerable.
        transformation.MissingColumns = FindMissingColumns(rawPath, declared, context);
        transformation.SourceRelationName = relation.Name;
        transformation.LocationParameterName = relation.ParameterName;
        transformation.LinkName = pin.Property("Name") ?? string.Empty;

        // Link to the writer of this resolved dataset when one is registered.
        if (identity.Length > 0 &&
            context.DataSetRegistry.FindWriter(identity) is { } writer)
        {
            var currentJob = context.Job.Property("Identifier") ?? "NO_NAME";
            transformation.UpstreamModelName = writer.ModelName;
            transformation.UpstreamJobName = writer.JobIdentifier;
            // Ordinal comparison: job identifiers differing only in case count as different jobs.
            transformation.UpstreamInSameJob =
                string.Equals(writer.JobIdentifier, currentJob, StringComparison.Ordinal);
        }

        return transformation;
    }

    /// <summary>
    /// The declared columns the registered writer of the dataset does not produce.
    /// Empty when the path has no identity or no writer is registered for it.
    /// </summary>
    static IReadOnlyList<DsxDataSetColumn> FindMissingColumns(
        string rawPath, IReadOnlyList<DsxDataSetColumn> declared, DsxProjectorContext context)
    {
        var identity = DsxDataSetPath.BuildIdentity(rawPath, context.Job, context.ParameterSets);
        if (identity.Length == 0 ||
            context.DataSetRegistry.FindWriter(identity) is not { } writer)
        {
            return Array.Empty<DsxDataSetColumn>();
        }

        // Case-insensitive match, so a writer column "Id" satisfies a declared "ID".
        var produced = new HashSet<string>(writer.ColumnNames, StringComparer.OrdinalIgnoreCase);
        // Keeps declared order and includes only columns absent from the writer, e.g. declared A,
        // B, C against a writer of a, c gives [B].
        return declared.Where(column => !produced.Contains(column.Name)).ToList();
    }

    /// <summary>
    /// Whether the source must decline: never without missing columns; with missing columns,
    /// always in Error mode, in Nullable mode only when a missing column is not nullable,
    /// and never in any other mode.
    /// </summary>
    static bool Declines(DsxMissingColumnMode mode, IReadOnlyList<DsxDataSetColumn> missing)
    {
        // No missing columns means nothing to tolerate, whatever the mode.
        if (!missing.Any())
        {
            return false;
        }

        return mode switch
        {
            DsxMissingColumnMode.Error => true,
            DsxMissingColumnMode.Nullable => missing.Any(column => !column.IsNullable),
            _ => false,
        };
    }
}
