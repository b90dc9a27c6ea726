/*
 * Handles a GPDistributed clause whose option is DISTRIBUTED BY, unless it sits in CREATE EXTERNAL
 * TABLE; the replacement itself comes from the base class.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;
using Miberia.GP.Sql.Ast;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPDistributedByReplacer : SingleReplaceAstDelegate<GPDistributed, ISqlCreateTableOption, GPToSnowContext>
    {
        protected override bool IsApplicable(GPDistributed node, GPToSnowContext context)
        {
            // For example, a DISTRIBUTED BY on a regular CREATE TABLE matches, while the same
            // clause under SqlCreateExternalTable or a RANDOMLY option does not.
            return context.Parent is not SqlCreateExternalTable && node.DistributedOption is GPDistributedBy;
        }
    }
}
