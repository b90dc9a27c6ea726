/*
 * Exports a High-priority BaseRemoveNodeReplacer that matches declare statements with no value.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraEmptyDeclareReplacer : BaseRemoveNodeReplacer<SqlDeclareStatement, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// A declare statement whose Value is set is not matched here.
        /// </summary>
        protected override bool IsApplicable(SqlDeclareStatement node, OraToSnowContext ctx)
            => !node.Value.HasValue;
    }
}
