using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Pg STABLE return behavior has no direct Snow equivalent.
    /// Removes the STABLE return behavior clause, other clauses are kept
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgReturnBehaviorReplacer: SingleReplaceAstDelegate<PgReturnBehaviorClause, PgReturnBehaviorClause, PgToSnowContext>
    {
        const string Stable = "STABLE";

        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.NewNode"/>
        /// </summary>
        protected override PgReturnBehaviorClause NewNode(PgReturnBehaviorClause node, PgToSnowContext ctx)
        {
            // Any behavior other than STABLE, compared case-insensitively, is kept unchanged.
            if (!node.Stable.Text.Equals(Stable, StringComparison.OrdinalIgnoreCase))
                return node;

            // Returning null drops the clause from the tree instead of replacing it.
            return null;
        }
    }
}
