/*
 * Exposes the parameter types of an argument list as an immutable list of strings.
 */
using System.Collections.Immutable;

namespace Miberia.SnowFlake.Sql.Ast.DDL.Function_Procedure;

internal interface ISfProcedureFunctionArgumentsList
{
    ImmutableList<string> GetParametersTypeList();
}
