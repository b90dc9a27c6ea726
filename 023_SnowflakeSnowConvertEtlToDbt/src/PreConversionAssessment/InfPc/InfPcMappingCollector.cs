using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Registers every successfully parsed <see cref="InfPcMapping"/> in the inventory so the pre-conversion
/// assessment can list "what INFPC objects the project actually has" — independently of whether the
/// downstream interpreter later manages to convert the mapping.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class InfPcMappingCollector : EtlPreConversionAssessmentDelegate<
    InfPcMapping, InfPcPreConversionAssessmentContext>
{
    private readonly IInfPcCodeUnitInventory _inventory;
    private readonly IMigrationDataService _migrationDataService;

    [ImportingConstructor]
    public InfPcMappingCollector(
        IInfPcCodeUnitInventory inventory,
        IMigrationDataService migrationDataService)
    {
        _inventory = inventory;
        _migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Sets the current mapping before any early return, so child visitors always see it even when
    /// registration is skipped.
    /// </summary>
    protected override void BeforeChildren(InfPcMapping node, InfPcPreConversionAssessmentContext ctx)
    {
        ctx.CurrentMapping = node;

        // Mapping names are unique per INFPC folder. A mapping outside a folder is impossible per the
        // schema, but be defensive anyway — drop the registration silently in that impossible case.
        if (ctx.CurrentFolder is null)
        {
            return;
        }

        var folderName = ctx.CurrentFolder.Name.Value?.AsString();
        var mappingName = node.Name.Value?.AsString();
        // Blank folder or mapping names make no inventory entry, but the current mapping is still
        // set for child visitors.
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(mappingName))
        {
            return;
        }

        // The path is made relative to the ETL input path when one is set, and to the general
        // input path otherwise.
        var relativePath = Path.GetRelativePath(
            _migrationDataService.EtlInputPath ?? _migrationDataService.InputPath,
            ctx.ParentFilePath);

        _inventory.RegisterMapping(folderName, mappingName, relativePath);
    }

    /// <summary>
    /// Clears the current mapping so instances visited after this mapping are not attributed to it.
    /// </summary>
    protected override void AfterChildren(InfPcMapping node, InfPcPreConversionAssessmentContext ctx)
    {
        ctx.CurrentMapping = null;
    }
}
