/*
 * Rewrites the INSTR family (INSTR, INSTRB, INSTRC, INSTR2, INSTR4) by argument count. With two or
 * three arguments, the call becomes POSITION with the first two arguments swapped, e.g. INSTR(s,
 * 'a', 2) becomes POSITION('a', s, 2). With four or more, only the name changes, to REGEXP_INSTR,
 * and the arguments are kept. Both paths then add a warning decoration to the new node when the
 * third argument is a negation.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using StringComparison = System.StringComparison;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraInstrFunctionReplacer
{
    private const string Position = "POSITION";
    private const string RegexpInstr = "REGEXP_INSTR";

    private const int PositionMaxArgumentsSupported = 3; // POSITION does not support the occurrence argument
    /// <summary>
    /// In ApplyWarnings, a count above this value means a starting-position argument exists at
    /// index 2.
    /// </summary>
    private const int InstrMinimumArgumentsSupported = 2;

    private static readonly HashSet<string> InstrFunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "INSTR",
        "INSTRB",
        "INSTRC",
        "INSTR2",
        "INSTR4"
    };

    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // get the name of the function
        var funcName = node.GetFunctionName();
        // The set was built with StringComparer.OrdinalIgnoreCase, so instr and INSTR both match.
        return InstrFunctionNames.Contains(funcName);
    }

    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // An occurrence argument (the fourth) cannot be expressed with POSITION, so such calls go
        // to REGEXP_INSTR.
        if (node.ArgumentList.Arguments.Count > PositionMaxArgumentsSupported)
        {
            return ConvertToRegexpInstr(node, ctx);
        }
        
        return ConvertToPosition(node, ctx);
    }

    private static SqlFunctionExpr ConvertToPosition(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var sql = SqlEmit.Instance;
        
        var args = new List<SqlArgumentBase>();
        var inputArgs = node.ArgumentList.Arguments;
        
        // Oracle's order is (string, substring), while POSITION takes the substring first. The
        // swap needs at least two arguments; with fewer, the indexing throws.
        args.Add(inputArgs[1]);
        args.Add(inputArgs[0]);
        if (inputArgs.Count == PositionMaxArgumentsSupported)
        {
            // ORACLE / SNOW - arg position 3: starting point
            args.Add(inputArgs[2]);
        }
        
        var seq = Sequence.Create<SqlArgumentBase, SqlComma>(args);
        
        var nNode = sql.FunctionExpr(
            sql.SingleNameExpr(sql.Ident(Position)),
            sql.ArgumentList(seq));
        
        ApplyWarnings(node, ctx, ref nNode);
        return nNode;
    }

    private static SqlFunctionExpr ConvertToRegexpInstr(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // we process the function arguments at later points of the execution (where each function is treated individually)
        var nNode = node.Copy(CommonUtils.EmitSqlExprName(RegexpInstr), null, ctx);
        ApplyWarnings(node, ctx, ref nNode);
        return nNode;
    }

    private static void ApplyWarnings(SqlFunctionExpr originalNode, OraToSnowContext ctx, ref SqlFunctionExpr newNode)
    {
        var inputArgs = originalNode.ArgumentList.Arguments;
        
        if (inputArgs.Count > InstrMinimumArgumentsSupported)
        {
            // Only a syntactic negation such as -1 triggers the warning; a column or variable
            // holding a negative value does not.
            if (inputArgs[2] is SqlArgument { Expr: SqlNegate } thirdArg)
            {
                ctx.EwiProcessor.AddEwiDecoration(
                    newNode, ctx,
                    IssueName.UsageOfNegativeStartingPosition
                    );
                // The migration status is recorded on the original node, while the warning is
                // attached to the new one.
                originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }
        }
    }
}
