using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    /// <summary>
    /// Interface for built-in package transformation utilities.
    /// </summary>  
    public interface IOraBuiltInPackageTransformationUtils
    {
        /// <summary>
        /// Provides a query to retrieve the first column from a sequence of result sets.
        /// </summary>
        /// <param name="columns">The list of column names to select from the result sets.</param>
        /// <param name="assignmentVariables">A list of variable names to which the first column of each result set's first row will be assigned.</param>
        /// <returns>The SQL statement to perform the operation.</returns>
        public SqlStat GetResultScanSelectQuery(IReadOnlyList<SqlExpr> columns, IReadOnlyList<string> assignmentVariables);

        /// <summary>
        /// Provides a query to retrieve the first column from a sequence of result sets.
        /// </summary>
        /// <param name="assignmentVariable">The variable name to which the first column of each result set's first row will be assigned.</param>
        /// <returns>The SQL statement to perform the operation.</returns>
        public SqlStat GetSelectQuery(string assignmentVariable);

        /// <summary>
        /// Adds an EWI (warning) for unsupported built-in package usage.
        /// </summary>
        /// <param name="node">The node to convert.</param>
        /// <param name="builtInPackageName">The built-in package to add a warning for.</param>
        /// <param name="ctx">The conversion context.</param>
        public void AddUnsupportedBuiltInPackageEwi(ICompound node, string builtInPackageName, OraToSnowContext ctx);

        /// <summary>
        /// Transforms an Oracle built-in package function call to a Snowflake statement accessing to one or a sequence of result sets.
        /// 
        /// For supported built-in packages, creates Snowflake queries using RESULT_SCAN to the the proper evaluation of session or cursors result sets.
        /// 
        /// This is useful for built-in package functions like:
        /// - DBMS_SQL.RETURN_RESULT(c) -> SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        /// - DBMS_SQL.RETURN_RESULT(c, FALSE) -> SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        /// - DBMS_SQL.RETURN_RESULT(c, TRUE) -> SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) ORDER BY 1 DESC LIMIT 0
        /// - DBMS_SQL.GET_NEXT_RESULT(c) -> SELECT ROW_NUMBER() OVER (ORDER BY 1) AS RN FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) ORDER BY 1 DESC LIMIT 0
        /// - DBMS_SQL.NEXT_RESULT -> SELECT ROW_NUMBER() OVER (ORDER BY 1) AS RN FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) ORDER BY 1 DESC LIMIT 0
        /// </summary>
        /// <param name="node">The function to convert.</param>
        /// <param name="builtInPackageName">The built-in package to resolve the transformation.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>The converted SQL function expression with RESULT_SCAN support.</returns>
        SqlExpr TransformBuiltInPackageSqlExpr(SqlExpr node, string builtInPackageName, OraToSnowContext ctx);

        /// <summary>
        /// Transforms an Oracle built-in package procedure call to a Snowflake query accessing to one or a sequence of result sets.
        /// 
        /// For supported built-in packages, creates Snowflake queries using RESULT_SCAN to the the proper evaluation of session or cursors result sets.
        /// 
        /// This is useful for built-in package procedures like:
        /// - DBMS_SQL.RETURN_RESULT(c, FALSE);
        /// </summary>
        /// <param name="node">The procedure call to convert.</param>
        /// <param name="builtInPackageName">The built-in package to resolve the transformation.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>The converted SQL statement with RESULT_SCAN support.</returns>
        SqlStat TransformBuiltInPackageProcedureCall(OraPlProcedureCall node, string builtInPackageName, OraToSnowContext ctx);

        /// <summary>
        /// Transforms an Oracle built-in package procedure call into a JavaScript statement accessing to one or a sequence of result sets.
        /// 
        /// For supported built-in packages, creates Snowflake queries using RESULT_SCAN to the the proper evaluation of session or cursors result sets.
        /// 
        /// This is useful for built-in package procedures like:
        /// - DBMS_SQL.RETURN_RESULT(c, FALSE);
        /// </summary>
        /// <param name="node">The procedure call to convert.</param>
        /// <param name="builtInPackageName">The built-in package to resolve the transformation.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>The converted JavaScript code with RESULT_SCAN support.</returns>
        ICompound TransformBuiltInPackageProcedureCallToJS(OraPlProcedureCall node, string builtInPackageName, OraToJsContext ctx);

        /// <summary>
        /// Transforms a built-in package assignment expression.
        /// </summary>
        /// <param name="node">The assignment node to convert.</param>
        /// <param name="builtInPackageName">The built-in package name at the left-hand side of the function expression.</param>
        /// <param name="functionExpr">The built-in package function part at the right-hand side of the assignment.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>An array of converted SQL statements. For matching built-in packages, may return multiple statements.</returns>
        SqlStat[] TransformBuiltInPackageAssignment(OraPlAssignmentStatement node, string builtInPackageName, SqlFunctionExpr functionExpr, OraToSnowContext ctx);
    }
}
