using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites a T12 numeric literal that is the value of a function's RETURN
/// expression when the function declares its return type as DECFLOAT.
/// Keyed on <see cref="SqlLiteralExpr"/>.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdFunctionDecfloatReturnLiteralReplacer
    : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, T12ToSnowReplacerContext>
{
    /// <inheritdoc />
    /// <remarks>
    /// Applies to a numeric literal that is the RETURN expression of a function
    /// whose declared return type maps to DECFLOAT.
    /// </remarks>
    protected override bool IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
    {
        // Target only the literal that is the direct value of a RETURN statement.
        if (context.Parent is not TdReturnExpr) return false;

        // Must be a numeric literal.
        if (!TdDecfloatLiteral.TryGetNumericText(node, out _)) return false;

        // The enclosing function must declare a DECFLOAT return type.
        var createFunction = context.GetParents().FirstOfType<SqlCreateFunction>(context);
        // A function without a RETURNS data type, or with a non-DECFLOAT one, leaves the literal
        // as it is.
        if (createFunction?.ReturnsClause.Value?.ReturnsType is SqlReturnsDataType returnsType
            && TdDecfloatLiteral.MapsToDecfloat(returnsType.DataType, context))
            return true;

        return false;
    }

    /// <inheritdoc />
    /// <remarks>
    /// Re-emits the literal as a DECFLOAT value built from its numeric text.
    /// </remarks>
    protected override SqlExpr NewNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx)
    {
        // IsApplicable already checked that the literal has numeric text, so text is set here;
        // calling NewNode without that check would pass a null text to Create.
        TdDecfloatLiteral.TryGetNumericText(node, out string? text);
        return TdDecfloatLiteral.Create(text);
    }
}
