using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Frozen;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Converts the supported RS/PG function-style numeric cast spellings
/// (INT2, INT4, INT8, FLOAT4, FLOAT8) to Snow explicit casts.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSFunctionStyleNumericCastReplacer : SingleReplaceAstDelegate<PgFunctionCast, SqlExpr, RSToSnowContext>
{
    private const string Int2 = "INT2";
    private const string Int4 = "INT4";
    private const string Int8 = "INT8";
    private const string Float4 = "FLOAT4";
    private const string Float8 = "FLOAT8";

    // The integer target types whose truncation of a fractional argument
    // is reported (EWI 560). FLOAT4 keeps EWI 474 below and is never combined.
    private static readonly FrozenSet<SqlTypeAlias> IntegerTargetTypes =
        new[] { SqlTypeAlias.Smallint, SqlTypeAlias.Integer, SqlTypeAlias.Bigint }.ToFrozenSet();

    // Argument types that may hold a fractional value.
    private static readonly FrozenSet<SqlType> FractionalArgumentTypes = new[] {
        SqlType.Float, SqlType.Double, SqlType.Real, SqlType.Money,
        SqlType.Decimal, SqlType.Numeric,
    }.ToFrozenSet();

    /// <summary>
    /// Matching ignores case, so int4, Int4 and INT4 map alike; FLOAT4 maps to REAL and FLOAT8 to
    /// FLOAT.
    /// </summary>
    private static readonly FrozenDictionary<string, SqlTypeAlias> TargetTypesBySpelling =
        new[]
        {
            KeyValuePair.Create(Int2, SqlTypeAlias.Smallint),
            KeyValuePair.Create(Int4, SqlTypeAlias.Integer),
            KeyValuePair.Create(Int8, SqlTypeAlias.Bigint),
            KeyValuePair.Create(Float4, SqlTypeAlias.Real),
            KeyValuePair.Create(Float8, SqlTypeAlias.Float),
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    protected override bool IsApplicable(PgFunctionCast node, RSToSnowContext context)
        => node.Expr is not null && TryReadTargetType(node, out _);

    protected override SqlExpr NewNode(PgFunctionCast node, RSToSnowContext ctx)
    {
        // IsApplicable already requires a known spelling and an operand, so this branch is only
        // reached if the node changed between the check and the rewrite.
        if (!TryReadTargetType(node, out var targetType) || node.Expr is null)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.UnrecognizedTranslation,
                CommentPos.Right, node.Services.GetCompoundName(node.TypeId));
            return node;
        }

        // The operand is wrapped when needed so the new cast still applies to the whole
        // expression, e.g. INT4(a + b) becomes (a + b)::INTEGER rather than a + b::INTEGER.
        var cast = Sql.ExplicitCast(
            ParenthesizeCompoundOperand(node.Expr),
            Sql.SimpleDataType(Sql.TypeAliasKeyword(targetType)));

        // The FLOAT4 check runs first, so a FLOAT4 cast never also gets the fractional-to-integer
        // warning; the two warnings are exclusive.
        if (string.Equals(node.Type.GetTypeName(), Float4, StringComparison.OrdinalIgnoreCase))
            EwiProcessor.AddEwiDecoration(cast, ctx, Issues.IssueName.ConvertedFloat4CastUseFloat8, CommentPos.Right);
        else if (IntegerTargetTypes.Contains(targetType) && MayHoldFractionalValue(ctx))
            EwiProcessor.AddEwiDecoration(cast, ctx, Issues.IssueName.FractionalSourceToIntegerCast, CommentPos.Right);

        return cast;
    }

    /// <summary>
    /// Reads the explicit target type of a function-style cast spelling
    /// (INT2 / INT4 / INT8 / FLOAT4 / FLOAT8), case-insensitively against
    /// the original spelling. Returns false for spellings outside this set.
    /// </summary>
    private static bool TryReadTargetType(PgFunctionCast node, out SqlTypeAlias targetType)
    {
        targetType = default;
        // A missing type or empty spelling is treated as unsupported rather than as an error.
        var spelling = node.Type?.GetTypeName();
        return !string.IsNullOrEmpty(spelling) && TargetTypesBySpelling.TryGetValue(spelling, out targetType);
    }

    /// <summary>
    /// True when casting to an integer type could truncate a fractional
    /// value: NULL and values cast from an integer function-style cast
    /// are excluded; an unresolved or fractional source stays decorated
    /// so the risk remains visible.
    /// </summary>
    private static bool MayHoldFractionalValue(RSToSnowContext ctx)
    {
        // The check reads the operand from the node before conversion; if that is unavailable it
        // reports a possible truncation instead of hiding it.
        if (ctx.OriginalNode is not PgFunctionCast original || original.Expr is not { } argument)
            return true;
        // INT4(INT8(x)) is not flagged, because the inner integer cast has already removed any
        // fraction.
        if (ExpressionUtils.IsNullExpression(argument) || IsIntegerFunctionStyleCast(argument))
            return false;

        var resolved = ctx.TypeSolver.GetType(argument, key => ctx.SymbolResolver.GetSymbol(key));
        // An unresolved type counts as possibly fractional, so DECIMAL, MONEY, float sources and
        // unknown sources all get the warning.
        return resolved is null || FractionalArgumentTypes.Contains(resolved.Value);
    }

    private static bool IsIntegerFunctionStyleCast(SqlExpr expr)
        => expr is PgFunctionCast cast && TryReadTargetType(cast, out var type) && IntegerTargetTypes.Contains(type);

    private static SqlExpr ParenthesizeCompoundOperand(SqlExpr operand)
    {
        // These forms already bind tighter than the cast operator and need no parentheses.
        if (operand is SqlLiteralExpr or SqlExprName or SqlFunctionExpr or SqlParenthesizedExpr or SqlCast)
            return operand;

        List<SqlExpr> operands = [operand];
        return Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)operands);
    }
}
