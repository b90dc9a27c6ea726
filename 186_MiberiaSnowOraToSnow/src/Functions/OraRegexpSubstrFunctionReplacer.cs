/*
 * Rebuilds a REGEXP_SUBSTR call under its original name. Each argument keeps its position, but the
 * pattern (index 1) and the match parameter (index 4) go through
 * OraToSnowFunctionUtils.ProccessArgumentForRegexpFunctions unless they are binding variables. The
 * loop mirrors the REGEXP_REPLACE replacer, with different indices.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraRegexpSubstrFunctionReplacer
{
    /// <summary>
    /// The mixed case here has no effect, because IsApplicable compares names ignoring case.
    /// </summary>
    private const string RegexpSubstr = "Regexp_Substr";

    private const int PatternIndex = 1;
    /// <summary>
    /// Zero-based over (source, pattern, position, occurrence, match), so a call with four or fewer
    /// arguments has no match parameter to process.
    /// </summary>
    private const int MatchParamIndex = 4;

    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // get the name of the function
        var funcName = node.Name;
        return funcName is SqlExprName funcName_ && funcName_.GetName(NameFormat.WithoutSchema).Equals(RegexpSubstr, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     Adapts the pattern and the match_param arguments of REGEXP_SUBSTR to Snowflake,
    ///     leaving binding variables untouched.
    /// </summary>
    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments_ = new List<SqlArgumentBase>();
        var index = 0;
        foreach (var argument in node.ArgumentList.Arguments)
        {
            // Arguments at all other indices are copied as they are.
            if (index is (PatternIndex or MatchParamIndex))
            {
                var isBinding = OraToSnowFunctionUtils.ArgIsBinding(argument);
                if (isBinding)
                {
                    arguments_.Add(argument);
                }
                else
                {
                    // Passing PatternIndex and MatchParamIndex lets the shared helper tell which
                    // of the two roles the argument at this index plays.
                    arguments_.Add(OraToSnowFunctionUtils.ProccessArgumentForRegexpFunctions(argument, index, PatternIndex, MatchParamIndex));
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
