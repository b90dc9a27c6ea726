using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Miberia.Snow.OraToSnow.Utilities
{
    /// <summary>
    /// Interfaces for JSON_VALUE function helper.
    /// </summary>
    public interface IOraJsonValueHelper
    {
        /// <summary>
        /// Replaces the ON EMPTY clause in the JSON_VALUE function with the ON ERROR clause if the ON EMPTY clause is present in the JSON_VALUE function.
        /// Also replaces the ON EMPTY NULL clause with the ON ERROR NULL clause if present.
        ///  
        /// Sample code: select json_value(t.jsonList, '$.values' null on empty) from tablet ->
        /// select json_value(t.jsonList, '$.values' null on error) from table t
        /// </summary>
        /// <param name="node">The JSON_VALUE function node.</param>
        /// <returns>The replaced ON EMPTY clause.</returns>
        SqlArgument ReplaceEmptyClause(OraJsonValueFunction node);

        /// <summary>
        /// Replaces the ON ERROR clause in the function with the ON NULL clause.
        /// Sample code: select json_value(t.jsonList, '$.values' error on error) from tablet ->
        /// select json_value(t.jsonList, '$.values' null on error) from table t
        /// </summary>
        /// <param name="node">The JsonValueFunctionExpr node.</param>
        /// <returns>The replaced ON ERROR clause.</returns>
        SqlArgument ReplaceErrorClause(OraJsonValueFunction node);

        /// <summary>
        /// Adds the RESULT_CLAUSE parameter to the JSON_VALUE function arguments and returns the new returning type.
        /// </summary>
        /// <param name="node">The JSON_VALUE function node.</param>
        /// <param name="ctx">The global context of the current translation.</param>
        /// <param name="argumentBaseList">The list of arguments that are going to be emitted in the SqlFunctionExpression.</param>
        /// <returns>The new returning Type.</returns>
        SqlExpr AddResultClauseParameter(OraJsonValueFunction node, OraToSnowContext ctx, List<SqlArgumentBase> argumentBaseList);

        /// <summary>
        /// Marks the result expression as not supported. The argument text is passed separately as
        /// a string.
        /// </summary>
        void CommentNotSupportedNode(OraToSnowContext ctx, SqlExpr result, string arguments);
    }
}
