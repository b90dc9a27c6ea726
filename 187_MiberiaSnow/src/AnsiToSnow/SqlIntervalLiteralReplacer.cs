using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class SqlIntervalLiteralReplacer : SingleReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, ToSnowContext>
{
    protected override bool IsApplicable(SqlIntervalLiteral node, ToSnowContext context)
    {
        // Only single-field qualifiers qualify, such as DAY; a range like DAY TO SECOND has a To
        // part and is left to other delegates.
        return node.IntervalQualifier.Value is { To.HasValue: false };
    }

    protected override SqlLiteralExpr NewNode(SqlIntervalLiteral node, ToSnowContext ctx)
    {
        // Inside a select list the literal is returned unchanged, with a warning attached, instead
        // of being rewritten.
        if (ctx.Parent is SqlSelectBody)
        {
            SqlLiteralExpr selectLiteralExpr = node;
            EwiProcessor.AddEwiDecoration(selectLiteralExpr, ctx, IssueName.IntervalLiteralInSelectClause);
            return selectLiteralExpr;
        }

        // IsApplicable judged the literal as parsed; one a delegate of higher priority has already rewritten (the
        // interval type's DAY TO SECOND form, or a literal without qualifier) no longer passes it and is kept as it is.
        if (!IsApplicable(node, ctx))
        {
            return node;
        }

        var sign = node.Sign.HasValue ? node.Sign.Value.Operator.Text : string.Empty;
        var datetimeKeyword = node.IntervalQualifier.Value.Start.Keyword;
        var interval = datetimeKeyword.HasValue ? datetimeKeyword.Value.Text.ToLowerInvariant() : string.Empty;
        // Quotes are stripped and the keyword lowercased, so a literal '5' with keyword DAY and a
        // minus sign becomes "-5 day".
        var value = $"{sign}{node.Literal.Text.Trim('\'')} {interval}";
        // Under an equality the text is emitted as a plain literal rather than an interval
        // literal.
        return ctx.Parent is SqlEql
            ? Sql.LiteralExpr(value)
            : Sql.IntervalLiteral(value);
    }
}
