/*
 * Any DDL statement met inside a procedure sets ContainsDdls on the shared context; this code only
 * sets the flag and never clears it.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSDataDefinitionLanguageVisitor : BaseSearchAstDelegate<SqlDataDefinitionLanguage, RSToSnowPreProcessContext>
    {
        /// <summary>
        /// DDL outside a procedure leaves the flag untouched.
        /// </summary>
        protected override bool IsApplicable(SqlDataDefinitionLanguage node, RSToSnowPreProcessContext ctx)
            => ctx.IsInsideProcedure;

        protected override void EnterNodeLogic(SqlDataDefinitionLanguage node, RSToSnowPreProcessContext ctx)
            => ctx.ContainsDdls = true;
    }
}
