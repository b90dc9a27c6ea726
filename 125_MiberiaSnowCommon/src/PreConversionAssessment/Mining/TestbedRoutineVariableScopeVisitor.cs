/*
 * Registers the name of each variable in a local DECLARE with the assessment context, in
 * simple-qualified form, but only while the context reports a mineable object scope.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Tracks the local `DECLARE` names of the routine being mined.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedRoutineVariableScopeVisitor
    : BaseScopeAssessmentVisitor<SqlLocalVariableDeclare, PreConversionAssessmentContext>
{
    protected override void EnterNodeLogic(SqlLocalVariableDeclare node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        // One DECLARE may list several names; each is passed on separately, with no check here for
        // repeats.
        foreach (var name in node.VariablesNames.Names)
        {
            ctx.DeclareRoutineVariable(name.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified));
        }
    }
}
