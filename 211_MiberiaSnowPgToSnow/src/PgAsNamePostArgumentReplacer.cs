using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the AS NAME with argument in the <see cref="PgUsingItem"/>,
    /// which is not the correct syntax in Snowflake; therefore the AS NAME needs to be removed,
    /// but keeping the parameter reference.
    /// </summary>
    public class PgAsNamePostArgumentReplacer : SingleReplaceAstDelegate<SqlAsNamePostArgument, SqlAsNamePostArgument
        , PgToSnowContext>
    {
        /// <summary>
        /// Applies only inside a USING item; other AS NAME arguments are left to other delegates.
        /// </summary>
        protected override bool IsApplicable(SqlAsNamePostArgument node, PgToSnowContext context)
        {
            return context.GetParents().HasOfType<PgUsingItem>(context);
        }

        /// <summary>
        /// The node is returned as is; the replacement itself leaves its shape unchanged.
        /// </summary>
        protected override SqlAsNamePostArgument NewNode(SqlAsNamePostArgument node, PgToSnowContext ctx)
        {
            return node;
        }
    }
}
