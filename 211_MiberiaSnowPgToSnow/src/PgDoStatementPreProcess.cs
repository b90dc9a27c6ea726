/*
 * Resets the shared statement category to Unspecified once a DO block and all of its children have
 * been visited, so any category in effect within the block does not carry over to later
 * statements.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgDoStatementPreProcess : BaseSearchAstDelegate<PgDoStatement, PgToSnowPreProcessContext>
    {
        protected override void AfterChildren(PgDoStatement node, PgToSnowPreProcessContext ctx)
        {
            ctx.StatementCategory = PgStatementCategoryEnum.Unspecified;
        }
    }

}
