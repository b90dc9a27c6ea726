/*
 * Flags an Oracle routine element that has at least one property with an
 * unsupported-subprogram-property issue and returns the node unchanged; elements without
 * properties are not matched.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSRoutineElementReplacer : OraToSSSingleReplaceAstDelegate<OraPlRoutineElement, OraPlRoutineElement, OraToSnowContext>
    {
        protected override bool CustomIsApplicable(OraPlRoutineElement node, OraToSnowContext context)
        {
            return node.Properties.Count > 0;
        }

        protected override OraPlRoutineElement NewNode(OraPlRoutineElement node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.ApexSubprogramPropertyUnsupported);
            return node;
        }
    }
}
