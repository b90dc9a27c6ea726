/*
 * Translates a COMMIT inside procedural code by converting an enclosing Oracle statement to target
 * SQL wrapped in a JavaScript statement. This runs at very high priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCommitStatementTransformer :
        OraBaseTransformAstDelegate<OraCommit, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool Transform(OraCommit node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var foundStatement = context.GetParents().FirstOfType<OraStat>(context);
            
            // The first OraStat found among the parents is converted. When there is none, the
            // COMMIT node itself is converted instead.
            result = OraToSnowTransformationUtils.TransformNodeToSnowAndAddJSStat(foundStatement ??(AnsiSql.AST.SqlCompound) node, context);
            return true;
        }
    }
}
