/*
 * Uppercases a string literal when it is compared with the parameters catalog's name column,
 * matching the UPPER wrapper that the column replacer puts on the column side. Both IsApplicable
 * and NewNode go through one check. That check needs a literal comparison in the context and a
 * non-literal operand that resolves to the parameters name column. It also needs a literal whose
 * text actually changes when uppercased.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Uppercases the literal a comparison places against <c>sys.parameters.name</c>.
///
/// Companion to <see cref="TSqlSystemParametersNameColumnUpperReplacer"/>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemParametersNameValueReplacer : TSqlSingleReplaceAstDelegate<ISqlLiteral, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemParametersNameValueReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(ISqlLiteral node, TSqlToSnowContext ctx)
        => TryGetUpperCasedValue(node, ctx, out _);

    protected override SqlExpr NewNode(ISqlLiteral node, TSqlToSnowContext ctx)
    {
        // A failed re-check returns the original literal, cast back to an expression.
        if (!TryGetUpperCasedValue(node, ctx, out var upperCased))
            return node as SqlExpr;

        return Sql.LiteralExpr(Sql.Literal((LiteralValue)upperCased));
    }

    private bool TryGetUpperCasedValue(ISqlLiteral node, TSqlToSnowContext ctx, out string upperCased)
    {
        upperCased = string.Empty;

        // A missing comparison, or one that is null, means there is nothing to pair the literal
        // with.
        if (!SystemParametersNameComparison.TryGetLiteralComparison(ctx, out var comparison) || comparison is null)
            return false;

        // The column check below runs on the other operand, the one that is not the literal.
        var nonLiteralOperand = SystemParametersNameComparison.GetNonLiteralOperand(comparison);
        if (nonLiteralOperand is null)
            return false;

        // The raw literal text is what gets uppercased and compared.
        var original = node.GetLiteral(LiteralFormat.Raw);
        upperCased = original.ToUpperInvariant();

        // A literal that is already upper case is left alone: 'id' becomes 'ID', but 'ID' makes
        // this return false, so no rewrite happens.
        if (upperCased.Equals(original, StringComparison.Ordinal))
            return false;

        // The literal is replaced only when the other operand is the parameters name column.
        return SystemParametersColumnScope.IsParametersColumn(nonLiteralOperand, ctx, SystemCatalogMapper, "name", out _);
    }
}
