/*
 * Two lookups that return the parameter data types, as a list, of a named procedure or of a named
 * function.
 */
using Miberia.AnsiSql.AST;

using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlDropSignatureResolver
{
    List<SqlDataType> GetProcedureParametersType(SqlName procedureName, TSqlToSnowContext ctx);

    List<SqlDataType> GetFunctionParametersType(SqlName functionName, TSqlToSnowContext ctx);
}
