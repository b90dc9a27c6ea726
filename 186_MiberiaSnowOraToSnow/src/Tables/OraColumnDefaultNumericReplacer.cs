using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using static Zenletia.Common.AST.Sequence;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
///     Detects if the column has a numeric type and
///     detects if the column has a literal value default clause.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultNumericReplacer
    : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext>
{
    /// <summary>
    /// Compared case-insensitively; integer-style names such as INTEGER or DECIMAL are not listed
    /// and so are not rewritten by this replacer.
    /// </summary>
    private static readonly HashSet<string> NumericTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "NUMBER",
        "FLOAT",
        "BINARY_FLOAT",
        "BINARY_DOUBLE"
    };

    protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context)
    {
        var oraDataType = OraToSnowTableUtils.GetParentColumnDefinitionType(context);

        // Check data type first
        if (oraDataType is not null && NumericTypes.Contains(oraDataType.GetName(NameFormat.Default)))
            // Check default clause value
            if (node.DefaultOption.Value is SqlDefaultOptionExpression sqlDefaultOptionExpression &&
                sqlDefaultOptionExpression.ValueExpression is SqlLiteralExpr)
                return true;

        return false;
    }

    protected override SqlDefaultClause NewNode(OraDefaultClause node, OraToSnowContext ctx)
    {
        SqlDefaultClause result = node;

        var literalExpression =
            (SqlDefaultOptionExpression)node.DefaultOption.Value;

        if (literalExpression.ValueExpression is SqlLiteralExpr sqlLiteralExpr)
        {
            // Quotes are stripped so a string literal like '5' becomes the number 5. Integer
            // parsing is tried first, so "7" stays integral, while "7.0" and values beyond the int
            // range fall through to double parsing when the double keeps the exact value.
            var text = sqlLiteralExpr.Literal.Text.Replace("'", string.Empty);
            if (int.TryParse(text, NumberStyles.Integer,
                    CultureInfo.InvariantCulture, out var numericTypeCast))
                result = NumericTypeDefaultClause(numericTypeCast);
            else if (double.TryParse(text, NumberStyles.Float,
                         CultureInfo.InvariantCulture, out var floatTypeCast) &&
                     decimal.TryParse(text, NumberStyles.Float,
                         CultureInfo.InvariantCulture, out var exactValue) &&
                     decimal.TryParse(floatTypeCast.ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float,
                         CultureInfo.InvariantCulture, out var roundTripValue) &&
                     roundTripValue == exactValue)
                result = FloatTypeDefaultClause(floatTypeCast);
        }

        return result;
    }

    private SqlDefaultClause NumericTypeDefaultClause(int numericTypeCast)
    {
        var newExpression = Sql.DefaultOptionExpression(Sql.SignedNumericLiteral(numericTypeCast));

        return Sql.DefaultClause(newExpression);
    }

    private SqlDefaultClause FloatTypeDefaultClause(double floatTypeCast)
    {
        // The double goes through a literal and back to unformatted text, so a value such as 1.50
        // is written in normalized form rather than kept as the source text.
        var number = Sql.SignedNumericLiteral(floatTypeCast).Literal.ToUnformattedLiteral();

        var newExpression = Sql.DefaultOptionExpression(Sql.SignedNumericLiteral(number));

        return Sql.DefaultClause(newExpression);
    }
}
