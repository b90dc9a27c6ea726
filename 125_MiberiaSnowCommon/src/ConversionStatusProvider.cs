/*
 * Gives the assessment status of a syntax node. It is the status stored for that node in the
 * item's AssessmentStatus decoration, or the setup's DefaultNodeStatus when the node has no entry.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.Common;

public class ConversionStatusProvider
{
    private readonly AssessmentSetup assessmentSetup;
    private readonly IDecorable itemInstance;

    public ConversionStatusProvider(AssessmentSetup assessmentSetup, IDecorable itemInstance)
    {
        this.assessmentSetup = assessmentSetup;
        this.itemInstance = itemInstance;
    }

    public AssessmentStatus GetConversionStatus(ICompound node)
    {
        if (!HasDecoration(node, out var status))
        {
            status = assessmentSetup.DefaultNodeStatus;
        }
        return status;
    }

    private bool HasDecoration(ICompound node, out AssessmentStatus status)
    {
        // Reads the whole decoration map under its key. On a miss, TryGetValue returns false and
        // status is overwritten by the caller's default.
        return itemInstance.GetDecoration<AssessmentStatus>(AssessmentStatusDecoration.DecorationKey).TryGetValue(node, out status);
    }
}
