/*
 * Turns a SQL expression built by concatenation into a JavaScript template literal that holds
 * transformed SQL. ExecuteInterpolatedExpressionsCollector must run before TryTransform: it runs
 * the dynamic SQL collector over the node and stores the concatenated text, and TryTransform
 * returns false while that text is empty. The text goes through the shared embedded transformer.
 * The result is then split at StartSnowExpression<n>EndSnowExpression placeholders, and each
 * placeholder becomes an interpolated JS expression. EWIs gathered along the way are transcribed
 * onto the resulting template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Contexts;

namespace Miberia.Snow.Common;

public class PostfixDynamicSqlTransformerToJs<TInContext, TOutContext>
    where TInContext: ToJsPostfixContext
    where TOutContext: ToSnowContext
{
    protected TInContext JsContext { get; init; }

    private readonly IDynamicSqlEwiInformation dynamicCollector;
    private readonly SqlExpr node;
    private readonly EmbeddedTransformer<TInContext,TOutContext> embeddedTransformer;

    private string concatenatedText;

    public PostfixDynamicSqlTransformerToJs(SqlExpr node, TInContext ctx, IEwiProcessor ewiProcessor, EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer) {
        JsContext = ctx;
        this.embeddedTransformer = embeddedTransformer;
        // A single collector is tied to this node; it gathers the EWIs raised while the embedded
        // SQL is transformed.
        this.dynamicCollector = new DynamicSqlEwiInformation(node, ctx, ewiProcessor);
        concatenatedText = string.Empty;
        this.node = node;
    }

    protected JSEmit Js => JSEmit.Instance;

    public void ExecuteInterpolatedExpressionsCollector<TContext>() where TContext: CollectDynamicSqlInfoContext, new() {
        var collector = JsContext.TransformationVisitors.GetCollector<TContext>("DynamicSqlCollectorContract");
        TContext context = new TContext {
            Context = JsContext
        };
        collector.Execute(node, context);
        concatenatedText = context.ConcatenatedSqlBuilder.ToString();
    }

    public bool TryTransform(out JSTemplateLiteral? transformedStatement, out IAst? ast, Dictionary<string, JSExpr> interpolatedExpressions, bool generateStatIfFailed = true) {
        if (!string.IsNullOrEmpty(concatenatedText)) {
            return EmitSqlTransformedCode(out transformedStatement, out ast, concatenatedText, interpolatedExpressions, generateStatIfFailed);
        }

        ast = null;
        transformedStatement = null;
        return false;
    }

    protected virtual void AddInterpolatedText(List<JSInterpolatedContent> jsInterpolatedContent, string interpolatedText)
    {
        // Empty segments add no text part, for example when a placeholder begins or ends the text.
        if (string.IsNullOrEmpty(interpolatedText))
        {
            return;
        }
        jsInterpolatedContent.Add(Js.InterpolatedText(interpolatedText));
    }

    protected virtual void AddInterpolatedExpression(List<JSInterpolatedContent> jsInterpolatedContent, JSExpr interpolatedExpr)
    {
        jsInterpolatedContent.Add(Js.InterpolatedExpression(interpolatedExpr));
    }

    private bool EmitSqlTransformedCode(out JSTemplateLiteral? transformedStatement, out IAst? ast, string code, Dictionary<string, JSExpr> interpolatedExpressions, bool generateStatementIfFailed) {
        transformedStatement = null;

        // The embedded transformer is passed in from outside, so its Source is set to this node
        // again on every call before transforming.
        embeddedTransformer.Source = node;

        // Passing isSnowScriptTarget as false skips doubling the single quotes, because the text
        // goes into a JS template and not into a quoted SQL string.
        embeddedTransformer.TryTransformEmbeddedSql(code, out var transformedSqlCode, out ast, dynamicCollector, shouldPrepareLine: true, isSnowScriptTarget: false);

        if (!string.IsNullOrEmpty(transformedSqlCode))
        {
            transformedStatement = GenerateTemplate(transformedSqlCode, interpolatedExpressions);
            dynamicCollector.TranscribeEwis(transformedStatement);
            return true;
        }

        // On failure, the untransformed text, with doubled quotes collapsed to single ones, still
        // becomes a template when requested; otherwise the statement stays null, and the method
        // returns false in both cases.
        if (generateStatementIfFailed)
        {
            transformedStatement = GenerateTemplate(code.Replace("''", "'"), interpolatedExpressions);
        }

        transformedStatement = dynamicCollector.TranscribeEwis(transformedStatement);

        return false;
    }

    private JSTemplateLiteral GenerateTemplate(string code, Dictionary<string, JSExpr> interpolatedExpressions) {
        string pattern = @"StartSnowExpression\d+EndSnowExpression";

        string[] segments = Regex.Split(code, pattern);

        MatchCollection matches = Regex.Matches(code, pattern);

        var jsInterpolatedContent = new List<JSInterpolatedContent>();

        // Regex.Split returns one more segment than there are matches, so segment i comes before
        // match i and the last segment follows them all. Example: "a
        // StartSnowExpression1EndSnowExpression b" gives segments "a " and " b" with one match,
        // which emits text, expression, text. Every placeholder must be a key in
        // interpolatedExpressions, or the lookup throws.
        for (int i = 0; i < matches.Count; i++) {
            AddInterpolatedText(jsInterpolatedContent, segments[i]);
            AddInterpolatedExpression(jsInterpolatedContent, interpolatedExpressions[matches[i].Value]);
        }

        AddInterpolatedText(jsInterpolatedContent, segments.Last());

        return Js.TemplateLiteral(jsInterpolatedContent);
    }
}
