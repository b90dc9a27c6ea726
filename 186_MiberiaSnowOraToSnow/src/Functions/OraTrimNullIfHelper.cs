/*
 * Builds SQL syntax-tree calls for translated expressions: NULLIF(expr, '') so an empty result
 * becomes NULL, and TO_BINARY or TO_VARCHAR with a HEX format argument. IsRawType lets callers
 * pick the hex path for expressions the Oracle type solver types as RAW.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraTrimNullIfHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string NullIf = "NULLIF";

    public static SqlFunctionExpr WrapWithNullIf(SqlExpr trimExpr)
    {
        // Against the empty-string literal, NULLIF yields NULL when the trimmed value is empty and
        // the value itself otherwise.
        var emptyStringArg = Sql.LiteralExpr(string.Empty);
        var nullIfArgList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            Sql.Argument(trimExpr),
            Sql.Argument(emptyStringArg)
        }, null, false));
        
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(NullIf)), nullIfArgList);
    }
    
    public static SqlFunctionExpr WrapWithToBinary(this SqlExpr trimmedResult)
        => WrapWithHexConversion(trimmedResult, "TO_BINARY");

    public static SqlFunctionExpr WrapWithToVarchar(this SqlExpr source)
        => WrapWithHexConversion(source, "TO_VARCHAR");


    /// <summary>
    /// Symbols are looked up by key alone; the result is true only when the solved type equals RAW.
    /// </summary>
    public static bool IsRawType(this SqlExpr expression, IAnsiSymbolResolver symbolResolver)
        => OraTypeSolver.Instance.GetType(expression, key => symbolResolver.GetSymbol(key, null, default), null, false) == (SqlType)Miberia.Ora.Sql.Ast.OraType.Raw;

    private static SqlFunctionExpr WrapWithHexConversion(SqlExpr expression, string functionName)
    {
        // Both hex wrappers pass this same HEX literal as the second argument.
        var emptyStringArg = Sql.LiteralExpr("HEX");
        var argList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
        {
            Sql.Argument(expression),
            Sql.Argument(emptyStringArg)
        }, null, false));

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(functionName)), argList);
    }
}
