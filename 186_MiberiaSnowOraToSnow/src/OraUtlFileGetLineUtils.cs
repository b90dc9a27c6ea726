/*
 * Shared helpers that recognise supported UTL_FILE.GET_LINE calls and find their FILE, BUFFER and
 * LEN arguments by name or position. IsSupportedCall checks the qualified name, the argument count
 * and the argument kinds. The resolve methods apply the same name-then-position rule, which the
 * GET_LINE replacer also uses when it builds statements.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow;

public static class OraUtlFileGetLineUtils
{
    public const string FileParameter = "FILE";
    public const string BufferParameter = "BUFFER";
    public const string LengthParameter = "LEN";

    public static bool IsSupportedCall(
        OraPlProcedureCall call,
        IOraBuiltInPackageUtils builtInPackageUtils)
    {
        // Without a parameter list or a name, the call cannot be checked, so it is rejected before
        // IsGetLine dereferences the name.
        if (!call.ParameterList.HasValue || call.Name is null || !IsGetLine(call, builtInPackageUtils))
            return false;

        var arguments = call.ParameterList.Value.Arguments;
        var count = arguments.Count;

        if (count is not (2 or 3))
            return false;

        if (ResolveArgument(arguments, FileParameter, 0) is null)
            return false;

        // The buffer must be a plain name because it receives the line as an output.
        if (ResolveArgument(arguments, BufferParameter, 1) is not ISqlName)
            return false;

        // With three arguments, LEN must also resolve. For example, GET_LINE(f, b, file => x)
        // fails, because the slot at position 2 is named and no LEN is named.
        return count == 2 || ResolveArgument(arguments, LengthParameter, 2) is not null;
    }

    public static SqlExpr? ResolveArgument(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        string parameterName,
        int position)
    {
        var resolved = ResolveArgumentBase(arguments, parameterName, position);
        if (resolved is SqlNamedArgument namedArgument)
            return namedArgument.Expr;

        return resolved?.GetExpr();
    }

    public static SqlArgumentBase? ResolveArgumentBase(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        string parameterName,
        int position)
    {
        // A name match on any argument wins over the positional slot, compared without regard to
        // case.
        foreach (var argument in arguments)
        {
            if (argument is SqlNamedArgument namedArgument &&
                namedArgument.ParameterName.GetName(NameFormat.Name)
                    .Equals(parameterName, StringComparison.OrdinalIgnoreCase))
            {
                return namedArgument;
            }
        }

        // A named argument at this position belongs to some other parameter, so null is returned
        // instead.
        return FunctionArgumentUtils.GetArgumentAt(arguments, position)
            is SqlNamedArgument ? null : FunctionArgumentUtils.GetArgumentAt(arguments, position);
    }

    private static bool IsGetLine(
        OraPlProcedureCall call,
        IOraBuiltInPackageUtils builtInPackageUtils)
    {
        var name = call.Name!.GetName(NameFormat.Source);
        // An unqualified name is rejected; the name has to carry a package prefix joined by '.' or
        // ':'.
        if (!name.Contains('.') && !name.Contains(':'))
            return false;

        return builtInPackageUtils.FormatBuiltInPackageName(name)
            .Equals("UTL_FILE.GET_LINE", StringComparison.OrdinalIgnoreCase);
    }
}
