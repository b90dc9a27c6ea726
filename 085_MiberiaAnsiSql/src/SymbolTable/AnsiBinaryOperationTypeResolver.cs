/*
 * Works out the result type of +, -, * and / from the types of the two operands. Each operator has
 * a lookup table keyed by the ordered pair of operand kinds, and the lookup runs after Varchar and
 * NVarchar are folded into Char and NChar; a pair missing from the table resolves to null. The
 * SqlSymbolType overloads first run that lookup through the virtual SqlType overloads. When the
 * resulting kind is Numeric or Decimal and both operands have a known exact size, they return a
 * new type with a computed precision and scale capped at 38. Callers share one instance through
 * Instance.
 */
using Microsoft.Win32.SafeHandles;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;

namespace Miberia.AnsiSql.SymbolTable
{
    public class AnsiBinaryOperationTypeResolver
    {
        /// <summary>
        /// Upper bound for any computed precision and scale, and the precision assumed for integer
        /// operands and for Float operands that have no declared size.
        /// </summary>
        private const long MaxNumericPrecision = 38;

        /// <summary>
        /// Shared instance; the constructor is protected, so only subclasses can create further
        /// instances, and they may override the virtual SqlType overloads.
        /// </summary>
        private static AnsiBinaryOperationTypeResolver instance = new AnsiBinaryOperationTypeResolver();
        public static AnsiBinaryOperationTypeResolver Instance => instance;
        protected AnsiBinaryOperationTypeResolver() { }
        /// <summary>
        /// Keys are ordered (left, right) pairs, so both orders are listed wherever the operator
        /// accepts either one.
        /// </summary>
        private readonly Dictionary<TypeKey, SqlSymbolType> plus = new()
        {
            { new (SqlType.Interval, SqlType.Interval), SqlPredefinedTypes.Interval },
            { new (SqlType.Date, SqlType.Interval), SqlPredefinedTypes.Datetime },
            { new (SqlType.Interval, SqlType.Date), SqlPredefinedTypes.Datetime },
            { new (SqlType.Timestamp, SqlType.Interval), SqlPredefinedTypes.Timestamp },
            { new (SqlType.Interval, SqlType.Timestamp), SqlPredefinedTypes.Timestamp },
            { new (SqlType.Time, SqlType.Interval), SqlPredefinedTypes.Time },
            { new (SqlType.Interval, SqlType.Time), SqlPredefinedTypes.Time },
            { new (SqlType.TableName, SqlType.Interval), SqlPredefinedTypes.Date },
            { new (SqlType.Interval, SqlType.TableName), SqlPredefinedTypes.Date },
            { new (SqlType.Real, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Real, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Float), SqlPredefinedTypes.ExactNumeric },
        };
        /// <summary>
        /// Unlike the plus table, this one also maps Date minus Date, and the result is Interval.
        /// </summary>
        private readonly Dictionary<TypeKey, SqlSymbolType> minus = new()
        {
            { new (SqlType.Interval, SqlType.Interval), SqlPredefinedTypes.Interval },
            { new (SqlType.Date, SqlType.Interval), SqlPredefinedTypes.Datetime },
            { new (SqlType.Date, SqlType.Date), SqlPredefinedTypes.Interval },
            { new (SqlType.Interval, SqlType.Date), SqlPredefinedTypes.Datetime },
            { new (SqlType.Timestamp, SqlType.Interval), SqlPredefinedTypes.Timestamp },
            { new (SqlType.Interval, SqlType.Timestamp), SqlPredefinedTypes.Timestamp },
            { new (SqlType.Time, SqlType.Interval), SqlPredefinedTypes.Time },
            { new (SqlType.Interval, SqlType.Time), SqlPredefinedTypes.Time },
            { new (SqlType.TableName, SqlType.Interval), SqlPredefinedTypes.Date },
            { new (SqlType.Interval, SqlType.TableName), SqlPredefinedTypes.Date },
            { new (SqlType.Real, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Real, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Float), SqlPredefinedTypes.ExactNumeric },
        };
        /// <summary>
        /// Only pairs that mix an Interval with Real or Float, or that combine Real and Float, are
        /// listed; every other pair yields null.
        /// </summary>
        private readonly Dictionary<TypeKey, SqlSymbolType> multi = new()
        {
            { new (SqlType.Float, SqlType.Interval), SqlPredefinedTypes.Interval },
            { new (SqlType.Real, SqlType.Interval), SqlPredefinedTypes.Interval },
            { new (SqlType.Interval, SqlType.Real), SqlPredefinedTypes.Interval },
            { new (SqlType.Interval, SqlType.Float), SqlPredefinedTypes.Interval },
            { new (SqlType.Real, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Real, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Float), SqlPredefinedTypes.ExactNumeric },
        };
        /// <summary>
        /// No entry has an Interval on the right, so dividing a Float or Real by an Interval
        /// resolves to null.
        /// </summary>
        private readonly Dictionary<TypeKey, SqlSymbolType> div = new()
        {
            { new (SqlType.Real, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Real, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Real), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Float, SqlType.Float), SqlPredefinedTypes.AproxNumeric },
            { new (SqlType.Interval, SqlType.Float), SqlPredefinedTypes.Interval },
            { new (SqlType.Interval, SqlType.Real), SqlPredefinedTypes.Interval },
        };
        /// <summary>
        /// Folds the varying-length character kinds into their fixed-length kinds so that one table
        /// entry covers both; every other kind passes through unchanged.
        /// </summary>
        protected static SqlType NormalizeType(SqlType type)
        {
            switch (type)
            {
                case SqlType.Varchar: // Char with varying leght
                    return SqlType.Char;
                case SqlType.NVarchar: // NChar with varying leght
                    return SqlType.NChar;
                default:
                    return type;
            }
        }

        /// <summary>
        /// Returns null when the normalized pair has no entry; for example, Varchar plus Interval
        /// becomes Char plus Interval, which is not in the table.
        /// </summary>
        public virtual SqlSymbolType ResolvePlusOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);
            return plus.TryGetValue(new TypeKey(leftType, rightType), out var type) ? type : null;
        }
        public virtual SqlSymbolType ResolveMinusOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);
            return minus.TryGetValue(new TypeKey(leftType, rightType), out var type) ? type : null;
        }
        public virtual SqlSymbolType ResolveMultOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);
            return multi.TryGetValue(new TypeKey(leftType, rightType), out var type) ? type : null;
        }
        public virtual SqlSymbolType ResolveDivOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);
            return div.TryGetValue(new TypeKey(leftType, rightType), out var type) ? type : null;
        }

        /// <summary>
        /// Resolves the resulting type of a binary additive operation with Snowflake-style
        /// numeric size propagation. Only applies size/scale logic when the result type is
        /// a fixed-point numeric and both operand sizes are known, otherwise returns the type
        /// resolved by the SqlType overload.
        /// </summary>
        public SqlSymbolType ResolvePlusOperationType(SqlSymbolType leftType, SqlSymbolType rightType)
        {
            // The lookup goes through the virtual SqlType overload, so a subclass that overrides
            // it changes the kind here while the size logic stays the same.
            var kindResult = ResolvePlusOperationType(leftType.Value, rightType.Value);
            return WithSnowflakeNumericSize(kindResult, leftType, rightType, NumericArithmeticOp.Plus);
        }

        /// <summary>
        /// Resolves the resulting type of a binary subtraction operation with Snowflake-style
        /// numeric size propagation.
        /// </summary>
        public SqlSymbolType ResolveMinusOperationType(SqlSymbolType leftType, SqlSymbolType rightType)
        {
            var kindResult = ResolveMinusOperationType(leftType.Value, rightType.Value);
            return WithSnowflakeNumericSize(kindResult, leftType, rightType, NumericArithmeticOp.Minus);
        }

        /// <summary>
        /// Resolves the resulting type of a binary multiplication operation with Snowflake-style
        /// numeric size propagation.
        /// </summary>
        public SqlSymbolType ResolveMultOperationType(SqlSymbolType leftType, SqlSymbolType rightType)
        {
            var kindResult = ResolveMultOperationType(leftType.Value, rightType.Value);
            return WithSnowflakeNumericSize(kindResult, leftType, rightType, NumericArithmeticOp.Mult);
        }

        /// <summary>
        /// Resolves the resulting type of a binary division operation with Snowflake-style
        /// numeric size propagation.
        /// </summary>
        public SqlSymbolType ResolveDivOperationType(SqlSymbolType leftType, SqlSymbolType rightType)
        {
            var kindResult = ResolveDivOperationType(leftType.Value, rightType.Value);
            return WithSnowflakeNumericSize(kindResult, leftType, rightType, NumericArithmeticOp.Div);
        }

        /// <summary>
        /// Rebuilds the looked-up type with a derived precision and scale only when it is Numeric
        /// or Decimal. Every other outcome, including null, is returned as the same object.
        /// </summary>
        private SqlSymbolType WithSnowflakeNumericSize(
                SqlSymbolType kindResult,
                SqlSymbolType leftType,
                SqlSymbolType rightType,
                NumericArithmeticOp op)
        {
            if (kindResult is null || !IsFixedPointNumeric(kindResult.Value))
            {
                return kindResult;
            }

            // If either operand lacks a usable exact size, the unsized kind result is kept;
            // examples are a Decimal declared without precision or a Char.
            if (!TryGetExactNumericSize(leftType, out var leftSize)
                    || !TryGetExactNumericSize(rightType, out var rightSize))
            {
                return kindResult;
            }

            // The new type keeps the kind and name of the looked-up result and only swaps in the
            // computed size.
            var (precision, scale) = ComputeSnowflakeNumericSize(op, leftSize, rightSize);
            return new SqlSymbolType(kindResult.Value, kindResult.Name, precision, scale);
        }

        private static bool IsFixedPointNumeric(SqlType type)
        {
            var normalized = NormalizeType(type);
            return normalized is SqlType.Numeric or SqlType.Decimal;
        }
        /// <summary>
        /// Returns false for Numeric or Decimal without a precision and for every kind not listed
        /// here. Integer kinds and unsized Float succeed with the default (38, 0), so an INT
        /// operand counts as 38 integer digits.
        /// </summary>
        private static bool TryGetExactNumericSize(SqlSymbolType type, out (long Precision, long Scale) size)
        {
            size = (MaxNumericPrecision, 0L);

            switch (NormalizeType(type.Value))
            {
                case SqlType.Numeric:
                case SqlType.Decimal:
                    {
                        var s = type.Size;
                        if (s is null || !s.HasPrecision)
                        {
                            return false;
                        }

                        // A missing scale counts as 0, so a Decimal with precision 10 and no scale
                        // becomes (10, 0).
                        size = (s.Precision, s.HasScale ? s.Scale : 0L);
                        return true;
                    }
                // A Float with a declared precision uses it; otherwise it keeps the (38, 0)
                // default and still succeeds.
                case SqlType.Float:
                    {
                        var s = type.Size;
                        if (s is not null && s.HasPrecision)
                        {
                            size = (s.Precision, s.HasScale ? s.Scale : 0L);
                        }

                        return true;
                    }
                case SqlType.Integer:
                case SqlType.Int:
                case SqlType.Smallint:
                case SqlType.Bigint:
                case SqlType.Tinyint:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Splits each operand into integer digits (precision minus scale) and scale, combines them
        /// according to the operator, then clamps the result. For example, (10, 2) and (5, 3) have
        /// 8 and 2 integer digits.
        /// </summary>
        private static (long Precision, long Scale) ComputeSnowflakeNumericSize(
                NumericArithmeticOp op,
                (long Precision, long Scale) left,
                (long Precision, long Scale) right)
        {
            var leftInt = left.Precision - left.Scale;
            var leftScale = left.Scale;
            var rightInt = right.Precision - right.Scale;
            var rightScale = right.Scale;

            long leading;
            long scale;
            switch (op)
            {
                case NumericArithmeticOp.Plus:
                case NumericArithmeticOp.Minus:
                    // A sum or difference can carry one extra integer digit: (10, 2) plus (5, 3)
                    // gives leading max(8, 2) + 1 = 9 and scale 3, so the result is (12, 3).
                    leading = Math.Max(leftInt, rightInt) + 1;
                    scale = Math.Max(leftScale, rightScale);
                    break;
                case NumericArithmeticOp.Mult:
                    leading = leftInt + rightInt;
                    // Scales add but are capped at 12, unless an operand already has more: (10, 2)
                    // times (5, 3) gives leading 10 and scale min(5, max(3, 12)) = 5, so the
                    // result is (15, 5).
                    scale = Math.Min(leftScale + rightScale, Math.Max(Math.Max(leftScale, rightScale), 12L));
                    break;
                case NumericArithmeticOp.Div:
                    // The leading digits grow by the divisor's scale, and the dividend's scale
                    // widens by up to 6 digits, capped at 12 but never below its own scale. For
                    // example, (10, 2) / (5, 3) gives leading 8 + 3 = 11 and scale max(2, min(8,
                    // 12)) = 8, so the result is (19, 8).
                    leading = leftInt + rightScale;
                    scale = Math.Max(leftScale, Math.Min(leftScale + 6L, 12L));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(op), op, null);
            }

            return ClampToMaxPrecision(leading, scale);
        }

        /// <summary>
        /// Negative parts, which arise when a declared scale exceeds its precision, are raised to
        /// 0. The total is then capped at 38 while the scale is kept, so integer digits are what
        /// get cut.
        /// </summary>
        private static (long Precision, long Scale) ClampToMaxPrecision(long leading, long scale)
        {
            if (leading < 0)
            {
                leading = 0;
            }

            if (scale < 0)
            {
                scale = 0;
            }

            if (scale > MaxNumericPrecision)
            {
                scale = MaxNumericPrecision;
            }

            var precision = leading + scale;
            // For example, NUMERIC(10, 2) plus INT gives leading max(8, 38) + 1 = 39 and scale 2.
            // The total of 41 is cut to 38, which gives (38, 2).
            if (precision > MaxNumericPrecision)
            {
                precision = MaxNumericPrecision;
            }

            if (scale > precision)
            {
                scale = precision;
            }

            return (precision, scale);
        }
    }

    /// <summary>
    /// Ordered pair of operand kinds used as the table key, so (Date, Interval) and (Interval,
    /// Date) are distinct keys.
    /// </summary>
    public struct TypeKey : IEquatable<TypeKey>
    {
        private readonly SqlType leftType;
        private readonly SqlType rightType;
        public TypeKey(SqlType leftType, SqlType rightType)
        {
            this.leftType = leftType;
            this.rightType = rightType;
        }
        public bool Equals(TypeKey other) => other.leftType == leftType && other.rightType == rightType;

        public override bool Equals(object obj)
        {
            if (obj is not TypeKey other) return false;

            // The type check comes first, so any object that is not a TypeKey, including null,
            // compares unequal; a match then compares both kinds in order.
            return other.Equals(this);
        }
    }
}
