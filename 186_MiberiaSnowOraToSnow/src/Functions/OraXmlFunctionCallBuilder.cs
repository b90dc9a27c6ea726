using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Minimal builder for SQL function-call expressions used by the XML replacers.
/// Wraps the verbose <see cref="SqlEmit"/> idiom (Ident + SingleNameExpr +
/// ArgumentList + FunctionExpr) so the replacer code reads as a list of args.
/// </summary>
internal static class OraXmlFunctionCallBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Each expression becomes a positional argument in the order given.
    /// </summary>
    internal static SqlFunctionExpr Call(string name, params SqlExpr[] args)
    {
        List<SqlArgumentBase> argList = new();
        foreach (var arg in args)
            argList.Add(Sql.Argument(arg));

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(name)),
            Sql.ArgumentList(Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(argList)));
    }

    /// <summary>
    /// This overload is for callers that already hold an argument list, which is used as is without
    /// copying.
    /// </summary>
    internal static SqlFunctionExpr Call(string name, SqlArgumentList argumentList)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(name)),
            argumentList);
    }
}
