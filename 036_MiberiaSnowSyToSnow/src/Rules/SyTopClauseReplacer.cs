/*
 * Replaces each Sy TOP clause with null at Highest priority; SySelectBodyReplacer reads the clause
 * earlier and appends the equivalent Sf limit to the select body.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyTopClauseReplacer : SingleReplaceAstDelegate<SyTopClause, ISqlSelectBodyStartOption, SyToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override ISqlSelectBodyStartOption NewNode(SyTopClause node, SyToSnowContext ctx)
        {
            return null;
        }
    }
}
