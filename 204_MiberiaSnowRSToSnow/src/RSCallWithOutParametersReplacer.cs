/*
 * Flags procedure calls inside a script compound whose OUT or INOUT parameters cannot be bound as
 * written. IsApplicable resolves the called procedure's symbol, then either checks for any
 * output-mode parameter when argument and parameter counts differ, or scans position by position
 * for a literal passed to an output-mode parameter. NewNode leaves the call unchanged and only
 * attaches the OutOrInOutCallParameters EWI.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCallWithOutParametersReplacer :
     SingleReplaceAstDelegate<SqlCall, SqlCall, PgToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlCall node, PgToSnowContext context)
    {
        var procedureSymbol = context.SymbolResolver.GetSymbol<IProcedureSymbol>(node.RoutineInvocation.RoutineName, true);
        var arguments = node.RoutineInvocation.ArgumentList.Value?.Arguments;
        // An unresolved procedure or a call without an argument list is left alone.
        if (procedureSymbol is null || arguments is null)
        {
            return false;
        }

        var parameters = procedureSymbol.GetParameters(context.SymbolResolver.KeyFactory);
        // Only calls whose direct parent is a script compound qualify.
        if (!(context.Parent is IScriptCompound))
        {
            return false;
        }

        // if the argument and parameter counts differ, check for out parameters
        if (parameters.Count != arguments.Count)
        {
            // Example: parameters (IN, IN, OUT) called with two arguments gives true; three IN
            // parameters called with two arguments gives false.
            return parameters.Any(x => x.Mode is ParameterModeKind.Out or ParameterModeKind.InOut);
        }

        // if there are the same number of arguments and parameters, check if there are any out parameters being
        // called with a literal argument
        for (int i = 0; i < parameters.Count; i++)
        {
            var currentParameter = parameters[i];
            var currentArgument = arguments[i];
            var isOutParameter = currentParameter.Mode is ParameterModeKind.Out or ParameterModeKind.InOut;
            // Counts are equal here, so indexing both lists stays in range; only an argument whose
            // expression is directly a literal matches, so a variable passed to an OUT parameter
            // is not flagged.
            var isLiteralExpr = currentArgument is SqlArgument { Expr: SqlLiteralExpr };
            if (isOutParameter && isLiteralExpr)
            {
                return true;
            }
        }

        return false;
    }

    protected override SqlCall NewNode(SqlCall node, PgToSnowContext ctx)
    {
        var newNode = node;

        EwiProcessor.AddEwiDecoration(newNode, ctx.OriginalNode, ctx, IssueName.OutOrInOutCallParameters);
        return newNode;
    }
}
