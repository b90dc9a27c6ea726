using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.Snow.Common.CommonUtils;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Generates the sys.databases subscription flag as a constant and folds the casts and complements
/// built around it, choosing 0/1 or FALSE/TRUE by how the surrounding expression uses the value.
/// </summary>
public static class TSqlSystemDatabasesUnusedFlagColumn
{
    public const string DatabasesObjectName = "databases";
    public const string SubscribedColumn = "is_subscribed";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Both parts are compared with delimiters stripped and case ignored, so [sys].[Databases]
    /// matches as well as sys.databases; a null symbol never matches.
    /// </summary>
    public static bool IsDatabasesCatalog(IDdlSymbol? symbol)
        => symbol is not null
           && "sys".Equals(TSqlIdentifierName.Undelimit(symbol.SchemaName), StringComparison.OrdinalIgnoreCase)
           && DatabasesObjectName.Equals(TSqlIdentifierName.Undelimit(symbol.ObjectName), StringComparison.OrdinalIgnoreCase);

    public static bool IsSubscribedColumn(IDdlSymbol? owner, string columnName)
        => IsDatabasesCatalog(owner) && IsSubscribedName(columnName);

    /// <summary>
    /// A projected <c>is_subscribed</c> column from a <c>SYS.DATABASES</c> subquery whose body reads
    /// through its own name item is projected under its own name (<c>SELECT is_subscribed FROM …</c>).
    /// </summary>
    public static bool KeepsProjectedName(IDdlSymbol? owner, string? alias, string columnName, TSqlToSnowContext ctx)
        => IsSubscribedColumn(owner, columnName)
           && SystemColumnSourceScope.ReadsThroughOwnNameItem(ctx, alias, columnName);

    /// <summary>
    /// The bit flag participates in arithmetic by its own name, for example <c>SELECT is_subscribed * 2</c>.
    /// </summary>
    public static bool TryRewriteProjectedArithmetic(string? alias, string columnName, TSqlToSnowContext ctx, out SqlExpr constant)
    {
        // The out value is only meaningful when true is returned.
        constant = null!;
        if (!IsSubscribedName(columnName)
            || !UsedAsNumber(ctx)
            || !SystemColumnSourceScope.ReadsThroughOwnNameItem(ctx, alias, columnName))
        {
            return false;
        }
        // Always the number 0: the arithmetic context is already established, so the boolean form
        // is never chosen here.
        constant = BitNumber(false, ctx);
        return true;
    }

    /// <summary>
    /// The flag is generated as the constant <c>0</c> (or <c>FALSE</c>), keeping its name when projected.
    /// </summary>
    public static bool TryBuild(IDdlSymbol? owner, string columnName, TSqlToSnowContext ctx, out SqlExpr constant)
    {
        constant = null!;
        if (!IsSubscribedColumn(owner, columnName))
        {
            return false;
        }
        // BitConstant picks 0 or FALSE from the usage; KeepWhenProjected keeps the column name on
        // the generated constant where it is projected.
        constant = SystemColumnProjectedName.KeepWhenProjected(BitConstant(false, ctx), columnName, ctx);
        return true;
    }

    /// <summary>
    /// A complement can be part of the flag decomposition below.
    /// </summary>
    public static bool MayComplementUnusedFlag(SqlBitwiseNot node)
        => StripParentheses(node.Expr) switch
        {
            SqlExprName column => IsSubscribedName(column.GetName(NameFormat.Ansi)),
            SqlBitwiseNot nested => MayComplementUnusedFlag(nested),
            _ => false,
        };

    /// <summary>
    /// <c>CAST(is_subscribed AS BIT)</c>, or a bit cast of a constant already generated for the flag, is the
    /// flag's own value; it is folded only where the cast is used as a number.
    /// </summary>
    public static bool ShouldFoldBitCast(SqlCastSpecification node, TSqlToSnowContext ctx)
    {
        // A cast without an operand, or with one that is not an expression, is left alone.
        var operand = node.CastOperand?.Operand.Value as SqlExpr;
        if (operand is null)
        {
            return false;
        }
        var inner = StripParentheses(operand);
        // Matches either the column itself or a constant generated earlier and decorated with the
        // flag's value, so a cast applied after rewriting still folds.
        var isFlagValue = IsSubscribedOperand(inner)
                          || TSqlDecorations.TryGetUnusedFlagBitValue(inner, ctx.ItemInstance, out _);
        // A bit cast used as a boolean is not folded here.
        return isFlagValue && IsBitOrBooleanCast(node) && UsedAsNumber(ctx);
    }

    /// <summary>
    /// Folds a bit cast of a generated flag constant to the constant itself.
    /// </summary>
    public static bool TryFoldBitCast(SqlCastSpecification node, TSqlToSnowContext ctx, out SqlExpr folded)
    {
        folded = null!;
        var operand = node.CastOperand?.Operand.Value as SqlExpr;
        if (operand is null
            || !TSqlDecorations.TryGetUnusedFlagBitValue(StripParentheses(operand), ctx.ItemInstance, out var value)
            || !IsBitOrBooleanCast(node)
            || !UsedAsNumber(ctx))
        {
            return false;
        }
        // The value comes from the decoration, so CAST(0 AS BIT) over a generated 1 yields 1, not
        // the literal's text.
        folded = BitConstant(value, ctx);
        return true;
    }

    /// <summary>
    /// Folds a bitwise complement of a generated flag constant to the complemented constant.
    /// </summary>
    public static bool TryFoldBitwiseNot(SqlBitwiseNot node, TSqlToSnowContext ctx, out SqlExpr folded)
    {
        folded = null!;
        if (!TSqlDecorations.TryGetUnusedFlagBitValue(StripParentheses(node.Expr), ctx.ItemInstance, out var value))
        {
            return false;
        }
        // Complementing a generated 0 gives a generated 1 (or TRUE), and the result is decorated
        // again, so a further ~ folds back.
        folded = BitConstant(!value, ctx);
        return true;
    }

    private static bool IsSubscribedName(string columnName)
        => TSqlIdentifierName.Undelimit(columnName).Equals(SubscribedColumn, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether the cast targets <c>BIT</c>, either by its keyword or by the analyzed type.
    /// </summary>
    private static bool IsBitOrBooleanCast(SqlCastSpecification cast)
    {
        if (cast.Target is not SqlCastTargetType { TypeTarget: { } dataType })
        {
            return false;
        }
        // The keyword check avoids running the type analyzer for the common spelling.
        if (dataType is SqlSimpleDataType { TypeAlias: SqlTypeAliasKeyword { Kind: Miberia.AnsiSql.AST.Keyword.Bit } })
        {
            return true;
        }
        return IsBitDataType(dataType);
    }

    private static bool IsBitDataType(ISqlDataType dataType)
        => TSqlBitCharacterRendering.IsBit(TSqlTypeAnalyzer.Instance.CreateType(dataType));

    // -------------------------------------------------------------------
    // Structure
    // -------------------------------------------------------------------

    /// <summary>
    /// Whether the expression is, once parentheses are ignored, <c>is_subscribed</c> itself.
    /// </summary>
    private static bool IsSubscribedOperand(SqlExpr operand)
        => operand is SqlExprName column
           && (IsSubscribedName(column.GetName(NameFormat.Ansi)) || IsSubscribedName(column.GetName(NameFormat.SqlServer)));

    private static SqlExpr StripParentheses(SqlExpr expr)
    {
        // Only single-item parentheses are unwrapped; a parenthesized list is left as it is.
        while (expr is SqlParenthesizedExpr { Expr: { Count: 1 } inner })
        {
            expr = inner[0];
        }
        return expr;
    }

    // -------------------------------------------------------------------
    // Generation
    // -------------------------------------------------------------------

    private static SqlExpr BitConstant(bool value, TSqlToSnowContext ctx)
        => UsedAsNumber(ctx) ? BitNumber(value, ctx) : BitBoolean(value);

    /// <summary>
    /// Generates <c>0</c> or <c>1</c> and marks it with the flag's value, so later folds recognize it.
    /// </summary>
    private static SqlExpr BitNumber(bool value, TSqlToSnowContext ctx)
    {
        var constant = Sql.SignedNumericLiteral(value ? 1 : 0);
        // Without this decoration TryFoldBitCast and TryFoldBitwiseNot could not recognize the
        // generated literal.
        TSqlDecorations.SetUnusedFlagBitValue(constant, ctx.ItemInstance, value);
        return constant;
    }

    private static SqlExpr BitBoolean(bool value)
        => Sql.LiteralExpr(Sql.Literal(value ? "TRUE" : "FALSE", LiteralKind.Boolean));

    // -------------------------------------------------------------------
    // Rendering and usage
    // -------------------------------------------------------------------

    /// <summary>
    /// Whether the flag's context, walked outward through its parents, uses it as a number rather than as a boolean.
    /// </summary>
    private static bool UsedAsNumber(TSqlToSnowContext ctx)
    {
        // Holds the nearest argument seen while walking outward, so the enclosing function can be
        // asked about that argument's position.
        SqlArgument? argument = null;
        // The child of the current parent, used to tell which part of a CASE the value sits in;
        // null while the first parent is visited.
        object? previous = null;
        foreach (var parent in ctx.GetParents())
        {
            switch (parent)
            {
                // Neither introduces a usage of its own.
                case SqlParenthesizedExpr or SqlCastOperand or SqlArgumentList:
                    break;
                case SqlArgument arg:
                    argument = arg;
                    break;

                // Arithmetic and bitwise operators always take numbers.
                case SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod
                    or SqlLShift or SqlRShift or SqlNegate or SqlPositive or SqlBitwiseNot
                    or SqlLogicalAnd or SqlLogicalOr or Miberia.Transact.Sql.Ast.TSqlBitwiseExclusiveOr:
                    return true;

                // A cast says what the value is rendered as: to a number or to character data.
                case SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: { } dataType } }:
                    // A cast to character data renders a bit as 0 or 1, so the numeric form is
                    // required.
                    if (TSqlBitCharacterRendering.IsCharacter(dataType))
                    {
                        return true;
                    }
                    // A cast to BIT does not settle the usage; the walk continues to the cast's
                    // own context.
                    if (IsBitDataType(dataType))
                    {
                        break;
                    }
                    // Any other target type is taken as the boolean form.
                    return false;

                // Only a WHEN branch's result carries the value outward; a value in the condition
                // falls to the default and is treated as a boolean.
                case SqlCaseWhen caseWhen when IsCaseResult(caseWhen, previous):
                    break;
                case SqlCaseElse:
                    break;
                case SqlCaseExpr when previous is SqlCaseOption:
                    break;

                // A conversion's source is converted by its target's meaning, not by its form.
                case SqlFunctionExpr function when argument is not null && PassesArgumentThrough(function, argument):
                    // Cleared so the enclosing function is judged by its own argument, not by the
                    // one it passed through.
                    argument = null;
                    break;

                // Any other function says what its arguments are rendered as: math functions take numbers, and the
                // rest are asked whether they render the argument as character data.
                case SqlFunctionExpr function when argument is not null && IsMathFunction(function):
                    return true;
                case SqlFunctionExpr function when argument is not null:
                    return RendersArgumentAsCharacter(function, argument);

                // Comparisons, predicates and any unlisted parent use the boolean form.
                default:
                    return false;
            }
            previous = parent;
        }
        // Reaching the top without a deciding parent also means boolean.
        return false;
    }

    /// <summary>
    /// Whether the flag is a <c>CASE</c> branch's result rather than its condition.
    /// </summary>
    private static bool IsCaseResult(SqlCaseWhen caseWhen, object? child)
        => child is not null
            ? ReferenceEquals(caseWhen.Expr, child)
            : IsSubscribedReference(caseWhen.Expr) && !IsSubscribedReference(caseWhen.Condition);

    private static bool IsSubscribedReference(SqlExpr expr)
        => expr is SqlExprName name && IsSubscribedName(name.GetName(NameFormat.Ansi));

    /// <summary>
    /// Whether the function passes the argument through to its result: <c>ISNULL</c> and <c>COALESCE</c> always,
    /// <c>NULLIF</c> its first argument, <c>IIF</c> and <c>CHOOSE</c> every argument but the first.
    /// </summary>
    private static bool PassesArgumentThrough(SqlFunctionExpr function, SqlArgument argument)
    {
        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL") || TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE"))
        {
            return true;
        }
        var arguments = function.ArgumentList.Arguments;
        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "NULLIF"))
        {
            // Only the first argument of NULLIF can be its result; the second is only compared.
            return arguments.Count > 0 && ReferenceEquals(arguments[0], argument);
        }
        // The condition's value does not reach the result; only the branches do.
        if ((TSqlFunctionIdentity.HasDirectAsciiName(function, "IIF") || TSqlFunctionIdentity.HasDirectAsciiName(function, "CHOOSE"))
            && arguments.Count > 0)
        {
            return !ReferenceEquals(arguments[0], argument);
        }
        return false;
    }

    private static bool IsMathFunction(SqlFunctionExpr function)
        => TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var name) && MathFunctionNames.Contains(name);

    /// <summary>
    /// Arguments of these functions always take numbers, so the flag is generated as 0.
    /// </summary>
    private static readonly HashSet<string> MathFunctionNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "ABS", "CEILING", "EXP", "FLOOR", "LOG", "LOG10", "POWER", "ROUND", "SIGN", "SQRT", "SQUARE",
    };

    private static readonly HashSet<string> StringFunctionNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "ASCII", "CHARINDEX", "LEFT", "LEN", "LOWER", "LTRIM", "QUOTENAME", "REPLACE", "REPLICATE", "REVERSE",
        "RIGHT", "RTRIM", "STUFF", "TRANSLATE", "UNICODE", "UPPER",
    };

    /// <summary>
    /// Whether the function renders the argument as character data: <c>CONCAT</c>, <c>CONCAT_WS</c>, the known
    /// string functions, the first argument of <c>STRING_AGG</c>, and the source of a conversion to a character type.
    /// </summary>
    private static bool RendersArgumentAsCharacter(SqlFunctionExpr function, SqlArgument argument)
    {
        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "CONCAT") || TSqlFunctionIdentity.HasDirectAsciiName(function, "CONCAT_WS"))
        {
            return true;
        }
        if (TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var name) && StringFunctionNames.Contains(name))
        {
            return true;
        }
        // STRING_AGG's first argument is text.
        var arguments = function.ArgumentList.Arguments;
        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "STRING_AGG"))
        {
            return arguments.Count > 0 && ReferenceEquals(arguments[0], argument);
        }
        // A conversion to a character type renders its source as character data.
        if ((TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT") || TSqlFunctionIdentity.HasDirectAsciiName(function, "TRY_CONVERT"))
            && arguments.Count > 1 && ReferenceEquals(arguments[1], argument)
            && arguments[0] is Miberia.Transact.Sql.Ast.TSqlDataTypeArgument { DataType: { } target })
        {
            return TSqlBitCharacterRendering.IsCharacter(target);
        }
        return false;
    }
}
