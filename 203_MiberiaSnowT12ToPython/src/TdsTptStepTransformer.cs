/*
 * Turns a TPT step into a Python function named after the step, using the imported
 * TptApplyStatementTransformer. The step's apply statements are first converted into a local list.
 * That list, the step node and the step name are then passed to BuildApplyFunction, which writes
 * to the target.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTptStepTransformer :
    TdBaseTransformAstDelegate<TdsTptStep, T12ToPythonContext>
{
    private readonly TptApplyStatementTransformer TptApplyStatementTransformer;

    [ImportingConstructor]
    public TdsTptStepTransformer(
        [Import(AllowDefault = true)] TptApplyStatementTransformer tptApplyStatementTransformer)
    {
        this.TptApplyStatementTransformer = tptApplyStatementTransformer;
    }

    protected override void Transform(TdsTptStep node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        // Definition of the function for the step
        string stepName = node.StepName.Name.Text;
        List<PyStat> applyStatementsStats = new();

        // This call must run first, because BuildApplyFunction uses the filled list.
        TptApplyStatementTransformer.TransformApplyStatements(node.ApplyStatement, applyStatementsStats, ctx);
        TptApplyStatementTransformer.BuildApplyFunction(node, target, stepName, applyStatementsStats);
    }
}
