/*
 * Works out the result type of a binary arithmetic expression (+, -, *, / or MOD) from the SQL
 * types of its two operands, using fixed lookup tables. Each resolve method first passes both
 * operand types through the inherited NormalizeType. It then looks the pair up in the shared
 * anyOperator table, which holds the numeric promotions and the Date/Float mixes common to all
 * five operators. Only if that misses does it fall back to its own operator's table, which adds
 * the date, time, timestamp and interval cases, and a pair found in neither table yields null. The
 * tables are per-instance readonly dictionaries filled once when the shared Instance is built, and
 * none of the shown methods changes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.SymbolTable
{
    /// <summary>
    /// Overrides the plus, minus, multiply and divide lookups of the ANSI resolver and adds a MOD
    /// lookup. Operand order matters everywhere: the key is TypeKey(left, right) exactly as given,
    /// so (Date, Integer) and (Integer, Date) are separate entries, and a pair listed in only one
    /// order resolves in only that order.
    /// </summary>
    public class TdBinaryOperationTypeResolver : AnsiBinaryOperationTypeResolver
    {
        /// <summary>
        /// Protected, so outside code goes through Instance while subclasses can still be created.
        /// C# runs the instance field initializers that fill the six tables before the base
        /// constructor call, so the tables are populated as soon as construction starts.
        /// </summary>
        protected TdBinaryOperationTypeResolver()
            : base()
        {
        }

        /// <summary>
        /// Returns the one resolver created by the static initializer below, so every access yields
        /// the same object and the same tables.
        /// </summary>
        public static TdBinaryOperationTypeResolver Instance { get { return instance; } }

        /// <summary>
        /// The static field initializer runs before any static member is first used, so Instance
        /// never returns null even though the property appears earlier in the source.
        /// </summary>
        private static TdBinaryOperationTypeResolver instance = new TdBinaryOperationTypeResolver();

        /// <summary>
        /// Result types shared by all the arithmetic operators
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> anyOperator =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                //INTEGER
                {new TypeKey(SqlType.Byteint,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Byteint,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Byteint,SqlType.Integer), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Smallint,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Smallint,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Smallint,SqlType.Integer), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Integer,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Integer,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Integer,SqlType.Integer), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Date,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Date,SqlType.Double), SqlPredefinedTypes.Float},

                //BIGINT

                {new TypeKey(SqlType.Byteint,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Smallint,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Integer,SqlType.Bigint), SqlPredefinedTypes.Bigint},

                //DECIMAL
                {new TypeKey(SqlType.Byteint,SqlType.Decimal), SqlPredefinedTypes.Decimal},

                {new TypeKey(SqlType.Smallint,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Integer,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                //NUMBER
                {new TypeKey(SqlType.Byteint,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Smallint,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Integer,SqlType.Number), SqlPredefinedTypes.Number},

                //FLOAT
                {new TypeKey(SqlType.Byteint,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Smallint,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Integer,SqlType.Float), SqlPredefinedTypes.Float},

                {new TypeKey(SqlType.Byteint,SqlType.Double), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Smallint,SqlType.Double), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Integer,SqlType.Double), SqlPredefinedTypes.Float},

                //WITH BIGINT
                {new TypeKey(SqlType.Bigint,SqlType.Byteint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Bigint,SqlType.Smallint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Bigint,SqlType.Integer), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Bigint,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Bigint,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Bigint,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Bigint,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Bigint,SqlType.Double), SqlPredefinedTypes.Float},

                //WITH DECIMAL
                {new TypeKey(SqlType.Decimal,SqlType.Byteint), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Decimal,SqlType.Smallint), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Decimal,SqlType.Integer), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Decimal,SqlType.Bigint), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Decimal,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Decimal,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Decimal,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Decimal,SqlType.Double), SqlPredefinedTypes.Float},

                //WITH NUMBER
                {new TypeKey(SqlType.Number,SqlType.Byteint), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Number,SqlType.Smallint), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Number,SqlType.Integer), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Number,SqlType.Bigint), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Number,SqlType.Decimal), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Number,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Number,SqlType.Double), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Number,SqlType.Number), SqlPredefinedTypes.Number},

                //WITH FLOAT
                {new TypeKey(SqlType.Float,SqlType.Byteint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Smallint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Integer), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Bigint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Decimal), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Number), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Date), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Float,SqlType.Double), SqlPredefinedTypes.Float},

                //WITH DOUBLE
                {new TypeKey(SqlType.Double,SqlType.Byteint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Smallint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Integer), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Bigint), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Decimal), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Number), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Float), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Double), SqlPredefinedTypes.Float},
                {new TypeKey(SqlType.Double,SqlType.Date), SqlPredefinedTypes.Float},
            };

        /// <summary>
        /// Checked only by ResolvePlusOperationType, after anyOperator misses. A Date combined with
        /// an exact numeric type in either order stays Date, so Date + Smallint gives Date. An
        /// Interval added to a Date, Time or Timestamp, on either side, keeps the datetime type.
        /// Date with Float or Double is not listed here because anyOperator already maps those
        /// pairs to Float.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> plus =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                {new TypeKey(SqlType.Date,SqlType.Byteint), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Smallint), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Integer), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Bigint), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Decimal), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Number), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Date,SqlType.Date), SqlPredefinedTypes.Integer},


                {new TypeKey(SqlType.Byteint,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Smallint,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Integer,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Bigint,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Decimal,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Number,SqlType.Date), SqlPredefinedTypes.Date},

                //DATE, TIME OR TIMESTAMP + INTERVAL
                {new TypeKey(SqlType.Date,SqlType.Interval), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Time,SqlType.Interval), SqlPredefinedTypes.Time},
                {new TypeKey(SqlType.Timestamp,SqlType.Interval), SqlPredefinedTypes.Timestamp},

                {new TypeKey(SqlType.Interval,SqlType.Date), SqlPredefinedTypes.Date},
                {new TypeKey(SqlType.Interval,SqlType.Time), SqlPredefinedTypes.Time},
                {new TypeKey(SqlType.Interval,SqlType.Timestamp), SqlPredefinedTypes.Timestamp},
            };

        /// <summary>
        /// Used only by ResolveMinusOperationType. Subtracting a number or an interval from a
        /// datetime keeps the datetime's type. Two values of the same datetime type give Interval,
        /// so Date - Date gives Interval, whereas plus maps Date + Date to Integer. Unlike plus,
        /// the numeric or interval operand is keyed only on the right, so Integer - Date or
        /// Interval - Time finds no entry and resolves to null.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> minus =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                { new TypeKey(SqlType.Date,SqlType.Byteint), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Smallint), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Integer), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Bigint), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Decimal), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Number), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Date,SqlType.Date), SqlPredefinedTypes.Interval},
                { new TypeKey(SqlType.Time,SqlType.Time), SqlPredefinedTypes.Interval},
                { new TypeKey(SqlType.Timestamp, SqlType.Timestamp), SqlPredefinedTypes.Interval},

                { new TypeKey(SqlType.Date,SqlType.Interval), SqlPredefinedTypes.Date},
                { new TypeKey(SqlType.Time,SqlType.Interval), SqlPredefinedTypes.Time},
                { new TypeKey(SqlType.Timestamp,SqlType.Interval), SqlPredefinedTypes.Timestamp},
            };

        /// <summary>
        /// Used only by ResolveMultOperationType. A Date operand takes the numeric side's result
        /// type, with Byteint, Smallint and Integer widened to Integer, so Date * Bigint gives
        /// Bigint and Date * Date gives Integer. Time, Timestamp and Interval appear in no entry,
        /// so Time * Integer resolves to null.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> multi =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                {new TypeKey(SqlType.Date,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Integer), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Date,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Date,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Date,SqlType.Date), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Byteint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Smallint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Integer,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Bigint,SqlType.Date), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Decimal,SqlType.Date), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Number,SqlType.Date), SqlPredefinedTypes.Number},
            };

        /// <summary>
        /// Holds the same entries as multi and is used only by ResolveDivOperationType; for
        /// example, Decimal / Date gives Decimal and Date / Byteint gives Integer.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> div =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                {new TypeKey(SqlType.Date,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Integer), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Date,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Date,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Date,SqlType.Date), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Byteint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Smallint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Integer,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Bigint,SqlType.Date), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Decimal,SqlType.Date), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Number,SqlType.Date), SqlPredefinedTypes.Number},
            };

        /// <summary>
        /// Used only by ResolveModOperationType and matches div except that (Number, Date) has no
        /// entry. As a result, Number MOD Date resolves to null while Date MOD Number gives Number.
        /// </summary>
        private readonly Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType> mod =
            new Dictionary<Miberia.AnsiSql.SymbolTable.TypeKey, SqlSymbolType>()
            {
                {new TypeKey(SqlType.Date,SqlType.Byteint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Smallint), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Integer), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Date,SqlType.Bigint), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Date,SqlType.Decimal), SqlPredefinedTypes.Decimal},
                {new TypeKey(SqlType.Date,SqlType.Number), SqlPredefinedTypes.Number},
                {new TypeKey(SqlType.Date,SqlType.Date), SqlPredefinedTypes.Integer},

                {new TypeKey(SqlType.Byteint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Smallint,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Integer,SqlType.Date), SqlPredefinedTypes.Integer},
                {new TypeKey(SqlType.Bigint,SqlType.Date), SqlPredefinedTypes.Bigint},
                {new TypeKey(SqlType.Decimal,SqlType.Date), SqlPredefinedTypes.Decimal},
            };

        /// <summary>
        /// Resolves the result type of operator + from both sides, null if not available
        /// </summary>
        /// <param name="leftType">Lefhand side type</param>
        /// <param name="rightType">Righthand side type</param>
        /// <returns></returns>
        public override SqlSymbolType ResolvePlusOperationType(SqlType leftType, SqlType rightType)
        {
            // The lookups below use only the normalized values, so the tables need entries only
            // for the SqlType values that NormalizeType returns.
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);

            SqlSymbolType anyOperatorType;
            // anyOperator is consulted first, so a pair listed there takes precedence over the
            // plus table. Integer + Bigint finds Bigint here and never reaches plus, while Date +
            // Integer misses here and resolves to Date below.
            var anyOperation = new TypeKey(leftType, rightType);
            if (anyOperator.TryGetValue(anyOperation, out anyOperatorType))
            {
                return anyOperatorType;
            }
            SqlSymbolType opType;
            // Built from the same two normalized types as anyOperation, so it is an equal key used
            // against the operator-specific table.
            var operation = new TypeKey(leftType, rightType);
            if (plus.TryGetValue(operation, out opType))
            {
                return opType;
            }
            // A pair found in neither table, such as Time + Time, ends here, and callers receive
            // null rather than an exception.
            return null;
        }

        /// <summary>
        /// Resolves the result type of operator - from both sides, null if not available
        /// </summary>
        /// <param name="leftType">Lefhand side type</param>
        /// <param name="rightType">Righthand side type</param>
        /// <returns></returns>
        public override SqlSymbolType ResolveMinusOperationType(SqlType leftType, SqlType rightType)
        {
            // Normalizes both sides before either key is built, in the same way as the plus path.
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);

            SqlSymbolType anyOperatorType;
            // Numeric pairs resolve in the shared table, so Decimal - Integer gives Decimal here.
            // Datetime pairs miss here and fall through to minus, where Timestamp - Timestamp
            // gives Interval.
            var anyOperation = new TypeKey(leftType, rightType);
            if (anyOperator.TryGetValue(anyOperation, out anyOperatorType))
            {
                return anyOperatorType;
            }
            SqlSymbolType opType;
            var operation = new TypeKey(leftType, rightType);
            // Reached only when anyOperator has no entry, so minus never overrides a shared
            // numeric result.
            if (minus.TryGetValue(operation, out opType))
            {
                return opType;
            }
            // For example, Interval - Date and Time - Integer have no entry in either table and
            // return null.
            return null;
        }

        /// <summary>
        /// Resolves the result type of operator * from both sides, null if not available
        /// </summary>
        /// <param name="leftType">Lefhand side type</param>
        /// <param name="rightType">Righthand side type</param>
        /// <returns></returns>
        public override SqlSymbolType ResolveMultOperationType(SqlType leftType, SqlType rightType)
        {
            // Same normalize-then-lookup sequence as the other operators; only the fallback table
            // differs.
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);

            SqlSymbolType anyOperatorType;
            var anyOperation = new TypeKey(leftType, rightType);
            // Byteint * Smallint gives Integer from the shared table, which widens the narrow
            // integer types to Integer. Date * Float also resolves here, to Float, before multi is
            // consulted.
            if (anyOperator.TryGetValue(anyOperation, out anyOperatorType))
            {
                return anyOperatorType;
            }
            SqlSymbolType opType;
            var operation = new TypeKey(leftType, rightType);
            // Covers only Date mixed with exact numeric types or with Date; every other pair has
            // already been settled or will return null.
            if (multi.TryGetValue(operation, out opType))
            {
                return opType;
            }
            // For example, Interval * Integer and Timestamp * Integer reach this point and return
            // null.
            return null;
        }

        /// <summary>
        /// Resolves the result type of operator / from both sides, null if not available
        /// </summary>
        /// <param name="leftType">Lefhand side type</param>
        /// <param name="rightType">Righthand side type</param>
        /// <returns></returns>
        public override SqlSymbolType ResolveDivOperationType(SqlType leftType, SqlType rightType)
        {
            // Both sides are normalized first, so the two keys below are built from the normalized
            // values.
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);

            SqlSymbolType anyOperatorType;
            var anyOperation = new TypeKey(leftType, rightType);
            // Double / Integer gives Float and Number / Decimal gives Number here, so numeric
            // division never consults div.
            if (anyOperator.TryGetValue(anyOperation, out anyOperatorType))
            {
                return anyOperatorType;
            }
            SqlSymbolType opType;
            var operation = new TypeKey(leftType, rightType);
            // Only pairs involving Date get here with a result, such as Date / Bigint giving
            // Bigint.
            if (div.TryGetValue(operation, out opType))
            {
                return opType;
            }
            // Any pair with Time, Timestamp or Interval returns null for division.
            return null;
        }

        /// <summary>
        /// Resolves the result type of operator MOD from both sides, null if not available
        /// </summary>
        /// <param name="leftType">Lefhand side type</param>
        /// <param name="rightType">Righthand side type</param>
        /// <returns></returns>
        public virtual SqlSymbolType ResolveModOperationType(SqlType leftType, SqlType rightType)
        {
            // Declared virtual rather than override, so subclasses can replace it. It follows the
            // same two-table sequence as the other operators, with mod as its fallback.
            leftType = NormalizeType(leftType);
            rightType = NormalizeType(rightType);

            SqlSymbolType anyOperatorType;
            var anyOperation = new TypeKey(leftType, rightType);
            // Integer MOD Integer gives Integer here. Date MOD Decimal misses the shared table and
            // resolves to Decimal from mod.
            if (anyOperator.TryGetValue(anyOperation, out anyOperatorType))
            {
                return anyOperatorType;
            }
            SqlSymbolType opType;
            var operation = new TypeKey(leftType, rightType);
            // The mod table is checked after the shared one, so it only adds Date pairs and never
            // changes a numeric result.
            if (mod.TryGetValue(operation, out opType))
            {
                return opType;
            }
            // Number MOD Date, for example, finds no entry in either table and returns null.
            return null;
        }
    }
}
