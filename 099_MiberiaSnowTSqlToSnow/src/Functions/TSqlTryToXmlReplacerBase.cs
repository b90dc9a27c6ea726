/*
 * Turns an XML-typed try conversion into a safe XML parse call; subclasses decide whether the
 * arguments target XML and where the operand is.
 */
using Zenletia.Common.Tools;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Shared replacement of XML-typed try conversions with the safe XML parse helper.
/// </summary>
public abstract class TSqlTryToXmlReplacerBase : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected abstract bool IsXmlConversion(SqlArgumentList arguments);

    protected abstract SqlExpr? Operand(SqlArgumentList arguments);

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => IsXmlConversion(node.ArgumentList) && Operand(node.ArgumentList) is not null;

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var operand = Operand(node.ArgumentList);
        // The helper gets two operand expressions: one from the node's own arguments and one from
        // a copy of the argument list made with the current context.
        var text = operand is not null
            ? Operand(node.ArgumentList.Copy(null, ctx))
            : null;
        // If either operand is missing, an unsupported-function issue naming the node type is
        // attached to the right of the node, and the call stays as written.
        if (operand is null || text is null)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFunction, CommentPos.Right, NamingUtils.GetNodeTypeName(node));
            return node;
        }

        return TSqlXmlValueEmit.TryParseXml(operand, text);
    }
}
