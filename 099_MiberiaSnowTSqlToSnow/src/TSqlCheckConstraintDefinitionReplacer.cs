/*
 * Adapts T-SQL CHECK table constraints for Snowflake. Constraints decorated as unsupported and
 * those not under an ALTER TABLE, such as in CREATE TABLE, are returned as they are. Inside ALTER
 * TABLE the constraint is copied with a NOVALIDATE enable option.
 */
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCheckConstraintDefinitionReplacer : TSqlSingleReplaceAstDelegate<TSqlCheckConstraintDefinition, TSqlCheckConstraintDefinition, TSqlToSnowContext>
    {
        protected override TSqlCheckConstraintDefinition NewNode(TSqlCheckConstraintDefinition node, TSqlToSnowContext ctx)
        {
            if (Decorations.IsUnsupportedCheckConstraint(node, ctx.ItemInstance))
            {
                return node;
            }

            // Finds the nearest ALTER TABLE ancestor among the current parents; a null result
            // means the constraint is not inside one.
            var alterTableParentNode = ctx.GetParents().FirstOfType<SqlAlterTableStatement>(ctx);
            if (alterTableParentNode == null)
            {
                // rest of constructions like CREATE TABLE are left unchanged
                return node;
            }

            // Snowflake does not revalidate existing data in a table, so the constraint is marked NOVALIDATE
            var novalidate = TSql.CheckEnableNoValidate(Sql.Ident("NOVALIDATE"));
            return node.Copy(enableNoValidate: Option.New(novalidate), trackerTokenSource: ctx);
        }
    }
}
