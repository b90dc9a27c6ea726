/*
 * Rewrites a declare statement whose body holds a condition handler, moving the exception
 * declaration into the context's declaration items and returning zero or one statements in its
 * place. A declaration marked droppable yields nothing. One with signal-emulation state registers
 * an emulated exception declaration and yields nothing. Otherwise a plain exception declaration is
 * registered, and the original declare is kept, re-wrapped and tagged with an issue, only when it
 * has a FOR value and is not marked to keep the exception only.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.AST;
using Miberia.Snow.Issues;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSLocalConditionReplacer : TdMultiReplaceAstDelegate<SqlDeclareStatement, SqlStat, T12ToSnowReplacerContext>
{

    private const string SetDetails = "SET EXCEPTION DETAILS";

    protected override bool IsApplicable(SqlDeclareStatement node, T12ToSnowReplacerContext context)
    {
        // Only a statement body whose condition is a handler qualifies; a null body makes the
        // check false.
        if (node.Value.Value is TdDeclareStamentBody body)
            return body.Body?.ConditionName is TdConditionHandler;

        return false;
    }


    protected override SqlStat[] NewNodes(SqlDeclareStatement node, T12ToSnowReplacerContext ctx)
    {
        var exceptionStatement = ((TdDeclareStamentBody)node.Value.Value);
        var conditionDeclaration = exceptionStatement.Body;
        if (TdDecorations.GetDecorationConditionDeclarationIsDroppable(conditionDeclaration, ctx.ItemInstance))
        {
            return [];
        }
        var conditionHandler = conditionDeclaration.ConditionName as TdConditionHandler;
        var signalEmulationState = TdDecorations.GetDecorationConditionDeclarationSignalEmulationState(conditionDeclaration, ctx.ItemInstance);
        // Emulation needs both the decoration state and a handler to name the exception; otherwise
        // control falls through to the plain declaration path.
        if (signalEmulationState is not null && conditionHandler is not null)
        {
            ctx.AddDeclarationItem(TdConditionSqlStateSignalEmulation.BuildExceptionDeclaration(
                conditionHandler.ConditionName,
                signalEmulationState));
            return [];
        }
        var sfExceptionDeclarationItem =
            Sf.ExceptionDeclaration(conditionHandler?.ConditionName, null);
        var result = new List<SqlStat>();

        if (conditionDeclaration.ForValue.HasValue && !TdDecorations.KeepsExceptionOnly(conditionDeclaration, ctx.ItemInstance))
        {
            var chainedAssignment = Sql.DeclareStatement(null, exceptionStatement);
            EwiProcessor.AddEwiDecoration(chainedAssignment, ctx, IssueName.DeclarationConditionalHandler, default, SetDetails);
            result.Add(chainedAssignment);
        }

        // Registered even when the result list is empty, so the exception is still declared while
        // the original statement disappears.
        ctx.AddDeclarationItem(sfExceptionDeclarationItem);

        return [.. result];
    }
}
