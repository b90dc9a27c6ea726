/*
 * Handles UPDATE statements whose first target is a named table. For each column set by plain
 * assignment, it resolves the column's type and passes the new value to the shared conversion
 * helper, with a flag saying whether the column is XML. Updates with no named first target, or
 * with an empty name, are skipped.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlXmlImplicitConversionUpdatePreprocess : BaseSearchAstDelegate<TSqlUpdateStatement, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlUpdateStatement node, TSqlPreProcessContext ctx)
        {
            // Only the first target table is used when column types are resolved.
            if (node.TargetTable.Count == 0 || node.TargetTable[0] is not SqlUpdateTargetName targetName)
            {
                return;
            }

            var tableName = targetName.NameTarget.GetName();
            if (string.IsNullOrEmpty(tableName))
            {
                return;
            }

            foreach (var setElement in node.SetClause.SetClauseList)
            {
                // SET elements of other shapes, or with an operator other than plain assignment,
                // are not checked.
                if (setElement is not TSqlUpdateSetExprElement exprElement
                    || exprElement.AssignmentOperator.Kind != Operator.Assignment)
                {
                    continue;
                }

                var columnName = exprElement.Name.GetName();
                var elementType = TSqlXmlImplicitConversion.ResolveColumnType(tableName, columnName, ctx);
                // Unlike the SET and SELECT rules, every assigned expression is passed here, with
                // false when the column is not XML, so the helper handles both cases.
                TSqlXmlImplicitConversion.MarkWhenImplicitConversionNeeded(
                    exprElement.Expr,
                    elementType == SqlType.Xml,
                    ctx);
            }
        }
    }
}
