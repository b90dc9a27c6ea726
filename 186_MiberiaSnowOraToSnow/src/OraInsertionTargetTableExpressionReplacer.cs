/*
 * Removes AS correlation names from the table expression that is the target of an Oracle INSERT,
 * keeping the remaining options in their original order.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInsertionTargetTableExpressionReplacer : OraSingleReplaceAstDelegate<OraInsertionTargetTableExpression, OraInsertionTargetTableExpression, OraToSnowContext>
    {
        protected override bool IsApplicable(OraInsertionTargetTableExpression node, OraToSnowContext context)
        {
            // Comparing with true makes a null TableExpression count as not applicable.
            return node.TableExpression?.HasOptionType<SqlAsCorrelationName>() == true;
        }

        protected override OraInsertionTargetTableExpression NewNode(OraInsertionTargetTableExpression node, OraToSnowContext ctx)
        {
            var tableExpression = node.TableExpression;
            var newOptions = tableExpression.Options.Where(option => !(option is SqlAsCorrelationName)).ToList();

            // Only table-or-query factors and Oracle name object references are rebuilt with the
            // filtered options. Any other table expression is reused as it is, so its correlation
            // name stays. IsApplicable guarantees that TableExpression is not null here.
            var newTableExpression =
                tableExpression is SqlTableOrQueryFactor tableOrQueryFactor ? Sql.TableOrQueryFactor(tableOrQueryFactor.TableOrQuery, newOptions) :
                tableExpression is OraNameObjectReference nameObjectReference ? Ora.NameObjectReference(nameObjectReference.Name, newOptions) :
                (SqlTableFactor) tableExpression;

            return Ora.InsertionTargetTableExpression(newTableExpression);
        }
    }
}
