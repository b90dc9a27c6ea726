using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL data type replacer that marks XML types as not supported.
/// Applies only when the XML type is used within ALTER TABLE statements.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlTypeReplacer : TSqlSingleReplaceAstDelegate<TSqlXmlType, TSqlXmlType, TSqlToSnowContext>
{
    /// <summary>
    /// Defines the execution priority of this replacer in the delegate chain.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Second;

    /// <summary>
    /// Determines whether the XML type replacer should process this XML type node.
    /// </summary>
    /// <param name="node">The XML type node to evaluate.</param>
    /// <param name="context">The current replacement context.</param>
    /// <returns>True if the node is an XML type within an ALTER TABLE context; otherwise, false.</returns>
    protected override bool IsApplicable(TSqlXmlType node, TSqlToSnowContext context)
    {
        // Only the ALTER TABLE flag is checked; an XML type anywhere else is left as it is and
        // gets no issue.
        return context.IsInsideAlterTable;
    }

    /// <summary>
    /// Marks the XML type node as a type that is not supported.
    /// </summary>
    /// <remarks>
    /// Adds an EWI comment at the head of the node and returns the same node.
    /// </remarks>
    /// <param name="node">The XML type node to mark.</param>
    /// <param name="ctx">The current replacement context for adding EWI comments.</param>
    /// <returns>The same XML type node, decorated with the EWI.</returns>
    protected override TSqlXmlType NewNode(TSqlXmlType node, TSqlToSnowContext ctx)
    {
        // The node is not copied: the issue is attached to the input node itself, and that same
        // instance is returned as the replacement.
        TSqlXmlType newNode = node;

        // The node's type name is passed as the issue parameter and the comment goes at the head
        // of the node, ahead of the type in the output.
        EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.TypeNotSupportedWithParam, CommentPos.Head,
            NamingUtils.GetNodeTypeName(node));

        return newNode;
    }
}
