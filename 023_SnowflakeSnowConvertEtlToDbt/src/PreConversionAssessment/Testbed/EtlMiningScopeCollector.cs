using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Owns evidence-context lifetime for every ETL mining scope: the scope is entered
/// before its children are visited and exited after them.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlMiningScopeCollector
    : EtlPreConversionAssessmentDelegate<IEtlMiningScope, EtlPreConversionAssessmentContext>
{
    /// <summary>
    /// Entering before the children and exiting after them keeps evidence recorded by descendant
    /// nodes attached to this scope; reversing the order would attribute it to the enclosing scope.
    /// </summary>
    protected override void BeforeChildren(IEtlMiningScope node, EtlPreConversionAssessmentContext ctx) =>
        ctx.EnterMiningScope(node);

    protected override void AfterChildren(IEtlMiningScope node, EtlPreConversionAssessmentContext ctx) =>
        ctx.ExitMiningScope(node);
}
