/*
 * Translates an SQL MERGE statement inside a procedure into a JavaScript statement. It passes the
 * whole MERGE node to OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat, and the class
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
    public class OraMergeStatementTransformer : OraBaseTransformAstDelegate<SqlMergeStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        /// <summary>
        /// Children are not visited, since Transform rebuilds from the original MERGE node and
        /// never reads postfixResult.
        /// </summary>
        protected override void BeforeChildren(SqlMergeStatement node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlMergeStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(node, context);
            return true;
        }
    }
}
