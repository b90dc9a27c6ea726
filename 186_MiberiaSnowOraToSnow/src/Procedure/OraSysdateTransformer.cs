/*
 * Replaces SYSDATE with the first element produced by OraExecHelperGenerator, but only where
 * SYSDATE is the direct value of a default assignment, an assignment statement or a local variable
 * assignment. The result is also saved as an interpolated-expression decoration on the source
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSysdateTransformer : OraBaseTransformAstDelegate<OraSysdateFunction, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        protected override bool IsApplicable(OraSysdateFunction delegator, OraToJsContext context)
        {
            // Only the immediate parent is checked, so a SYSDATE nested deeper, for example inside
            // an arithmetic expression, does not match.
            Compound parent = context.Parent;
            return parent is OraPlDefaultExprAssign or OraPlAssignmentStatement or SqlLocalVariableAssignExpression;
        }

        protected override bool Transform(OraSysdateFunction node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraExecHelperGenerator.Instance.GetExecFirstElement(node,  context);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
