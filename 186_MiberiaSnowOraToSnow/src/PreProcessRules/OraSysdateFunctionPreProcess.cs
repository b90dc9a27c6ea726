/*
 * On entering each SYSDATE node, sets the materialized-view limitation flag from whether that node
 * is embedded in a materialized view. The flag is overwritten each time, so the last SYSDATE
 * visited decides its value.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraSysdateFunctionPreProcess : BaseSearchAstDelegate<OraSysdateFunction, OraPreprocessContext>
{
    protected override void EnterNodeLogic(OraSysdateFunction node, OraPreprocessContext ctx)
    {
        ctx.MaterializedViewPreprocessContext.HasSfMaterializedViewLimitation =
            ctx.MaterializedViewPreprocessContext.IsEmbeddedInMaterializedView;
        base.EnterNodeLogic(node, ctx);
    }
}
