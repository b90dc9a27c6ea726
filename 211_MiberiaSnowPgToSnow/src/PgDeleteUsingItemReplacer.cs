using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the <see cref="PgUsingItem"/> which is not supported
    /// in Snowflake. Instead of removing the using item
    /// the "USING" Identifier is moved into the where clause.
    /// 
    /// DELETE FROM table t USING table2 t2;
    ///     to
    /// DELETE FROM table t WHERE t2;
    /// </summary>
    public class PgDeleteUsingItemReplacer : SingleReplaceAstDelegate<PgUsingItem, PgUsingItem
        , PgToSnowContext>
    {
        /// <summary>
        /// Restricted to USING items that have a PgDelete somewhere among their ancestors.
        /// </summary>
        protected override bool IsApplicable(PgUsingItem node, PgToSnowContext context)
        {
            return context.GetParents().HasOfType<PgDelete>(context);
        }

        /// <summary>
        /// The node is returned unchanged.
        /// </summary>
        protected override PgUsingItem NewNode(PgUsingItem node, PgToSnowContext ctx)
        {
            return node;
        }
    }
}
