/*
 * IsApplicable compares the condition's function name, taken in simple qualified form, without
 * regard to case. NewNode then wraps the original condition in a not-equal comparison with the
 * literal 0.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// A REGEXP_INSTR call used directly as a CASE WHEN condition is turned into an
/// explicit comparison with zero.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRegexpInstrCaseConditionReplacer : SingleReplaceAstDelegate<SqlCaseWhen, SqlCaseWhen, RSToSnowContext>
{
    protected override bool IsApplicable(SqlCaseWhen node, RSToSnowContext context)
    {
        // A condition that is not itself a function call fails the cast and is skipped, including
        // a REGEXP_INSTR nested inside a larger expression.
        SqlFunctionExpr functionExpr = node.Condition.GetExpr() as SqlFunctionExpr;
        return functionExpr != null
            && FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.SimpleQualified)
                .Equals("REGEXP_INSTR", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlCaseWhen NewNode(SqlCaseWhen node, RSToSnowContext ctx)
    {
        SqlDifferent newCondition = Sql.Different(node.Condition, Sql.LiteralExpr(0));
        // The null keeps the original result branch; for example, WHEN REGEXP_INSTR(s, 'x') THEN 1
        // becomes a WHEN whose condition is REGEXP_INSTR(s, 'x') not equal to 0, still followed by
        // THEN 1.
        return node.Copy(newCondition, null, ctx);
    }
}
