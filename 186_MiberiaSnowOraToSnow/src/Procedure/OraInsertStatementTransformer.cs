/*
 * Translates an SQL INSERT statement inside a procedure into a JavaScript statement. It passes the
 * whole INSERT node to OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat, and the class
 * is exported through MEF under the "Ora->Js" contract.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraInsertStatementTransformer : OraBaseTransformAstDelegate<SqlInsertStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        /// <summary>
        /// The visitor skips the children because Transform takes the original node as it is and
        /// ignores postfixResult.
        /// </summary>
        protected override void BeforeChildren(SqlInsertStatement node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlInsertStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(node, context);
            return true;
        }
    }
}
