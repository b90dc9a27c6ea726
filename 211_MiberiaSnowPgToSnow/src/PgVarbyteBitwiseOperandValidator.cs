/*
 * Builds the argument list for a bitwise operation: the left and right operands in that order,
 * plus a trailing literal "LEFT" when the PostgreSQL type solver reports either operand as bytea,
 * binary, varbinary or blob.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow
{
    public static class PgVarbyteBitwiseOperandValidator
    {
        private static readonly HashSet<SqlType> BinaryTypes = new HashSet<SqlType>
        {
            SqlType.Bytea,
            SqlType.Binary,
            SqlType.Varbinary,
            SqlType.Blob
        };

        public static SqlArgumentList AddLeftParameterToBitwiseOperation(SqlExpr left, SqlExpr right, IAnsiSymbolResolver symbolResolver)
        {
            SqlEmit emit = SqlEmit.Instance;
            PgTypeSolver typeSolver = PgTypeSolver.Instance;
            List<SqlArgumentBase> arguments = new List<SqlArgumentBase>
            {
                emit.Argument(left, null, null),
                emit.Argument(right, null, null)
            };

            // Types come from the shared type solver, which looks symbols up through the resolver;
            // an operand whose type cannot be solved counts as non-binary.
            SqlSymbolType leftType = typeSolver.GetType(left, key => symbolResolver.GetSymbol(key), null, false);
            SqlSymbolType rightType = typeSolver.GetType(right, key => symbolResolver.GetSymbol(key), null, false);

            bool isLeftBinary = leftType != null && BinaryTypes.Contains(leftType.Value);
            bool isRightBinary = rightType != null && BinaryTypes.Contains(rightType.Value);

            if (isLeftBinary || isRightBinary)
            {
                // One binary operand is enough to add the marker argument.
                arguments.Add(emit.Argument(emit.LiteralExpr("LEFT"), null, null));
            }

            return emit.ArgumentList(arguments);
        }
    }
}
