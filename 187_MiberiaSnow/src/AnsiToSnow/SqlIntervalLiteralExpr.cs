using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class SqlIntervalLiteralExpr
    : SingleReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, ToSnowContext>
{
    protected override bool IsApplicable(SqlIntervalLiteral node, ToSnowContext context)
	{
        // Only single-unit intervals such as INTERVAL '10' MONTH qualify; ranges with a TO part
        // are left alone.
        bool result = 
                node.IntervalQualifier.Value is { To: { HasValue: false } };
        return result;
	}
	protected override bool ReplaceNode(SqlIntervalLiteral node, ToSnowContext ctx, out SqlLiteralExpr result)
	{
        // IsApplicable judged the literal as parsed; one a delegate of higher priority has already rewritten (the
        // interval type's form, or a literal without qualifier) no longer passes it and is kept as it is.
        if (!IsApplicable(node, ctx))
        {
            result = node;
        }
        // Directly under a select body the node is kept unchanged and only flagged.
        else if (ctx.Parent is SqlSelectBody)
        {
            /*
                    Unsupported syntax: Direct interval calculation outside of statements like DATEADD,DATEDIFF.
                    Examples:
                        BEGIN SELECT INTERVAL 10 MONTH; END;
                        BEGIN SELECT INTERVAL 1 YEAR + INTERVAL 2 MONTH; END;            
            */
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx,
                IssueName.IntervalLiteralUnsupportedSyntax);
        }
        else
        {
            var sign = node.Sign.HasValue ? node.Sign.Value.Operator.Text : string.Empty;
            // A missing unit keyword leaves an empty unit, so the text ends with a space.
            var unit = node.IntervalQualifier.Value.Start.Keyword.Value?.Text ?? string.Empty;
            // Builds text such as "-10 month" from sign "-", literal '10' and unit MONTH: the
            // quotes are stripped and the unit is lowercased.
            var literal = sign + node.Literal.Text.Trim('\'') + ' ' + unit.ToLower();
            // Under an equality the interval becomes a plain string literal; elsewhere it is
            // emitted as an interval literal.
            if (ctx.Parent is SqlEql)
            {
                result = Sql.LiteralExpr(literal);
            }
            else
            {
                result = SqlEmit.Instance.IntervalLiteral(literal,null,null);
            }
        }
        
        return true;
    }
}
