/*
 * Marks FOR XML clauses that no other rewrite handles with an unsupported-query issue and leaves
 * the clause itself unchanged. A clause qualifies when its browse keyword is XML, its mode is not
 * PATH, and its parent select has not been lowered. Lowered here means the flat explicit adapter
 * handled it, or the parent carries the explicit universal-table, set-operation-arm, flat-variant
 * or document-text decorations. Those cases are left to the delegates that rewrite or remove them.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlClauseReplacer : TSqlSingleReplaceAstDelegate<TSqlForClause, TSqlForClause, TSqlToSnowContext>
{
    /// <summary>
    /// nameof yields the literal text XML and PATH, and both are compared case-insensitively below.
    /// </summary>
    private static readonly string XML = nameof(XML);
    private static readonly string PATH = nameof(PATH);

    /// <summary>
    /// Used only to ask the flat explicit lowering whether the parent select was rewritten.
    /// </summary>
    private readonly ITSqlSupersededDeclarationCensus census;

    [ImportingConstructor]
    public TSqlForXmlClauseReplacer(ITSqlSupersededDeclarationCensus census) => this.census = census;

    public override PriorityLevel SCPriority => PriorityLevel.Medium2;

    protected override bool IsApplicable(TSqlForClause node, TSqlToSnowContext context)
    {
        // The mode is read from the first call-options argument of the FOR clause.
        var arguments = node.Arguments.Arguments!.FirstOrDefault(argument => argument is TSqlForArgumentsCallsOptions);

        var callsOptions = (TSqlForArgumentsCallsOptions)arguments!;

        // A lowered flat FOR XML EXPLICIT query is handled by its own adapter.
        if (context.Parent is TSqlSelectBody selectBody && TSqlForXmlExplicitFlatLowering.IsLowered(selectBody, context, this.census))
        {
            return false;
        }

        // Example: FOR XML RAW gives browse XML and mode RAW, so it applies unless lowered, while
        // FOR XML PATH and non-XML FOR clauses never apply.
        return node.Arguments.Browse.Text.Equals(XML, StringComparison.OrdinalIgnoreCase) &&
               (callsOptions.Auto.Value.Text.Equals(PATH, StringComparison.OrdinalIgnoreCase) is false &&
               IsLowered(context) is false);
    }

    private static bool IsLowered(TSqlToSnowContext context)
    {
        var ancestor = context.Parent;
        // Decorations are looked up on the parent node for the current item instance, and a
        // universal-table parent or a set-operation arm counts as lowered.
        if (TSqlDecorations.GetForXmlExplicitUniversalTable(ancestor, context.ItemInstance)
            || TSqlDecorations.GetForXmlExplicitSetOperationArm(ancestor, context.ItemInstance))
        {
            return true;
        }

        return context.Parent is TSqlSelectBody selectBody
               && (TSqlDecorations.GetForXmlFlatVariant(selectBody, context.ItemInstance)
                   || TSqlDecorations.GetForXmlDocumentTextElement(selectBody, context.ItemInstance) is { Length: > 0 });
    }

    protected override TSqlForClause NewNode(TSqlForClause node, TSqlToSnowContext ctx)
    {
        var forClauseOriginal = node;

        var arguments = node.Arguments.Arguments!.FirstOrDefault(argument => argument is TSqlForArgumentsCallsOptions);
        var callsOptions = (TSqlForArgumentsCallsOptions)arguments!;

        // The issue carries the mode text, such as RAW, on the same line as the clause.
        EwiProcessor.AddEwiDecoration(forClauseOriginal, ctx, IssueName.XMLQueryNotSupported,
                CommentPos.SameLine, callsOptions.Auto.Value.Text);

        return forClauseOriginal;
    }
}
