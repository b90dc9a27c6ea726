/*
 * Translates a ROLLBACK inside a procedure by transforming its nearest enclosing OraStat through
 * TransformNodeToSnowAndAddJSStat. When there is no such ancestor, the rollback node itself is
 * transformed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraRollbackStatementTransformer : OraBaseTransformAstDelegate<SqlRollback, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        protected override bool Transform(SqlRollback node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var rollbackParent = context.GetParents().FirstOfType<OraStat>(context);
            // The cast to SqlCompound gives both operands of the ?? operator a common type.
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(rollbackParent ?? (SqlCompound)node, context);
            return true;
        }
    }
}
