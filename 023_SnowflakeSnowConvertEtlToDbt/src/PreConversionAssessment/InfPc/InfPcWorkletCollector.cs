using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Tracks how deeply the PRE assessment walk of the primary workflow is nested
/// inside worklet bodies, so worklet-owned artifacts can be told apart from the
/// workflow's own.
///
/// ONLY definition elements (worklets) are tracked, never worklet references.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class InfPcWorkletCollector : EtlPreConversionAssessmentDelegate<InfPcWorklet, InfPcPreConversionAssessmentContext>
{
    protected override void BeforeChildren(InfPcWorklet node, InfPcPreConversionAssessmentContext ctx)
    {
        // Depth is only counted while walking the primary workflow; other walks leave it
        // untouched, so the matching decrement below must use the same guard.
        if (!ctx.IsWorkflowPrimary) return;

        ctx.WorkletDepth++;
    }

    protected override void AfterChildren(InfPcWorklet node, InfPcPreConversionAssessmentContext ctx)
    {
        if (!ctx.IsWorkflowPrimary) return;

        // Clamped at zero so an unbalanced AfterChildren cannot drive the depth negative and make
        // later worklet checks read as nested.
        if (ctx.WorkletDepth > 0)
            ctx.WorkletDepth--;
    }
}
