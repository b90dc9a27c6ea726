/*
 * Pre-process for DB2 VALUES ... INTO built on SelectSsUdfPreProcess. It applies only when an INTO
 * clause exists and its target count equals either the row count or the first row's expression
 * count. It then tells the binding manager to ignore single-access binding for every INTO target
 * that is a simple name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow.Preprocess
{

#nullable enable
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public sealed class Db2ValueSsUdfPreProcess : SelectSsUdfPreProcess<Db2ValuesClause, Db2ToSnowPreProcessContext>
    {

        protected override bool CustomIsApplicable(Db2ValuesClause node, Db2ToSnowPreProcessContext ctx)
        {
            // Without INTO there are no targets to handle.
            if (!node.IntoClause.HasValue)
                return false;

            var intoColumns = node.IntoClause.Value.Arguments;
            var valuesRows = node.ValuesRow;

            // Two targets pass here with two rows; with one row of two expressions they pass
            // through the first-row check below.
            if (intoColumns.Count == valuesRows.Count)
                return true;

            var firstRow = valuesRows.First;
            return intoColumns.Count == firstRow.Exprs.Count;
        }

        protected override void MarkVariablesAsNotBinding(Db2ValuesClause node, Db2ToSnowPreProcessContext ctx)
        {
            // IntoClause is read without a check; CustomIsApplicable requires it to have a value.
            var into = node.IntoClause.Value;

            foreach (var currentArg in into.Arguments.Cast<SqlArgument>())
            {
                // Targets that are not simple names are left untouched.
                if (currentArg.Expr is SqlSingleNameExpr name)
                {
                    // With no binding manager, nothing is marked.
                    ctx.BindingManager?.IgnoreSingleAccessBinding(name, ctx.ItemInstance);
                }
            }
        }
    }
#nullable disable

}
