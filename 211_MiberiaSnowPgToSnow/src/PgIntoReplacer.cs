/*
 * Removes a SELECT ... INTO clause when it writes to one new table rather than to variables or
 * parameters.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes the SqlInto of the select statement.
    /// </summary>
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgIntoReplacer : BaseRemoveNodeReplacer<SqlInto, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlInto node, PgToSnowContext context)
        {
            // All three checks must hold: no resolved variable or parameter target, exactly one
            // target, and a parent that is a select body. INTO clauses anywhere else are kept.
            return !node.IsInsertingIntoVariableOrParameter(context.SymbolResolver)
                    && node.HasOneTarget()
                    && context.Parent is SqlSelectBody;
        }
    }
}
