/*
 * A MEF-exported factory that builds a new PowrmartLookupService on every call. It works either
 * from a projection context or from a container, folder and shared folders, so each service gets
 * its own freshly built collaborators.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IPowrmartLookupServiceFactory))]
public class PowrmartLookupServiceFactory : IPowrmartLookupServiceFactory
{
    public IPowrmartLookupService Create(InformaticaProjectionContext context)
    {
        return new PowrmartLookupService(context);
    }

    public IPowrmartLookupService Create(
        IInfPcPipelineContainer pipelineContainer,
        InfPcFolder folder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders)
    {
        return new PowrmartLookupService(pipelineContainer, folder, sharedFolders);
    }
}
