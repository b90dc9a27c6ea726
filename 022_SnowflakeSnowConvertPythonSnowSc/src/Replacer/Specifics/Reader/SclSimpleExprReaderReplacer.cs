/*
 * Handles a Scala chain whose receiver resolves to SparkSession.read(). Before its children are
 * visited, it stores in the shared replacer context the reader format found in the chain and
 * whether a DataFrameReader.load call is present; the format and load tail replacers read these
 * flags. Transform rebuilds the tail without the null-node marker that the format replacer puts in
 * place of a format call it has fully handled. AfterChildren resets the format and flags, so the
 * next read chain starts from UNKNOWN with no load and an unsupported format.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.AST;
using System.Linq;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Reader;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclSimpleExprReaderReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    public override int Priority => 6;

    protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
    {
        var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
        if (symbol is null) return false;
        // Only the receiver is checked, by exact full name with the empty argument list. Any chain
        // built on read() qualifies, whatever tail calls follow.
        return symbol.FullName.Equals("org.apache.spark.sql.SparkSession.read()");
    }

    protected override void BeforeChildren(SclSimpleExpr node, IPySclReplacerContext ctx)
    {
        ctx.ReadFormat = GetFormatValue(node, ctx);
        ctx.ReaderReplacerFlags.HasLoadFunction = HasLoadFunction(node, ctx);
        // IsFormatUndefined is true when no format tail was found or when the found value parsed
        // to UNKNOWN. In that case the format replacer checks the raw literal instead.
        ctx.ReaderReplacerFlags.IsFormatUndefined = ctx.ReadFormat.Equals(ReaderWriterFormat.UNKNOWN);
    }

    protected override bool Transform(
        SclSimpleExpr node,
        IPySclReplacerContext context,
        SclSimpleExpr originalNode,
        out SclSimpleExpr result)
    {
        var tailList = node.TailExpr.ToList();
        var newTail = GeneratesNewTail(tailList);
        // Only the tail is replaced; the single expression of the node is kept as it is.
        result = node.Copy(tailExpr: newTail.ToSeq());
        return true;
    }

    protected override void AfterChildren(SclSimpleExpr node, IPySclReplacerContext ctx)
    {
        ctx.ReadFormat = ReaderWriterFormat.UNKNOWN;
        ctx.ReaderReplacerFlags.IsFormatUndefined = true;
        ctx.ReaderReplacerFlags.HasLoadFunction = false;
        ctx.ReaderReplacerFlags.IsFormatParameterSupported = false;
    }

    private IList<SclTailExpr> GeneratesNewTail(IList<SclTailExpr> tailList)
    {
        List<SclTailExpr> newList = new();
        foreach (var tail in tailList)
        {
            if (tail is SclTailCallFunction tailCallFunction)
            {
                // Tail calls equal to the shared null-node marker are left out. Every other tail,
                // whether a call or not, keeps its position.
                var isNullNode = SclNullNodeUtils.TailCallFunctionNullNode.Equals(tailCallFunction);
                if (!isNullNode)
                {
                    newList.Add(tail);
                }
            }
            else
            {
                newList.Add(tail);
            }
        }
        return newList;
    }

    private ReaderWriterFormat GetFormatValue(SclSimpleExpr node, IPySclReplacerContext ctx)
    {
        var result = ReaderWriterFormat.UNKNOWN;
        foreach (var tail in node.TailExpr.ToList())
        {
            var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(tail, node);

            // A tail with no resolved symbol is skipped rather than ending the scan.
            if (symbol == null)  continue;

            var fullName = SparkFullNameUtils.RemoveArguments(symbol.FullName);
            var name = SparkFullNameUtils.RemoveArguments(symbol.Name);

            // Both branches break, so the first matching tail wins. For format the first literal
            // argument is parsed; for a function listed in ReaderFormatFunctions, its own name
            // without arguments is parsed instead.
            if (fullName.Equals("org.apache.spark.sql.DataFrameReader.format"))
            {
                var format = SclArgsResolver.GetArgLiteral(tail as SclTailCallFunction, 0);
                result = Utils.ReaderWriterFormatUtils.Parse(format);
                break;
            }
            else if (SclReaderWriterConstants.ReaderFormatFunctions.Contains(fullName))
            {
                result = Utils.ReaderWriterFormatUtils.Parse(name);
                break;
            }
        }
        return result;
    }
    private bool HasLoadFunction(SclSimpleExpr node, IPySclReplacerContext ctx)
    {
        foreach (var tail in node.TailExpr)
        {
            var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(tail, node);
            // Arguments are stripped before the comparison, so load with or without a path counts
            // as present.
            if (symbol != null && SparkFullNameUtils.RemoveArguments(symbol.FullName).Equals("org.apache.spark.sql.DataFrameReader.load"))
            {
                return true;
            }
        }
        return false;
    }
}
