/*
 * During a migration to script output, passes each PL/SQL block that has neither an enclosing
 * block nor an enclosing procedure body to the DBMS_SQL pipeline classifier. Nested blocks are
 * skipped. The rule runs one step above the very low priority level.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDbmsSqlPipelineBlockScopePreProcess : BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow + 1;

    protected override void Visit(OraPlSqlBlock node, OraPreprocessContext ctx)
    {
        if (ctx.ShouldMigrateToSnowScript &&
            !ctx.GetParents().HasOfType<OraPlSqlBlock>(ctx) &&
            !ctx.GetParents().HasOfType<OraPlProcedureDeclareSectionBody>(ctx))
        {
            OraDbmsSqlPipelineClassifier.Classify(node, ctx);
        }
    }
}
