/*
 * Removes DB2 WITH REPLACE nodes through the shared remove-node base, at the highest priority
 * level.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2WithReplaceReplacer : BaseRemoveNodeReplacer<Db2WithReplace, Db2ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;
    }
}
