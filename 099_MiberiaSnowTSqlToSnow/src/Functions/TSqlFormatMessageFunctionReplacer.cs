/*
 * Rewrites FORMATMESSAGE into a call to FORMATMESSAGE_UDF, obtained from the context's UDF
 * manager. The first argument stays as the message format, and all remaining arguments are packed
 * into a single ARRAY_CONSTRUCT call. For example, FORMATMESSAGE(fmt, a, b) becomes
 * FORMATMESSAGE_UDF(fmt, ARRAY_CONSTRUCT(a, b)). The result is marked with an issue stating that
 * the function has no Snowflake equivalent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces FORMATMESSAGE with UDF labeled FORMATMESSAGE_UDF
/// </summary>
[Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
[Export($"{SourceLanguages.Sy}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
public class TSqlFormatMessageFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string FormatMessage = "FORMATMESSAGE";
    private const string FormatMessageUdf = "FORMATMESSAGE_UDF";
    private const string ArrayConstruct = "ARRAY_CONSTRUCT";
    
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;
    protected override object SelectionKey => FormatMessage;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var originalArgs = node.ArgumentList.Arguments;

        // A call with no arguments gets an empty string literal as its format.
        var format = originalArgs.First ?? Sql.Argument(Sql.LiteralExpr(string.Empty));

        var restArgsList = new List<SqlArgumentBase>();

        // Starting at 1 skips the format; a one-argument call yields an empty ARRAY_CONSTRUCT().
        for (var index = 1; index < originalArgs.Count; index++)
        {
            restArgsList.Add(originalArgs[index]);
        }

        var arrayArgs = Sql.FunctionExpr(
            Sql.SingleNameExpr(ArrayConstruct),
            Sql.ArgumentList(restArgsList));

        var argsList = new List<SqlArgumentBase>()
        {
            format,
            Sql.Argument(arrayArgs)
        };
        
        // The UDF call always has exactly two arguments, the format and the array; when UdfManager
        // is null, the result is null.
        var udfInvocation = ctx.UdfManager?.GetUdfInvocation(
            FormatMessageUdf,
            Sql.ArgumentList(argsList),
            ctx);

        EwiProcessor.AddEwiDecoration(udfInvocation, ctx, IssueName.FunctionWithoutEquivalenceInSnowflake, default(CommentPos));

        return udfInvocation;
    }
}
