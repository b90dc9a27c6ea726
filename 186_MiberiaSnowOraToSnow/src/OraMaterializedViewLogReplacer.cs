/*
 * Applies the remove-node base to a materialized view log only when its parent is a TRUNCATE TABLE
 * statement; in any other position the log is not matched.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraMaterializedViewLogReplacer: BaseRemoveNodeReplacer<OraMaterializedViewLog, OraToSnowContext>
    {
        protected override bool IsApplicable(OraMaterializedViewLog node, OraToSnowContext ctx)
        {
            return ctx.Parent is SqlTruncateTableStatement;
        }
    }
}
