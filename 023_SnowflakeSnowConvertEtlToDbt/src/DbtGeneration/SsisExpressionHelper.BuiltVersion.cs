/*
 * Parses SSIS expression strings into source ASTs and translates them into SQL expressions, with
 * control-flow variants that resolve variable references before translating. Input strings have
 * their at-style variable references converted before parsing, and only the first expression of
 * the parsed program is translated. Control-flow translation turns any exception into a
 * placeholder name expression and passes it through the caller's EWI handler. The "OrNull"
 * variants supply a handler that only records that an issue occurred, and they return null on a
 * reported issue, an exception, a null result or a placeholder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Decorations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class SsisExpressionHelper
{
    /// <summary>
    /// Text of the placeholder name emitted when control-flow translation throws;
    /// IsFallbackExpression compares against this exact text.
    /// </summary>
    private const string FallbackResultSymbol = "__SC_EXPRESSION_FALLBACK__";

    /// <summary>
    /// Returns true when the expression is the placeholder name itself, or when it has exactly one
    /// single-name descendant and that name's text is the placeholder; null input returns false.
    /// </summary>
    public static bool IsFallbackExpression(SqlExpr expression)
    {
        if (expression is null)
        {
            return false;
        }

        // A fallback literal can be wrapped in conversion nodes (e.g. WitCastExpr).
        switch (expression)
        {
            case SqlSingleNameExpr directName:
                return directName.Name?.Text == FallbackResultSymbol;
            default:
            {
                SqlSingleNameExpr? singleName = null;
                // Descendants are walked without the node itself, and a second single-name node
                // ends the search with false. For example, a cast around the placeholder holds one
                // name and yields true, while "a + b" holds two names and yields false.
                foreach (var nameExpr in expression.DescendentCompounds(includeSelf: false).OfType<SqlSingleNameExpr>())
                {
                    if (singleName is not null)
                    {
                        return false;
                    }

                    singleName = nameExpr;
                }

                return singleName?.Name?.Text == FallbackResultSymbol;
            }
        }
    }

    public static SqlExpr? TranslateExpressionFromString(string expression, SsisExpressionTranslationContext expressionTranslationContext)
    {
        var parser = new SsisExprParser();
        var parsedExpression = parser.ParseExpr(expression, CancellationToken.None);

        return TranslateExpression(parsedExpression, expressionTranslationContext);
    }

    /// <summary>
    /// Blank or null input returns null before any conversion or parsing takes place.
    /// </summary>
    public static SsisExprSource? ParseNormalizedExpressionAsSourceAst(string? code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return null;
        }

        return ParseExpressionAsSourceAst(SsisVariableReferenceUtils.ConvertAtVariableRefsToSsisExprFormat(code));
    }

    public static SsisExprSource? ParseExpressionAsSourceAst(string? code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return null;
        }

        var parser = new SsisExprParser();
        // The code is wrapped in a StringBuffer under the source name "ssisexpr" and parsed with
        // no cancellation.
        return parser.Parse("ssisexpr", new StringBuffer(code), CancellationToken.None);
    }

    public static SqlExpr? TranslateExpression(SsisExprExpression ssisExpression, SsisExpressionTranslationContext expressionTranslationContext)
    {
        var astTranslator = new SsisExpressionTranslator();
        return astTranslator.Translate(ssisExpression, expressionTranslationContext);
    }

    /// <summary>
    /// The handler passed below sets failed on any reported issue and returns the node unchanged,
    /// so a single EWI is enough to discard the whole translation.
    /// </summary>
    public static SqlExpr? TranslateControlFlowExpressionOrNull(
        string exprStr,
        IOrchestrationConversionContext orchestrationContext,
        System.Func<string, SqlExpr>? systemVariableResolver = null,
        System.Func<EtlVariableDefinition, SqlExpr>? variableResolver = null)
    {
        bool failed = false;
        SqlExpr? translated;
        try
        {
            translated = TranslateExpressionForControlFlow(
                exprStr,
                orchestrationContext,
                (compound, issueName, args) =>
                {
                    failed = true;
                    return compound;
                },
                systemVariableResolver,
                variableResolver);
        }
        catch (System.Exception)
        {
            return null;
        }

        // A failed flag, a null result and a detected placeholder are all treated as an unusable
        // translation and reported as null.
        if (failed || translated is null || IsFallbackExpression(translated))
        {
            return null;
        }

        return translated;
    }

    public static SqlExpr TranslateExpressionForControlFlow(
         string exprStr,
         IOrchestrationConversionContext orchestrationContext,
         System.Func<SqlCompound, IssueName, object[]?, SqlCompound> ewiHandler,
         System.Func<string, SqlExpr>? systemVariableResolver = null,
         System.Func<EtlVariableDefinition, SqlExpr>? variableResolver = null)
     {
         // When the string is blank, or parses to something other than a program with at least one
         // expression, nothing is translated and null is returned.
         if (ParseControlFlowExpression(exprStr) is not (var parsedExpression, var rootExpression))
         {
             return null;
         }

        return TranslateExpressionForControlFlow(
            rootExpression,
            ewiHandler,
            parsedExpression,
            orchestrationContext,
            systemVariableResolver,
            variableResolver);
    }

    /// <summary>
    /// Works like the context-based overload, but it takes the variable references directly and
    /// passes no system-variable or variable resolvers.
    /// </summary>
    public static SqlExpr? TranslateControlFlowExpressionOrNull(
        string exprStr,
        IReadOnlyList<EtlVariableReference> variableReferences)
    {
        return TranslateOrNull(ewiHandler =>
        {
            if (ParseControlFlowExpression(exprStr) is not (var parsedExpression, var rootExpression))
            {
                return null;
            }

            return TranslateWithVariableReferences(
                rootExpression,
                ewiHandler,
                parsedExpression,
                variableReferences,
                null,
                null);
        });
    }

    /// <summary>
    /// Calls translate with a handler that only sets failed. The result is null when that handler
    /// was called, when translate threw, when it returned null, or when the result is the
    /// placeholder.
    /// </summary>
    private static SqlExpr? TranslateOrNull(Func<Func<SqlCompound, IssueName, object[]?, SqlCompound>, SqlExpr?> translate)
    {
        bool failed = false;
        SqlExpr? translated;
        try
        {
            translated = translate((compound, _, _) =>
            {
                failed = true;
                return compound;
            });
        }
        catch (Exception)
        {
            return null;
        }

        if (failed || translated is null || IsFallbackExpression(translated))
        {
            return null;
        }

        return translated;
    }

    /// <summary>
    /// The source AST is returned together with its first expression, because later translation
    /// builds a decorable instance from the source while translating the root.
    /// </summary>
    private static (SsisExprSource ParsedExpression, SsisExprExpression RootExpression)? ParseControlFlowExpression(string exprStr)
    {
        var parsedExpression = ParseNormalizedExpressionAsSourceAst(exprStr);
        if (parsedExpression?.Root is SsisExprProg { Exprs.Count: > 0 } prog)
        {
            return (parsedExpression, prog.Exprs[0]);
        }

        return null;
    }

    public static SqlExpr TranslateExpressionForControlFlow(
         SsisExprExpression rootExpression,
         System.Func<SqlCompound, IssueName, object[]?, SqlCompound> ewiHandler,
         SsisExprSource parsedExpression,
         IOrchestrationConversionContext orchestrationContext,
         System.Func<string, SqlExpr>? systemVariableResolver = null,
        System.Func<EtlVariableDefinition, SqlExpr>? variableResolver = null)
    {
        try
        {
            // Each referenced name is split into scope and identifier and matched to the first
            // definition whose namespace and name are equal. References with no matching
            // definition are dropped, and the rest are wrapped as input references.
            var variableReferences = SsisVariableReferenceUtils
                .ExtractVariableReferencesFromExpression(rootExpression, orchestrationContext.Variables.ToList())
                .Select(SsisVariableReferenceUtils.ParseVariableReference)
                .Select(varDef => orchestrationContext.AllDefinitions.FirstOrDefault(v =>
                    v.Namespace == varDef.Scope && v.Name == varDef.Identifier))
                .Where(variableDefinition => variableDefinition != null)
                .Select(variableDefinition => new EtlVariableReference { ReferencedVariable = variableDefinition!, IsInput = true })
                .ToArray();

            return TranslateWithVariableReferences(
                rootExpression,
                ewiHandler,
                parsedExpression,
                variableReferences,
                systemVariableResolver,
                variableResolver);
        }
        catch
        {
            // Any exception from resolving or translating becomes the placeholder name. It is
            // passed to ewiHandler as UnsupportedStatement together with the pretty-printed SSIS
            // text, and the handler's result is cast back to SqlExpr.
            var fallbackExpression = SqlEmit.Instance.SingleNameExpr(FallbackResultSymbol);
            var innerExpressionText = CommonUtils.PrettyPrint(rootExpression, null);
            return (SqlExpr)ewiHandler(fallbackExpression, IssueName.UnsupportedStatement, [innerExpressionText]);
        }
    }

    private static SqlExpr? TranslateWithVariableReferences(
        SsisExprExpression rootExpression,
        System.Func<SqlCompound, IssueName, object[]?, SqlCompound> ewiHandler,
        SsisExprSource parsedExpression,
        IReadOnlyList<EtlVariableReference> variableReferences,
        System.Func<string, SqlExpr>? systemVariableResolver,
        System.Func<EtlVariableDefinition, SqlExpr>? variableResolver)
    {
        SqlExpr? translatedExpression = null;
        // The builder is used as the context's DecorableInstance, so the decorations added below
        // and those read during translation share the same instance.
        var decorableInstance = parsedExpression.ToBuilder();
        if (decorableInstance.Root is SsisExprProg { Exprs.Count: > 0 })
        {
            // Only the renaming map and variable references are passed positionally; the other
            // positional arguments are null, and the handler and resolvers are set as properties.
            var context = new SsisExpressionTranslationContext(
                null,
                SsisFunctionRenamings.RenamingMap,
                null,
                variableReferences.ToArray(),
                null,
                null,
                null,
                null)
            {
                DecorableInstance = decorableInstance,
                AddEwiHandler = ewiHandler,
                SystemVariableResolver = systemVariableResolver,
                VariableResolver = variableResolver
            };

            // Every variable access is marked as a control-flow variable before translation
            // starts, so the marks are already on the decorable instance when the translator runs.
            foreach (var variableAccess in decorableInstance.Root.DescendentCompounds(false).OfType<SsisExprVariableAccess>())
            {
                SsisExprDecorations.MarkAsVariableInControlFlowTask(variableAccess, context.DecorableInstance);
            }

            translatedExpression = TranslateExpression(rootExpression, context);
        }

        // Null is returned when the builder's root is not a program with at least one expression.
        return translatedExpression;
    }
}
