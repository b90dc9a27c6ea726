/*
 * During a migration to script output, passes only procedure declare-section bodies that are not
 * nested inside another such body to the DBMS_SQL pipeline classifier. It runs at the same
 * priority as the block-scope rule.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDbmsSqlPipelineProcedureScopePreProcess : BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow + 1;

    protected override void Visit(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
    {
        if (ctx.ShouldMigrateToSnowScript &&
            !ctx.GetParents().HasOfType<OraPlProcedureDeclareSectionBody>(ctx))
        {
            OraDbmsSqlPipelineClassifier.Classify(node, ctx);
        }
    }
}
