/*
 * Rewrites a PL/SQL assignment whose target carries a parent-package decoration into a call that
 * updates that package variable's stored state. IsApplicable checks the target and records the
 * target expression and package name in LocalContext, which NewNode then reads. NewNode resolves a
 * fixed variable name, drops it from the context's scratch-variable set, and emits the update
 * call. When the assigned value calls a procedure that was transformed into a function, the call
 * is first captured into a host temp whose capture statement is attached to the nearest enclosing
 * statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using SnScript = Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites assignment statements whose target is an Oracle package variable into a call that
    /// updates the stored state of that variable.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPackageVariableAssignmentReplacer : OraToSSBaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext, OraToSSPackageVariableAssignmentReplacer.LocalContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        private readonly IdentifierConverter ProceduralIdentifierConverter;
        private readonly IOraProcedureTransformedFunctionCallBinder CallBinder;
        
        [ImportingConstructor]
        public OraToSSPackageVariableAssignmentReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter,
            IOraProcedureTransformedFunctionCallBinder callBinder)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
            CallBinder = callBinder;
        }

        protected override bool IsApplicable(OraPlAssignmentStatement node, OraToSnowContext context, out LocalContext localCtx)
        {
            localCtx = new LocalContext();
            return IsPackageVariableAssignment(node, context, out localCtx);
        }

        protected override SqlStat? NewNode(OraPlAssignmentStatement node, OraToSnowContext ctx, ref LocalContext localContext)
        {   
            // Without a fixed name built from the recorded target and package, no update call is
            // built and null is returned.
            if(!OraPackageVariablesTransformationUtils.TryGetFixedPackageVariableName(
                localContext.OriginalTargetExpr,
                localContext.ParentPackage,
                ProceduralIdentifierConverter,
                out var targetVarName))
            {
                return null;
            }
            ctx.PackageVariableSelectIntoScratchVariables.Remove(targetVarName);
            var valueExpr = ResolveAssignedValue(node, ctx);
            return OraPackageVariablesTransformationUtils.EmitUpdateVariableStateUdtCall(
                valueExpr,
                ctx,
                targetVarName,
                EwiProcessor);
        }

        /// <summary>
        /// For procedure-call RHSs, materializes the transformed call into a <c>SqlHostParameterName</c>.
        /// </summary>
        private SqlExpr ResolveAssignedValue(OraPlAssignmentStatement node, OraToSnowContext ctx)
        {
            // Any right-hand side that is not a function call, such as a literal or column, is
            // passed through unchanged.
            if (node.Expression is not SqlFunctionExpr functionExpr)
            {
                return node.Expression;
            }

            // The check uses ctx.OriginalNode because only the untransformed call identifies a
            // procedure-turned-function. For example, x := p(1) with p such a procedure is
            // captured, while an ordinary function call keeps its expression.
            if (ctx.OriginalNode is not OraPlAssignmentStatement { Expression: SqlFunctionExpr originalFunctionExpr }
                || !OraUdfTransformationService.IsCallToProcedureTransformedFunction(originalFunctionExpr, ctx))
            {
                return node.Expression;
            }

            return CaptureProcedureCallIntoTemp(functionExpr, originalFunctionExpr, ctx);
        }

        private SqlHostParameterName CaptureProcedureCallIntoTemp(
            SqlFunctionExpr functionExpr,
            SqlFunctionExpr originalFunctionExpr,
            OraToSnowContext ctx)
        {
            // The symbol is looked up by the original call's name, since the transformed call may
            // be named differently.
            var symbol = ctx.SymbolResolver.GetSymbol<AnsiSql.SymbolTable.ScalarFunction>(originalFunctionExpr.GetName(), true);
            // Arguments are matched by parameter name against the original call but take their
            // values from the transformed argument list.
            var arguments = CallBinder.BindByParameterName(originalFunctionExpr, functionExpr.ArgumentList, ctx);
            var hostTemp = OraUdfTransformationService.DeclareProcedureCallTemp(functionExpr, arguments, symbol, ctx, out var captureStmt);
            // The capture statement is stored on the first enclosing OraStat, keyed by the current
            // item instance, so the statement reading the temp carries the capture that fills it.
            var parentAstStep = ctx.GetParents().FirstOfType<OraStat>(ctx);
            parentAstStep.SetProcedureCallCaptureStatement(ctx.ItemInstance, captureStmt);
            return hostTemp;
        }

        /// <summary>
        /// Carries the target expression and package name from IsApplicable to NewNode.
        /// </summary>
        public struct LocalContext
        {
            public SqlExpr OriginalTargetExpr { get; set; }
            public string ParentPackage { get; set; }
        }
        private bool IsPackageVariableAssignment(
            OraPlAssignmentStatement node, OraToSnowContext context, out LocalContext localCtx)
        {
            // Reset to flat out the context:
            localCtx = new LocalContext();
            // Only expression targets can name a package variable; any other target kind is not
            // applicable.
            if (node.AssigmentTarget is not OraPlExpressionTarget expressionTarget)
            {
                return false;
            }
            var targetExpr = expressionTarget.Expr;
            var parentPackage = OraDecorations.GetDecorationParentPackage(targetExpr, context.ItemInstance);
            // A null or empty package decoration means the target is not a package variable.
            if (!string.IsNullOrEmpty(parentPackage))
            {
                localCtx.OriginalTargetExpr = targetExpr;
                localCtx.ParentPackage = parentPackage;
                return true;
            }
            return false;
        }
    }
}
