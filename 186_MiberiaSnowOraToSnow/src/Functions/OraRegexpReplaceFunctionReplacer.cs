/*
 * Rebuilds a REGEXP_REPLACE call under its original name. Every argument is kept in place, but the
 * replace string (index 2) and the match parameter (index 5) go through
 * OraToSnowFunctionUtils.ProccessArgumentForRegexpFunctions unless they are binding variables.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.CommonUtils;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraRegexpReplaceFunctionReplacer
{
    private const string RegexpReplace = "REGEXP_REPLACE";

    private const int ReplaceStringIndex = 2;

    private const int MatchParamIndex = 5;

    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // get the name of the function
        var funcName = node.Name;
        // Only a SqlExprName can match. The name is compared without its schema and ignoring case.
        return funcName is SqlExprName funcName_ && funcName_.GetName(NameFormat.WithoutSchema).Equals(RegexpReplace, StringComparison.OrdinalIgnoreCase);
    }

    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments_ = new List<SqlArgumentBase>();
        var index = 0;
        foreach (var argument in node.ArgumentList.Arguments)
        {
            // Indices are zero-based over (source, pattern, replace, position, occurrence, match),
            // so calls with fewer than six arguments never reach index 5.
            if (index is (ReplaceStringIndex or MatchParamIndex))
            {
                // Binding variables are passed through unchanged instead of being processed.
                var isBinding = OraToSnowFunctionUtils.ArgIsBinding(argument);
                if (isBinding)
                {
                    arguments_.Add(argument);
                }
                else
                {
                    // The helper receives both special indices so it can tell which of the two
                    // roles this argument plays.
                    arguments_.Add(OraToSnowFunctionUtils.ProccessArgumentForRegexpFunctions(argument, index, ReplaceStringIndex, MatchParamIndex));
                }
            }
            else
            {
                arguments_.Add(argument);
            }
            index++;
        }

        var sequence = Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>(arguments_);
        var emitSql = SqlEmit.Instance;
        var argList = emitSql.ArgumentList(sequence);
        return emitSql.FunctionExpr(
            node.Name,
            argList);
    }
}
