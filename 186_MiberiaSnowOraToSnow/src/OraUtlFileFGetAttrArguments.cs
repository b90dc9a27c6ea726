/*
 * Gathers the five arguments of a UTL_FILE.FGETATTR call (location, filename and the three output
 * targets) into one value. Each argument can be given by name or by position. TryCreate succeeds
 * only when all five resolve; otherwise it returns false and leaves the default struct.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public readonly struct OraUtlFileFGetAttrArguments
{
    /// <summary>
    /// The array order sets each parameter's positional index from 0 to 4. Names are matched
    /// against it without regard to case.
    /// </summary>
    private static readonly string[] FormalParameters =
    [
        "location",
        "filename",
        "fexists",
        "file_length",
        "block_size"
    ];

    private OraUtlFileFGetAttrArguments(
        SqlExpr location,
        SqlExpr filename,
        SqlExpr existsTarget,
        SqlExpr lengthTarget,
        SqlExpr blockSizeTarget)
    {
        Location = location;
        Filename = filename;
        ExistsTarget = existsTarget;
        LengthTarget = lengthTarget;
        BlockSizeTarget = blockSizeTarget;
    }

    public SqlExpr Location { get; }

    public SqlExpr Filename { get; }

    public SqlExpr ExistsTarget { get; }

    public SqlExpr LengthTarget { get; }

    public SqlExpr BlockSizeTarget { get; }

    public static bool TryCreate(
        OraPlProcedureCall node,
        out OraUtlFileFGetAttrArguments resolvedArguments)
    {
        resolvedArguments = default;

        var location = ResolveArgument(node, 0);
        var filename = ResolveArgument(node, 1);
        var existsTarget = ResolveArgument(node, 2);
        var lengthTarget = ResolveArgument(node, 3);
        var blockSizeTarget = ResolveArgument(node, 4);

        // If any argument is missing, the method returns false and resolvedArguments stays
        // default, with every property null.
        if (location is null || filename is null || existsTarget is null || lengthTarget is null || blockSizeTarget is null)
            return false;

        resolvedArguments = new OraUtlFileFGetAttrArguments(
            location,
            filename,
            existsTarget,
            lengthTarget,
            blockSizeTarget);
        return true;
    }

    private static SqlExpr? ResolveArgument(OraPlProcedureCall node, int index)
    {
        if (!node.ParameterList.HasValue)
            return null;

        var arguments = node.ParameterList.Value.Arguments;
        var parameterName = FormalParameters[index];
        // A named argument is matched anywhere in the list and wins over the argument at the same
        // position.
        var namedArgument = arguments
            .OfType<SqlNamedArgument>()
            .FirstOrDefault(argument => argument.ParameterName.GetName(NameFormat.Name)
                .Equals(parameterName, StringComparison.OrdinalIgnoreCase));

        if (namedArgument is not null)
            return namedArgument.Expr;

        // A named argument in this slot belongs to some other parameter, so the positional lookup
        // gives null instead of taking it. For example, if position 3 holds block_size => b, the
        // lookup for file_length returns null.
        if (FunctionArgumentUtils.GetArgumentAt(arguments, index) is SqlNamedArgument)
            return null;

        return FunctionArgumentUtils.GetArgumentAt(arguments, index)?.GetExpr();
    }
}
