/*
 * Rebuilds an Oracle DROP CONSTRAINT clause without its KeepDropIndex and Online settings,
 * exported under the "Ora->Snow" key.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDropConstraintReplacer : OraSingleReplaceAstDelegate<OraDropConstraintClause, OraDropConstraintClause, OraToSnowContext>
    {
        /// <summary>
        /// Clauses where neither setting is present are not matched.
        /// </summary>
        protected override bool IsApplicable(OraDropConstraintClause node, OraToSnowContext context)
            => node.KeepDropIndex.HasValue || node.Online.HasValue;

        protected override OraDropConstraintClause NewNode(OraDropConstraintClause node, OraToSnowContext ctx)
        {
            // Only the constraint target and the cascade flag are copied, so the two checked
            // settings are absent from the new node.
            var newNode = Ora.DropConstraintClause(
                nameOrPrimaryOrUnique: node.NameOrPrimaryOrUnique,
                cascade: (bool)node.Cascade);

            return newNode;
        }
    }
}
