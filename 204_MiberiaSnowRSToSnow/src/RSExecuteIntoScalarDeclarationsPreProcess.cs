/*
 * For CREATE PROCEDURE and CREATE FUNCTION nodes, RSExecuteIntoScalarDeclarations.Collect gathers
 * the names from the whole definition, and the result is stored on that node under
 * ctx.ItemInstance.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Records, per procedure or function, the scalar declaration names collected for
    /// EXECUTE ... INTO targets.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSExecuteIntoScalarDeclarationsPreProcess
        : BaseSearchAstDelegate<SqlDataDefinitionLanguage, RSToSnowPreProcessContext>
    {
        /// <summary>
        /// Every other DDL node is skipped.
        /// </summary>
        protected override bool IsApplicable(SqlDataDefinitionLanguage node, RSToSnowPreProcessContext ctx)
            => node is SqlCreateProcedure or SqlCreateFunction;

        /// <summary>
        /// The names are computed from the definition node itself, not from the context.
        /// </summary>
        protected override void Visit(SqlDataDefinitionLanguage node, RSToSnowPreProcessContext ctx)
            => node.SetExecuteIntoScalarDeclarationNames(ctx.ItemInstance, RSExecuteIntoScalarDeclarations.Collect(node));
    }
}
