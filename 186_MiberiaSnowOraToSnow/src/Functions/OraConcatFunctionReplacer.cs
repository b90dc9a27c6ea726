/*
 * Rewrites each argument of a CONCAT call and rebuilds the call under its original name. A NULL
 * literal becomes an empty string literal. Any other literal is kept as it is. A non-literal is
 * cast to the string type and wrapped as NVL(cast, ''). For example, CONCAT(a, NULL, 'x') becomes
 * CONCAT(NVL(CAST(a AS <string type>), ''), '', 'x').
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using StringComparison = System.StringComparison;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraConcatFunctionReplacer
{
    private const string Nvl = "NVL";
    private const string Concat = "CONCAT";
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // get the name of the function
        var name = node.GetFunctionName(NameFormat.NameOnly);
        // Only the bare name is compared (NameFormat.NameOnly), ignoring case, so a
        // schema-qualified call named concat also matches.
        return name.Equals(Concat, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     Keeps CONCAT but wraps each non-literal argument in NVL so that null arguments act as empty strings;
    ///     null literals become empty strings.
    /// </summary>
    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        var arguments_ = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            // Arguments are rewritten one at a time, so the original order and count are kept.
            arguments_.Add(GenerateNewArgument(argument));
        }

        var sequence = Sequence.Create<SqlArgumentBase, SqlComma>(arguments_);
        return Sql.FunctionExpr(node.Name, Sql.ArgumentList(sequence));
    }

    private static SqlArgumentBase GenerateNewArgument(SqlArgumentBase arg)
    {
        // The hard cast requires every argument to be a SqlArgument; any other SqlArgumentBase
        // kind throws InvalidCastException here.
        var argument = (SqlArgument)arg;
        var defaultEmpty = Sql.Argument(Sql.LiteralExpr(string.Empty));
        // This check must come before the literal check below, because a NULL literal is also a
        // SqlLiteralExpr and would otherwise be returned unchanged.
        if (argument.Expr is SqlLiteralExpr { Literal: { Kind: LiteralKind.Null } })
        {
            return defaultEmpty;
        }

        if (argument.Expr is not SqlLiteralExpr)
        {
            var newArgument = Sql.Argument(Sql.ExplicitCast(arg, Sf.StringType()));
            var arguments = Sequence.Create<SqlArgumentBase, SqlComma>((SqlArgumentBase)newArgument, defaultEmpty);
            return Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Nvl)), Sql.ArgumentList(arguments)));
        }

        return arg;
    }
}
