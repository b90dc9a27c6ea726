/*
 * Rewrites a read chain that uses the "net.snowflake.spark.snowflake" format, an option keyed
 * "query" and a load() with no arguments into a single sql call. ShouldTransform clears three
 * flags on the shared context, scans the tail calls to set them, and keeps the query expression in
 * the context. It accepts the node only when all three flags are set. Transform then builds a
 * receiver path from the first name of the original receiver and replaces the whole tail with one
 * sql call that takes the stored query. Comments attached to the last original tail are carried
 * over to that call.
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
public class SclSimpleExprReaderSpecialReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    private const string FormatFunctionFullName = "org.apache.spark.sql.DataFrameReader.format(scala.String)";
    private const string SnowflakeFormat = "net.snowflake.spark.snowflake";

    private const string OptionFunctionFullname = "org.apache.spark.sql.DataFrameReader.option(scala.String,scala.String)";
    private const string QueryConstant = "query";

    private const string LoadFunctionFullname = "org.apache.spark.sql.DataFrameReader.load()";

    private const string SqlConstant = "sql";

    public override int Priority => 13;

    protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
    {
        var symbol = context.SclSymbolResolver.GetSymbol(node.SingleExpr);
        if (symbol is null) return false;
        if (!symbol.FullName.Equals("org.apache.spark.sql.SparkSession.read()")) return false;
        
        // The flags live on the shared context and may still hold values from an earlier chain, so
        // they are cleared before this chain is scanned.
        ResetFlags(context);
        SetUpFlags(node, context);
        
        // All three conditions must hold. For example, a chain with the Snowflake format and a
        // query option but load(path) is rejected, because only the exact load() signature sets
        // the third flag.
        return context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat
            && context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery
            && context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams;

    }

    protected override bool Transform(
        SclSimpleExpr node,
        IPySclReplacerContext context,
        SclSimpleExpr originalNode,
        out SclSimpleExpr result)
    {
        // Add comments found from read and snowflake like commentStr1,commentStr2,commentStr3
        Comments commentsNode = GetComments(originalNode);        

        // Add single expr => commentsStr1 .. read
        SclSingleExpr singleExpr = GenerateSingleExpr(originalNode);
        
        // Add tail call => returns [.sql(query) ... ]
        var tailExpr = GenerateTailExpr(context, commentsNode);

        var copy = node.Copy(singleExpr, tailExpr);
        
        result = copy;
        return true;
    }

    private void ResetFlags(IPySclReplacerContext context)
    {
        context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat = false;
        context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery = false;
        context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams = false;
    }

    private void SetUpFlags(SclSimpleExpr node, IPySclReplacerContext context)
    {
        foreach (var tail in node.TailExpr)
        {
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(tail, node);
            if (symbol == null) continue;
            // Matching uses the full name including the argument signature, so other overloads of
            // format, option and load are ignored.
            switch (symbol.FullName)
            {
                case FormatFunctionFullName:
                ProcessFormatFunction(tail, context);
                continue;
                case OptionFunctionFullname:
                ProcessOptionFunction(tail, context);
                continue;
                case LoadFunctionFullname:
                context.ReaderReplacerFlags.HasSpecialReplacerLoadWithNoParams = true;
                continue;
            }
        }
    }

    private SclExpr GetFormatArgumentExpr(SclTailCallFunction node)
    {
        return SclReplacerUtils.GetTailCallFunctionArguments(node).First();
    }

    private void ProcessFormatFunction(SclTailExpr tail, IPySclReplacerContext context)
    {
        var format = SclReplacerUtils.ToString(GetFormatArgumentExpr(tail as SclTailCallFunction));
        // A later format call overwrites this flag, so the last format call in the chain decides
        // it.
        context.ReaderReplacerFlags.HasSpecialReaderReplacerSnowflakeFormat = format.Equals(SnowflakeFormat);
    }

    private void ProcessOptionFunction(SclTailExpr tail, IPySclReplacerContext context)
    {
        var args = SclReplacerUtils.GetTailCallFunctionArguments(tail as SclTailCallFunction);
        var param = SclReplacerUtils.ToString(args[0]);
        // An option call with the query key sets the flag; later option calls do not clear it.
        if (param.Equals(QueryConstant)) {
            context.ReaderReplacerFlags.HasSpecialReplacerOptionQuery = true;
            // The second argument expression is stored unchanged. If several options use the query
            // key, the last one becomes the argument of the generated sql call.
            context.ReaderReplacerFlags.SpecialReplacerQuery = args[1];
        }
    }

    private Comments GetComments(SclSimpleExpr node)
    {
        // These comments are collected from the last tail call so that they survive when every
        // original tail is replaced.
        var last = node.TailExpr.Last;
        return CommentUtils.ToCommentsStruct(CommentUtils.GetNodeComments<SclTailExpr>(ref last));
    }

    private Sequence<SclTailExpr> GenerateTailExpr(IPySclReplacerContext context, Comments comment)
    {
        // The stored query expression becomes the only argument of the new sql call, and the
        // collected comments are attached to it.
        var args = SclReplacerUtils.SclParArgumentExprs(context.ReaderReplacerFlags.SpecialReplacerQuery);
        var tailCall = SclReplacerUtils.CreateTailCallFunction(SqlConstant, args, comments: comment);
        
        var tail = new List<SclTailExpr>(){tailCall};
        return tail.ToSeq();
    }

    private SclSingleExpr GenerateSingleExpr(SclSimpleExpr node)
    {
        // Only the first of the receiver's names is used to build the new path; the remaining
        // names are not carried over.
        var name = node.SingleExpr.GetNames().First();
        var singleExpr =SclReplacerUtils.CreateSingleExprPath(name);
        return singleExpr;
    }
}
