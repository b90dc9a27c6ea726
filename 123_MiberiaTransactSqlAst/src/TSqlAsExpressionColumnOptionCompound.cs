/*
 * Adds a read-only accessor to the same node that reaches through its computed expression, and
 * tags the class as the ALTER TABLE computed_column_definition grammar element in the DDL
 * category.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("ALTER TABLE computed_column_definition", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL", true, false)]
    public partial class TSqlAsExpressionColumnOption : TSqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlComputedColumnOption
    {
        public SqlExpr GetComputedExpression
        {
            get
            {
                // GetExpr is called on every read; nothing is cached.
                return this.ComputedColumnExpr.GetExpr();
            }
        }
    }
}
