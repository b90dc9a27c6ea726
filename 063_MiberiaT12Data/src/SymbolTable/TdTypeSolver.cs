/*
 * Works out the SQL type of expressions in the T12Data dialect on top of the ANSI type solver.
 * GetTypeSafe is the entry point: it handles dialect-specific AST nodes first, then timestamp and
 * time literals, and passes everything else to the base solver. The overrides below replace the
 * base rules for literals, functions, casts, names, arithmetic and COALESCE, and they call
 * GetTypeSafe again on their operands. Every arithmetic operator resolves both sides and then
 * delegates to TdBinaryOperationTypeResolver. String-family types are folded into a single String
 * type unless forceOriginalType is set.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.T12Data.SymbolTable
{
    /// <summary>
    /// The single shared instance is built with the dialect's type analyzer and a TdMappings, which
    /// the methods below read through typeAnalyzer and Mappings.
    /// </summary>
    public class TdTypeSolver : AnsiTypeSolver
    {
        /// <summary>
        /// The private constructor below means this field is the only instance, and callers reach
        /// it through Instance.
        /// </summary>
        private static readonly TdTypeSolver instance = new TdTypeSolver();
        private TdTypeSolver() : base(TdTypeAnalyzer.Instance, new TdMappings())
        {

        }

        public static TdTypeSolver Instance => instance;

        /// <summary>
        /// Dialect nodes are matched before any other case. A T12Data node with no branch here
        /// yields null instead of reaching the ANSI rules. The dialect branches do not receive
        /// forceOriginalType.
        /// </summary>
        public override SqlSymbolType? GetTypeSafe(SqlExpr expr, LazySymbolSolverRecursionContext recursionContext, Func<ISymbolKey, ISymbol?>? getSymbol = null, bool forceOriginalType = false)
        {
            return expr switch
            {
                IT12DataAst tdAST => tdAST switch
                {
                    TdExponentiate tdExponentiate => GetExponentiateType(tdExponentiate, getSymbol, recursionContext),
                    TdMod tdMod => GetModType(tdMod, getSymbol, recursionContext),
                    TdCaseN tdCaseN => GetCaseNType(tdCaseN, getSymbol, recursionContext),
                    TdRangeN tdRangeN => GetRangeNType(tdRangeN, getSymbol, recursionContext),
                    TdCast tdCast => GetTdCastType(tdCast, getSymbol, recursionContext),
                    TdCurrentTimestampLiteral tdCurrentTimestampLiteral => GetDeclaredPrecisionDatetimeType(
                        tdCurrentTimestampLiteral,
                        SqlType.Timestamp),
                    TdInPredicate => SqlPredefinedTypes.Boolean,
                    _ => null,
                },
                _ when TryGetDateTimeLiteralType(expr, out var dateTimeLiteralType) => dateTimeLiteralType,
                _ => base.GetTypeSafe(expr, recursionContext, getSymbol, forceOriginalType),
            };
        }

        /// <summary>
        /// Both literal kinds produce a SqlTimestampSymbolType and differ only in the SqlType they
        /// carry; the second size component is always -1. When this returns false, type is null and
        /// callers must not read it.
        /// </summary>
        private static bool TryGetDateTimeLiteralType(SqlExpr expr, out SqlSymbolType type)
        {
            switch (expr)
            {
                case SqlTimestampLiteral timestampLiteral:
                    type = new SqlTimestampSymbolType(
                        new SqlSymbolTypeSize(GetWrittenFractionalPrecision(timestampLiteral), -1),
                        string.Empty,
                        SqlType.Timestamp);
                    return true;
                case SqlTimeLiteral timeLiteral:
                    type = new SqlTimestampSymbolType(
                        new SqlSymbolTypeSize(GetWrittenFractionalPrecision(timeLiteral), -1),
                        string.Empty,
                        SqlType.Time);
                    return true;
                default:
                    type = null!;
                    return false;
            }
        }

        /// <summary>
        /// Counts the digits that directly follow the last '.' in the literal text. For
        /// "10:00:00.123" the dot is followed by 1, 2 and 3, giving 3. Counting stops at the first
        /// non-digit, so "…00.50'" gives 2. With no dot the result is 0.
        /// </summary>
        private static long GetWrittenFractionalPrecision(SqlLiteralExpr literal)
        {
            var text = literal.GetLiteral();
            var separatorIndex = text.LastIndexOf('.');
            if (separatorIndex < 0)
            {
                return 0;
            }

            var precision = 0;
            // The text.Length bound stops the loop on text that ends with the dot, so "10:00:00."
            // gives 0.
            for (var i = separatorIndex + 1; i < text.Length && char.IsDigit(text[i]); i++)
            {
                precision++;
            }

            return precision;
        }

        /// <summary>
        /// Every integer-like kind and Decimal map to one ExactNumeric type, so 42 and 4.2 both
        /// resolve to ExactNumeric. Real maps to AproxNumeric, and any other literal kind is left
        /// to the base solver.
        /// </summary>
        protected override SqlSymbolType? GetLiteralExprType(SqlLiteralExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return expr.Literal.Kind switch
            {
                LiteralKind.Decimal or
                LiteralKind.Integer or
                LiteralKind.UnsignedInteger or
                LiteralKind.LongLong or
                LiteralKind.Byte => SqlPredefinedTypes.ExactNumeric,
                LiteralKind.Real => SqlPredefinedTypes.AproxNumeric,
                _ => base.GetLiteralExprType(expr, getSymbol, recursionContext),
            };
        }

        /// <summary>
        /// When the cast has a by-type argument, the declared data type becomes the result;
        /// otherwise the cast is typed as its operand. GetCastArgumentType decides which case
        /// applies.
        /// </summary>
        protected SqlSymbolType? GetTdCastType(TdCast tdCast, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            var cast = GetCastArgumentType(tdCast);

            // A null here covers casts that carry only a data attribute, such as a format, which
            // leave the operand's type unchanged.
            if(cast == null)
            {
                return GetTypeSafe(tdCast.Expr, recursionContext, getSymbol);
            }

            var type = typeAnalyzer.CreateType(cast!.DataType!);
            // UnknownType only stands in for the membership test below; if the analyzer returned
            // null, null is still what gets returned.
            var typeValue = type != null ? type!.Value : SqlType.UnknownType;
            // String-family targets lose their length and collapse to the common String type,
            // matching CommonTypes.
            if (Mappings.StringTypes.Contains(typeValue))
            {
                return SqlPredefinedTypes.String;
            }

            return type;
        }

        /// <summary>
        /// Only the Primary part of the date-time factor is typed; nothing else in the factor
        /// affects the result.
        /// </summary>
        protected override SqlSymbolType? GetDateTimeFactorType(SqlDateTimeFactor sqlDateTimeFactor, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return GetTypeSafe(sqlDateTimeFactor.Primary, recursionContext, getSymbol);
        }

        protected override SqlSymbolType? ProcessFunctionExprBasedType(SqlFunctionExpr expr, string functionName, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            // Lower-casing makes the match case-insensitive, so FLOOR and floor take the same
            // path. FLOOR, ROUND and TRUNC keep the first argument's type.
            return functionName.ToLower() switch
            {
                "floor" => ReturnSameTypeFirstArgment(expr, getSymbol, recursionContext, forceOriginalType),
                "round" => ReturnSameTypeFirstArgment(expr, getSymbol, recursionContext, forceOriginalType),
                "trunc" => ReturnSameTypeFirstArgment(expr, getSymbol, recursionContext, forceOriginalType),
                "degrees" => ProcessFirstIsNumericOrCharacterFunctionExpr(expr, getSymbol, recursionContext, forceOriginalType),
                "radians" => ProcessFirstIsNumericOrCharacterFunctionExpr(expr, getSymbol, recursionContext, forceOriginalType),
                "nullifzero" => ProcessFirstIsNumericOrCharacterFunctionExpr(expr, getSymbol, recursionContext, forceOriginalType),
                "zeroifnull" => ProcessFirstIsNumericOrCharacterFunctionExpr(expr, getSymbol, recursionContext, forceOriginalType),
                "abs" => ProcessFirstIsNumericOrCharacterFunctionExpr(expr, getSymbol, recursionContext, forceOriginalType),
                "power" => ProcessPowerFunction(expr, getSymbol, recursionContext, forceOriginalType),
                "ceiling" => ProcessCeilingFunction(expr, getSymbol, recursionContext, forceOriginalType),
                _ => base.ProcessFunctionExprBasedType(expr, functionName, getSymbol, recursionContext, forceOriginalType),
            };
        }

        /// <summary>
        /// Returns null when there is no call or no arguments; otherwise only the first argument
        /// decides the type.
        /// </summary>
        protected virtual SqlSymbolType? ProcessFirstIsNumericOrCharacterFunctionExpr(SqlFunctionExpr? expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr != null && expr.ArgumentList.Arguments.Any())
            {
                return ProcessFirstIsNumericOrCharacter(expr.ArgumentList.Arguments.First, getSymbol, recursionContext, forceOriginalType);
            }

            return null;
        }

        /// <summary>
        /// Numeric argument types are returned unchanged, and Char is treated as Float, so ABS on a
        /// Char column gives Float. Any other type, or an unresolved argument, gives null.
        /// </summary>
        protected virtual SqlSymbolType? ProcessFirstIsNumericOrCharacter(SqlExpr argument, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var symbolType = GetTypeSafe(argument, recursionContext, getSymbol, forceOriginalType);
            if (symbolType == null)
            {
                return null;
            }

            if (IsNumericType(symbolType!.Value))
            {
                return symbolType;
            }

            if (symbolType!.Value == SqlType.Char)
            {
                return SqlPredefinedTypes.Float;
            }

            return null;
        }

        /// <summary>
        /// Needs exactly two arguments; any other count gives null. The right argument is resolved
        /// only if the left one was.
        /// </summary>
        protected override SqlSymbolType? ProcessPowerFunction(SqlFunctionExpr function, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (function == null || function.ArgumentList.Arguments.Count != 2)
            {
                return null;
            }

            var leftTypeResult = GetTypeSafe(function.ArgumentList.Arguments[0], recursionContext, getSymbol, forceOriginalType);
            if(leftTypeResult == null)
            {
                return null;
            }

            var rigthTypeResult = GetTypeSafe(function.ArgumentList.Arguments[1], recursionContext, getSymbol, forceOriginalType);
            if (rigthTypeResult == null)
            {
                return null;
            }

            var lefType = leftTypeResult;
            var rigthType = rigthTypeResult;
            // Float on either side gives Float; for example, POWER(float_col, 2) is Float, while
            // two integer arguments give Number.
            if (lefType!.Value == SqlType.Float || rigthType!.Value == SqlType.Float)
            {
                return SqlPredefinedTypes.Float;
            }

            return SqlPredefinedTypes.Number;
        }

        /// <summary>
        /// Only the first argument is inspected, and a call with no arguments gives null.
        /// </summary>
        protected virtual SqlSymbolType? ProcessCeilingFunction(SqlFunctionExpr function, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (function == null || !function.ArgumentList.Arguments.Any())
            {
                return null;
            }

            var typeResult = GetTypeSafe(function.ArgumentList.Arguments[0], recursionContext, getSymbol, forceOriginalType);
            if (typeResult == null)
            {
                return null;
            }

            // Exact numeric inputs keep their own type, including its size. Any other resolved
            // type, such as Float, becomes Integer.
            if (IsExactNumberType(typeResult!.Value))
            {
                return typeResult;
            }

            return SqlPredefinedTypes.Integer;
        }

        /// <summary>
        /// Normalizes a resolved type before it is used as a common result.
        /// </summary>
        protected override SqlSymbolType? CommonTypes(SqlSymbolType type, bool forceOriginalType)
        {
            // forceOriginalType skips all normalization, so a sized character type stays as it was
            // resolved.
            if (forceOriginalType)
            {
                return type;
            }

            // Every type listed in Mappings.StringTypes becomes the single String type, which
            // drops its length.
            if (Mappings.StringTypes.Contains(type.Value))
            {
                return SqlPredefinedTypes.String;
            }

            return type;
        }

        /// <summary>
        /// Picks the result type by the kind of cast target; target kinds not handled here are left
        /// to the base rule.
        /// </summary>
        protected override SqlSymbolType? GetCastSpecificationType(SqlCastSpecification expr, Func<ISymbolKey,ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var target = expr.Target;

            switch (target)
            {
                case TdDateCastTarget tdDateCastTarget:
                    // The date-time target is rendered as type text through SqlEmit and then
                    // parsed back by the analyzer.
                    return typeAnalyzer.CreateType(SqlEmit.Instance.DateTimeType(tdDateCastTarget.DateTime))!;
                case TdExpressionCastTarget tdExpressionCastTarget:
                    return GetTypeSafe(tdExpressionCastTarget.Expression, recursionContext, getSymbol, forceOriginalType);
                case TdCastTargetType tdCastTargetType:
                    // Same rule as GetTdCastType: string-family targets become String, and other
                    // types are returned as created.
                    var type = typeAnalyzer.CreateType(tdCastTargetType.TypeTarget!);
                    var typeValue = type == null ? SqlType.UnknownType : type!.Value;
                    var isStringType = Mappings.StringTypes.Contains(typeValue);
                    return isStringType ? SqlPredefinedTypes.String : type;
                // A cast that carries only a FORMAT attribute is typed as its operand's first
                // value.
                case TdDataAttributeCastTarget tdDataAttributeCastTarget when tdDataAttributeCastTarget.DataAttribute is TdFormatDataTypeAttribute:
                    return GetTypeSafe(expr.CastOperand.Operand.Value1, recursionContext, getSymbol, forceOriginalType);
                default:
                    return base.GetCastSpecificationType(expr, getSymbol, recursionContext, forceOriginalType);
            }
        }

        /// <summary>
        /// Always Integer, whatever the arguments.
        /// </summary>
        protected virtual SqlSymbolType? GetRangeNType(TdRangeN tdRangeN, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return SqlPredefinedTypes.Integer;
        }

        /// <summary>
        /// Always Integer, whatever the arguments.
        /// </summary>
        protected virtual SqlSymbolType? GetCaseNType(TdCaseN tdCaseN, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return SqlPredefinedTypes.Integer;
        }
           
        /// <summary>
        /// Both operands are resolved even when the first is null, and the result is null unless
        /// both resolve. forceOriginalType is not passed to the operands.
        /// </summary>
        protected virtual SqlSymbolType? GetModType(TdMod tdMod, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            SqlSymbolType? leftType = GetTypeSafe(tdMod.Left, recursionContext, getSymbol);
            SqlSymbolType? rigthType = GetTypeSafe(tdMod.Right, recursionContext, getSymbol);

            if (leftType == null || rigthType == null)
            {
                return null;
            }

            return TdBinaryOperationTypeResolver.Instance.ResolveModOperationType(leftType.Value, rigthType!.Value);
        }

        /// <summary>
        /// Always Float; the operands are not inspected.
        /// </summary>
        protected virtual SqlSymbolType? GetExponentiateType(TdExponentiate tdExponentiate, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return SqlPredefinedTypes.Float;
        }

        /// <summary>
        /// Names are lower-cased before lookup, so the predefined table is keyed in lower case.
        /// </summary>
        protected override SqlSymbolType? GetExprNameType(SqlExprName expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var exprName = expr.GetName(NameFormat.Simple).ToLower();
            // Predefined names resolve first and do not need a symbol callback.
            if(Mappings.PredefinedSingleAccess.TryGetValue(exprName, out var predefinedType))
            {
                return predefinedType;
            }

            // Without a callback, an ordinary name cannot be looked up and stays untyped.
            if(getSymbol == null)
            {
                return null;
            }

            return GetTypeUsingName(getSymbol!, exprName, recursionContext, forceOriginalType);
        }

        /// <summary>
        /// Surrounding single quotes are trimmed before parsing. Text that fits in an int, such as
        /// '42', is Integer. Anything else, such as '1.5' or '3000000000' (beyond the int range),
        /// is Float.
        /// </summary>
        protected override SqlSymbolType? GetSignedNumericLiteralType(SqlSignedNumericLiteral expr)
        {
            var value = expr.Literal.Text.Trim('\'');
            if (int.TryParse(value, out var i))
            {
                return SqlPredefinedTypes.Integer;
            }
            return SqlPredefinedTypes.Float;
        }

        /// <summary>
        /// Only a call with exactly one argument is typed, and it takes that argument's type; any
        /// other count gives null.
        /// </summary>
        protected virtual SqlSymbolType? ProcessDefaultFunction(Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, SqlFunctionExpr functionExpr)
        {
            if (functionExpr.ArgumentList.Arguments.Count == 1)
            {
                return GetTypeSafe(functionExpr.ArgumentList.Arguments.First, recursionContext, getSymbol);
            }
            return null;
        }

        /// <summary>
        /// Both operands are resolved with forceOriginalType, and null on either side gives null
        /// before the resolver is consulted. The minus, multiply and divide overrides below follow
        /// the same pattern.
        /// </summary>
        protected override SqlSymbolType? GetPlusOperationType(SqlPlus sqlPlus, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            SqlSymbolType? leftType = GetTypeSafe(sqlPlus.Left, recursionContext, getSymbol, forceOriginalType);
            SqlSymbolType? rigthType = GetTypeSafe(sqlPlus.Right, recursionContext, getSymbol, forceOriginalType);

            if (leftType == null || rigthType == null)
            {
                return null;
            }

            return TdBinaryOperationTypeResolver.Instance.ResolvePlusOperationType(leftType.Value, rigthType!.Value);
        }

        /// <summary>
        /// Same shape as the plus rule, using the minus table of the resolver.
        /// </summary>
        protected override SqlSymbolType? GetMinusOperationType(SqlMinus sqlMinus, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            SqlSymbolType? leftType = GetTypeSafe(sqlMinus.Left, recursionContext, getSymbol, forceOriginalType);
            SqlSymbolType? rigthType = GetTypeSafe(sqlMinus.Right, recursionContext, getSymbol, forceOriginalType);

            if (leftType == null || rigthType == null)
            {
                return null;
            }

            return TdBinaryOperationTypeResolver.Instance.ResolveMinusOperationType(leftType.Value, rigthType!.Value);
        }

        /// <summary>
        /// Same shape as the plus rule, using the multiply table of the resolver.
        /// </summary>
        protected override SqlSymbolType? GetMultOperationType(SqlMult sqlMult, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            SqlSymbolType? leftType = GetTypeSafe(sqlMult.Left, recursionContext, getSymbol, forceOriginalType);
            SqlSymbolType? rigthType = GetTypeSafe(sqlMult.Right, recursionContext, getSymbol, forceOriginalType);

            if (leftType == null || rigthType == null)
            {
                return null;
            }

            return TdBinaryOperationTypeResolver.Instance.ResolveMultOperationType(leftType.Value, rigthType!.Value);
        }

        /// <summary>
        /// Same shape as the plus rule, using the divide table of the resolver.
        /// </summary>
        protected override SqlSymbolType? GetDivOperationType(SqlDiv sqlDiv, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            SqlSymbolType? leftType = GetTypeSafe(sqlDiv.Left, recursionContext, getSymbol, forceOriginalType);
            SqlSymbolType? rigthType = GetTypeSafe(sqlDiv.Right, recursionContext, getSymbol, forceOriginalType);

            if (leftType == null || rigthType == null)
            {
                return null;
            }

            return TdBinaryOperationTypeResolver.Instance.ResolveDivOperationType(leftType.Value, rigthType!.Value);
        }

        /// <summary>
        /// A direct by-type argument is returned as is. A data-attribute argument is returned only
        /// when it also holds a by-type value, which is unwrapped. Anything else gives null, which
        /// makes GetTdCastType fall back to the operand type.
        /// </summary>
        private TdCastArgumentByType? GetCastArgumentType(TdCast tdCast)
        {
            var castArg = tdCast.CastArgument.CastNode;
            var result = castArg switch
            {
                TdCastArgumentByType tdCastArgumentByType => tdCastArgumentByType,
                TdCastArgumentByDataAttribute tdCastArgumentByDataAttribute when tdCastArgumentByDataAttribute.CastArgumentByType.HasValue => tdCastArgumentByDataAttribute.CastArgumentByType.Value,
                _ => null
            };

            return result;
        }

        /// <summary>
        /// All name checks ignore case. They run in a fixed order: period constructors, BEGIN, the
        /// precision-taking date-time functions, the weekday functions, and finally the base rule.
        /// </summary>
        protected override SqlSymbolType? GetFunctionExprType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var functionName = expr.GetNodeName();

            if (functionName.Equals("period", StringComparison.OrdinalIgnoreCase) ||
                functionName.Equals("period_construct", StringComparison.OrdinalIgnoreCase))
            {
                return GetPeriodConstructorType(expr, getSymbol, recursionContext, forceOriginalType);
            }

            if (functionName.Equals("begin", StringComparison.OrdinalIgnoreCase) ||
                functionName.Equals("period_begin", StringComparison.OrdinalIgnoreCase))
            {
                return GetPeriodBeginType(expr, getSymbol, recursionContext, forceOriginalType);
            }

            if (TryGetDeclaredPrecisionDatetimeFunctionType(expr, functionName, out var datetimeType))
            {
                return datetimeType;
            }

            if (functionName.Equals("td_friday", StringComparison.OrdinalIgnoreCase) ||
                functionName.Equals("td_thursday", StringComparison.OrdinalIgnoreCase) ||
                functionName.Equals("td_monday", StringComparison.OrdinalIgnoreCase))
            {
                return GetTdWeekdayType(expr, getSymbol, recursionContext, forceOriginalType);
            }

            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
        }

        /// <summary>
        /// Only a one-argument call qualifies, such as CURRENT_TIMESTAMP(3). A call with no
        /// arguments, or any other function, returns false and is left to the later checks.
        /// </summary>
        private static bool TryGetDeclaredPrecisionDatetimeFunctionType(
            SqlFunctionExpr expr,
            string functionName,
            out SqlSymbolType? type)
        {
            type = null;

            if (expr.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            var datetimeType = functionName switch
            {
                _ when functionName.Equals("current_timestamp", StringComparison.OrdinalIgnoreCase) ||
                       functionName.Equals("localtimestamp", StringComparison.OrdinalIgnoreCase) =>
                    SqlType.Timestamp,
                _ when functionName.Equals("current_time", StringComparison.OrdinalIgnoreCase) ||
                       functionName.Equals("localtime", StringComparison.OrdinalIgnoreCase) =>
                    SqlType.Time,
                _ => (SqlType?)null
            };

            if (datetimeType is null)
            {
                return false;
            }

            var argument = expr.ArgumentList.Arguments.First;
            // The argument may be wrapped in a SqlArgument; its inner expression is used when
            // present.
            var argumentExpr = (argument as SqlArgument)?.Expr ?? expr.ArgumentList.Arguments.First;
            // A precision given as anything other than a literal, such as a column, is not handled
            // here.
            if (argumentExpr is not SqlLiteralExpr precisionLiteral)
            {
                return false;
            }

            type = GetDeclaredPrecisionDatetimeType(precisionLiteral, datetimeType.Value);
            return true;
        }

        private static SqlSymbolType GetDeclaredPrecisionDatetimeType(
            SqlLiteralExpr precisionLiteral,
            SqlType datetimeType)
        {
            // A literal such as "6" gives a precision of 6. Negative values and text that does not
            // parse fall back to a precision of -1.
            if (long.TryParse(precisionLiteral.GetLiteral(), out var precision) && precision >= 0)
            {
                return new SqlTimestampSymbolType(
                    new SqlSymbolTypeSize(precision, -1),
                    string.Empty,
                    datetimeType);
            }

            return new SqlTimestampSymbolType(
                new SqlSymbolTypeSize(-1, -1),
                string.Empty,
                datetimeType);
        }

        /// <summary>
        /// The period type wraps the type of the first argument only; a call with no arguments or
        /// an unresolved first argument gives null.
        /// </summary>
        private SqlSymbolType? GetPeriodConstructorType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr.ArgumentList.Arguments.Count == 0)
            {
                return null;
            }

            var baseType = GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
            if (baseType == null)
            {
                return null;
            }

            return new TdPeriodSymbolType(baseType);
        }

        /// <summary>
        /// When the first argument resolves to Date, its own type is returned; in every other case
        /// the base function rule decides.
        /// </summary>
        private SqlSymbolType? GetTdWeekdayType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr.ArgumentList.Arguments.Any())
            {
                var argumentType = GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
                if (argumentType != null && argumentType.Value == SqlType.Date)
                {
                    return argumentType;
                }
            }

            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
        }

        /// <summary>
        /// The result is the element type of a period, so BEGIN(PERIOD(d1, d2)) with d1 a Date
        /// gives Date through GetPeriodConstructorType. An argument that is not a period type gives
        /// null.
        /// </summary>
        private SqlSymbolType? GetPeriodBeginType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr.ArgumentList.Arguments.Count == 0)
            {
                return null;
            }

            var argumentType = GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
            if (argumentType is TdPeriodSymbolType periodType)
            {
                return periodType.DateTime;
            }

            return null;
        }

        /// <summary>
        /// Walks the arguments in order. The first one typed as Date wins immediately, even if
        /// earlier arguments resolved to other types.
        /// </summary>
        protected override SqlSymbolType? GetCoalesceFunctionType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var types = new List<SqlSymbolType?>();

            foreach (var arg in expr.ArgumentList.Arguments)
            {
                var type = GetType(arg, getSymbol, recursionContext, forceOriginalType);
                if (type?.Value is SqlType.Date)
                {
                    return type;
                }

                types.Add(type);
            }

            // Without any Date argument, the result is the first argument that resolved; for
            // example, (unresolved, int column) gives the int type. An empty or fully unresolved
            // argument list gives null.
            return types.FirstOrDefault(item => item != null);
        }
    }
}
