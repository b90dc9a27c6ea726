/*
 * Handles the three DataFrameReader.load overloads in a chain. A load(String) call is converted
 * only when the format replacer marked the chain's format as supported. Its function name is then
 * replaced by the lower-cased reader format, so format followed by load collapses into one
 * format-named call with the same path argument. Every other matched load, including load() and
 * load(Seq), stays unchanged and gets a not-supported issue that names its full signature.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.AST;
using System.Linq;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Reader;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReaderLoadReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private static readonly HashSet<string> LoadFunctionFullName = new()
    {
        "org.apache.spark.sql.DataFrameReader.load()",
        "org.apache.spark.sql.DataFrameReader.load(scala.String)",
        "org.apache.spark.sql.DataFrameReader.load(_Seq[scala.String])",
    };

    private const string SupportedParameter = "(scala.String)";

    public override int Priority => 5;

    protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // Only the direct parent is examined; a deeper SclSimpleExprBase further up is not
        // searched for.
        if (context.ReplaceContext.Parent is not SclSimpleExprBase parent) return false;
        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
        if (symbol is null) return false;
        return LoadFunctionFullName.Contains(symbol.FullName);
    }

    protected override bool Transform(
        SclTailCallFunction node,
        IPySclReplacerContext context,
        SclTailCallFunction originalNode,
        out SclTailCallFunction result)
    {
        result = originalNode;

        SclSimpleExprBase parent = context.ReplaceContext.Parent as SclSimpleExprBase;
        // The symbol is resolved again here. ShouldTransform has already ensured that the parent
        // has the right type and that the symbol is not null.
        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);

        // The suffix check matches only the single-path overload. For example,
        // "load(_Seq[scala.String])" ends with "])", so it goes to the issue branch.
        if (context.ReaderReplacerFlags.IsFormatParameterSupported && symbol.FullName.EndsWith(SupportedParameter))
        {
            result = TransformLoadFunction(node, context);
        }
        else
        {
            CommentLoadFunction(node, context, symbol);
        }
        return true;
    }

    private void CommentLoadFunction(SclTailCallFunction node, IPySclReplacerContext context, ISclSymbol symbol)
    {
        var issueCode = SclIssueResources.GetInstance().NotSupportedIssueCode;
        var comment =  context.IssueManager.GetAndRegisterIssue(
            issueCode,
            context.ProjectId,
            node,
            context.ShouldAddEwiToInventory,
            symbol.FullName);
        context.CollectEwi(comment);
    }

    private SclTailCallFunction TransformLoadFunction(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // The enum's name is lower-cased and used as the new function identifier, while the
        // arguments of the load call are kept.
        var path = SclReplacerUtils.CreatePath1(context.ReadFormat.ToString().ToLower());
        return node.Copy(id: path);
    }
}
