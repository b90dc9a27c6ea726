/*
 * Runs the PreConversionAssessment task kind through SnowWorkspaceTask and adds no behavior of its
 * own.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using Miberia.Snow.Common.Tasks;

using Miberia.Snow.Common;

[SnowConvertTask("PreConversionAssessment")]
public class PreConversionAssessmentTask : SnowWorkspaceTask
{
    protected override TaskKind TaskKind => TaskKind.PreConversionAssessment;
}
