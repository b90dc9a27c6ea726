/*
 * Adds file, function-dependency, fold-admission, naming and current-procedure state to the shared
 * SQL-to-Snow context.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlToSnowContext : ISqlToSnowContext
{
    /// <summary>
    /// ParentFileName and IsStringForExecuteStatement are the only settable members declared here.
    /// </summary>
    string ParentFileName { get; set; }

    FunctionDependenciesGraph FunctionDependenciesGraph { get; }

    TSqlToSnow.Utils.ScalarUdfExpressionFold.ITSqlFunctionFoldAdmissions FunctionFoldAdmissions { get; }

    IUniqueNameGenerator NameGenerator { get; }

    bool IsStringForExecuteStatement { get; set; }

    ISqlName CurrentProcedureName { get; }
}
