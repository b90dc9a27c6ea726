/*
 * Strips PostgreSQL row-locking clauses from the tree, limited to the FOR SHARE and FOR UPDATE
 * strengths.
 */
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgForUpdateOrShareReplacer : BaseRemoveNodeReplacer<PgForLockingClause, PgToSnowContext>
    {
        protected override bool IsApplicable(PgForLockingClause node, PgToSnowContext context)
        {
            var strength = node.LockStrength;
            // Any other lock strength fails this test, so those clauses stay in place for other
            // handling.
            return strength is PgLockShare || strength is SqlLockUpdate;
        }
    }
}
