/*
 * Replaces STRING_SPLIT table-valued calls for both the TSql and Sy pipelines. A three-argument
 * call whose third argument has the literal value 1 becomes a STRING_SPLIT_UDF invocation, and
 * every other call becomes SPLIT_TO_TABLE. In both cases the shared common replacer wraps the
 * resulting function into the table-valued call.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlStringSplitTableFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, TSqlToSnowContext>
{
    private const string StringSplit = "STRING_SPLIT";
    private const string StringSplitUdf = "STRING_SPLIT_UDF";
    private const string EnableOrdinalValue = "1";

    private readonly TableValuedFunctionCallCommonReplacer CommonReplacer;

    [ImportingConstructor]
    public TSqlStringSplitTableFunctionReplacer(TableValuedFunctionCallCommonReplacer commonReplacer)
    {
        CommonReplacer = commonReplacer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.AboveNormal;

    protected override bool IsApplicable(
        SqlTableValuedFunctionCall node, TSqlToSnowContext context)
    {
        var functionName = node.Name.GetName(NameFormat.Emit);
        return IsStringSplitFunction(functionName);
    }

    protected override SqlTableValuedFunctionCall NewNode(
        SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
    {
        // For the two-argument form this is null, and GetFunctionCall then falls back to the
        // node's own argument list.
        var replacedArgsList = GetArgumentList(node);
        var function = GetFunctionCall(node, replacedArgsList, ctx);
        return CommonReplacer.EmitSfTableValuedFunctionCall(node, function);
    }

    /// <summary>
    /// The name comparison ignores case, so string_split matches too.
    /// </summary>
    private static bool IsStringSplitFunction(string functionName) =>
        functionName.Equals(StringSplit, StringComparison.OrdinalIgnoreCase);

    private static SqlFunctionExpr GetFunctionCall(SqlTableValuedFunctionCall node,
        SqlArgumentList argumentList, TSqlToSnowContext ctx)
    {
        // With three arguments and a third value of 1, the UDF gets the first two arguments. With
        // a third value such as 0, SPLIT_TO_TABLE also gets only the first two, because the flag
        // is dropped. With two arguments, SPLIT_TO_TABLE gets the original list.
        return IsStringSplitWithOrdinal(node) && node.ArgumentList.Arguments[2].GetExpr().GetValue() == EnableOrdinalValue ?
            ctx.UdfManager?.GetUdfInvocation(StringSplitUdf, argumentList ?? node.ArgumentList, ctx)
            : Sql.FunctionExpr(TSql.SingleNameExpr("SPLIT_TO_TABLE"), argumentList ?? node.ArgumentList);
    }

    private static SqlArgumentList GetArgumentList(SqlTableValuedFunctionCall node)
    {
        if (!IsStringSplitWithOrdinal(node))
        {
            return null;
        }

        // Keeps the string and separator and drops the ordinal flag.
        return Sql.ArgumentList(node.ArgumentList.Arguments.Take(2).ToList());
    }

    private static bool IsStringSplitWithOrdinal(SqlTableValuedFunctionCall node) =>
        node.ArgumentList.Arguments.Count == 3;
}
