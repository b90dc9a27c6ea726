/*
 * Opens and closes a mining scope around each mineable object that sits directly under a
 * terminated script statement. On entry it pushes the object's code-unit key, sets the scope flag
 * and resets the routine variables, then declares the signature's parameters. Exit clears these in
 * reverse order.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class MinedObjectScopeVisitor : BaseScopeAssessmentVisitor<ISqlMineableObject, PreConversionAssessmentContext>
{
    protected override bool IsApplicable(ISqlMineableObject node, PreConversionAssessmentContext ctx)
    {
        // Objects whose parent is anything else get no scope.
        return ctx.Parent is IScriptStatWithTermination;
    }

    protected override void EnterNodeLogic(ISqlMineableObject node, PreConversionAssessmentContext ctx)
    {
        ctx.PushObjectKey(AssessmentDecorations.GetCodeUnitId(node, ctx.ItemInstance));
        ctx.IsMineableObjectScope = true;
        // The clear must come before the parameters are declared, so variables from an earlier
        // object do not carry over.
        ctx.ClearRoutineVariables();

        if (node is ISqlNodeWithSignatureDefinition withSignature)
        {
            var statementParameters = withSignature.StatementParameters;
            if (statementParameters != null)
                foreach (var parameter in statementParameters)
                    ctx.DeclareRoutineVariable(parameter.GetParameterName());
        }
    }

    protected override void ExitNodeLogic(ISqlMineableObject node, PreConversionAssessmentContext ctx)
    {
        ctx.IsMineableObjectScope = false;
        ctx.ClearRoutineVariables();
        // The key is popped last, mirroring entry, where it was pushed first.
        ctx.PopObjectKey();
    }
}
