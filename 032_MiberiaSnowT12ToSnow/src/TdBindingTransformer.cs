using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Rewrites binding parameter names for T12 case-specific expressions, delegating other shapes to the
    /// shared base transformer.
    /// </summary>
    [Export(typeof(TdBindingTransformer))]
    public class TdBindingTransformer : BindingTransformer
    {
        /// <inheritdoc/>
        public override string GetParameterName(SqlExpr node)
        {
            // Unwraps case-specific expressions recursively so the parameter name comes from the
            // wrapped expression.
            return node switch
            {
                TdExprCaseSpecific caseSpecificExpr => GetParameterName(caseSpecificExpr.Expr),
                _ => base.GetParameterName(node)
            };
        }
    }
}
