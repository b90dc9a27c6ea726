/*
 * Turns a DataStage stage whose StageType property equals "PxCopy", compared case-insensitively,
 * into a DsxCopyTransformation that carries the base configurator's default properties and
 * columns, adding no copy-specific settings.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Provides the configuration for a Copy (PxCopy) stage.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxCopyStageConfigurator :
    BaseDataStageConfigurator,
    ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    const string PxCopyStageType = "PxCopy";

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Applies to a PxCopy stage, i.e. one declaring the PxCopy StageType.
    /// </summary>
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        var stageType = pipelineElement.Definition.Property("StageType");
        // Equals is called on the constant, so a stage with no StageType property (null) simply
        // yields false instead of throwing.
        return PxCopyStageType.Equals(stageType, StringComparison.OrdinalIgnoreCase);
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        // A new transformation is built on each call, so separate Copy stages never share one
        // instance.
        var transformation = new DsxCopyTransformation();

        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        return transformation;
    }
}
