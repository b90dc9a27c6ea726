/*
 * Swaps an ELSIF start node for a newly built ELSEIF start node of the Snowflake AST under each
 * exported MEF contract name. Nothing is read from the incoming node; every match gets the same
 * fresh node.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlElsIfStartDefinitionReplacer : SingleReplaceAstDelegate<
                                                    SqlElsIfStartDefinition,
                                                    SqlElseIfStartDefinition, ToSnowContext>
    {
        /// <summary>
        /// The node parameter is ignored, so any data it carries is dropped by this replacement.
        /// </summary>
        protected override SqlElseIfStartDefinition NewNode(SqlElsIfStartDefinition node, ToSnowContext ctx)
        {
            return Sql.ElseIfStartDefinition();
        }
    }
}
