// Added: the rest of the partial class TSqlBinaryOperationTypeSolver, which the first commit does not hold.
// Written from its other half: the operand type codes its tables key on and the result types they give.
// The tables name SQL Server's types by their ODBC/OLE DB type classes (CHAR, WCHAR, LONGVARCHAR,
// WLONGVARCHAR, LONGVARBINARY, DBTIMESTAMP); each is the SqlType value the T-SQL type analyzer gives
// that SQL Server type (a T-SQL keyword ordinal, as in TSqlPredefinedTypes). Char and NChar stand for
// the varying kinds too, because the shared NormalizeType folds VARCHAR/NVARCHAR onto them first.
// The result types are read through properties so that they exist whatever order the static
// initializers of the two halves run in.
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable
{
    internal partial class TSqlBinaryOperationTypeSolver
    {
        /// <summary>The NULL literal.</summary>
        private const SqlType Null = (SqlType)TSqlType.Null;

        /// <summary>CHAR and VARCHAR.</summary>
        private const SqlType OleChar = SqlType.Char;

        /// <summary>NCHAR and NVARCHAR.</summary>
        private const SqlType OleNChar = SqlType.NChar;

        /// <summary>TEXT, the long character type.</summary>
        private const SqlType OleLongVarChar = (SqlType)TSqlType.Text;

        /// <summary>NTEXT, the long Unicode character type.</summary>
        private const SqlType OleLongVarNChar = (SqlType)TSqlType.NText;

        /// <summary>DATETIME.</summary>
        private const SqlType OleDateTime = SqlType.Datetime;

        /// <summary>IMAGE, the long binary type; ROWVERSION operands are looked up as this type.</summary>
        private const SqlType LongVarBinary = (SqlType)TSqlType.Image;

        /// <summary>The ANSI long character type (LONG VARCHAR).</summary>
        private const SqlType LongVarChar = SqlType.LongVarchar;

        /// <summary>TIMESTAMP, which in SQL Server is the row-version type.</summary>
        private const SqlType TimeStamp = SqlType.Timestamp;

        private static SqlSymbolType UnknownSymbol => Symbols.Unknown;
        private static SqlSymbolType NullSymbol => Symbols.Null;
        private static SqlSymbolType OleCharSymbol => SqlPredefinedTypes.Char;
        private static SqlSymbolType OleNCharSymbol => SqlPredefinedTypes.NChar;
        private static SqlSymbolType OleLongVarCharSymbol => TSqlPredefinedTypes.Text;
        private static SqlSymbolType OleLongVarNCharSymbol => TSqlPredefinedTypes.NText;
        private static SqlSymbolType OleDateTimeSymbol => SqlPredefinedTypes.Datetime;
        private static SqlSymbolType DateSymbol => SqlPredefinedTypes.Date;
        private static SqlSymbolType IntSymbol => SqlPredefinedTypes.Integer;
        private static SqlSymbolType BigIntSymbol => SqlPredefinedTypes.Bigint;
        private static SqlSymbolType FloatSymbol => SqlPredefinedTypes.Float;
        private static SqlSymbolType BooleanSymbol => SqlPredefinedTypes.Boolean;
        private static SqlSymbolType NumericSymbol => Symbols.Numeric;

        /// <summary>NUMERIC(38, 16): a quotient that keeps its fractional digits.</summary>
        private static SqlSymbolType Numeric38_16Symbol => Symbols.Numeric38_16;

        /// <summary>The result types no predefined set holds, created once on first use.</summary>
        private static class Symbols
        {
            internal static readonly SqlSymbolType Unknown = new(SqlType.UnknownType, nameof(SqlType.UnknownType));
            internal static readonly SqlSymbolType Null = new(TSqlBinaryOperationTypeSolver.Null, nameof(TSqlType.Null));
            internal static readonly SqlSymbolType Numeric = new(SqlType.Numeric, nameof(SqlType.Numeric));
            internal static readonly SqlSymbolType Numeric38_16 = new(SqlType.Numeric, nameof(SqlType.Numeric), 38, 16);
        }
    }
}
