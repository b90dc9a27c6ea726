/*
 * Adds each SSIS Control Flow executable met during the assessment walk to the shared code unit
 * inventory, filed under the package file path that the walk context carries. The inventory comes
 * in through MEF constructor import, and Visit runs once for each executable node.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Records each Control Flow executable's reference id and type in the code
/// unit inventory, under the package's file path.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class DtsxControlFlowExecutableCollector :
    EtlPreConversionAssessmentDelegate<DtsxControlFlowExecutable, SsisPreConversionAssessmentContext>
{
    private readonly ISsisCodeUnitInventory Inventory;

    [ImportingConstructor]
    public DtsxControlFlowExecutableCollector(ISsisCodeUnitInventory inventory)
    {
        Inventory = inventory;
    }

    protected override void Visit(
        DtsxControlFlowExecutable node,
        SsisPreConversionAssessmentContext ctx)
    {
        var refId = node.RefId?.Value?.AsString();
        // An executable with a null or empty reference id is never recorded, but a missing
        // executable type is still recorded as null.
        if (string.IsNullOrEmpty(refId))
        {
            return;
        }

        var executableType = node.ExecutableType?.Value?.AsString();
        Inventory.AddExecutable(ctx.ParentFilePath, refId, executableType);
    }
}
