/*
 * Flags calls that construct an Oracle built-in collection type as not supported. The node is
 * returned unchanged, with an issue comment placed above it. Selection is by type name, either
 * bare or quoted. IsApplicable then requires the name to resolve to a collection and to a built-in
 * type. For SnowScript targets, the call must also be the parenthesized table argument of a table
 * function, must not be a collection variable, and must be a dense collection. For other targets,
 * it must not be a structured custom type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraBuiltInCollectionConstructorReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private const string OdciVarchar2ListTypeName = "ODCIVARCHAR2LIST";
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override object[] GetSelectionKeys()
    {
        // Both the bare name and the double-quoted spelling are keys, so ODCIVARCHAR2LIST and
        // "ODCIVARCHAR2LIST" are both selected.
        return [OdciVarchar2ListTypeName, $"\"{OdciVarchar2ListTypeName}\""];
    }

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        if (node.Name is not ISqlName nameExpr)
        {
            return false;
        }

        var functionName = nameExpr.GetName(NameFormat.Original);

        if (!OraCollectionHelper.IsCollection(context.SymbolResolver, functionName))
        {
            return false;
        }

        if (context.IsSnowScriptTarget())
        {
            return IsTableOperand(context)
                && !OraCollectionHelper.TryGetCollectionVariableCategory(node.Name, context, out _, out _)
                && OraCollectionHelper.IsDenseCollection(context.SymbolResolver, functionName)
                && OraBuiltInPackageUtils.IsBuiltInType(functionName, context.SymbolResolver);
        }

        return !OraRecordsUtils.IsStructuredCustomType(functionName, context.SymbolResolver, out _)
            && OraBuiltInPackageUtils.IsBuiltInType(functionName, context.SymbolResolver);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OraSqlNotSupported, CommentPos.Above, node.GetNodeName());

        return node;
    }

    private static bool IsTableOperand(OraToSnowContext ctx)
    {
        // True only when the direct parent is a parenthesized expression and the nearest enclosing
        // table function factor holds that same node as its TableArguments, compared by reference.
        // A constructor nested deeper inside those parentheses does not count.
        return (ctx.Parent as SqlParenthesizedExpr) is SqlParenthesizedExpr parenthesizedExpr
            && ctx.GetParents().FirstOfType<SqlTableFunctionFactor>(ctx) is SqlTableFunctionFactor tableFunctionFactor
            && ReferenceEquals(tableFunctionFactor.TableArguments, parenthesizedExpr);
    }
}
