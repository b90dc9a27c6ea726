/*
 * Records each folder of a PowerCenter repository in the migration registry when the preprocessing
 * traversal reaches the repository node. The registry is a required import, and a null one fails
 * construction.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;

[Export("InfPcPreprocess", typeof(IExtensibleAstDelegate))]
public class InfPcFolderPreprocess : EtlPreprocessDelegate<InfPcRepository, InfPcPreprocessContext>
{
    private readonly IInfPcMigrationRegistry MigrationRegistry;

    [ImportingConstructor]
    public InfPcFolderPreprocess(IInfPcMigrationRegistry migrationRegistry)
    {
        ArgumentNullException.ThrowIfNull(migrationRegistry);
        MigrationRegistry = migrationRegistry;
    }

    protected override void Visit(InfPcRepository node, InfPcPreprocessContext ctx)
    {
        var repositoryName = node.Name.GetName();
        foreach (var folder in node.Folders)
        {
            // Each call gets the repository name and the complete folder list along with the
            // single folder being recorded.
            MigrationRegistry.RecordFolder(repositoryName, folder, node.Folders);
        }
    }
}
