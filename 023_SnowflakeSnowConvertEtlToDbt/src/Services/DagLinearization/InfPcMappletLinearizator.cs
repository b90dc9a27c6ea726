/*
 * Same shape as the mapping linearizator, but for mapplets: the constructor passes every argument
 * straight to the base class, and the override supplies mapplet copying with replacement
 * transformations, instances and connectors.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

public class InfPcMappletLinearizator : InfPcPipelineContainerLinearizator<InfPcMapplet>
{
    public InfPcMappletLinearizator(
        InfPcMapplet mapplet,
        InfPcFolder folder,
        IDagBuilder<InfPcMapplet, InfPcInstanceElement> dagBuilder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
        ILogger logger)
        : base(mapplet, folder, dagBuilder, sharedFolders, logger)
    {
    }

    /// <summary>
    /// Each optional sequence, null included, goes unchanged and by name to the mapplet's own Copy
    /// method.
    /// </summary>
    protected override InfPcMapplet CopyContainer(
        InfPcMapplet container,
        Sequence<InfPcTransformation>? transformations = null,
        Sequence<InfPcInstanceElement>? instances = null,
        Sequence<InfPcConnector>? connectors = null)
    {
        return container.Copy(
            transformations: transformations,
            instances: instances,
            connectors: connectors);
    }
}
