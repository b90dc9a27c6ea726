/*
 * Extension helpers for user-defined functions converted to stored procedures. They look up a
 * function's transformation by a normalized key and attach the EWI reporting the conversion,
 * listing any recorded unsupported elements.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

public static class UdfToProcedureHelper
{
    /// <summary>
    /// The key is normalized before lookup, so it only matches entries stored under the same
    /// normalized form.
    /// </summary>
    public static bool GetUserDefinedFunctionTargetTransformation(
        this ConcurrentDictionary<string, FunctionTargetTransformation> udfDictionary,
        string functionKey,
        out FunctionTargetTransformation transformation) =>
        udfDictionary.TryGetValue(functionKey.NormalizeFunctionKey(), out transformation);

    /// <summary>
    /// Trims double and single quotes from the ends of each dot-separated part, e.g. "\"DB\".'FN'"
    /// becomes "DB.FN". Case, whitespace and inner quotes are kept.
    /// </summary>
    public static string NormalizeFunctionKey(this string functionKey) =>
        string.Join(
            ".",
            functionKey
                .Split('.')
                .Select(part => part.Trim('"', '\'')));

    public static void AddUdfTransformedToProcedureEwi(
        this IEwiProcessor ewiProcessor,
        Zenletia.Common.AST.ICompound convertedNode,
        ISqlFunctionDefinition originalNode,
        Zenletia.Common.AST.IAst punishNode,
        IEwiProcessorContext ctx)
    {
        var unsupportedItems = Decorations.GetSsUdfUnsupportedElementsList(originalNode, ctx.ItemInstance);
        // A null or empty list takes the plain-message branch.
        if (unsupportedItems != null && unsupportedItems.Count > 0)
        {
            var unsupportedItemsList = string.Join(", ", unsupportedItems.Select(x => x.ToString()));
            // Example: items A and B give " BECAUSE IT CONTAINS THE FOLLOWING: A, B"; the leading
            // space separates it from the base message.
            var categoryInfoQualifier = $" BECAUSE IT CONTAINS THE FOLLOWING: {unsupportedItemsList}";
            ewiProcessor.AddEwiDecoration(
                convertedNode,
                punishNode,
                ctx,
                IssueName.UserDefinedFunctionConvertedToStoreProcedureMessage,
                Zenletia.Common.AST.CommentPos.Above,
                categoryInfoQualifier);
        }
        else
        {
            ewiProcessor.AddEwiDecoration(
                convertedNode,
                punishNode,
                ctx,
                IssueName.UserDefinedFunctionConvertedToStoreProcedureMessage,
                Zenletia.Common.AST.CommentPos.Above);
        }
    }
}
