/*
 * Works out the result symbol type of T-SQL binary arithmetic from the types of its two operands.
 * Each resolve method first normalizes both operand types. It then looks the ordered (left, right)
 * pair up in a table shared by all operators, and next in that operator's own table. Plus, minus,
 * multiply and divide fall back to the ANSI base resolver, while modulo returns null. The tables
 * are static and only read after initialization, and one shared instance is reached through
 * Instance.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Transact.SymbolTable
{
    using static Miberia.AnsiSql.AST.SqlType;

    internal partial class TSqlBinaryOperationTypeSolver : AnsiBinaryOperationTypeResolver
    {
        /// <summary>
        /// Every resolve method checks this table before its own table, so an entry here wins over
        /// the same key in any other table. Null paired with a listed type resolves to that type,
        /// as does UnknownType paired with one. For example, (Integer, Null) gives IntSymbol for
        /// every operator.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> AnyOperator = new Dictionary<TypeKey, SqlSymbolType>()
        {
            {new TypeKey(UnknownType, UnknownType), UnknownSymbol},
            {new TypeKey(Null, Null), NullSymbol},
            {new TypeKey(Null, UnknownType), NullSymbol},
            {new TypeKey(UnknownType, Null), NullSymbol},
            {new TypeKey(UnknownType, OleNChar), OleNCharSymbol},
            {new TypeKey(UnknownType, OleChar), OleCharSymbol},
            {new TypeKey(UnknownType, Date), DateSymbol},
            {new TypeKey(UnknownType,OleDateTime), OleDateTimeSymbol},
            {new TypeKey(UnknownType, OleLongVarChar), OleLongVarCharSymbol},
            {new TypeKey(UnknownType, OleLongVarNChar), OleLongVarNCharSymbol},
            {new TypeKey(UnknownType, Integer), IntSymbol},
            {new TypeKey(UnknownType, Double), FloatSymbol},
            {new TypeKey(UnknownType, Boolean), BooleanSymbol},
            {new TypeKey(UnknownType, Numeric), NumericSymbol},

            {new TypeKey(OleNChar, Null), OleNCharSymbol},
            {new TypeKey(OleChar, Null), OleCharSymbol},
            {new TypeKey(Date, Null), DateSymbol},
            {new TypeKey(OleDateTime, Null), OleDateTimeSymbol},
            {new TypeKey(OleLongVarChar, Null), OleLongVarCharSymbol},
            {new TypeKey(OleLongVarNChar, Null), OleLongVarNCharSymbol},
            {new TypeKey(Integer, Null), IntSymbol},
            {new TypeKey(Double, Null), FloatSymbol},
            {new TypeKey(Boolean, Null), BooleanSymbol},
            {new TypeKey(Numeric, Null), NumericSymbol},

            {new TypeKey(OleNChar, OleNChar), OleNCharSymbol},
            {new TypeKey(OleLongVarNChar, Date), OleLongVarNCharSymbol},
            {new TypeKey(Date, OleLongVarChar), OleLongVarCharSymbol},
        };
        
        /// <summary>
        /// Reached only when AnyOperator has no entry for the pair. Keys are ordered, so
        /// (OleDateTime, Integer) matches here but (Integer, OleDateTime) goes on to the base
        /// resolver.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> Plus =
            new Dictionary<TypeKey, SqlSymbolType>
            {
                {new TypeKey(OleDateTime, Integer), OleDateTimeSymbol},
                {new TypeKey(OleDateTime, OleChar), OleNCharSymbol},
                {new TypeKey(Date, OleLongVarChar), OleLongVarCharSymbol},
                {new TypeKey(OleDateTime, OleLongVarChar), OleLongVarCharSymbol},
            };

        /// <summary>
        /// Subtracting two OleDateTime values yields FloatSymbol, while OleDateTime minus Integer,
        /// OleChar or Double keeps OleDateTimeSymbol.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> Minus =
            new Dictionary<TypeKey, SqlSymbolType>
            {
                {new TypeKey(Double, OleNChar), FloatSymbol},
                {new TypeKey(OleLongVarChar, Numeric), FloatSymbol},
                {new TypeKey(Numeric, Null), FloatSymbol},
                {new TypeKey(Integer, OleChar), FloatSymbol},
                {new TypeKey(Integer, OleLongVarNChar), FloatSymbol},
                {new TypeKey(Integer, OleLongVarChar), FloatSymbol},
                {new TypeKey(OleDateTime, Date), FloatSymbol},
                {new TypeKey(OleDateTime, Integer), OleDateTimeSymbol},
                {new TypeKey(OleDateTime, OleChar), OleDateTimeSymbol},
                {new TypeKey(OleDateTime, OleLongVarChar), FloatSymbol},
                {new TypeKey(OleDateTime, Double), OleDateTimeSymbol},
                {new TypeKey(OleDateTime, OleDateTime), FloatSymbol},
                {new TypeKey(Numeric, OleLongVarNChar), BigIntSymbol},
            };

        /// <summary>
        /// Holds the one multiplication pair that is resolved here rather than by
        /// AnsiBinaryOperationTypeResolver.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> Multi =
            new Dictionary<TypeKey, SqlSymbolType>
            {
                {new TypeKey(OleLongVarChar, OleNChar), OleLongVarCharSymbol},
            };

        /// <summary>
        /// An Integer divided by a long character type resolves to Numeric38_16Symbol instead of an
        /// integer type.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> Div =
            new Dictionary<TypeKey, SqlSymbolType>
            {
                {new TypeKey(Date, OleLongVarChar), OleLongVarNCharSymbol},
                {new TypeKey(Integer, OleLongVarChar), Numeric38_16Symbol},
                {new TypeKey(Integer, OleLongVarNChar), Numeric38_16Symbol},
            };

        /// <summary>
        /// Modulo has no base fallback, so pairs missing from this table and from AnyOperator
        /// resolve to null. The TimeStamp rows map several right-hand types to BigIntSymbol.
        /// </summary>
        private static readonly Dictionary<TypeKey, SqlSymbolType> Mod =
        new Dictionary<TypeKey, SqlSymbolType>
        {
            {new TypeKey(Integer, OleLongVarChar), IntSymbol},
            {new TypeKey(Integer, OleLongVarNChar), IntSymbol},
            {new TypeKey(TimeStamp, Float), BigIntSymbol},
            {new TypeKey(TimeStamp, LongVarBinary), BigIntSymbol},
            {new TypeKey(TimeStamp, LongVarChar), BigIntSymbol},
            {new TypeKey(TimeStamp, Numeric), BigIntSymbol},
            {new TypeKey(TimeStamp, OleNChar), BigIntSymbol},
            {new TypeKey(TimeStamp, OleLongVarChar), BigIntSymbol},
        };

        /// <summary>
        /// Holds the cached instance, created on the first read of Instance and reused afterwards.
        /// </summary>
        private static TSqlBinaryOperationTypeSolver instance;

        /// <summary>
        /// Being private, the constructor leaves Instance as the only way to get an object.
        /// </summary>
        private TSqlBinaryOperationTypeSolver()
        {
        }

        internal static TSqlBinaryOperationTypeSolver Instance => instance ?? (instance = new TSqlBinaryOperationTypeSolver());

        /// <summary>
        /// Puts operand types into the form the table keys and the base resolver expect.
        /// </summary>
        private static SqlType NormalizeOperandType(SqlType type)
        {
            // RowVersion is turned into LongVarBinary here, before NormalizeType runs, so later
            // lookups never see RowVersion.
            if (type == RowVersion)
            {
                return LongVarBinary;
            }

            // Every type other than RowVersion goes through the inherited NormalizeType unchanged.
            return NormalizeType(type);
        }

        public override SqlSymbolType ResolvePlusOperationType(SqlType leftType, SqlType rightType)
        {
            // Normalization must come before the lookups, because the keys are stored in
            // normalized form. The normalized values are also what gets passed to the base method.
            leftType = NormalizeOperandType(leftType);
            rightType = NormalizeOperandType(rightType);
            if (AnyOperator.TryGetValue(new TypeKey(leftType, rightType), out var result))
            {
                return result;
            }
            if (Plus.TryGetValue(new TypeKey(leftType, rightType), out var plusResult))
            {
                return plusResult;
            }
            // Pairs that neither table covers are left to the ANSI rules.
            return base.ResolvePlusOperationType(leftType, rightType);
        }

        public override SqlSymbolType ResolveMinusOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeOperandType(leftType);
            rightType = NormalizeOperandType(rightType);

            // The shared Null and UnknownType rules take precedence over the Minus table.
            if (AnyOperator.TryGetValue(new TypeKey(leftType, rightType), out var result))
            {
                return result;
            }
            if (Minus.TryGetValue(new TypeKey(leftType, rightType), out var plusResult))
            {
                return plusResult;
            }
            // Unmatched subtraction pairs go to the ANSI resolver with the already-normalized
            // types.
            return base.ResolveMinusOperationType(leftType, rightType);
        }

        public override SqlSymbolType ResolveMultOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeOperandType(leftType);
            rightType = NormalizeOperandType(rightType);
            // Multiplication follows the same order: shared table, then Multi, then the base
            // resolver.
            if (AnyOperator.TryGetValue(new TypeKey(leftType, rightType), out var result))
            {
                return result;
            }
            if (Multi.TryGetValue(new TypeKey(leftType, rightType), out var multiResult))
            {
                return multiResult;
            }
            return base.ResolveMultOperationType(leftType, rightType);
        }

        public override SqlSymbolType ResolveDivOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeOperandType(leftType);
            rightType = NormalizeOperandType(rightType);
            // For division, the shared table is checked before Div, so a key present in both takes
            // the AnyOperator result.
            if (AnyOperator.TryGetValue(new TypeKey(leftType, rightType), out var result))
            {
                return result;
            }
            if (Div.TryGetValue(new TypeKey(leftType, rightType), out var divResult))
            {
                return divResult;
            }
            return base.ResolveDivOperationType(leftType, rightType);
        }

        /// <summary>
        /// Declared virtual rather than override, so it does not chain to a base method. Callers
        /// must handle a null result.
        /// </summary>
        public virtual SqlSymbolType ResolveModOperationType(SqlType leftType, SqlType rightType)
        {
            leftType = NormalizeOperandType(leftType);
            rightType = NormalizeOperandType(rightType);
            if (AnyOperator.TryGetValue(new TypeKey(leftType, rightType), out var result))
            {
                return result;
            }
            if (Mod.TryGetValue(new TypeKey(leftType, rightType), out var modResult))
            {
                return modResult;
            }
            // Null signals that no type rule exists for this operand pair.
            return null;
        }
    }
}
