/*
 * Translates an SQL UPDATE statement inside a procedure into a JavaScript statement. It passes the
 * whole UPDATE node to OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat, and the class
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
    public class OraUpdateStatementTransformer : OraBaseTransformAstDelegate<SqlUpdateStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        /// <summary>
        /// Children are skipped, since Transform works from the original UPDATE node and never
        /// reads postfixResult.
        /// </summary>
        protected override void BeforeChildren(SqlUpdateStatement node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlUpdateStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(node, context);
            return true;
        }
    }
}
