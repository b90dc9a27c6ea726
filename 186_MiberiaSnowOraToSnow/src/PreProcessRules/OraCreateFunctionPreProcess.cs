/*
 * Decides what Snowflake target each Oracle CREATE FUNCTION becomes and records that choice in the
 * shared OraPreprocessContext. On entry it raises the function and procedure nesting counters,
 * sets per-function flags and asks the lift planner about nested functions. Visitors for the body
 * can then clear ToSnowScriptUdf or add to UnsupportedSsUdfElements. VisitRoutineNode reads those
 * flags and writes a FunctionTargetTransformation under the normalized function name. On exit the
 * counters drop and the flags are reset, so the next function starts from the same state.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
// ReSharper disable once InconsistentNaming
public class OraCreateFunctionPreProcess
    : OraRoutinePreProcessDelegate<SqlCreateFunction>
{
    private readonly IOraNestedFunctionLiftPlanner LiftPlanner;

    [ImportingConstructor]
    public OraCreateFunctionPreProcess(IOraNestedFunctionLiftPlanner liftPlanner)
    {
        LiftPlanner = liftPlanner;
    }

    protected override string RoutineType => "Function";

    /// <summary>
    /// These flags are set before the body is visited so that nested visitors see they are inside a
    /// top-level function. ToSnowScriptUdf starts true and the unsupported-element set starts
    /// empty, so only this function's children can clear or fill them.
    /// </summary>
    protected override void ExtendedBeforeChildren(SqlCreateFunction node, OraPreprocessContext context)
    {
        context.FunctionEmbedmentLevel++;
        context.ProcedureEmbedmentLevel++;
        context.IsInsideTopLevelFunction = true;
        context.CanBeTransformedToJsFunction = true;
        context.SetCurrentImplicitSchemaName(node.SchemaQualifiedRoutineName);
        context.IsInsideFunction = true;
        context.ToSnowScriptUdf = true;
        context.UnsupportedSsUdfElements = new HashSet<string>();
        context.OriginalProcedureOrFunctionName = node.SchemaQualifiedRoutineName.GetName(NameFormat.Unique);

        // The return value is discarded; VisitRoutineNode later acts on the plan through its
        // IsNestedFunctionLiftOwner check.
        LiftPlanner.TryPlanLift(node, context);
    }

    protected override void VisitRoutineNode(SqlCreateFunction node, OraPreprocessContext context)
    {
        // A function that failed to parse gets no unsupported-element decoration and no target
        // entry.
        if (node.IsError)
        {
            return;
        }

        var functionName = node.SchemaQualifiedRoutineName.GetName(NameFormat.Unique);
        // The unsupported elements gathered from the body are attached before any early return, so
        // every non-error function carries the list whichever target is chosen.
        Decorations.SetSsUdfUnsupportedElementsList(node, context.UnsupportedSsUdfElements.ToList(),
            context.ItemInstance);

        // A function that owns lifted nested functions is always turned into a Snowflake Scripting
        // procedure. Its key goes through NormalizeFunctionKey, so lookups into this map must
        // normalize names the same way.
        if (OraDecorations.IsNestedFunctionLiftOwner(node, context.ItemInstance))
        {
            context.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionName)] =
                FunctionTargetTransformation.ToSsProcedure;
            return;
        }

        if (OraUdfTransformationService.TryCategorizeAsTableFunction(node, functionName, context))
        {
            return;
        }

        // ToSnowScriptUdf may be cleared by child visitors; a SQL UDF is chosen only when it
        // survived, no SQL function lift is required and the body folds into one query; a body
        // that does not fold becomes a Snowflake Scripting UDF, as a package function's does.
        if (context is
            {
                ToSnowScriptUdf: true,
                ShouldMigrateToSnowScript: true
            }
            && !OraUdfTransformationService.BodyRequiresSqlFunctionLift(node, context))
        {
            // Only the success of the fold matters here; its four out values are discarded.
            context.UserDefinedFunctionTargetTransformation[UdfToProcedureHelper.NormalizeFunctionKey(functionName)] =
                OraUdfTransformationService.TryFoldSelectIntoBody(node, out _, out _, out _, out _)
                    ? FunctionTargetTransformation.SQLFunction
                    : FunctionTargetTransformation.SnowScript;
            return;
        }

        // This is the general path, reached only when no earlier branch returned. The ref-cursor
        // table-return planner runs after categorization.
        OraUdfTransformationService.CategorizeUserDefinedFunction(node, functionName, context);
        OraRefCursorTableReturnPlanner.TryPlan(node, functionName, context);
    }

    /// <summary>
    /// The counters are decremented, but the other flags are set to fixed values rather than
    /// restored. ToSnowScriptUdf goes back to true with a fresh empty set, ready for the next
    /// function.
    /// </summary>
    protected override void ExtendedExitNode(SqlCreateFunction node, OraPreprocessContext context)
    {
        context.FunctionEmbedmentLevel--;
        context.ProcedureEmbedmentLevel--;
        context.IsInsideTopLevelFunction = false;
        context.OriginalProcedureOrFunctionName = string.Empty;
        context.CurrentImplicitSchema = string.Empty;
        context.IsInsideFunction = false;
        context.ToSnowScriptUdf = true;
        context.UnsupportedSsUdfElements = new HashSet<string>();
    }
}
