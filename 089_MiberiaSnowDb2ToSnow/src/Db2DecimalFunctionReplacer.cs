/*
 * Rewrites DB2 DEC and DECIMAL calls that carry a literal precision and an optional scale into a
 * truncating cast. The operand is cast to DECFLOAT, truncated to the scale, and then cast to
 * NUMBER(precision, scale). For example, DECIMAL(a + b, 5, 2) becomes CAST(TRUNC(CAST((a + b) AS
 * DECFLOAT), 2) AS NUMBER(5, 2)). The applicability check and the rewrite share one parser for
 * precision and scale, and the original call is marked as transformed for assessment.
 */
using System.ComponentModel.Composition;
using System.Globalization;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DecimalFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, Db2ToSnowContext>
{
    private const int DefaultScale = 0;

    protected override object[] GetSelectionKeys() => ["DEC", "DECIMAL"];

    protected override bool IsApplicable(SqlFunctionExpr node, Db2ToSnowContext context)
    {
        SqlExpr argument = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
        if (argument == null || !TryGetPrecisionAndScale(node, out _, out _))
        {
            return false;
        }
        return true;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, Db2ToSnowContext ctx)
    {
        SqlExpr argument = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
        if (argument == null)
        {
            return node;
        }

        // The return value is ignored because IsApplicable already ran the same check; this call
        // only fills in precision and scale.
        TryGetPrecisionAndScale(node, out int precision, out int scale);

        SqlSimpleDataType type = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DECFLOAT));
        SqlExplicitCast operand = Sql.ExplicitCast(ParenthesizeIfNeededForCast(argument), type);
        SqlSingleNameExpr function = Sql.SingleNameExpr("TRUNC");
        SqlArgumentBase[] obj = [
            Sql.Argument(operand),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(scale.ToString(CultureInfo.InvariantCulture), LiteralKind.Integer)))];
        SqlFunctionExpr truncated = Sql.FunctionExpr(function, Sql.ArgumentList(obj));
        SqlSimpleDataType targetType = Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER),
            Sql.DataTypeSize(Sql.LiteralPrecision(precision), true, Sql.LiteralPrecision(scale)));

        if (ctx.OriginalNode is SqlFunctionExpr originalFunctionExpr)
        {
            AssessmentDecorations.SetMigrationStatus(originalFunctionExpr, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        return Sql.ExplicitCast(truncated, targetType);
    }

    private static bool TryGetPrecisionAndScale(SqlFunctionExpr node, out int precision, out int scale)
    {
        precision = 0;
        scale = DefaultScale;
        var args = node.ArgumentList.Arguments;
        int count = args.Count;
        // Only two or three arguments qualify, so a single-argument DECIMAL(x) is rejected.
        if (count is < 2 or > 3)
        {
            return false;
        }
        if (!TryGetIntegerLiteral(FunctionArgumentUtils.GetExpression(args[1]), out precision))
        {
            return false;
        }
        // Without a third argument the scale stays at DefaultScale, so DECIMAL(x, 5) yields
        // NUMBER(5, 0).
        if (args.Count == 3 && !TryGetIntegerLiteral(FunctionArgumentUtils.GetExpression(args[2]), out scale))
        {
            return false;
        }
        // Rejects zero or negative precision, a negative scale, and a scale above the precision,
        // such as DECIMAL(x, 3, 5).
        if (precision <= 0 || scale < 0 || scale > precision)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Operands such as a + b are wrapped so the cast applies to the whole expression; names,
    /// literals, calls and already parenthesized forms are left as they are.
    /// </summary>
    private static SqlExpr ParenthesizeIfNeededForCast(SqlExpr expr)
    {
        // For CAST(x AS ...), preserve already-atomic operands.
        if (expr is SqlParenthesizedExpr || expr is SqlSingleNameExpr ||
            expr is SqlQualifiedNameExprBase || expr is SqlLiteralExpr ||
            expr is SqlMemberAccessExpr || expr is SqlFunctionExpr)
        {
            return expr;
        }
        return Sql.ParenthesizedExpr(new[] { expr });
    }

    private static bool TryGetIntegerLiteral(SqlExpr expr, out int value)
    {
        value = 0;
        if (expr is not SqlLiteralExpr literal)
        {
            return false;
        }
        // NumberStyles.Integer accepts surrounding whitespace and a sign, so -3 parses here and is
        // then rejected by the range check, while 5.0 fails to parse.
        return int.TryParse(literal.Literal.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
    }
}
