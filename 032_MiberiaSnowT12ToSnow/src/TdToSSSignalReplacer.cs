/*
 * Rewrites a T12 SIGNAL statement into statements that raise a named exception. Any exception
 * declarations it needs are registered on the context. NewNodes chooses by the form of the
 * condition: a named condition keeps its name, an SQLSTATE condition gets a name built from the
 * state code, and any other form is commented out and kept with an issue marker. For the two
 * supported forms, a helper scans the SET items for MESSAGE_TEXT and returns flags and assignment
 * statements. EmitRaise then puts those statements first, adds issue markers and appends the
 * raise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSSignalReplacer : TdMultiReplaceAstDelegate<TdStat, SqlStat, T12ToSnowReplacerContext>
{
    private const string SignalSqlState = "SIGNAL WITH SQLSTATE CODE";
    private const string SignalExceptionName = "SIGNAL_EXCEPTION";

    public override PriorityLevel SCPriority => PriorityLevel.VeryHighest;

    protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
    {
        // Only a wrapped SIGNAL is accepted, which the cast at the start of NewNodes relies on.
        return node.Stat is SqlSignal;
    }

    protected override SqlStat[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
    {
        var signal = (SqlSignal)node.Stat;

        var result = new List<SqlStat>();

        switch (signal.Condition)
        {
            case SqlConditionName name:
                // Without a SET clause the empty result gives a bare raise with no extra
                // statements and no markers.
                var setResult = signal.SignalSet.HasValue
                    ? ProcessConditionNameItems(name.ConditionName, (SqlSignalSet)signal.SignalSet, ctx)
                    : SignalSetProcessingResult.Empty;

                EmitRaise(result, name.ConditionName, setResult, ctx);
                break;

            case SqlConditionSqlState sqlState:
                var (exceptionName, signalSetResult) = ProcessSqlStateSignal(signal, sqlState, ctx);
                EmitRaise(result, exceptionName, signalSetResult, ctx);
                break;

            default:
                // Other condition forms keep the original node, commented out, so the output still
                // shows the source text next to the issue marker.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Signal, CommentPos.Before, SignalSqlState);
                Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
                result.Add(node);
                break;
        }

        return result.ToArray();
    }

    private void EmitRaise(
        List<SqlStat> stats,
        SqlName exceptionName,
        SignalSetProcessingResult setResult,
        T12ToSnowReplacerContext ctx)
    {
        // Assignments for non-literal messages go before the raise so the message variable already
        // holds its value when the exception is raised.
        stats.AddRange(setResult.Statements);

        var raiseInner = Sf.Raise(exceptionName);

        var raiseStat = Sf.Stat(raiseInner, semicolon: true);

        // The two markers are independent; a SET clause with both an unsupported item and a
        // non-literal MESSAGE_TEXT gets both markers.
        if (setResult.HasUnsupportedItems)
        {
            EwiProcessor.AddEwiDecoration(raiseStat, ctx, IssueName.SignalItemConditionInformationItemIsNotSupported, CommentPos.Before);
        }

        if (setResult.HasDynamicMessage)
        {
            EwiProcessor.AddEwiDecoration(raiseStat, ctx, IssueName.SignalItemNotSupported, CommentPos.Before);
        }

        stats.Add(raiseStat);
    }

    private (SqlName exceptionName, SignalSetProcessingResult result) ProcessSqlStateSignal(
        SqlSignal signalNode,
        SqlConditionSqlState conditionState,
        T12ToSnowReplacerContext ctx)
    {
        // The state code literal carries its quotes, so they are trimmed before use; for example
        // '45000' becomes 45000, which gives the name SIGNAL_EXCEPTION_45000 and the message
        // "Condition 45000 signaled".
        var stateCode = conditionState.StateCode.StateCode.GetValue().Trim('\'');

        var customName = Sql.SimpleName(Sql.Ident($"{SignalExceptionName}_{stateCode}"));

        var message = Sql.Literal($"Condition {stateCode} signaled");

        var setResult = signalNode.SignalSet.HasValue
            ? ProcessSqlStateItems(customName, message, (SqlSignalSet)signalNode.SignalSet, ctx)
            : SignalSetProcessingResult.Empty;

        // When a MESSAGE_TEXT item was handled, ProcessSqlStateItems has already declared the
        // exception, so the default-message declaration is added only in the other case.
        if (!setResult.NewDeclarationAdded)
        {
            AddExceptionDeclaration(customName, message, ctx);
        }

        return (customName, setResult);
    }

    private SignalSetProcessingResult ProcessConditionNameItems(
        SqlName signalName,
        SqlSignalSet conditionItems,
        T12ToSnowReplacerContext ctx)
    {
        var replacementStatements = new List<SqlStat>();
        var hasUnsupportedItems = false;
        var hasDynamicMessage = false;

        foreach (var item in conditionItems.Items)
        {
            if (!IsMessageTextItem(item))
            {
                hasUnsupportedItems = true;
                continue;
            }

            // A literal message goes into the declaration of the existing condition name through
            // UpdateDeclarationItem, rather than adding a second declaration.
            if (item.Right is SqlLiteralExpr literal)
            {
                var customExceptionData = TdCustomExceptionData.Next(ctx, literal.Literal);

                ctx.UpdateDeclarationItem(Sf.ExceptionDeclaration(signalName, customExceptionData));
            }
            else
            {
                // A non-literal message cannot be fixed into a declaration, so its expression is
                // assigned to CUSTOM_SQLERRM at runtime instead.
                hasDynamicMessage = true;

                replacementStatements.Add(Sf.Stat(Sf.AssignStat(
                    Sql.SimpleName((SqlIdent)"CUSTOM_SQLERRM"),
                    item.Right), semicolon: true));
            }
        }

        // NewDeclarationAdded is false here because named conditions only update an existing
        // declaration and never add one.
        return new SignalSetProcessingResult(hasUnsupportedItems, hasDynamicMessage, false, replacementStatements);
    }

    private SignalSetProcessingResult ProcessSqlStateItems(
        SqlName signalName,
        SqlLiteral fallbackMessage,
        SqlSignalSet conditionItems,
        T12ToSnowReplacerContext ctx)
    {
        var replacementStatements = new List<SqlStat>();
        var hasUnsupportedItems = false;
        var hasDynamicMessage = false;
        var hasMessageText = false;

        foreach (var item in conditionItems.Items)
        {
            if (!IsMessageTextItem(item))
            {
                hasUnsupportedItems = true;
                continue;
            }

            if (item.Right is SqlLiteralExpr literalExpr)
            {
                // A literal MESSAGE_TEXT becomes the message of the newly declared exception.
                AddExceptionDeclaration(signalName, literalExpr.Literal, ctx);
            }
            else
            {
                hasDynamicMessage = true;

                // With a non-literal message the declaration uses the generated fallback text, and
                // the real text is assigned to CUSTOM_SQLERRM just below.
                AddExceptionDeclaration(signalName, fallbackMessage, ctx);

                replacementStatements.Add(Sf.Stat(Sf.AssignStat(
                    Sql.SimpleName((SqlIdent)"CUSTOM_SQLERRM"),
                    item.Right), semicolon: true));
            }

            // This is set for every MESSAGE_TEXT item, literal or not, and tells
            // ProcessSqlStateSignal to skip its own declaration.
            hasMessageText = true;
        }

        return new SignalSetProcessingResult(hasUnsupportedItems, hasDynamicMessage, hasMessageText, replacementStatements);
    }

    private static bool IsMessageTextItem(SqlSignalConditionInformationItem item)
    {
        // The item name is compared case-insensitively, so message_text also matches; every other
        // item name is reported as unsupported and skipped.
        return item.Left.Text.Equals("MESSAGE_TEXT", StringComparison.OrdinalIgnoreCase);
    }

    private static void AddExceptionDeclaration(
        SqlName signalName,
        SqlLiteral message,
        T12ToSnowReplacerContext ctx)
    {
        // Each call draws new exception data from the context for the given message.
        var exceptionData = TdCustomExceptionData.Next(ctx, message);

        ctx.AddDeclarationItem(Sf.ExceptionDeclaration(signalName, exceptionData));
    }
}
