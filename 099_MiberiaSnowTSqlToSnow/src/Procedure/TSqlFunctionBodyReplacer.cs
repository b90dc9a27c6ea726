/*
 * Selects the function bodies to replace and stops the visitor from descending into them. A body
 * qualifies when the context holds a lowered table-function query or a reason for declining
 * table-function lowering; otherwise only when migration is not to Snow Scripting, the function
 * pattern is not the main command, and the parent is not an inline table-valued function.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Common = Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionBodyReplacer : TSqlSingleReplaceAstDelegate<TSqlRoutineBody, TSqlRoutineBody, TSqlToSnowContext>
{
    protected override bool IsApplicable(TSqlRoutineBody node, TSqlToSnowContext context)
    {
        if (context.LoweredTableFunctionQuery is not null)
        {
            return true;
        }

        if (context.TableFunctionBodyDeclineReason is not null)
        {
            return true;
        }

        var isMainBlock = context.FunctionPattern is not null
            && context.FunctionPattern.Pattern == FunctionTargetTransformation.MainCommand;
        // A parent without a signature definition never counts as an inline table-valued function.
        var isInlineTableValuedFunction = context.Parent is ISqlNodeWithSignatureDefinition sqlFunction
            && context.SymbolResolver.GetSymbol<IInlineTableValuedFunction>((ISqlNamedElement)sqlFunction) is not null;
        return !context.ShouldMigrateToSnowScript && !isMainBlock && !isInlineTableValuedFunction;
    }

    protected override void EnterNode(TSqlRoutineBody node, TSqlToSnowContext ctx)
    {
        // Skipping children means nodes inside a replaced body are not visited.
        ctx.Visitor.SkipChildren(true);
    }
}
