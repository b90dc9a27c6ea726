/*
 * Registered as an AST delegate for both the Sy and the TSql to Snowflake pipelines, this replacer
 * examines function calls written as qualified names whose last part is one of the XML method
 * names. It decides from the receiver whether each call really is an XML method call. NewNode
 * keeps the node and attaches the EWI above it. For exist, for value and for nodes-alias column
 * reads, it also passes the node to TSqlXmlMethodReceiver.
 */
namespace Miberia.Snow.TSqlToSnow.XML;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

/// <summary>
/// Comments <c>XML</c> methods that <b>cannot be supported</b> in Snowflake —
/// <c>EXIST</c> / <c>VALUE</c> / <c>QUERY</c> / <c>MODIFY</c> / <c>NODES</c> —
/// with an EWI (<see cref="IssueName.QueryXmlFieldUnsupported"/>), and withdraws
/// the receivers of <c>exist</c>, <c>value</c> and <c>nodes</c> alias column reads
/// from the missing-object accounting
/// (<see cref="TSqlXmlMethodReceiver.WithdrawFromMissingObjects"/>).
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlFunctionsReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The set is compared case-insensitively, so VALUE and value both match.
    /// </summary>
    private static readonly HashSet<string> NotSupportedXMLFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "value", "query", "exist", "modify", "nodes",
    };

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only calls of the form receiver.method qualify; an unqualified function name is never
        // treated as an XML method.
        if (node.Name is not TSqlQualifiedNameExpr qualifiedName)
        {
            return false;
        }

        if (!NotSupportedXMLFunctions.Contains(qualifiedName.Right.Name.Text))
        {
            return false;
        }

        // exist is decided only by IsXmlColumn, which skips the type lookup below.
        if (qualifiedName.Right.Name.Text.Equals("exist", StringComparison.OrdinalIgnoreCase))
        {
            return TSqlXmlMethodReceiver.IsXmlColumn(qualifiedName, context, true);
        }

        // For t.col.value(...), the receiver is the rightmost part of the left qualifier (col);
        // for col.value(...), it is the left name itself.
        SqlExprName receiver = qualifiedName.Left is TSqlQualifiedNameExpr leftQualified ? leftQualified.Right : qualifiedName.Left;
        // The receiver is resolved through the symbol resolver, and only an exact Xml type accepts
        // the call here.
        var receiverType = TSqlTypeSolver.Instance.GetType(
            receiver,
            key => context.SymbolResolver.GetSymbol(key, null, default),
            null,
            false);
        if (receiverType == SqlType.Xml)
        {
            return true;
        }

        // When the receiver is not typed Xml, the call still applies if it reads a column of an
        // alias produced by nodes().
        return IsNodesAliasColumnCall(node, context);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        string methodName = ((TSqlQualifiedNameExpr)node.Name).Right.Name.Text;
        // The incoming node is decorated and returned as is, not rebuilt.
        SqlFunctionExpr result = node;
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.QueryXmlFieldUnsupported, CommentPos.Above, new[] { methodName });

        if (methodName.Equals("exist", StringComparison.OrdinalIgnoreCase)
            || methodName.Equals("value", StringComparison.OrdinalIgnoreCase)
            || (ctx.OriginalNode is SqlFunctionExpr original && IsNodesAliasColumnCall(original, ctx)))
        {
            TSqlXmlMethodReceiver.WithdrawFromMissingObjects(result, ctx);
        }

        return result;
    }

    private static bool IsNodesAliasColumnCall(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        return TSqlXmlNodesAliasScope.IsNodesAliasColumnRead(node, context.GetParents(), context.SymbolResolver.KeyFactory, context.ItemInstance);
    }
}
