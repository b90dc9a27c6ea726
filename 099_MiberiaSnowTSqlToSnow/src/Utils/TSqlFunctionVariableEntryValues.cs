using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Per-variable entry values for the rewritten function call: a variable with a
/// known declared type enters as a NULL cast to that type.
/// </summary>
public class TSqlFunctionVariableEntryValues
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly IReadOnlyDictionary<string, SqlDataType> localTypes;

    public TSqlFunctionVariableEntryValues(
        IReadOnlyDictionary<string, SqlDataType> localTypes)
    {
        this.localTypes = localTypes;
    }

    /// <summary>
    /// A NULL cast to the variable's declared type, or <see langword="null" /> when
    /// no type is known for the variable.
    /// </summary>
    public SqlExpr? BuildLocalEntryValue(string variable)
    {
        // A missing key and a key mapped to null are treated alike and yield null rather than an
        // untyped NULL literal.
        return localTypes.TryGetValue(variable, out var localType) && localType != null
            ? Sql.CastSpecification(
                Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
                Sql.CastTargetType(localType))
            : null;
    }

    /// <summary>
    /// The variable's declared type; <see langword="null" /> for variables without
    /// a known type.
    /// </summary>
    public SqlDataType? DeclaredType(string variable)
    {
        // This returns null both for unknown variables and for variables stored with a null type.
        return localTypes.GetValueOrDefault(variable);
    }
}
