/*
 * Runs the "PrintEwis" pre-order replacer over either an AST node or a source builder, then
 * reports additional details for each top-level information entry against the context the printer
 * was built with. The constructor wraps that incoming context in a new ReportPrintEwisContext made
 * from its EWI manager, top-level information, item instance, code model writer and assessment
 * state. The replacer works on this new context. Reporting runs only when the printer is not
 * flagged as a sub-traversal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Contexts;

namespace Miberia.Snow.Common.Traversals.PrintEwis;

public class EwisReporterPrinter
{
    public EwisReporterPrinter(ISqlToSnowContext context, bool isSubTraversal = false)
        : this(context, context.TransformationVisitors, isSubTraversal)
    {
    }

    public EwisReporterPrinter(IEwiProcessorContext context, TransformationVisitors visitors, bool isSubTraversal = false)
    {
        // Must be assigned before CreateNewContext runs, because that method reads IsSubTraversal
        // to build the context.
        IsSubTraversal = isSubTraversal;
        Replacer = GetReplacer(visitors);
        OriginalContext = context;
        Context = CreateNewContext(context);
    }

    private ReportPrintEwisContext Context { get; }
    private IAssessmentContext OriginalContext { get; }

    private bool IsSubTraversal { get; }
    private Replacer<ReportPrintEwisContext> Replacer { get; }

    public bool ReportPrintEwis(ref IAst node)
    {
        // The node is passed by ref, so the replacer may hand back a different node.
        var result = Replacer.Execute(ref node, Context, OriginalContext);
        ReportAdditionalDetails();
        return result;
    }

    public bool ReportPrintEwis(ref AstSourceBuilder builder)
    {
        var result = Replacer.Execute(builder, Context, true);
        ReportAdditionalDetails();
        return result;
    }

    private Replacer<ReportPrintEwisContext> GetReplacer(TransformationVisitors transformationVisitors)
    {
        return transformationVisitors.GetReplacer<ReportPrintEwisContext>("PrintEwis", Traversal.PreOrder);
    }

    private void ReportAdditionalDetails()
    {
        // Sub-traversals return here, so only a top-level printer walks TopLevelsInformation.
        if (IsSubTraversal) return;

        foreach (var topLevelInfo in Context.TopLevelsInformation.Values)
        {
            topLevelInfo.ReportAdditionalDetails(OriginalContext);
        }
    }

    private ReportPrintEwisContext CreateNewContext(IEwiProcessorContext context)
    {
        return new ReportPrintEwisContext(context.EwiManager, context.TopLevelsInformation, context.ItemInstance,
            context.CodeModelWriter, IsSubTraversal, context.AssessmentState);
    }
}
