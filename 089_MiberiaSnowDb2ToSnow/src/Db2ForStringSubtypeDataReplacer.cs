/*
 * Replaces DB2 string-subtype data options with null when they sit directly inside a column
 * definition, at the highest priority level.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ForStringSubtypeDataReplacer : SingleReplaceAstDelegate<
        Db2ForStringSubtypeData,
        Db2ForStringSubtypeData,
        Db2ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(Db2ForStringSubtypeData node, Db2ToSnowContext context)
        {
            // Only the direct parent is checked. The option is kept when it appears anywhere other
            // than directly under a column definition.
            return context.Parent is SqlColumnDefinition;
        }

        protected override Db2ForStringSubtypeData? NewNode(Db2ForStringSubtypeData node, Db2ToSnowContext ctx)
        {
            // Null is the replacement node, so the option does not reach the converted column
            // definition.
            return null;
        }
    }
}
