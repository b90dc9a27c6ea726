/*
 * Whenever a table constraint definition is visited inside an ALTER TABLE, this turns off the
 * context's IfExistsNeeded flag. Constraint definitions anywhere else leave the flag unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlTableConstraintDefinitionPreprocess : BaseSearchAstDelegate<SqlTableConstraintDefinition, TSqlPreProcessContext>
    {
        protected override void Visit(SqlTableConstraintDefinition node, TSqlPreProcessContext ctx)
        {
            if (ctx.IsInsideAlterTable)
            {
                ctx.IfExistsNeeded = false;
            }
        }
    }
}
