using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCreateProcedurePreProcess : BaseSearchAstDelegate<PgCreateProcedure, PgToSnowPreProcessContext>
    {
        protected override void BeforeChildren(PgCreateProcedure node, PgToSnowPreProcessContext ctx)
        {
            // Bindable names are attached before children are visited, so descendants can see them
            // during the walk.
            PgDecorations.SetScriptingBindableNames(node, ctx.ItemInstance, PgRecordUsageClassifier.SourceOwnedNamesIn(node));
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Resets the statement category when leaving the procedure, so later statements do not
        /// inherit it.
        /// </summary>
        protected override void AfterChildren(PgCreateProcedure node, PgToSnowPreProcessContext ctx)
        {
            ctx.StatementCategory = PgStatementCategoryEnum.Unspecified;
        }
    }

}
