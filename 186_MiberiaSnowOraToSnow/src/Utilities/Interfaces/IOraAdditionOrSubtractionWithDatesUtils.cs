using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Parser;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    /// <summary>
    /// Interface for utilities related to addition or subtraction with dates in Oracle to Snow conversion.
    /// </summary>
    public interface IOraAdditionOrSubtractionWithDatesUtils
    {
        /// <summary>
        /// Emits a Snowflake date diff function expression for the given binary operation node.
        /// </summary>
        /// <param name="node">The SQL binary operation node representing the date addition or subtraction.</param>
        /// <returns>The SQL expression representing the date diff operation in Snowflake.</returns>
        SqlExpr EmitDateDiffFunction(SqlBinaryOperation node);

        /// <summary>
        /// Assigns left and right operands for arithmetic operation that may include dates.
        /// Also, it determines whether an EWI (Explicit Warning or Issue) should be processed based on the symbol types.
        /// </summary>
        /// <param name="node">The SQL binary operation node representing the arithmetic operation.</param>
        /// <param name="symbolType">A tuple containing the symbol types of the left and right operands.</param>
        /// <param name="leftValue">The SQL expression representing the left operand.</param>
        /// <param name="rightValue">The SQL expression representing the right operand.</param>
        /// <param name="processEWI">Indicates if an EWI is needed.</param>
        void AssignOperands(SqlBinaryOperation node, (SqlSymbolType leftType, SqlSymbolType rightType) symbolType, out SqlExpr leftValue, out SqlExpr rightValue, out bool processEWI);

        /// <summary>
        /// Processes and emits an Explicit Warning or Issue (EWI) for the arithmetic operation.
        /// </summary>
        /// <param name="node">The SQL binary operation node representing the arithmetic operation.</param>
        /// <param name="symbolType">A tuple containing the symbol types of the left and right operands.</param>
        /// <param name="context">The Oracle-to-Snow context for the operation.</param>
        /// <returns>The SQL expression representing the emitted EWI.</returns>
        SqlExpr EmitEwi(SqlBinaryOperation node, (SqlSymbolType leftType, SqlSymbolType rightType) symbolType, OraToSnowContext context);

        /// <summary>
        /// Emits a user-defined function (UDF) call for the given arithmetic operation.
        /// </summary>
        /// <param name="node">The SQL binary operation node representing the operation.</param>
        /// <param name="udfName">The name of the UDF to call.</param>
        /// <param name="context">The Oracle-to-Snow context for the operation.</param>
        /// <param name="udfFileName">Optional file name for the UDF.</param>
        /// <returns>The SQL expression representing the UDF call.</returns>
        SqlExpr EmitUdf(SqlBinaryOperation node, string udfName, OraToSnowContext context, string udfFileName = null);

        /// <summary>
        /// Emits a user-defined function (UDF) call for the given arithmetic operation with explicit operands.
        /// </summary>
        /// <param name="node">The SQL binary operation node representing the operation.</param>
        /// <param name="left">The left operand expression.</param>
        /// <param name="right">The right operand expression.</param>
        /// <param name="udfName">The name of the UDF to call.</param>
        /// <param name="context">The Oracle-to-Snow context for the operation.</param>
        /// <param name="udfFileName">Optional file name for the UDF.</param>
        /// <returns>The SQL expression representing the UDF call.</returns>
        SqlExpr EmitUdf(SqlBinaryOperation node, SqlExpr left, SqlExpr right, string udfName, OraToSnowContext context, string udfFileName = null);

        /// <summary>
        /// Coerces a character expression to numeric type for arithmetic operations.
        /// </summary>
        /// <param name="expr">The SQL expression to be coerced.</param>
        /// <returns>The coerced SQL expression representing a numeric type.</returns>
        SqlExpr CoerceCharToNumeric(SqlExpr expr);

        /// <summary>
        /// Emits a Snowflake expression for adding or subtracting seconds from a date.
        /// </summary>
        /// <param name="date">The date expression.</param>
        /// <param name="numberOfDays">The number of seconds to add or subtract.</param>
        /// <param name="subtract">True if subtraction, false if addition.</param>
        /// <param name="node">The original SQL binary operation node.</param>
        /// <param name="context">The Oracle-to-Snow context for the operation.</param>
        /// <returns>The SQL expression representing the operation in Snowflake.</returns>
        SqlExpr EmitDateAddSeconds(SqlExpr date, SqlExpr numberOfDays, bool subtract, SqlBinaryOperation node, OraToSnowContext context);
        /// <summary>
        /// Determines whether the specified SQL symbol type is supported for arithmetic operations involving dates.
        /// This determination is based on the category of the SQL symbol type. Supported categories are date , numeric, or int types.
        /// </summary>
        /// <param name="type">The SQL symbol type to check.</param>
        /// <returns>True if the type is supported; otherwise, false.</returns>
        bool IsSupportedType(SqlSymbolType type);
    }
}
