using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System.Collections.Generic;
using System.Linq;
using static Miberia.Snow.T12ToSnow.Utilities.TdColumnFormatHelper;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transforms the CAST from a numeric type to a string type.
///
/// Converts the value of the numeric expression into a string,
/// using TO_VARCHAR function
///
/// CAST(numericExpr AS VARCHAR), CAST(numericExpr AS CHAR)
///
/// TO_VARCHAR(exprOrNull, formatOrNull)
///
/// formatOrNull - if the formatting is format is specified expects a valid number format model. If not specified,
/// this optional parameter defaults to the value of the corresponding session parameter
///  For numeric inputs:
///
///      Use one of the following values for the format: TM, TM9, TM0, or a valid number format model.
///      If no format is specified, the formatting depends on the type of expr:
///         TM for floating-point numbers.
///         TM9 for fixed-point numbers.
///-------------------------------------------------------
/// exprOrNull
///
///     Supported input types include number, date, time, and timestamp. If the input is NULL, the return value is NULL.
///
///     If expr is a floating-point number and the value is not an integral and is smaller than .1, the output is missing the leading 0.
///     For example, 0.1 is returned as .1.
///
///     You can include either of these characters in format to force the output to also contain a leading zero:
///
///         Leading zero in an integer part of the number:
///
///         0
///         Leading zero before the output when the output is between 0 and 1:
///
///         TM0
///
///         For example: select to_varchar( 0.1::float , 'TM0' )-> returns 0.1
/// </summary>
public static class CastNumericToString
{
    private const string TextMinimalNumber = "TM"; //Text Minimal as many digits as possible

    /// <summary>
    /// Integer types use plain TM. Floating types are rendered in scientific form with a leading
    /// sign position, one integer digit and 14 fractional digits. Number and Numeric are handled by
    /// scale in ResolveDefaultFormat.
    /// </summary>
    private static readonly Dictionary<SqlType, string> DefaultNumericFormats = new()
    {
        { SqlType.Bigint, TextMinimalNumber },
        { SqlType.Integer, TextMinimalNumber },
        { SqlType.Decimal, "MITM9" },
        { SqlType.Double, "MI0." + new string('0', 14) + "EEEEE" },
        { SqlType.Float, "MI0." + new string('0', 14) + "EEEEE" },
        { SqlType.Real, "MI0." + new string('0', 14) + "EEEEE" },
        { SqlType.Smallint, TextMinimalNumber },
        { SqlType.Tinyint, TextMinimalNumber }
    };

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly TdMappings Mappings = new TdMappings();

    private static readonly HashSet<SqlType> VariableLengthNumericTypes = new()
    {
        SqlType.Number,
        SqlType.Numeric
    };

    public static bool IsCastNumericToString(SqlCast node, SqlType type)
    {
        return type.IsTypeNumeric() && node.IsTargetString();
    }

    /// <summary>
    /// Turns a numeric CAST to a string type into a conversion driven by the numeric
    /// picture of the operand when one applies, else into TO_VARCHAR(expr, format),
    /// then pads or trims it to the target string type.
    /// </summary>
    public static SqlExpr TransformCastNumericToString(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        SqlExpr castof = node.ObtainCastOperandExpr();

        // The picture-driven conversion is tried first. TO_VARCHAR with a resolved format is used
        // only when that attempt returns null.
        var toVarChar = node.BuildFromNumericPicture(castof, ctx)
            ?? BuildToVarcharCall(castof, node.ResolveFormat(castof, ctx));

        // Padding or trimming to the target length runs before the format comment check, so the
        // comment and registration see the final expression.
        toVarChar = node.GetStringCastToLeftOrRpad(toVarChar, ctx);
        toVarChar = node.CheckIfFormatCommentIsNeeded(toVarChar, ctx);
        return node.RegisterNodeWithComments(SqlType.Text, ctx, ref toVarChar);
    }

    /// <summary>
    /// Builds a picture-driven conversion for a numeric Cast to a string.
    /// Fixed-point operands are converted with their numeric picture; an unresolved
    /// name operand is converted when the display width of the picture equals the
    /// width of the string target. Every other shape returns null and keeps the
    /// TO_VARCHAR conversion.
    /// </summary>
    private static SqlExpr BuildFromNumericPicture(this SqlCast node, SqlExpr castof, T12ToSnowReplacerContext ctx)
    {
        if (castof == null)
            return null;

        var picture = TdNumericPicture.Parse(node.GetPicture(castof, ctx));
        if (picture == null)
            return null;

        if (node.IsFixedPointOperand(picture, ctx))
            return TdNumericPictureEmitter.Build(castof, picture, node is TdCast);

        var targetWidth = node.GetStringTargetWidth();
        var originalCast = ctx.OriginalNode as SqlCast ?? node;
        // For an unresolved name operand, the picture is used only when it fills exactly the
        // target width and the original cast type is Dec. For example, a picture of width 8 needs
        // a string target of width 8.
        if (!targetWidth.HasValue || picture.DisplayWidth != targetWidth.Value
            || !castof.IsUnresolvedNameOperand()
            || originalCast.GetTypeCasts(ctx) != SqlType.Dec)
            return null;

        return BuildUnresolvedNumericPicture(castof, picture);
    }

    /// <summary>
    /// True when the numeric Cast operand is a bare (possibly parenthesized) name
    /// expression.
    /// </summary>
    private static bool IsUnresolvedNameOperand(this SqlExpr operand)
    {
        // Only parentheses holding exactly one expression are unwrapped, so a list in parentheses
        // is never taken for a name.
        while (operand is SqlParenthesizedExpr parenthesized && parenthesized.Expr is { Count: 1 })
            operand = parenthesized.Expr.First;
        return operand is SqlExprName;
    }

    /// <summary>
    /// Builds the TO_VARCHAR conversion of an unresolved numeric operand with the
    /// Snowflake format of the picture; when the picture has no sign position the
    /// operand is wrapped in ABS.
    /// </summary>
    private static SqlExpr BuildUnresolvedNumericPicture(SqlExpr operand, TdNumericPicture picture)
    {
        SqlExpr source = operand;
        // The format has no sign position, so only the magnitude is rendered and the sign is
        // dropped.
        if (!picture.HasSignPosition)
            source = Sql.FunctionExpr(Sql.SingleNameExpr("ABS"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(operand) }));
        return BuildToVarcharCall(source, picture.SnowflakeFormat);
    }

    /// <summary>
    /// True when the operand of the original Cast is an explicit fixed-point
    /// expression and its type is an exact numeric type.
    /// </summary>
    private static bool IsFixedPointOperand(this SqlCast node, TdNumericPicture picture, T12ToSnowReplacerContext ctx)
    {
        var original = ctx.OriginalNode as SqlCast ?? node;
        var castof = original.ObtainCastOperandExpr();
        return castof.IsExplicitFixedPointExpression(picture, ctx)
            && Mappings.ExactNumericTypes.Contains(original.GetTypeCasts(ctx));
    }

    private static bool IsExplicitFixedPointExpression(this SqlExpr operand, TdNumericPicture picture, T12ToSnowReplacerContext ctx, bool resolveNames = true)
    {
        switch (operand)
        {
            // A single-expression parenthesis is judged by its inner expression.
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return parenthesized.Expr.First.IsExplicitFixedPointExpression(picture, ctx, resolveNames);
            // A cast with a declared target type decides the result on that type alone, without
            // looking at its operand.
            case SqlCast cast when cast.GetTargetDataType() is { } declaredType:
                return Mappings.ExactNumericTypes.Contains(declaredType.Value);
            case SqlCast cast:
                return cast.ObtainCastOperandExpr().IsExplicitFixedPointExpression(picture, ctx, resolveNames);
            case SqlLiteralExpr literalExpr:
                return literalExpr.Literal.IsFixedPointLiteral();
            case SqlUnaryExpr unary when (unary is SqlNegate || unary is SqlPositive)
                && unary.Expr is SqlLiteralExpr unaryLiteral:
                return unaryLiteral.Literal.IsFixedPointLiteral();
            // Names are resolved one level only. Definitions found through projections are checked
            // with resolveNames false, so a name inside a projection is never followed further.
            case SqlExprName name when resolveNames && (name is SqlSingleNameExpr || name is SqlQualifiedNameExprBase):
                return name.IsTypeFromVisibleProjection(picture, ctx)
                    || name.IsDeclaredFixedPointTableColumn(picture, ctx);
            default:
                return false;
        }
    }

    /// <summary>
    /// True when the name designates a column of a declared table symbol whose
    /// type is an exact numeric type and whose rendering with the picture keeps the sign.
    /// </summary>
    private static bool IsDeclaredFixedPointTableColumn(this SqlExprName name, TdNumericPicture picture, T12ToSnowReplacerContext ctx)
    {
        var column = TdToSnowTransformationUtilities.GetColumnSymbol(ctx, name);
        if (column?.Parent is not Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol)
            return false;

        var exactType = column.Type?.Value;
        return exactType != null
            && Mappings.ExactNumericTypes.Contains(exactType.Value)
            && CastSpecificationUtils.PictureRenderingKeepsSign(picture, exactType.Value);
    }

    /// <summary>
    /// Resolves a numeric Cast operand name through the derived tables of the
    /// nearest enclosing FROM clause. Every element of that clause must be a derived
    /// table over a select; a qualified name only looks at the derived table with
    /// that name. The name must resolve to exactly one definition, and that definition
    /// must be an explicit fixed-point expression.
    /// </summary>
    private static bool IsTypeFromVisibleProjection(this SqlExprName name, TdNumericPicture picture, T12ToSnowReplacerContext ctx)
    {
        // A qualifier that is present but empty stops resolution here.
        var fromClause = ctx.NearestEnclosingSelect()?.SelectBody.FromClause;
        if (fromClause == null
            || !name.TryReadQualifier(out var qualifier))
            return false;

        var definitions = new List<SqlExpr>();

        foreach (SqlFromElement fromElement in fromClause.Tables)
        {
            // Any FROM element other than a derived table over a select means the name could come
            // from a source whose columns are not visible here, so resolution gives up.
            if (fromElement is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect derivedSelect } } derived)
                return false;

            if (qualifier != null)
            {
                var derivedName = derived.GetName()?.GetName();
                if (string.IsNullOrEmpty(derivedName))
                    return false;

                // With a qualifier, only the derived table of that name, compared
                // case-insensitively, contributes definitions.
                if (!string.Equals(derivedName, qualifier, System.StringComparison.OrdinalIgnoreCase))
                    continue;
            }

            if (!derivedSelect.CollectProjectionsOf(name, definitions))
                return false;
        }

        // Zero matches or several matches, for example the same alias in two derived tables, are
        // treated as unresolvable.
        return definitions.Count == 1 && definitions[0].IsExplicitFixedPointExpression(picture, ctx, resolveNames: false);
    }

    /// <summary>
    /// Reads the explicit qualifier of a qualified column name reference; a bare name
    /// yields no qualifier. False when the qualifier of a qualified name is empty.
    /// </summary>
    private static bool TryReadQualifier(this SqlExprName name, out string qualifier)
    {
        qualifier = null;
        if (name is not SqlQualifiedNameExprBase qualified)
            return true;

        qualifier = qualified.GetLeftPart()?.GetName();
        return !string.IsNullOrEmpty(qualifier);
    }

    private static SqlSelect NearestEnclosingSelect(this T12ToSnowReplacerContext ctx)
    {
        try
        {
            // When no enclosing select exists, the InvalidOperationException is turned into null,
            // which callers read as unresolvable.
            return ctx.GetParents().FirstOfType<SqlSelect>(ctx);
        }
        catch (System.InvalidOperationException)
        {
            return null;
        }
    }

    /// <summary>
    /// Collects the aliased column definitions matching the searched name from a
    /// select list. Returns false when the list holds an asterisk or an unaliased
    /// column reference with the searched name.
    /// </summary>
    private static bool CollectProjectionsOf(this SqlSelect relation, SqlExprName name, List<SqlExpr> definitions)
    {
        var sought = name.GetName();
        foreach (var column in relation.SelectBody.Columns)
        {
            // An asterisk may supply the sought column with no visible definition, so the whole
            // list is rejected.
            if (column is ISqlSelectAllColumns { HasAsterisk: true })
                return false;

            if (column is ISqlColumnAlias alias
                && string.Equals(alias.GetAliasName(), sought, System.StringComparison.OrdinalIgnoreCase))
            {
                definitions.Add(alias.GetExpression());
                continue;
            }

            // An unaliased reference with the same name passes the column through without a
            // definition here, so resolution fails rather than guessing.
            if (column is SqlExprName exprName
                && string.Equals(exprName.GetName(), sought, System.StringComparison.OrdinalIgnoreCase))
                return false;
        }

        return true;
    }

    /// <summary>
    /// True for a literal of a fixed-point kind whose text has no exponent.
    /// </summary>
    private static bool IsFixedPointLiteral(this SqlLiteral literal)
    {
        if (literal == null)
            return false;
        switch (literal.Kind)
        {
            case Miberia.AnsiSql.AST.LiteralKind.Integer:
            case Miberia.AnsiSql.AST.LiteralKind.Decimal:
            case Miberia.AnsiSql.AST.LiteralKind.Number:
                // An exponent in the text, as in 1e3, marks a floating value even when the kind is
                // numeric.
                return literal.Text is { } && !literal.Text.Contains('e', System.StringComparison.OrdinalIgnoreCase);
            default:
                return false;
        }
    }

    /// <summary>
    /// Gets the numeric picture of the cast operand: the format on the Cast itself,
    /// else the format decoration of the first expression of a parenthesized operand,
    /// else an empty string.
    /// </summary>
    private static string GetPicture(this SqlCast node, SqlExpr operand, T12ToSnowReplacerContext ctx)
    {
        // A format on the cast itself wins over a decoration on the operand.
        var onCast = node.GetOperandFormat(ctx);
        if (!string.IsNullOrEmpty(onCast))
            return onCast;

        if (operand is SqlParenthesizedExpr { Expr: { } } parenthesized
            && parenthesized.Expr.First is { } inner)
            return Decorations.GetDecorationFormatValue(inner, ctx.ItemInstance);

        return string.Empty;
    }

    /// <summary>
    /// Gets the display format for the numeric operand. Prefers the explicit format,
    /// then the numeric format of the column expression. If none is present the
    /// default format for the resolved type is used.
    /// </summary>
    private static string ResolveFormat(this SqlCast node, SqlExpr operand, T12ToSnowReplacerContext ctx)
    {
        var explicitFormat = node.GetOperandFormat(ctx);
        // A format with more than one '-' goes through the default-format conversion. All others
        // use the general number-format converter.
        if (!string.IsNullOrEmpty(explicitFormat))
            return explicitFormat.Count(c => c == '-') > 1
                ? NumberFormatConvertUtils.ConvertDefaultNumberFormat(explicitFormat)
                : NumberFormatConvertUtils.Instance.ConvertNumberFormat(explicitFormat, true);

        // The column format is consulted only when the cast carries no explicit format.
        if (operand != null)
        {
            // Only numeric formats are valid TO_CHAR format specifiers.
            var numericFormat = TdColumnFormatHelper.FilterNumericFormat(TdColumnFormatHelper.ResolveFormatFromColumnExpression(operand, ctx));

            if (numericFormat.HasValue)
                return TdColumnFormatHelper.ConvertNumericFormatToSnowflake(numericFormat.Value.Item1);
        }

        // When no type resolves, an empty format is returned, so TO_VARCHAR is built without a
        // format argument.
        return operand.ResolveDefaultFormat(ctx) ?? string.Empty;
    }

    /// <summary>
    /// A null or empty format leaves TO_VARCHAR with its single operand argument.
    /// </summary>
    private static SqlExpr BuildToVarcharCall(SqlExpr operand, string format)
    {
        var args = new List<SqlArgumentBase> { Sql.Argument(operand) };
        if (!string.IsNullOrEmpty(format))
            args.Add(Sql.Argument(Sql.LiteralExpr(format)));

        var toVarChar = Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"), Sql.ArgumentList(args));

        // TM output has no leading blanks; other formats are trimmed on the left.
        if (format.StartsWith(TextMinimalNumber))
            return toVarChar;

        return Sql.FunctionExpr(Sql.SingleNameExpr("LTRIM"), Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(toVarChar) }));
    }

    /// <summary>
    /// Determines the default number format for the operand based on its resolved type.
    /// </summary>
    private static string ResolveDefaultFormat(this SqlExpr operand, T12ToSnowReplacerContext ctx)
    {
        var resolvedType = TdTypeSolver.Instance.GetType(
            operand,
            key => ctx.SymbolResolver.GetSymbol(key));

        if (resolvedType == null)
            return null;

        if (VariableLengthNumericTypes.Contains(resolvedType.Value))
        {
            // Without a scale the format ends with a decimal point; with a scale plain TM is used.
            return (resolvedType.Size.HasScale ? (int)resolvedType.Size.Scale : 0) == 0
                ? string.Concat(TextMinimalNumber, ".")
                : TextMinimalNumber;
        }

        // Types not listed in DefaultNumericFormats yield null.
        return DefaultNumericFormats.GetValueOrDefault(resolvedType.Value);
    }
}
