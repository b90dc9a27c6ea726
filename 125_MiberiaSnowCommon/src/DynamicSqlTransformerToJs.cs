/*
 * Turns a dynamic SQL expression into a JavaScript template-literal builder. TryTransform runs the
 * "DynamicSqlCollectorContract" collector over the node, which yields SQL text with placeholder
 * tokens plus a map from each token to its SQL expression. That text goes through the embedded
 * transformer. GenerateTemplateBuilder then splits the result at the tokens, emitting text parts
 * and interpolated expressions whose targets are the original SQL expressions. Issues raised
 * during the transform are held by the DynamicSqlEwiInformation built in the constructor and
 * written above the builder afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

/// <summary>
/// Give a dynamic sql code we transform the dynamic SQL to a Js code.
/// </summary>
/// <typeparam name="TInContext">The input context</typeparam>
/// <typeparam name="TOutContext">The output context</typeparam>
public class DynamicSqlTransformerToJs<TInContext, TOutContext>
    where TInContext : ToJsContext
    where TOutContext : ToSnowContext
{
    private readonly IDynamicSqlEwiInformation dynamicCollector;
    private readonly SqlExpr node;
    private readonly EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer;

    public DynamicSqlTransformerToJs(SqlExpr node, TInContext ctx, IEwiProcessor ewiProcessor,
        EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer)
    {
        JsContext = ctx;
        this.embeddedTransformer = embeddedTransformer;
        // The same node and context feed the issue collector, which emits nothing unless the node
        // is an ICompound.
        dynamicCollector = new DynamicSqlEwiInformation(node, ctx, ewiProcessor);
        this.node = node;
    }

    public TInContext JsContext { get; private set; }

    public bool TryTransform<TContext>(out JSTemplateLiteral.Builder templateLiteralBuilder, out IAst ast,
        bool generateBuilderIfFailed = true)
        where TContext : CollectDynamicSqlInfoContext, new()
    {
        var collector = JsContext.TransformationVisitors.GetCollector<TContext>(
            "DynamicSqlCollectorContract");
        var context = new TContext { Context = JsContext };

        collector.Execute(node, context, null);
        string concatenatedText = context.ConcatenatedSqlBuilder.ToString();
        // Empty collected text means there is nothing to convert: both outputs are null and false
        // is returned.
        if (!string.IsNullOrEmpty(concatenatedText))
        {
            return EmitSqlTransformedCodeBuilder(out templateLiteralBuilder, out ast, concatenatedText,
                context.InterpolatedExpressions, generateBuilderIfFailed);
        }

        ast = null;
        templateLiteralBuilder = null;
        return false;
    }

    protected virtual void AddInterpolatedText(SequenceBuilder<JSInterpolatedContent> jsInterpolatedContent,
        string interpolatedText)
    {
        // Empty text between adjacent placeholders or at either end is skipped, so no empty text
        // parts are added.
        if (string.IsNullOrEmpty(interpolatedText)) return;
        jsInterpolatedContent.Add(JSEmit.Instance.InterpolatedText(interpolatedText));
    }

    protected virtual void AddInterpolatedExpression(string key,
        SequenceBuilder<JSInterpolatedContent> jsInterpolatedContent,
        Dictionary<string, SqlCompound> interpolatedExpressions,
        Dictionary<string, JSInterpolatedExpression.Builder> exprBuilderDictionary)
    {
        // A placeholder seen again reuses its existing builder instead of converting its SQL
        // expression a second time.
        if (exprBuilderDictionary.ContainsKey(key))
        {
            jsInterpolatedContent.AddWithBuilder(exprBuilderDictionary[key]);
        }
        else
        {
            var interpolatedExprBuilder = CreateInterpolatedExprBuilder(key, jsInterpolatedContent,
                interpolatedExpressions, exprBuilderDictionary);
            exprBuilderDictionary.Add(key, interpolatedExprBuilder);
        }
    }

    protected virtual JSInterpolatedExpression.Builder CreateInterpolatedExprBuilder(string key,
        SequenceBuilder<JSInterpolatedContent> jsInterpolatedContent,
        Dictionary<string, SqlCompound> interpolatedExpressions,
        Dictionary<string, JSInterpolatedExpression.Builder> exprBuilderDictionary)
    {
        var interpolatedExprBuilder =
            jsInterpolatedContent.AddWithFactory(JSInterpolatedExpression.Factory);
        // This throws KeyNotFoundException if the token has no entry in interpolatedExpressions.
        // The SQL expression is converted into the new expression slot.
        TargetUtils.SetTarget(interpolatedExpressions[key], interpolatedExprBuilder.GetExprSlot(),
            JsContext);
        return interpolatedExprBuilder;
    }

    private bool EmitSqlTransformedCodeBuilder(out JSTemplateLiteral.Builder templateLiteralBuilder,
        out IAst ast, string code, Dictionary<string, SqlCompound> interpolatedExpressions,
        bool generateBuilderIfFailed)
    {
        templateLiteralBuilder = null;
        embeddedTransformer.Source = node;
        embeddedTransformer.TryTransformEmbeddedSql(code, out string parsedCode, out ast, dynamicCollector,
            true, false);
        // When parsed output exists, the builder is built from the converted SQL and true is
        // returned, even if issues were recorded.
        if (!string.IsNullOrEmpty(parsedCode))
        {
            templateLiteralBuilder = this.GenerateTemplateBuilder(parsedCode, interpolatedExpressions);
            this.dynamicCollector.TranscribeEwis(templateLiteralBuilder);
            return true;
        }

        // Since the content was not parsed we are going to generate an entire string with the unprocessed code
        if (generateBuilderIfFailed)
        {
            // The fallback keeps the unconverted text and collapses doubled SQL quotes, so it''s
            // becomes it's. With generateBuilderIfFailed false, the builder stays null and
            // TranscribeEwis does nothing.
            templateLiteralBuilder =
                GenerateTemplateBuilder(code.Replace("''", "'"), interpolatedExpressions);
        }

        this.dynamicCollector.TranscribeEwis(templateLiteralBuilder);
        return false;
    }

    private JSTemplateLiteral.Builder GenerateTemplateBuilder(string code,
        Dictionary<string, SqlCompound> interpolatedExpressions)
    {
        var templateBuilder = new JSTemplateLiteral.Builder(null);

        const string pattern = @"StartSnowExpression\d+EndSnowExpression";
        // The pattern has no capture groups, so Split returns exactly one more piece than there
        // are matches. For example, "SELECT StartSnowExpression1EndSnowExpression FROM t" gives
        // the pieces "SELECT " and " FROM t" around one match.
        string[] separatedWords = Regex.Split(code, pattern);
        var matches = Regex.Matches(code, pattern);
        var jsInterpolatedContent = templateBuilder.ContentBuilder;
        var exprBuilderDictionary = new Dictionary<string, JSInterpolatedExpression.Builder>();

        // Sequence: expression[0]expression[1]...expression[n-1]
        // Separations:         [0]      [1]...         [n-1][n]
        for (int i = 0; i < matches.Count; ++i)
        {
            AddInterpolatedText(jsInterpolatedContent, separatedWords[i]);
            AddInterpolatedExpression(matches[i].Value, jsInterpolatedContent, interpolatedExpressions,
                exprBuilderDictionary);
        }

        // The trailing piece always exists because Split returns at least one element.
        AddInterpolatedText(jsInterpolatedContent, separatedWords.Last());
        return templateBuilder;
    }
}
