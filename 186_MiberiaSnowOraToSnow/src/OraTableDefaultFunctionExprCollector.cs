/*
 * Base for collectors of function calls inside a column DEFAULT clause, matched by a
 * subclass-given name ignoring case.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;

namespace Miberia.Snow.OraToSnow;

public abstract class OraTableDefaultFunctionExprCollector : OraBaseTableElementCollector<SqlFunctionExpr>
{
    protected abstract string FunctionName { get; }

    protected override bool IsApplicable(SqlFunctionExpr node, OraPreConversionAssessmentContext ctx)
    {
        // The parent scan and name lookup run before the base check; all three conditions must
        // hold.
        var parentIsDefaultClause = ctx.GetParents().HasOfType<OraDefaultClause>(ctx);
        var functionNameValue = FunctionArgumentUtils.GetFunctionName(node);
        return base.IsApplicable(node, ctx) && parentIsDefaultClause && functionNameValue.Equals(FunctionName, StringComparison.OrdinalIgnoreCase);
    }
}
