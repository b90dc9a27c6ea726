/*
 * Records each visited executable node into an inventory keyed by the path of the file being
 * visited. Every visit registers that path first, then attaches the node's object name when it has
 * text, and adds the node as an executable only when its reference id has non-whitespace text.
 */
#nullable disable
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Pre-conversion collector: walks <c>DtsxExecutable</c> AST nodes and populates
/// <see cref="ISsisCodeUnitInventory"/> with the package itself, its human-readable
/// name, and each executable that carries a reference id.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class DtsxPackageCollector : EtlPreConversionAssessmentDelegate<DtsxExecutable, SsisPreConversionAssessmentContext>
{
    private readonly ISsisCodeUnitInventory Inventory;

    protected override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// MEF calls this constructor, supplying the inventory that every visit writes into.
    /// </summary>
    [ImportingConstructor]
    public DtsxPackageCollector(ISsisCodeUnitInventory inventory)
    {
        Inventory = inventory;
    }

    protected override void Visit(DtsxExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        var packagePath = ctx.ParentFilePath;
        Inventory.RegisterPackage(packagePath);

        // A missing ObjectName, a null value or empty text all leave the name unset.
        var packageObjectName = node.ObjectName.HasValue ? node.ObjectName.Value?.Value.AsString() : null;
        if (!string.IsNullOrEmpty(packageObjectName))
        {
            Inventory.SetObjectName(packagePath, packageObjectName);
        }

        var refId = node.RefId?.Value?.AsString();
        if (!string.IsNullOrWhiteSpace(refId))
        {
            // The type may be null; it is still recorded along with the id.
            var executableType = node.ExecutableType?.Value?.AsString();
            Inventory.AddExecutable(packagePath, refId, executableType);
        }
    }
}
