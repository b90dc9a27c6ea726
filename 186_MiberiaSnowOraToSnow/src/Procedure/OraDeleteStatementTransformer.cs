/*
 * Translates an SQL DELETE statement inside a procedure into a JavaScript statement. It hands the
 * whole DELETE node to OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat, and the class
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
    public class OraDeleteStatementTransformer : OraBaseTransformAstDelegate<SqlDeleteStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        /// <summary>
        /// Children are skipped because Transform works from the original node and never reads
        /// postfixResult, so translated children would go unused.
        /// </summary>
        protected override void BeforeChildren(SqlDeleteStatement node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlDeleteStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(node, context);
            return true;
        }
    }
}
