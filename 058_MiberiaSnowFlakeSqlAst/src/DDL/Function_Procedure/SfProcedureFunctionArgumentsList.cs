// Added: SfCreateProcedure and SfCreateFunction list their parameter types through this helper, which the
// first commit does not hold; written from those callers (ISfProcedureFunctionArgumentsList: one string
// per parameter, in declaration order).
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast.DDL.Function_Procedure;

internal static class SfProcedureFunctionArgumentsList
{
    /// <summary>The type of each declared parameter, as written (e.g. "VARCHAR", "NUMBER(10, 2)").</summary>
    public static ImmutableList<string> GetParametersTypeList(Option<SqlParameterList> parameterList)
        => parameterList.HasValue
            ? parameterList.Value.ParametersDeclarionList.Select(p => TypeText(p.GetParameterType())).ToImmutableList()
            : ImmutableList<string>.Empty;

    private static string TypeText(ISqlDataType type)
        => type switch
        {
            null => string.Empty,
            SqlDataType dataType => dataType.GetName(NameFormat.Name),
            _ => type.ToString(),
        };
}
