/*
 * Builds a MappletInstanceTransformation for a mapplet instance, recording which mapplet
 * definition and folder it points to and configuring its output columns. SetupDefaultProperties
 * runs first, then ResolveMappletNameAndFolder resolves the two names, which are stored both raw
 * and in DDL-formatted form before ConfigureOutputColumns runs. IsApplicableForMapplet returns
 * true only for mapplets that have no input transformations.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Configures a MappletInstanceTransformation from an InfPcInstanceElement.
/// Inlines the mapplet's internal transformations, wires its input ports to upstream columns
/// and its output ports to the downstream consumers.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata(
    nameof(IConfiguratorTargetMetadata.SupportsSnowflakeScripting),
    true /* Supports snowflake scripting */)]
public class MappletInstanceConfigurator : BaseMappletInstanceConfigurator
{
    [ImportingConstructor]
    public MappletInstanceConfigurator(IPowrmartLookupServiceFactory powrmartLookupServiceFactory)
        : base(powrmartLookupServiceFactory)
    {
    }

    public override Transformations.Common.ConfiguratorKind Kind => Transformations.Common.ConfiguratorKind.DefaultPipelineElement;

    public override Transformation CreateAndConfigure(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext)
    {
        var transformation = new MappletInstanceTransformation();
        // Default properties are applied before any mapplet-specific value, so the names set below
        // are not overwritten by them.
        SetupDefaultProperties(instance, transformation, projectionContext);

        // A missing instance name becomes an empty string rather than null when it is passed to
        // name resolution.
        var instanceName = instance.Name?.Value.AsString() ?? string.Empty;
        var (mappletDefinitionName, declaringFolderName) =
            ResolveMappletNameAndFolder(instanceName, instance, projectionContext);

        transformation.DeclaringDefinitionName = mappletDefinitionName;
        transformation.DeclaringFolderName = declaringFolderName;
        // The Declaring* properties keep the resolved names as they are, while these two hold the
        // copies formatted for DDL.
        transformation.MappletName = InfPcNameUtilities.GetFormattedFullNameForDdl(mappletDefinitionName);
        transformation.FolderName = InfPcNameUtilities.GetFormattedFullNameForDdl(declaringFolderName);

        // Output columns are looked up with the raw resolved names, not the DDL-formatted ones.
        ConfigureOutputColumns(transformation, mappletDefinitionName, declaringFolderName, projectionContext);

        return transformation;
    }

    /// <summary>
    /// Any mapplet that has input transformations is rejected here.
    /// </summary>
    protected override bool IsApplicableForMapplet(InfPcMapplet mapplet)
        => !mapplet.HasInputTransformations();
}
