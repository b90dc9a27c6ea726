/*
 * Removes declaration items that hold a PgAliasParameter, using the remove-node base replacer, for
 * the four source dialects.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Procedures
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgAliasParameterReplacer : BaseRemoveNodeReplacer<SqlDeclarationItemWithSemiColon, PgToSnowContext>
    {
        /// <summary>
        /// Only the item wrapped by the semicolon-terminated declaration is tested; every other
        /// declaration kind is kept.
        /// </summary>
        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, PgToSnowContext context)
        {
            return node.Item is PgAliasParameter;
        }
    }
}
