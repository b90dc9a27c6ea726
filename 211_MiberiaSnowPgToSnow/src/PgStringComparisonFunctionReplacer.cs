#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// PostgreSQL GREATEST and LEAST functions ignore NULLs, but Snowflake functions do not by default.
/// To preserve the original behavior, they are translated to GREATEST_IGNORE_NULLS and LEAST_IGNORE_NULLS.
/// PostgreSQL to Snowflake doesn't behave the same when the arguments include strings that end with
/// trailing whitespaces. It applies RTRIM to every argument when any of the arguments is a string.
///
/// Example:
/// Pg: 
/// SELECT GREATEST('abc ', 'xyz ');  -> Result: 'xyz ' -- SF: GREATEST_IGNORE_NULLS(RTRIM('abc '), RTRIM('xyz ')) -> Result: 'xyz'
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgStringComparisonFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
{
    protected override object[] GetSelectionKeys()
    {
        // NULLIF is selected too, but GetTranslationName keeps its name, so it changes only when a
        // string argument causes its arguments to be wrapped in RTRIM.
        return ["GREATEST", "LEAST", "NULLIF"];
    }

    protected override bool ReplaceNode(SqlFunctionExpr node, PgToSnowContext ctx, out SqlFunctionExpr result)
    {
        // Functions whose arguments have no CHAR, VARCHAR or TEXT type, or whose types the solver
        // cannot resolve, only get renamed; an argument list with any such string type gets every
        // argument wrapped in RTRIM.
        if (!node.ArgumentList.Arguments.Any(argument =>
        {
            var type = PgTypeSolver.Instance.GetType(argument, key => ctx.SymbolResolver.GetSymbol(key, null, default(CancellationToken)));
            return type != null && TypeIgnoredTrailingSpaces(type.Value);
        }))
        {
            var newName = Sql.SingleNameExpr((SqlIdent)GetTranslationName(node.GetFunctionName().RemoveQuotes()));
            // Passing null as the argument list keeps the original arguments unchanged.
            result = node.Copy(newName, null, ctx);
            return true;
        }
        result = AddRTrimInStringParameters(node, ctx);
        // Both paths return true, so every selected call is replaced, even when the name stays the
        // same.
        return true;
    }

    /// <summary>
    /// Override this to widen or narrow the set of types that trigger trimming; a null type never
    /// reaches here.
    /// </summary>
    protected virtual bool TypeIgnoredTrailingSpaces(SqlType type) =>
        type switch
        {
            SqlType.Char => true,
            SqlType.Varchar => true,
            SqlType.Text => true,
            _ => false
        };

    private SqlFunctionExpr AddRTrimInStringParameters(SqlFunctionExpr node, PgToSnowContext ctx)
    {
        var newName = Sql.SingleNameExpr((SqlIdent)GetTranslationName(node.GetFunctionName().RemoveQuotes()));
        var newArguments = BuildRTrimmedArguments(node.ArgumentList.Arguments);

        return node.Copy(newName, Sql.ArgumentList(newArguments), ctx);
    }

    /// <summary>
    /// Every argument is wrapped, not only the string ones, so GREATEST(1, 'a ') becomes
    /// GREATEST_IGNORE_NULLS(RTRIM(1), RTRIM('a ')).
    /// </summary>
    private Sequence<SqlArgumentBase, SqlComma> BuildRTrimmedArguments(IEnumerable<SqlArgumentBase> arguments)
    {
        return Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(arguments.Select(argument => WrapArgument(argument))
            .Select(argumentList => CreateRTrimFunction(argumentList))
            .Select(rtrimFunction => (SqlArgumentBase)Sql.Argument(rtrimFunction))
            .Cast<SqlArgumentBase>().ToList().ToSeq());
    }

    private SqlArgumentList WrapArgument(SqlArgumentBase argument)
    {
        return Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(argument)
        });
    }

    private SqlFunctionExpr CreateRTrimFunction(SqlArgumentList argumentList)
    {
        var rtrimName = Sql.SingleNameExpr(Sql.Ident("RTRIM"));
        return Sql.FunctionExpr(rtrimName, argumentList);
    }

    /// <summary>
    /// The name is matched case-insensitively, but an unmatched name is returned in its original
    /// casing.
    /// </summary>
    private string GetTranslationName(string name) =>
        name.ToUpper() switch
        {
            "GREATEST" => "GREATEST_IGNORE_NULLS",
            "LEAST" => "LEAST_IGNORE_NULLS",
            _ => name
        };
}
