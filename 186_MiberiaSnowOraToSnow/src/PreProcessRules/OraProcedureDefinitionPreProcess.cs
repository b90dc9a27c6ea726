/*
 * Handles nested procedure and function definitions during Oracle preprocessing by extending the
 * shared nested-procedure delegate. It defines which enclosing objects make nesting legal. For
 * nestings deeper than the base delegate supports, it first asks an injected hoist planner and
 * only then falls back to the base classification. On entry to and exit from each nested
 * definition, it also updates the context's recorded original routine name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Procedure;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraProcedureDefinitionPreProcess
    : SqlNestedProcedurePreProcessDelegate<OraPreprocessContext>
{
    private readonly IOraNestedProcedureHoistPlanner HoistPlanner;

    [ImportingConstructor]
    public OraProcedureDefinitionPreProcess(IOraNestedProcedureHoistPlanner hoistPlanner)
    {
        HoistPlanner = hoistPlanner;
    }

    protected override void ExtendedBeforeChildren(ISqlNestedProcedureDefinition node, OraPreprocessContext context)
    {
        context.OriginalProcedureOrFunctionName = GetUpdatedRoutineName(node, context);
    }

    protected override void ExtendedExitNode(ISqlNestedProcedureDefinition node, OraPreprocessContext context)
    {
        context.OriginalProcedureOrFunctionName = GetUpdatedRoutineName(node, context);
    }

    protected override bool IsInsideValidTopLevelObject(OraPreprocessContext ctx)
    {
        // A package qualifies even without an enclosing top-level routine; a null or empty package
        // name does not.
        return ctx.IsInsideTopLevelProcedure || ctx.IsInsideTopLevelFunction || !string.IsNullOrEmpty(ctx.CurrentPackageName);
    }

    protected override void ClassifyNestingDeeperThanSupported(ISqlNestedProcedureDefinition node, OraPreprocessContext ctx)
    {
        // The node is decorated as a valid nested procedure only when the planner accepts the
        // hoist.
        if (HoistPlanner.TryPlanHoist(node, ctx))
        {
            Decorations.SetValidNestedProcedure(node, ctx.ItemInstance);
        }
        else
        {
            base.ClassifyNestingDeeperThanSupported(node, ctx);
        }
    }

    private static string GetUpdatedRoutineName(ISqlNestedProcedureDefinition node, OraPreprocessContext ctx)
    {
        // Keeps the recorded name when it differs from this definition's case-sensitive name and
        // clears it when they match: a context holding P that meets nested routine P becomes
        // empty.
        return ctx.OriginalProcedureOrFunctionName != node.GetName().GetName(NameFormat.OriginalInstanceCaseSensitive)
            ? ctx.OriginalProcedureOrFunctionName
            : string.Empty;
    }
}
